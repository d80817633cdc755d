/*
 * Imports and exports products (Urun) through Excel worksheets and holds the imported rows in
 * _oc_Urunler for the later steps. Export lets the user pick SKUs through a search, takes those
 * cached products in the order they were picked, and writes them through a report whose columns
 * come from the product import/export settings. Import reads worksheet rows into Urun objects and
 * resolves measure and currency names to ids through name maps. Any unknown names are collected;
 * if the user agrees they are created, and the import then ends with a message to read the file
 * again. After a successful read, codes can be assigned and the rows inserted one by one; only the
 * rows that failed stay in the collection.
 */
using Avalonia.Media;
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Islemler;
using Is3.JenerikExcelExport;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using AvaCommon;
using Parquet.Schema;
using SixLabors.ImageSharp.PixelFormats;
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
public class vmImpExp_Urun : vmBase
{
	/// <summary>
	/// Backing field for the imported rows. fnDo_ReadFromFile replaces it through the property so
	/// that a change notification is raised, while the other methods change its contents in place.
	/// </summary>
	ObservableCollection<Urun> oc_Urunler = new ObservableCollection<Urun>();
	public ObservableCollection<Urun> _oc_Urunler { get { return oc_Urunler; } set { oc_Urunler = value; OnPropertyChanged("_oc_Urunler"); } }


	/// <summary>
	/// Splits a barcode cell on ';', passes each piece through SafeString, drops pieces equal to
	/// BOSH and removes duplicates; for example "A;A;B" gives A and B. A cell with no ';' becomes
	/// one barcode, or none if it is BOSH after SafeString.
	/// </summary>
	public static ObservableCollection<string> fnParseBarcodes(string str)
	{
		ObservableCollection<string> xc = new ObservableCollection<string>();

		if (str != BOSH)
		{
			if (str.Contains(';'))
			{
				List<string> Lista = str.Split(';').Select((string bir) => SafeString(bir)).Where((string bir) => bir != BOSH).Distinct().ToList();
				fnAddList(xc, Lista);
			}
			else
			{
				str = SafeString(str);
				if (str != BOSH)
				{
					xc.Add(str);
				}
			}
		}

		return xc;
	}



	#region ### [ /ImpExp/ Antet Exportu Excele ] ###
	public static async Task fnDoExportToFile()
	{
		await OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.export_nowExporting);

		// The lambda lets the search return hint matches as well; the returned ids set the order
		// of the export.
		List<string> normal_ids = await Helper_Wpf.fnSearchForSku_Concrete(true, (AraPar_Urun par) => { par.allowHints = true; });
		if (isVarElemanBunda(normal_ids))
		{
			// Keeps only cached products whose Id was picked and sorts them by each id's position
			// in normal_ids, so the rows come out in the order they were picked.
			List<Urun> buListeyi = HelperJson.DerinKopyaJson_PagedListMethod(Kesh.Core.ver_LST_yi<Urun>().Where((Urun uno) => normal_ids.Contains(uno.Id)).OrderBy((Urun uno) => normal_ids.IndexOf(uno.Id)).ToList());
			if (isYokElemanBunda(buListeyi))
			{
				await isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.common_error_nothingToSaveToFile), detaylarGosterilsin: true);
				return;
			}

			// Only columns that have a bilgiExportEdici become report columns, in the order of the
			// settings list; each keeps its name and dataFormat.
			var lst = _ImportExportAyari.fnVerAyarUrunIcin().lst_sutuns;
			TekExcelRaporu<Urun> _bRapor = new TekExcelRaporu<Urun>(1, 1, true);
			foreach (var colu in lst)
				if (colu.bilgiExportEdici != null)
					_bRapor.fnEkleBilgiOkuyucu(colu.Name, null, colu.bilgiExportEdici, colu.dataFormat);
			
			lantafenStorageItem yolDosyanin = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
			// A null result means the save dialog was cancelled, so the wait window is closed and
			// nothing is written.
			if (yolDosyanin == null)
			{
				await OnZalsafenPlatform.fnBeklePenceresi_Stop();
				return;
			}

			await OnZalsafenPlatform.fnBeklePenceresi_Start();
			// The workbook is written on a thread-pool task; the result is then shown with its
			// details.
			await isHaltProcessingNeeded(await Task.Run(async () =>
			{
				return Helper_Epp.fnYazRaporuSyncfusion(_bRapor, await yolDosyanin.OpenWriteAsync(), buListeyi);
			}), detaylarGosterilsin: true);
		}
		// Reached both when the search returned no ids and after the file has been written.
		await OnZalsafenPlatform.fnBeklePenceresi_Stop();
	}

	/// <summary>
	/// Returns a result whose tag holds the parsed List&lt;Urun&gt;. A cancelled open dialog, or a
	/// refusal to create missing names, returns the fnCiktiHata_OzelDurumDevamEdilmesin failure.
	/// </summary>
	public static async Task<_IslemSonucu> fnDo_ReadFromFile_Inner(bool validateOlculeri = true, bool validateWalyutalary = true)
	{
		lantafenStorageItem yolDosyanin = await Helper_Excel.VerDosyaAdini_OpenIcin();
		if (yolDosyanin == null)
		{
			return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
		}

		await OnZalsafenPlatform.fnBeklePenceresi_Start();

		List<Urun> lstUruns = new List<Urun>();
		Dictionary<string, string> dicOlcuAdi2Idsi = new Dictionary<string, string>();
		Dictionary<string, string> dicDovuzAdi2Idsi = new Dictionary<string, string>();

		// Each measure name is entered both as read and in its fnToInvariantSinDiacritics form, so
		// a cell written without diacritics still resolves to the same id.
		Kesh.Core.ver_LST_yi<Olcu_Birimi>().ForEach(delegate (Olcu_Birimi bir)
		{
			string adi = SafeString(bir.Adi);
			string diakritiksiz = fnToInvariantSinDiacritics(adi);
			YoksaEkle(dicOlcuAdi2Idsi, adi, bir.Id);
			YoksaEkle(dicOlcuAdi2Idsi, diakritiksiz, bir.Id);
		});
		Kesh.Core.ver_LST_yi<Walyuta>().ForEach(delegate (Walyuta bir)
		{
			string adi2 = SafeString(bir.Adi);
			string diakritiksiz2 = fnToInvariantSinDiacritics(adi2);
			YoksaEkle(dicDovuzAdi2Idsi, adi2, bir.Id);
			YoksaEkle(dicDovuzAdi2Idsi, diakritiksiz2, bir.Id);
		});

		try
		{
			var ayar = _ImportExportAyari.fnVerAyarUrunIcin();

			Helper_Epp.ForSyncfusionExel rpr = Helper_Epp.verSyncfusionXlsIOfromFile(await yolDosyanin.OpenReadAsync());
			IWorksheet _ws = rpr.worksheet;

			// The header names must match the settings before any data is read; a mismatch ends
			// the import with that result.
			_IslemSonucu barlag = ayar._01_karsilastirSutunAdlarini(_ws);
			if (barlag.IsFailure) { return barlag; }
			List<List<string>> lst_yan = ayar._02_okuBilgileriFromExcel(_ws, 2);
			Urun buZBRFIRLK;
			HashSet<string> olculeriNf = new HashSet<string>();
			HashSet<string> dovuzleriNf = new HashSet<string>();
			// Maps each product type's display text from klYazi.UrunTipi to its enum value, so
			// column 23 is matched by that text. If two types had the same text, ToDictionary
			// would throw, and the catch below would report it.
			Dictionary<string, enUrunTipi> _dgTipleri = Enum.GetValues<enUrunTipi>().ToDictionary((enUrunTipi uno) => klYazi.UrunTipi(uno), (enUrunTipi uno) => uno);

			// Column indexes used per row: 1 code, 2 name, 3 main measure, 4 barcodes, 5–9 special
			// codes, 10 sale price, 11 purchase price, 12 extra measures JSON, 13 invoice order
			// number, 14–16 flags, 17 weight, 18 VAT, 19 currency, 20 minimum price, 21 properties
			// JSON, 22 fourth price, 23 type, 24 extenders JSON.
			foreach(var me in lst_yan)
			{
				buZBRFIRLK = new Urun()
				{
					KoduTxt = me[1],
					Adi = me[2],
				};

				string olcuAdyNf = me[3];
				string eksOlcee = me[12];

				// A row with an empty name is skipped before any validation, so its other cells
				// are never checked.
				if (buZBRFIRLK.Adi == BOSH) continue;

				if(validateOlculeri)
				{
					// An empty main measure fails the whole import rather than only this row.
					if (olcuAdyNf == BOSH)
					{
						barlag = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_ImpExp_harytlarynEsasyOlcegiBosBolmalyDaldir);
						if (barlag.IsFailure) { return barlag; }
					}
					buZBRFIRLK.OlcuBirimi = Isl_Urunler.fnFromAdi2Idsi(dicOlcuAdi2Idsi, olcuAdyNf);
					// An unknown name does not stop the loop; it is collected so every missing
					// measure can be listed together after all rows are read.
					if (OrtElz.isNoId(buZBRFIRLK.OlcuBirimi)) { olculeriNf.Add(olcuAdyNf); }

					// The extra measures JSON is parsed only when the cell is longer than 3
					// characters, so a cell such as "[]" (2 characters) is ignored.
					if (eksOlcee != BOSH && eksOlcee.Length > 3)
					{
						buZBRFIRLK.lst_EkOlculer = new ObservableCollection<EkOlcu>();
						var lstEksOlcu = HelperJson.Deserialize<List<_ImpExp_GosmacaOlceg>>(eksOlcee);
						buZBRFIRLK.sluj_impexp.EkOlculer = lstEksOlcu;
						foreach (var olceye in lstEksOlcu)
						{
							olceye.Measure = SafeString(olceye.Measure);
							if (olceye.Measure == BOSH)
							{
								barlag = _IslemSonucu.fnCiktiHata(buZBRFIRLK.Adi.Anx_CLN() + enYazilar.UI_Frm_ImpExp_gosmacaOlceginAdyBosBolmalyDaldir.ToYazi(false));
								return barlag;
							}
							// A ratio of zero or below is rejected; it must be greater than
							// zero.
							if (olceye.RatioToTheMainMeasure <= 0m)
							{
								barlag = _IslemSonucu.fnCiktiHata(buZBRFIRLK.Adi.Anx_CLN() + enYazilar.UI_Frm_ImpExp_ekOlcuTemelOrani0danBuyukOlacak.ToYazi(false));
								return barlag;
							}

							// The ratio is rounded by fnRoundTheNumber. An unknown measure name
							// still produces an entry, with the no-id value, and that name is
							// collected on the next line.
							EkOlcu _bone = new EkOlcu() { olcuId = Isl_Urunler.fnFromAdi2Idsi(dicOlcuAdi2Idsi, olceye.Measure), temeleOrani = olceye.RatioToTheMainMeasure.fnRoundTheNumber() };
							buZBRFIRLK.lst_EkOlculer.Add(_bone);

							if (OrtElz.isNoId(_bone.olcuId)) { olculeriNf.Add(olceye.Measure); }
							// An extra measure may not be the main measure itself. The ids are
							// compared only when both resolved.
							if (OrtElz.notNoId(_bone.olcuId) && OrtElz.notNoId(buZBRFIRLK.OlcuBirimi) && _bone.olcuId == buZBRFIRLK.OlcuBirimi)
							{
								barlag = _IslemSonucu.fnCiktiHata(buZBRFIRLK.Adi.Anx_CLN() + enYazilar.UI_Frm_ImpExp_gosmacaVeEsasyOlcegMenzeshBolmalyDaldir.ToYazi(false));
								return barlag;
							}
						}
					}
				}
				
				buZBRFIRLK.OzelKod1 = me[5];
				buZBRFIRLK.OzelKod2 = me[6];
				buZBRFIRLK.OzelKod3 = me[7];
				buZBRFIRLK.OzelKod4 = me[8];
				buZBRFIRLK.OzelKod5 = me[9];

				buZBRFIRLK.lst_Barkodlar = fnParseBarcodes(me[4]);
				// Prices are stored as absolute values, so "-12.5" becomes 12.5 before rounding. A
				// cell that does not parse leaves the default value.
				if (decimal.TryParse(me[10], out decimal _tsi)) { buZBRFIRLK.temelSatisFiyati = Math.Abs(_tsi).fnRoundTheNumber(); }
				if (decimal.TryParse(me[11], out decimal _tai)) { buZBRFIRLK.temelAlisFiyati = Math.Abs(_tai).fnRoundTheNumber(); }
				if (long.TryParse(me[13], out long _tsno)) { buZBRFIRLK.toparFakturaSiraNo = Math.Abs(_tsno); }

				buZBRFIRLK.isEksiyeGidebilir = Helper_Excel.Bool_From_Excel(me[14], true);
				buZBRFIRLK.IsPromo = Helper_Excel.Bool_From_Excel(me[15], false);
				buZBRFIRLK.isYaramlylykBar = Helper_Excel.Bool_From_Excel(me[16], false);

				// Unlike the prices, the weight is not made positive, only rounded.
				if (decimal.TryParse(me[17], out decimal _egdg)) { buZBRFIRLK.agramyGramda1esasyOlcegin = _egdg.fnRoundTheNumber(); }

				// VAT is kept only in the range [0, 100) and rounded to 2 places; for example 18
				// is kept, while 100, -5 or text give 0.
				if (decimal.TryParse(me[18], out decimal _kdv) && _kdv >= 0 && _kdv < 100){ buZBRFIRLK.kdv = _kdv.fnRoundTheNumber(2); }
				else { buZBRFIRLK.kdv = 0; }

				string dovuzAdi = me[19];
				if (!dovuzAdi.isBosh())
				{
					string _dvzId = Isl_Urunler.fnFromAdi2Idsi(dicDovuzAdi2Idsi, dovuzAdi);
					// An unresolved currency is collected only when validateWalyutalary is set;
					// otherwise idFiyatWalyutasy is simply left unset.
					if (_dvzId.isBosh())
					{
						if (validateWalyutalary) { dovuzleriNf.Add(dovuzAdi); }
					}
					else { buZBRFIRLK.idFiyatWalyutasy = _dvzId; }
				}

				if (decimal.TryParse(me[20], out decimal _tmx)) { buZBRFIRLK.minimumSatisFiyati = Math.Abs(_tmx).fnRoundTheNumber(); }
				buZBRFIRLK.lst_arbitraryPros = new ObservableCollection<Ikili<string, string>>(_ImportExportAyari.fnParseArbitraryPropsJson(me[21]));
				if (decimal.TryParse(me[22], out decimal _fp)) { buZBRFIRLK.price4th = Math.Abs(_fp).fnRoundTheNumber(); }

				string val_bandout = SafeString(me[23]);
				// The type is set only on an exact match of the display text. Extenders (column
				// 24) are read only for product groups, and a JSON that fails to parse gives null
				// and is ignored.
				if (val_bandout != BOSH && _dgTipleri.ContainsKey(val_bandout)) { buZBRFIRLK.gornusi = _dgTipleri[val_bandout].Degeri(); }
				if (buZBRFIRLK.gornusi == enUrunTipi.UrunGrubu.Degeri()) {
					string val_bandout2 = SafeString(me[24]);
					if (val_bandout2 != BOSH)
					{
						var _deses = HelperJson.Deserialize<List<SkuExtender>>(val_bandout2, fBasarisizIseNullReturn: true);
						if (_deses != null && _deses.isVarElemanBunda()) { buZBRFIRLK.sluj_impexp.lstExtenders = _deses; }
					}
				}

				lstUruns.Add(buZBRFIRLK);
			}
			// Missing measures are handled before currencies, so a file with both kinds needs two
			// read passes. Rows built so far carry no-id values, so after creating the names the
			// method returns a failure asking the user to read the file again instead of returning
			// rows.
			if (olculeriNf.isVarElemanBunda())
			{
				List<string> _isims_sirali = olculeriNf.OrderBy((string bir) => bir).ToList();
				string _f = enYazilar.UI_Frm_ImpExp_onceDbdeOlmayanOlculeriOlusturmakGerekli.ToYazi(false) + NEWLINE_DOUBLE + _isims_sirali.BirlestirToString(NEWLINE);
				if (!await OnZalsafenPlatform.MsgBox_WasYesClicked(_f, enYazilar.UI_Frm_ImpExp_dbdeOlmayanOlculerOtoOlusturulsunmu.ToYazi(false)))
				{
					return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
				}
				
				foreach (string tekOlcu in _isims_sirali)
				{
					if(!OrtElz.notNoId(Isl_Urunler.fnFromAdi2Idsi(dicOlcuAdi2Idsi, tekOlcu)))
					{
						Olcu_Birimi olc = new Olcu_Birimi() { Adi = tekOlcu, Bellik = enYazilar.UI_Frm_ImpExp_bellikImportdaOtoOlusturuldu.ToYazi(false) };
						barlag = await Isl_Ortak.Ekle(enAppPart.Basga_Import_Haryt, olc);
						if (barlag.IsFailure) { barlag.ErrorMessage = tekOlcu.Anx_CLN() + enYazilar.UI_Frm_ImpExp_olcuOlusturulamadi.Anx_CLN() + barlag.fnVerHataMesajini(); return barlag; }
					}
				}
				barlag = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_ImpExp_urunleriDosyadanYenidenOkutun);
				return barlag;
			}
			// Same flow as for measures: confirm, create each missing currency, then ask for a new
			// read.
			if (dovuzleriNf.isVarElemanBunda())
			{
				List<string> _isims_sirali = dovuzleriNf.OrderBy((string bir) => bir).ToList();
				string _f = enYazilar.UI_Frm_ImpExp_onceDbdeOlmayanDovuzleriOlusturmakGerekli.ToYazi(false) + NEWLINE_DOUBLE + _isims_sirali.BirlestirToString(NEWLINE);
				if (!await OnZalsafenPlatform.MsgBox_WasYesClicked(_f, enYazilar.UI_Frm_ImpExp_dbdeOlmayanOlculerOtoOlusturulsunmu.ToYazi(false)))
				{
					return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
				}

				foreach (string tekOlcu in _isims_sirali)
				{
					if (!OrtElz.notNoId(Isl_Urunler.fnFromAdi2Idsi(dicDovuzAdi2Idsi, tekOlcu)))
					{
						Walyuta dvz = new Walyuta() { Adi = tekOlcu, bellik = enYazilar.UI_Frm_ImpExp_bellikImportdaOtoOlusturuldu.ToYazi(false) };
						barlag = await Isl_Ortak.Ekle(enAppPart.Basga_Import_Haryt, dvz);
						if (barlag.IsFailure) { barlag.ErrorMessage = tekOlcu.Anx_CLN() + enYazilar.UI_Frm_ImpExp_dovuzOlusturulamadi.Anx_CLN() + barlag.fnVerHataMesajini(); return barlag; }
					}
				}
				barlag = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_ImpExp_urunleriDosyadanYenidenOkutun);
				return barlag;
			}
		}
		catch (Exception ert)
		{
			// Any exception inside the read, such as bad extra-measure JSON, becomes a failure
			// that includes the exception message.
			return _IslemSonucu.fnCiktiHata(enYazilar.common_error_fileContentCouldNotBeRead.ToYazi(false) + NEWLINE_DOUBLE + ert.Message);
		}
		await OnZalsafenPlatform.fnBeklePenceresi_Stop();
		// The parsed rows travel to the caller as the result's tag.
		return _IslemSonucu.verOlumluCevap().fnSetTag(lstUruns);
	}
	public async Task fnDo_ReadFromFile()
	{
		_IslemSonucu barlag = await fnDo_ReadFromFile_Inner();
		if (await isHaltProcessingNeeded(barlag, detaylarGosterilsin: true)) { return; }

		// Set through the property so that bound views see the new collection.
		_oc_Urunler = new ObservableCollection<Urun>(barlag.fnGetTag<List<Urun>>());
	}
	#endregion ### [ /ImpExp/ Antet Exportu Excele ] ###

	#region ### [ /ImportExport/ /Urun/ Ekrana Upsert Islemi ### ###

	/// <summary>
	/// Gives every loaded row a new code: prefix plus a sequence number padded to 6 digits, in
	/// collection order, overwriting the existing codes. Numbers with more than 6 digits are not
	/// padded.
	/// </summary>
	public async Task fnDo_YeniOtoKodVerUrunlere()
	{
		if(isYokElemanBunda(_oc_Urunler)) return;		
		// The cache is refreshed first so the prefix setting and the next free number are current.
		await Kesh.doRefreshCache(beSilent: true);
		string prefix = SafeString(Kesh.AyarBu.sluj_codePrefixFor_haryt);
		if (!prefix.EndsWith(OrtElz.MINUS.First())) { prefix += SafeString(OrtElz.MINUS); }
		// The length passed is the prefix length plus 5; for example a 3-character prefix gives 8.
		int _length = 7 + prefix.Length - 2;
		
		long _son = Isl_Urunler.fnGet_NextUrunNoOtomatikIcin(prefix, _length);

		foreach (var urru in _oc_Urunler)
		{
			// With _son = 42 the code is prefix + "000042"; the next row gets 43.
			urru.KoduTxt = prefix + _son.ToString().PadLeft(6, '0');
			_son++;
		}
	}

	#endregion ### [ /ImportExport/ /Urun/ Ekrana Upsert Islemi ### ###

	public async Task fnDo_AddToDatabase()
	{
		if (isYokElemanBunda(_oc_Urunler)) return;

		// The rows are inserted as copies, while the originals stay bound to the view. The lists
		// share order and count, so index i refers to the same product in both.
		var kopyasi = HelperJson.DerinKopyaJson_PagedListMethod(_oc_Urunler);

		_IslemSonucu barlag = await Kesh.doRefreshCache(beSilent: true);
		if (await isHaltProcessingNeeded(barlag, detaylarGosterilsin: true)) { return; }

		await OnZalsafenPlatform.fnBeklePenceresi_Start();

		// Maps each barcode to the products in this batch that carry it, so that barcodes shared
		// by two or more rows are found before anything is inserted.
		Dictionary<string, HashSet<Urun>> _gecirTarama = new Dictionary<string, HashSet<Urun>>();
		foreach (var item in _oc_Urunler)
		{
			if (!isYokElemanBunda(item.lst_Barkodlar))
			{
				foreach (var bk in item.lst_Barkodlar)
				{
					if (!_gecirTarama.ContainsKey(bk)) { _gecirTarama.Add(bk, new HashSet<Urun>()); }
					_gecirTarama[bk].Add(item);
				}
			}
		}
		if (_gecirTarama.Count > 0)
		{
			var _cakisiklar = _gecirTarama.Where(birAdet => birAdet.Value.Count > 1).ToList();
			string _f = enYazilar.UI_Frm_Fat_duplicateBarkodConflictUrunde.Anx_NL() + enYazilar.common_conflictCount.Anx_CLN().Anx(_cakisiklar.Count).Anx_NL().Anx_NL();
			// The message is built on every call but used only when at least one barcode is
			// shared; in that case each conflict is listed with its product names and the insert
			// stops.
			if (isVarElemanBunda(_cakisiklar))
			{
				foreach (var birisi in _cakisiklar)
				{
					string _fadyn = enYazilar.common_barcode_generally.Anx_CLN() + birisi.Key + TAB + enYazilar.common_skuProductSingular.Anx_CLN();
					foreach (Urun bar in birisi.Value) { _fadyn += bar.Adi + VIRGUL.SafeString().Anx_SPC(); }
					_f += _fadyn.Anx_NL();
				}

				barlag = _IslemSonucu.fnCiktiHata(_f);
				if (await isHaltProcessingNeeded(barlag, detaylarGosterilsin: false)) { return; }
			}
		}

		var _progressReporter = verIProgressReporter;

		int sayac = 0;
		while (sayac < kopyasi.Count)
		{
			await Isl_Ortak._After_Upsert<Urun>();
			var yen = kopyasi[sayac];
			var orj = _oc_Urunler[sayac];
			// Each row is inserted separately, so one failure marks only that copy and the loop
			// goes on.
			barlag = await Isl_Ortak.Ekle(enAppPart.Basga_Import_Haryt, yen);
			await _fnAzajykGarash();
			if (barlag.IsFailure)
			{
				yen.sluj_impexp.IsHataVar = true;
				yen.sluj_impexp.HataMesaji = barlag.fnVerHataMesajini();
			}
			else
			{
				yen.sluj_impexp.IsHataVar = false;
				if (orj.gornusi == enUrunTipi.UrunGrubu.Degeri() && orj.sluj_impexp.lstExtenders.isVarElemanBunda())
				{
					// Extenders are rebuilt with parentSku set to yen.Id as it stands after Ekle.
					// Deltas and sort order are stored as absolute values, and each sign is
					// carried by its direction field instead.
					yen.sluj_impexp.lstExtenders = orj.sluj_impexp.lstExtenders.Select(xtnd => new SkuExtender
					{
						parentSku = yen.Id,
						barcode = SafeString(xtnd.barcode),
						customSortOrder = Math.Abs(xtnd.customSortOrder),
						delta_4thPrice = Math.Abs(xtnd.delta_4thPrice),
						delta_basePurchasePrice = Math.Abs(xtnd.delta_basePurchasePrice),
						delta_baseSalePrice = Math.Abs(xtnd.delta_baseSalePrice),
						delta_minimumSalePrice = Math.Abs(xtnd.delta_minimumSalePrice),
						direction_4thPrice = xtnd.direction_4thPrice,
						direction_basePurchasePrice = xtnd.direction_basePurchasePrice,
						direction_baseSalePrice = xtnd.direction_baseSalePrice,
						direction_minimumSalePrice = xtnd.direction_minimumSalePrice,
						suffixfor_codetxt = SafeString(xtnd.suffixfor_codetxt),
						suffixfor_name = SafeString(xtnd.suffixfor_name),
					}).ToList();
					if (yen.sluj_impexp.lstExtenders.isVarElemanBunda())
					{
						// In the standalone build the cache is refreshed before the extenders are
						// added.
						if(isStandaloneVersion) { await Kesh.doRefreshCache(); }
						List<Ikili<_IslemSonucu, SkuExtender>> hatalar = new List<Ikili<_IslemSonucu, SkuExtender>>();
						foreach (var xtn in yen.sluj_impexp.lstExtenders)
						{
							barlag = await Isl_Ortak.Ekle(enAppPart.Kart_Haryt, xtn);
							if (barlag.IsFailure) { hatalar.Add(new Ikili<_IslemSonucu, SkuExtender>(barlag, xtn)); }
						}
						// Extenders that failed are removed from the copy's list, and the row is
						// marked as failed with all their messages joined.
						if (hatalar.isVarElemanBunda())
						{
							string hts = enYazilar.common_skuExtenderSingular.Anx_CLN().Anx_NL();
							foreach (var xtn in hatalar) { yen.sluj_impexp.lstExtenders.Remove(xtn.Value); hts = hts.Anx_NL().Anx(xtn.Key.fnVerHataMesajini()); }
							yen.sluj_impexp.IsHataVar = true;
							yen.sluj_impexp.HataMesaji = hts;
						}
					}
				}
			}
			// Reports the zero-based counter before it is incremented, so the last report for 10
			// rows shows 9 of 10.
			_progressReporter.Report(sayac + SLASH + kopyasi.Count);
			sayac++;
		}
		// Copies the error state from each copy back onto the displayed row at the same index.
		for (int i = 0; i < kopyasi.Count; i++)
		{
			_oc_Urunler[i].sluj_impexp.IsHataVar = kopyasi[i].sluj_impexp.IsHataVar;
			_oc_Urunler[i].sluj_impexp.HataMesaji = kopyasi[i].sluj_impexp.HataMesaji;
		}

		var lst_hatalar = _oc_Urunler.Where(bir => bir.sluj_impexp.IsHataVar == true).ToList();
		var lst_tamam = _oc_Urunler.Where(bir => !bir.sluj_impexp.IsHataVar == true).ToList();
		// The collection is emptied so that only failed rows come back to it, which lets the user
		// correct them and insert them again; successful rows leave the view.
		_oc_Urunler.Clear();
		if(isStandaloneVersion) { await Kesh.doRefreshCache(); }
		await OnZalsafenPlatform.fnBeklePenceresi_Stop();

		if (lst_hatalar.isVarElemanBunda())
		{
			fnAddList(_oc_Urunler, lst_hatalar);
			barlag = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_ImpExp_UrunlerinBazilariEklenemedi.Anx_SPC()
				+ lst_hatalar.Count + NEWLINE_DOUBLE
				+ enYazilar.UI_Frm_ImpExp_EklenenUrunSayisi.Anx_SPC() + lst_tamam.Count);

			await isHaltProcessingNeeded(barlag, detaylarGosterilsin: true);
			return;
		}
		else
		{
			// When no row failed, the user only sees the total count of inserted rows.
			await OnZalsafenPlatform.MsgBox_Basit(enYazilar.UI_Frm_ImpExp_UrunlerinHepsiEklendi.ToYazi(false) + NEWLINE_DOUBLE + enYazilar.common_countNumberOfItems.Anx_CLN() + lst_tamam.Count());
			return;
		}
	}


}
