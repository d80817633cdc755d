/*
 * Sizes the search window when it opens, using the size saved for its search kind (ArananShey), or
 * defaults if none is valid. When the window closes, it writes the window and column sizes back.
 */
using Avalonia.Controls;
using cyrivio;

using Is3.Islemler;
using static Is3.Islemler.YerliAyar;

using Obnero.Ortak;

namespace Is3.Behaviors;

public class BehaviorDlgPresenterSize_AraPenceresi : BehaviorDlgPresenterSize<wndArama>
{
    kayitli_sizesWndArama _razmerBu;

    public neAraniyor ArananShey { get; private set; }

    public BehaviorDlgPresenterSize_AraPenceresi(neAraniyor arananShey, wndArama wnd)
        : base(wnd)
    {
        ArananShey = arananShey;
    }

    public override void
    OnLoaded()
    {
        _razmerBu = Razmer.getRazmer_AramaWnd(ArananShey);

        // Defaults are used when no record exists or the saved width or height is not positive.
        // Column widths are then left as they are.
        if (_razmerBu is null || (_razmerBu.wndEn <= 0d || _razmerBu.wndBoy <= 0d))
        {
            var defEn = OrtElzNonStatic.Instance.GenericColumnMinWidth * 1.8d;
            var defBoy = OrtElzNonStatic.Instance.GenericColumnFullWidth;

            // A size is applied only when no minimum is set (NaN) or the size meets the minimum,
            // so it never goes below the control's own limit.
            if (double.IsNaN(AssociatedObject.MinWidth) || defEn >= AssociatedObject.MinWidth)
            {
                AssociatedObject.Width = defEn;
            }
            if (double.IsNaN(AssociatedObject.MinHeight) || defBoy >= AssociatedObject.MinHeight)
            {
                AssociatedObject.Height = defBoy;
            }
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

        AssociatedObject.fnSetColumnSizes(_razmerBu.sluj_lstEnler);
    }
    public override void
    OnClosing()
    {
        // No size is saved for the default search kind or when no record was found. A record with
        // a zero size is still saved, so the defaults it triggered become the stored size.
        if (ArananShey == default || _razmerBu is null)
        {
            return;
        }

        _razmerBu.wndBoy = AssociatedObject.Bounds.Height;
        _razmerBu.wndEn = AssociatedObject.Bounds.Width;
        _razmerBu.sluj_lstEnler = AssociatedObject.fnGetColumnSizes();

        Razmer.setRazmer_AramaWnd(ArananShey, _razmerBu);
    }
}
