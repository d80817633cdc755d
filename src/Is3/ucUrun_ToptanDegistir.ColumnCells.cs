using Avalonia.Controls;
using Avalonia.Data;

namespace Is3;

// The cells of the columns InitializeComponent (ucUrun_ToptanDegistir.Layout.cs) lays out, made from the templates of the other pieces.
public partial class ucUrun_ToptanDegistir : UserControl
{
    /// <summary>
    /// The binding paths below are property names on the row item. They are checked only at run
    /// time, so a renamed property must be renamed here too.
    /// </summary>
    private Control LeadingCell() => SilButonuSablonu().Build(null);
    private Control CodeCell() => OrtaliMetinSablonu("KoduTxt").Build(null);
    /// <summary>
    /// Unlike the other cells, this editor is built directly. Its TwoWay binding writes the edit
    /// back to the row's KoduTxt, and HucreOlaylariniBagla is called on it.
    /// </summary>
    private Control CodeEditCell()
    {
        var kutu = new TextBox { [!TextBox.TextProperty] = new Binding("KoduTxt") { Mode = BindingMode.TwoWay } };
        HucreOlaylariniBagla(kutu);
        return kutu;
    }
    private Control NameCell() => UrunLinkiSablonu().Build(null);
    private Control SequenceNumberCell() => SayiMetniOlustur("toparFakturaSiraNo");
    private Control SequenceNumberEditCell() => SayiDuzenleyiciOlustur("toparFakturaSiraNo", 0);
    private Control MainSalePriceCell() => SayiGosterimSablonu("temelSatisFiyati").Build(null);
    private Control MainSalePriceEditCell() => SayiDuzenlemeSablonu("temelSatisFiyati").Build(null);
    private Control MainPurchasePriceCell() => SayiGosterimSablonu("temelAlisFiyati").Build(null);
    private Control MainPurchasePriceEditCell() => SayiDuzenlemeSablonu("temelAlisFiyati").Build(null);
    private Control MinimumSalePriceCell() => SayiGosterimSablonu("minimumSatisFiyati").Build(null);
    private Control MinimumSalePriceEditCell() => SayiDuzenlemeSablonu("minimumSatisFiyati").Build(null);
    private Control Price4thCell() => SayiGosterimSablonu("price4th").Build(null);
    private Control Price4thEditCell() => SayiDuzenlemeSablonu("price4th").Build(null);
    /// <summary>
    /// There is no edit template here, so the currency is changed only through the control that the
    /// template builds.
    /// </summary>
    private Control CurrencyCell() => WalyutaSecimSablonu("idFiyatWalyutasy").Build(null);
    private Control BarcodeCell() => OrtaliMetinSablonu("sluj_BarkodlarHepsiGostermelik").Build(null);
    private Control PercentCell() => SayiGosterimSablonu("dostawkaProsent").Build(null);
    private Control PercentEditCell() => SayiDuzenlemeSablonu("dostawkaProsent").Build(null);
    private Control MinimumInStockCell() => SayiGosterimSablonu("Stokda_EnAz").Build(null);
    private Control MinimumInStockEditCell() => SayiDuzenlemeSablonu("Stokda_EnAz").Build(null);
    private Control AllowNegativeInStockCell() => OnayKutusuSablonu("isEksiyeGidebilir").Build(null);
    private Control AllowSaleCheaperCell() => OnayKutusuSablonu("isGiristenUcuzSatilabilir").Build(null);
    private Control HasExpiryDateCell() => OnayKutusuSablonu("isYaramlylykBar").Build(null);
    /// <summary>
    /// The first argument is the code's number as text and the second is its property; the two must
    /// refer to the same code.
    /// </summary>
    private Control SpecialCode1Cell() => KopyalaYapistirHucresiOlustur("1", "OzelKod1");
    private Control SpecialCode2Cell() => KopyalaYapistirHucresiOlustur("2", "OzelKod2");
    private Control SpecialCode3Cell() => KopyalaYapistirHucresiOlustur("3", "OzelKod3");
    private Control SpecialCode4Cell() => KopyalaYapistirHucresiOlustur("4", "OzelKod4");
    private Control SpecialCode5Cell() => KopyalaYapistirHucresiOlustur("5", "OzelKod5");
}
