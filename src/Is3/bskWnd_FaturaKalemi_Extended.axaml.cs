/*
 * A dialog that edits an Islemler.FaturaKalemi passed to its constructor. Tapping a field opens a
 * calculator for one named property of that model, or a calendar that sets yaramlylykMohleti.
 */
using Avalonia.Input;
using Obnero;
using Obnero.Ortak;
using cyrivio;

namespace Is3;

public partial class bskWnd_FaturaKalemi_Extended : MyDialogPresenter
{
    #region degiskenler - class
    /// <summary>
    /// Null whenever DataContext is not an Islemler.FaturaKalemi, such as after only the
    /// parameterless constructor.
    /// </summary>
    Islemler.FaturaKalemi? modelBu => DataContext as Islemler.FaturaKalemi;
    #endregion degiskenler - class

    #region CTOR
    public bskWnd_FaturaKalemi_Extended()
    {
        InitializeComponent();
        this.IsLightDismissEnabled = true;
        this.DoCloseOnEscape = true;
        this.AllowManualResizing = false;
        // The lambda reads the last pointer release position each time it is invoked, not once
        // here.
        this.DesiredStartupLocation = () => LastPointerReleasedCoordinates?.Position;
    }

    /// <summary>
    /// Chains to this() so the dialog settings are applied before the model is bound.
    /// </summary>
    public bskWnd_FaturaKalemi_Extended(Islemler.FaturaKalemi buKalem) : this()
    {
        DataContext = buKalem;
        Title = buKalem.slujUrunBu.Adi.SafeString();
    }
    #endregion CTOR

    #region Mouse Down
    /// <summary>
    /// nameof tells the calculator which property of the model to edit.
    /// </summary>
    private async void MouseDown_Iskonto(object sender, TappedEventArgs e) => await Helper_AnaMenu.fnPopup_Calculator(null, modelBu, nameof(Islemler.FaturaKalemi.iskonto));

    private async void MouseDown_FiyatBiriEkOlc(object sender, TappedEventArgs e) => await Helper_AnaMenu.fnPopup_Calculator(null, modelBu, nameof(Islemler.FaturaKalemi.ekOlcu_FiyatBiri_Iskosuz));

    private async void MouseDown_TemeleOrani(object sender, TappedEventArgs e) => await Helper_AnaMenu.fnPopup_Calculator(null, modelBu, nameof(Islemler.FaturaKalemi.ekOlcu_TemeleOrani));

    private async void MouseDown_FiyatBiriEsasOlc(object sender, TappedEventArgs e) => await Helper_AnaMenu.fnPopup_Calculator(null, modelBu, nameof(Islemler.FaturaKalemi.esasOlc_FiyatBiri_Iskosuz));

    private async void MouseDown_SonKT(object sender, TappedEventArgs e)
    {
        if (!modelBu.slujUrunBu.isYaramlylykBar)
            return;

        await Helper_AnaMenu.fnPopup_Calendar(gelenTarih =>
        {
            // Checked again because the flag may change while the calendar is open.
            if (!modelBu.slujUrunBu.isYaramlylykBar)
                return;

            // The DateTime max or min values are ignored, so the existing date is kept.
            if (!Obnero.Ortak.UzantilarOrtak.isMaxOrMinDateTime(gelenTarih)) modelBu.yaramlylykMohleti = gelenTarih;
        });
    }
    #endregion Mouse Down
}
