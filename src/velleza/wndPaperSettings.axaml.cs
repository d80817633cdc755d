/*
 * Dialog that edits a label's paper settings on a bound copy. Enter and the OK handler both
 * validate the copy and, unless validation asks to halt, assign it to the label and close. The
 * standard-size picker fills the copy's two millimetre fields from a chosen entry.
 */
using cyrivio;
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Markup.Xaml;
using AvaCommon;
using Is3;
using UtilsTorrizo;

namespace velleza;

public partial class wndPaperSettings : MyDialogPresenter
{
    private vmLabel modelBu = null;

    public wndPaperSettings()
    {
        InitializeComponent();

        base.DoCloseOnEscape = true;
        base.IsLightDismissEnabled = false;

        // Enter confirms just as OK does, and the event is marked handled so nothing else
        // processes that key.
        base.OnKeyboardPreview = (olay) =>
        {
            switch (olay.Key)
            {
                case Is3.Input.Key.Enter:
                    Tiklandi_Ok(null, null);
                    olay.SetWasHandled(true);
                    break;
            }
        };
    }

    public wndPaperSettings(vmLabel buVm) : this()
    {
        modelBu = buVm;
        // Edits bind to a deep copy of Kagyz, so cancelling or pressing Escape leaves the label
        // unchanged; only a validated confirm writes it back. The row count comes from the sheet
        // as printed (verGercekAyari).
        var kopya = HelperJson.DeepCopyJson<vmPaper>(buVm.Kagyz, false);
        kopya._sluj_sigiyor_enine = buVm.Kagyz.verGercekAyari(buVm)._sluj_sigiyor_enine;
        DataContext = kopya;
    }


    private async void Tiklandi_Ok(object sender, RoutedEventArgs e)
    {
        var grkMdl = DataContext as vmPaper;

        // The validation result goes through the shared halt check; when it returns true, the
        // dialog stays open and the label keeps its old paper.
        if (await HelperUi.isHaltProcessingNeeded<ProcRsltTorrizo>(vmPaper.ValidatePageSettings(grkMdl), true))
            return;

        modelBu.Kagyz = grkMdl;
        Close();
    }


    private async void Tiklandi_Select_StandardSize(object sender, RoutedEventArgs e)
    {
        var grkMdl = DataContext as vmPaper;
        // The picker lists key/value pairs by key; a null result means nothing was chosen, so the
        // fields stay as they are.
        var secilen = await Is3.Islemler.Helper_Arama.fnBasitArama_ValsGeneric(TiplerCols.lstStandardPageSizes, bir => bir.Key, null, null);
        if (secilen == null)
            return;
        // The pair's Key goes to mm_en and its Value to mm_boy.
        grkMdl.mm_en = secilen.Value.Key;
        grkMdl.mm_boy = secilen.Value.Value;
    }
}
