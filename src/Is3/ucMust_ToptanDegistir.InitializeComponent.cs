using System;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Is3;

public partial class ucMust_ToptanDegistir : UserControl
{
    /// <summary>
    /// Filled by InitializeComponent from the name scope; a name that was not registered leaves its
    /// field null.
    /// </summary>
    internal Button btn_showHide;
    internal SplitView mySplitView;
    internal DataGrid grdBu;

    // The layout is built in code (BuildLayout); its cell builders find this control as the root object.
    private void InitializeComponent()
    {
        BuildLayout(new KokSaglayici(this), this);
        var ad = NameScope.GetNameScope(this);
        btn_showHide = ad.Find<Button>("btn_showHide");
        mySplitView = ad.Find<SplitView>("mySplitView");
        grdBu = ad.Find<DataGrid>("grdBu");
    }

    /// <summary>
    /// Answers only IRootObjectProvider and returns null for any other service, so the cell
    /// builders can reach this control and nothing else.
    /// </summary>
    private sealed class KokSaglayici : IServiceProvider, IRootObjectProvider
    {
        public KokSaglayici(object kok) { RootObject = kok; }
        public object RootObject { get; }
        public object IntermediateRootObject => RootObject;
        public object GetService(Type serviceType) => serviceType == typeof(IRootObjectProvider) ? this : null;
    }

    private partial class XamlClosure_50
    {
        /// <summary>
        /// The cast throws unless the provider's root object is this control type, and the call
        /// throws if GetService returns null; the builders rely on being handed a KokSaglayici.
        /// </summary>
        private static ucMust_ToptanDegistir Kok(IServiceProvider sp) => (ucMust_ToptanDegistir)((IRootObjectProvider)sp.GetService(typeof(IRootObjectProvider))).RootObject;

        /// <summary>
        /// Each builder returns a new control for a single cell; the string argument is the row
        /// property that the cell binds to.
        /// </summary>
        public static object Build_1(IServiceProvider sp) => Kok(sp).SilmeButonuSablonu().Build(null);
        public static object Build_2(IServiceProvider sp) => Kok(sp).CreateCellText("KoduTxt");
        public static object Build_3(IServiceProvider sp) => Kok(sp).CreateCellEditor("KoduTxt");
        public static object Build_4(IServiceProvider sp) => Kok(sp).MusteriBaglantiSablonu("Adi").Build(null);
        public static object Build_5(IServiceProvider sp) => Kok(sp).SayiMetinSablonu("toparFakturaSiraNo").Build(null);
        public static object Build_6(IServiceProvider sp) => Kok(sp).SayiDuzenleyiciSablonu("toparFakturaSiraNo").Build(null);
        public static object Build_7(IServiceProvider sp) => Kok(sp).CreateCellText("Tel");
        public static object Build_8(IServiceProvider sp) => Kok(sp).CreateCellEditor("Tel");
        public static object Build_9(IServiceProvider sp) => Kok(sp).CreateCellText("CepTel");
        public static object Build_10(IServiceProvider sp) => Kok(sp).CreateCellEditor("CepTel");
        public static object Build_11(IServiceProvider sp) => Kok(sp).CreateCellText("EMail");
        public static object Build_12(IServiceProvider sp) => Kok(sp).CreateCellEditor("EMail");
        public static object Build_13(IServiceProvider sp) => Kok(sp).CreateCellText("rayon_ozi");
        public static object Build_14(IServiceProvider sp) => Kok(sp).CreateCellEditor("rayon_ozi");
        public static object Build_15(IServiceProvider sp) => Kok(sp).CreateWrappedCellText("sluj_Barkod_Bir");
        public static object Build_16(IServiceProvider sp) => Kok(sp).CreateCellCheckBox("isGenelHesabiEtkiliyor");
        public static object Build_17(IServiceProvider sp) => Kok(sp).CreateCellCheckBox("isSadeceNakitSatinAlabilir");
        public static object Build_18(IServiceProvider sp) => Kok(sp).CreateWrappedCellText("Adres");
        public static object Build_19(IServiceProvider sp) => Kok(sp).CreateCellEditor("Adres");
        public static object Build_20(IServiceProvider sp) => Kok(sp).CreateCellText("Adres_Koce");
        public static object Build_21(IServiceProvider sp) => Kok(sp).CreateCellEditor("Adres_Koce");
        public static object Build_22(IServiceProvider sp) => Kok(sp).CreateCellText("Adres_Jay");
        public static object Build_31(IServiceProvider sp) => Kok(sp).fnKopyalaYapistirSablonu_Ilk("OzelKod4");
        public static object Build_32(IServiceProvider sp) => Kok(sp).fnKopyalaYapistirSablonu_Ikinci("OzelKod5");
    }
}
