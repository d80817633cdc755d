/*
 * Attaches to a MyDialogPresenter and forwards its Loaded and Closing events to virtual hooks that
 * do nothing here, so subclasses override OnLoaded or OnClosing to react.
 */
using System.Reflection.Emit;
using System.Security.AccessControl;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Threading;

namespace cyrivio
{
    public class BehaviorDlgPresenterSize
    {
        public MyDialogPresenter AssociatedObject { get; private set; }
        public BehaviorDlgPresenterSize(MyDialogPresenter associatedObject)
        {
            AssociatedObject = associatedObject;
            // The handlers drop the sender and event arguments, so the hooks receive no event
            // data.
            AssociatedObject.Loaded += (s, e) => OnLoaded();
            AssociatedObject.Closing += (s, e) => OnClosing();
        }
        public virtual void OnLoaded() { }
        public virtual void OnClosing() { }
    }
}
