/*
 * Lets the user pick a special code for slot 1 to 5 of the Urun or Kontragent in DataContext,
 * searching that slot's cached value list and storing the single chosen result.
 */
using Obnero.Ortak;
using AvaCommon;
using static Obnero.Ortak.Uzantilar;
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Is3.Islemler;


namespace Is3;


public partial class bskUcOzelKodlar : UserControl
{

	public bskUcOzelKodlar()
	{
		InitializeComponent();
	}


	private async void Tiklandi_SecOzelKod(object sender, RoutedEventArgs e)
	{
		string sst_tag = sender.FromTag<string>().SafeString();
		if (sst_tag == OrtElz.BOSH) return;
		// int.Parse throws on a non-numeric tag, so each button's Tag must hold a plain number.
		int _ozBuNo = int.Parse(sst_tag);
		if (_ozBuNo < 1 || _ozBuNo > 5) return;

		var urn = this.DataContext as Urun;
		var kag = this.DataContext as Kontragent;

		// Stays empty when DataContext is neither type; the callback then writes nothing.
		List<string> lst = [];
		if (urn != null)
		{
			lst = Kesh.urun_baska.dic_ozler[_ozBuNo];
		}
		else if (kag != null)
		{
			lst = Kesh.kagent_baska.dic_ozler[_ozBuNo];
		}

		await OrtElz.NetijeyleDo(Islemler.Helper_Arama.fnBasitArama_ValsString(lst), gelen =>
		{
			if (urn != null)
			{
				Islemler.Isl_Urun.slujFn_setOz(urn, _ozBuNo, gelen.TekSonuc_Yen);
			}
			else if (kag != null)
			{
				Islemler.Isl_KAgent.slujFn_setOz(kag, _ozBuNo, gelen.TekSonuc_Yen);
			}
		});
	}

}
