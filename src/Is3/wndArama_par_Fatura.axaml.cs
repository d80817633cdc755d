/*
 * Invoice search-parameter panel whose click handlers run lookups and write the chosen values into
 * the parameter object held as its DataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Obnero.Ortak;
using Is3.Islemler;
using Is3.VMler;
using Is3.Tipler;
using static Is3.Islemler.Helper_Arama;


namespace Is3;

public partial class wndArama_par_Fatura : UserControl
{
	/// <summary>
	/// Null when the DataContext is any other type.
	/// </summary>
	_AraPar_OrtakFatKasa? par => DataContext as _AraPar_OrtakFatKasa;
	public wndArama_par_Fatura()
	{
		InitializeComponent();
	}
	private async void TiklandiSearchSubtype(object? sender, EventArgs e)
	{
		// Bütün subtypelerim bunlar. 
		List<Ikili<string, string>> yenListe = TiplerCols.lst_FaturaSubtypes.Select(bir => new Ikili<string, string>(bir.Id, bir.Yazi)).ToList();
		OrtElz.DoIfNotNull(await Helper_Arama.fnBasitAramaYap(neAraniyor.arbitraryIkili, true, null, innerPar =>
		{
			// Seeds the generic search with the subtype Id/text pairs built above.
			innerPar.fnConvertTo<AraPar_JenerikFromIkiliList>().lstPossibleVals = yenListe;
		}), gzl =>
		{
			// When everything was selected, every subtype Id from yenListe is stored instead of
			// the returned list.
			if (gzl.sonucTipi == enAramaSonucu.hepsiSecildi)
				par.tapylan_subtypes = new Bulunanlar<AraPar_JenerikFromIkiliList>().fnSetCokluSecim(yenListe.Select(uno => uno.Key).ToList());
			else
				par.tapylan_subtypes = new Bulunanlar<AraPar_JenerikFromIkiliList>().fnSetCokluSecim(gzl.GenelSonucListesi);
		});
	}
	private async void Tiklandi_Search_BellikHashtag(object? sender, RoutedEventArgs e)
	{
		// Only a string result is assigned; any other result leaves fatBelligi unchanged.
		if (await vmFatura.Tiklandi_GozleBellikHashtag(OrtElz.LongNoId) is string gelen)
			par.fatBelligi = gelen;
	}
}
