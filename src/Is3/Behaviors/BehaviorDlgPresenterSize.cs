using cyrivio;

namespace Is3.Behaviors;

/// <summary>
/// The dialog size behaviour of cyrivio, typed for the dialog it is attached to.
/// </summary>
public class BehaviorDlgPresenterSize<T> : BehaviorDlgPresenterSize where T : MyDialogPresenter
{
    public new T AssociatedObject => (T)base.AssociatedObject;

    public BehaviorDlgPresenterSize(T associatedObject) : base(associatedObject) { }
}
