using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.JenerikExcelExport;
using Obnero.Ortak;
using AvaCommon;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static Obnero.Ortak.OrtElz;
using static Obnero.Ortak.UzantilarOrtak;
using static Obnero.Ortak.Uzantilar_String;

namespace Is3.VMler;
/// <summary>
/// View model for importing customers from a spreadsheet into an editable list, assigning codes,
/// saving them, and exporting customers out; the customer counterpart of vmImpExp_Urun, over the
/// columns of _ImportExportAyari.fnVerAyarMustIcin.
/// </summary>
public class vmImpExp_KAg : vmBase
{
	ObservableCollection<Kontragent> oc_Mustler = new ObservableCollection<Kontragent>();
	public ObservableCollection<Kontragent> _oc_Mustler { get { return oc_Mustler; } set { oc_Mustler = value; OnPropertyChanged("_oc_Mustler"); } }

	/// <summary>
	/// Exports every customer to an XLSX file; with sonDurumlariyla each row also carries its
	/// balance, as one total or, with hesaplaraGore, one line for each book.
	/// </summary>
	public static async Task fnDo_ExportToFile(bool sonDurumlariyla, bool hesaplaraGore)
	{
		await OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.export_nowExporting);

		List<Kontragent> buListeyi = HelperJson.DerinKopyaJson_PagedListMethod(Kesh.Core.ver_LST_yi<Kontragent>().OrderBy(uno => uno.KoduTxt).ToList());
		if (isYokElemanBunda(buListeyi))
		{
			await OnZalsafenPlatform.fnBeklePenceresi_Stop();
			await isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.common_error_nothingToSaveToFile), detaylarGosterilsin: true);
			return;
		}
		if (sonDurumlariyla)
		{
			var durumlar = await Task.Run(() => _rprMust_Kop.fnHesapla_Sin_Harekets(new _rprMust_Kop._rprMust_Kop_HesaplaParams() { isGenelHesabiEtklimeyenlerHesaplansin = true }));
			foreach (var must in buListeyi)
			{
				// A customer with no computed balance keeps the SonDurumu it already had. With
				// hesaplaraGore off, only the entry under CouchNoId is written.
				if (!durumlar.TryGetValue(must.Id, out _rprMust_Kop durum)) continue;
				must.sluj_impexp.SonDurumu = hesaplaraGore ? durum.SonDurum_Yaziyla_AyriSatirlardaHesaplar : durum[CouchNoId];
			}
		}

		TekExcelRaporu<Kontragent> _bRapor = new TekExcelRaporu<Kontragent>(1, 1, true);
		foreach (var colu in _ImportExportAyari.fnVerAyarMustIcin().lst_sutuns)
			if (colu.bilgiExportEdici != null)
				_bRapor.fnEkleBilgiOkuyucu(colu.Name, null, colu.bilgiExportEdici, colu.dataFormat);

		lantafenStorageItem yolDosyanin = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
		// A cancelled save dialog ends quietly, with no message.
		if (yolDosyanin == null)
		{
			await OnZalsafenPlatform.fnBeklePenceresi_Stop();
			return;
		}
		await isHaltProcessingNeeded(await Task.Run(async () =>
		{
			return Helper_Epp.fnYazRaporuSyncfusion(_bRapor, await yolDosyanin.OpenWriteAsync(), buListeyi);
		}), detaylarGosterilsin: true);
		await OnZalsafenPlatform.fnBeklePenceresi_Stop();
	}

	/// <summary>
	/// Reads customers from a spreadsheet laid out as fnVerAyarMustIcin and returns them as the
	/// result tag; rows without a name are skipped.
	/// </summary>
	public static async Task<_IslemSonucu> fnDo_ReadFromFile_Inner()
	{
		lantafenStorageItem yolDosyanin = await Helper_Excel.VerDosyaAdini_OpenIcin();
		if (yolDosyanin == null)
		{
			return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
		}

		await OnZalsafenPlatform.fnBeklePenceresi_Start();
		List<Kontragent> lstMustler = new List<Kontragent>();
		try
		{
			var ayar = _ImportExportAyari.fnVerAyarMustIcin();
			Helper_Epp.ForSyncfusionExel rpr = Helper_Epp.verSyncfusionXlsIOfromFile(await yolDosyanin.OpenReadAsync());
			IWorksheet _ws = rpr.worksheet;

			// A header mismatch closes the wait window and returns its own result.
			_IslemSonucu barlag = ayar._01_karsilastirSutunAdlarini(_ws);
			if (barlag.IsFailure) { await OnZalsafenPlatform.fnBeklePenceresi_Stop(); return barlag; }
			List<List<string>> lst_yan = ayar._02_okuBilgileriFromExcel(_ws, 2);

			foreach (var me in lst_yan)
			{
				// The indexes follow the column order of fnVerAyarMustIcin, and me[0] is never
				// read. A row with fewer than 24 cells throws, and the catch below then fails the
				// whole file.
				Kontragent must = new Kontragent()
				{
					KoduTxt = me[1],
					Adi = me[2],
					Tel = me[3],
					CepTel = me[4],
					EMail = me[5],
					Adres = me[6],
					Adres_Koce = me[7],
					Adres_Jay = me[8],
					Adres_Korpus = me[9],
					Adres_Kwartira = me[10],
				};
				// A row whose name equals BOSH is dropped before any other cell is parsed.
				if (must.Adi == BOSH) continue;

				// A negative number is stored as its absolute value, so -42 becomes 42.
				// long.MinValue has no absolute value, so Math.Abs throws and the whole read
				// fails.
				if (long.TryParse(me[11], out long _tsno)) { must.toparFakturaSiraNo = Math.Abs(_tsno); }
				must.sluj_impexp.SonDurumu = me[12];
				must.isIsgar = Helper_Excel.Bool_From_Excel(me[13], false);
				must.rayon_ozi = SafeString(me[14]);
				// Coordinates that do not parse keep their defaults, and parsing follows the
				// current culture.
				if (decimal.TryParse(me[15], out decimal _lat)) { must.gps_latitude = _lat; }
				if (decimal.TryParse(me[16], out decimal _lon)) { must.gps_longitude = _lon; }
				must.lst_arbitraryPros = new ObservableCollection<Ikili<string, string>>(_ImportExportAyari.fnParseArbitraryPropsJson(me[17]));
				must.OzelKod1 = me[18];
				must.OzelKod2 = me[19];
				must.OzelKod3 = me[20];
				must.OzelKod4 = me[21];
				must.OzelKod5 = me[22];
				must.lst_Barkodlar = vmImpExp_Urun.fnParseBarcodes(me[23]);

				lstMustler.Add(must);
			}
		}
		catch (Exception ert)
		{
			await OnZalsafenPlatform.fnBeklePenceresi_Stop();
			return _IslemSonucu.fnCiktiHata(enYazilar.common_error_fileContentCouldNotBeRead.ToYazi(false) + NEWLINE_DOUBLE + ert.Message);
		}
		await OnZalsafenPlatform.fnBeklePenceresi_Stop();
		return _IslemSonucu.verOlumluCevap().fnSetTag(lstMustler);
	}

	public async Task fnDo_ReadFromFile()
	{
		_IslemSonucu barlag = await fnDo_ReadFromFile_Inner();
		if (await isHaltProcessingNeeded(barlag, detaylarGosterilsin: true)) { return; }

		// This replaces the whole list, so customers listed before are dropped.
		_oc_Mustler = new ObservableCollection<Kontragent>(barlag.fnGetTag<List<Kontragent>>());
	}

	/// <summary>
	/// Gives every listed customer a new code the way the customer card does (vmKAgent.fn_yeni_kod),
	/// one after another, so each takes the next free number.
	/// </summary>
	public async Task fnDo_YeniOtoKodVerKAglara()
	{
		if (isYokElemanBunda(_oc_Mustler)) return;
		string prefix = SafeString(Kesh.AyarBu.sluj_codePrefixFor_musderi);
		// From here on the prefix always ends with the first character of MINUS.
		if (!prefix.EndsWith(OrtElz.MINUS.First())) { prefix += SafeString(OrtElz.MINUS); }
		// The second argument grows with the prefix: for "AB-" it is 6 + 3 - 2 = 7.
		long _son = Isl_Kontr.fnGet_NextMusteriNoOtomatikIcin(prefix, 6 + prefix.Length - 2);
		foreach (var must in _oc_Mustler)
		{
			// The number is padded to five digits but never cut. With prefix "AB-", 42 gives
			// "AB-00042" and 123456 gives "AB-123456".
			must.KoduTxt = prefix + _son.ToString().PadLeft(5, '0');
			_son++;
		}
	}

	/// <summary>
	/// Saves the listed customers one at a time, records each failure on its row, and then leaves
	/// only the failed rows in the list.
	/// </summary>
	public async Task fnDo_AddToDatabase()
	{
		if (isYokElemanBunda(_oc_Mustler)) return;

		var kopyasi = HelperJson.DerinKopyaJson_PagedListMethod(_oc_Mustler.ToList());
		_IslemSonucu barlag = await Kesh.doRefreshCache(beSilent: true);
		if (await isHaltProcessingNeeded(barlag, detaylarGosterilsin: true)) { return; }

		await OnZalsafenPlatform.fnBeklePenceresi_Start();
		for (int sayac = 0; sayac < kopyasi.Count; sayac++)
		{
			var yen = kopyasi[sayac];
			barlag = await Isl_Ortak.Ekle(enAppPart.Basga_Import_Musderi, yen);
			// Errors go back by index into _oc_Mustler while kopyasi is being saved, so the two
			// lists must keep the same order and count through the loop. Setting BOSH on success
			// is what the count below relies on.
			_oc_Mustler[sayac].sluj_impexp.HataMesaji = barlag.IsFailure ? barlag.fnVerHataMesajini() : BOSH;
		}

		var lst_hatalar = _oc_Mustler.Where(bir => bir.sluj_impexp.HataMesaji != BOSH).ToList();
		int tamamSayisi = _oc_Mustler.Count - lst_hatalar.Count;
		// The list is emptied and refilled with the failed rows only, so they can be corrected and
		// saved again.
		_oc_Mustler.Clear();
		// Only the standalone version refreshes the cache a second time.
		if (isStandaloneVersion) { await Kesh.doRefreshCache(); }
		await OnZalsafenPlatform.fnBeklePenceresi_Stop();

		if (lst_hatalar.isVarElemanBunda())
		{
			fnAddList(_oc_Mustler, lst_hatalar);
			await isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_ImpExp_MusterilerinBazilariEklenemedi.Anx_SPC()
				+ lst_hatalar.Count + NEWLINE_DOUBLE
				+ enYazilar.UI_Frm_ImpExp_EklenenMusteriSayisi.Anx_SPC() + tamamSayisi), detaylarGosterilsin: true);
			return;
		}
		await OnZalsafenPlatform.MsgBox_Basit(enYazilar.UI_Frm_ImpExp_MusterilerinHepsiEklendi.ToYazi(false) + NEWLINE_DOUBLE + enYazilar.common_countNumberOfItems.Anx_CLN() + tamamSayisi);
	}
}
