/*
 * Code-behind handlers for this UserControl: each one reads its vmPutevoyList_Sutun from the
 * sender's Tag through OrtElz.FromTag and passes the work to that view model or to its _baba.
 */
using Avalonia.Interactivity;
using Avalonia.Media;
using System;
using Is3.Converters;
using Avalonia.Controls;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using Avalonia.Input;

namespace Is3;

public partial class bskUc_SutunPutevoyList : UserControl
{
	public bskUc_SutunPutevoyList() { InitializeComponent(); }

	void Image_MouseDown(object sender, global::Avalonia.Input.PointerPressedEventArgs e)
    {
        vmPutevoyList_Sutun buModelVar = OrtElz.FromTag<vmPutevoyList_Sutun>(sender);

        // Removal goes through _baba, keyed by sampleUrn.Id_Urun, not through the column view
        // model itself.
        buModelVar._baba.fnSutun_Remove(buModelVar.sampleUrn.Id_Urun);
    }

    async void Tiklandi_OlcuSec(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        vmPutevoyList_Sutun buModelVar = OrtElz.FromTag<vmPutevoyList_Sutun>(sender);
        var lstOlculerVar = buModelVar.sampleUrn.slujUrunBu.lstOlculerHepsi;
        // An empty lstOlculerHepsi returns before the search is opened.
        if (lstOlculerVar.Count == 0) { return; }

        var valsVar = await Helper_Arama.fnBasitArama_ValsGeneric(lstOlculerVar, z => z.I_sluj_Adi);

        OrtElz.DoIfNotNull(valsVar, netije =>
        {
                buModelVar.fnSecildi_YeniEkOlcu(netije);
        });
    }
}
