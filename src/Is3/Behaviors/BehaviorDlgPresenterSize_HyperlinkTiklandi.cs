/*
 * Restores a dialog's saved size, keyed by the string NeyinPreviewi, when the dialog loads, and
 * stores its current bounds when it closes. Unlike the search window, there is no default size,
 * and only width and height are kept.
 */
using Is3.Islemler;
using static Is3.Islemler.YerliAyar;

using Avalonia.Controls;
using cyrivio;

using Obnero.Ortak;

namespace Is3.Behaviors;

public class BehaviorDlgPresenterSize_HyperlinkTiklandi : BehaviorDlgPresenterSize<MyDialogPresenter>
{
    kayitli_sizesHyperlinkTiklandi _razmerBu;

    public string NeyinPreviewi { get; private set; }

    public BehaviorDlgPresenterSize_HyperlinkTiklandi(string neyinPreviewi, MyDialogPresenter wnd)
        : base(wnd)
    {
        NeyinPreviewi = neyinPreviewi;
    }

    public override void
    OnLoaded()
    {
        _razmerBu = Razmer.getRazmer_HyperlinkTiklandi(NeyinPreviewi);

        // With no valid saved size, the dialog keeps whatever size it already has.
        if (_razmerBu is null || _razmerBu.wndEn <= 0d || _razmerBu.wndBoy <= 0d)
        {
            return;
        }

        if (double.IsNaN(AssociatedObject.MinWidth) || _razmerBu.wndEn >= AssociatedObject.MinWidth)
        {
            AssociatedObject.Width = _razmerBu.wndEn;
        }
        if (double.IsNaN(AssociatedObject.MinHeight) || _razmerBu.wndBoy >= AssociatedObject.MinHeight)
        {
            AssociatedObject.Height = _razmerBu.wndBoy;
        }
    }

    public override void
    OnClosing()
    {
        // Without a key, or when no record was loaded, nothing is written back.
        if (NeyinPreviewi.SafeString() == OrtElz.BOSH || _razmerBu is null)
        {
            return;
        }

        _razmerBu.wndBoy = AssociatedObject.Bounds.Height;
        _razmerBu.wndEn = AssociatedObject.Bounds.Width;

        Razmer.setRazmer_HyperlinkTiklandi(NeyinPreviewi, _razmerBu);
    }
}
