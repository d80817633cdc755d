/*
 * Lets a user pick one report type, edit its parameters, run the calculation, and then print the
 * result or save it as a spreadsheet. Setting TipRaporun replaces the parameter object with the
 * defaults from the report-type descriptor and rebuilds the parameter UI through a callback.
 * Commands this class does not handle are passed on to that parameter object. fnHesapla validates
 * and checks the licence, stores the result in NETIJE, and shows the results panel. Printing and
 * export both go through _fnExcel_TempFile. It takes the column layout from
 * _fnExcelReport_FirstPage, adds header lines and extra sheets for the report type, and writes the
 * rows into a Syncfusion XlsIO workbook on a background task. A separate static path exports the
 * invalid invoices or cash transactions found by a one-month search.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Is3.Islemler.Raporlar;
using Is3.JenerikExcelExport;
using Obnero.Ortak;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using _is = Obnero.Ortak;
using Evletec.JenerikExcelExport;

namespace Is3.VMler
{
	/// <summary>
	/// View model for a single report screen. The UI sets TipRaporun and the two callbacks, then
	/// calls fnHesapla and the commands. All state read by print and export is NETIJE, which the
	/// last successful calculation filled.
	/// </summary>
	public class vmRapor_TEK : vmBase
	{
		/// <summary>
		/// Result of the last calculation. Print and export read its parHesaplama and row lists,
		/// and both refuse to run while it or its parHesaplama is null.
		/// </summary>
		vmRapor_Base._HesaplamaSonucu _NETIJE;
		/// <summary>
		/// Parameter object of the current report type. It is replaced on every type change and on
		/// the Temizle command, and it receives every command this class does not handle itself.
		/// </summary>
		vmRapor_Base _GecerliKomutHedefi;
		/// <summary>
		/// Backing field for the flag that shows the results panel. Only fnHesapla sets it, and
		/// only to true after a successful run.
		/// </summary>
		bool _IsResultsPanelVisible;

		public vmRapor_Base._HesaplamaSonucu NETIJE
		{
			get => _NETIJE;
			set { _NETIJE = value; OnPropertyChanged(nameof(NETIJE)); }
		}
		public vmRapor_Base GecerliKomutHedefi
		{
			get => _GecerliKomutHedefi;
			set { _GecerliKomutHedefi = value; OnPropertyChanged(nameof(GecerliKomutHedefi)); }
		}
		public bool IsResultsPanelVisible
		{
			get => _IsResultsPanelVisible;
			set { _IsResultsPanelVisible = value; OnPropertyChanged(nameof(IsResultsPanelVisible)); }
		}

		/// <summary>
		/// Called after a successful calculation with the parameter object that produced NETIJE, so
		/// the UI can build the result view for it.
		/// </summary>
		public Action<vmRapor_Base> fnOlusturNetijePanelini { get; set; }
		/// <summary>
		/// Called by the TipRaporun setter after the parameters have been replaced, so the
		/// parameter UI is rebuilt against the new object and not the old one.
		/// </summary>
		public Action fnSetUpParamsUI { get; set; }
		/// <summary>
		/// The setter raises the change first, then resets the parameters through fnTemizle, then
		/// asks the UI to rebuild. Because the parameters are replaced before fnSetUpParamsUI runs,
		/// the UI always binds to defaults of the new type.
		/// </summary>
		public _is.enAppPart TipRaporun
		{
			get => _TipRaporun;
			set
			{
				_TipRaporun = value;
				OnPropertyChanged(nameof(TipRaporun));
				fnTemizle();
				fnSetUpParamsUI?.Invoke();
			}
		}
		/// <summary>
		/// This field initializer does not run the setter, so GecerliKomutHedefi stays null until
		/// TipRaporun is set or Temizle runs. A calculation in that state returns the inner error
		/// from _fnHesapla_Inner.
		/// </summary>
		_is.enAppPart _TipRaporun = _is.enAppPart.Hasabat_Haryt__CONTAINER;

		public vmRapor_TEK()
		{
		}

		/// <summary>
		/// Asks the descriptor of the current report type for fresh default parameters. If the
		/// descriptor's default-params delegate is null, the null-conditional call yields null and
		/// GecerliKomutHedefi becomes null.
		/// </summary>
		void fnTemizle() => GecerliKomutHedefi = (vmRapor_Base)Is3.Islemler.BazDbInfo.descParcaProgramin.verDesc(TipRaporun).RaporJenerik_fnDefaultParams?.Invoke();


		/// <summary>
		/// Clear, export and print are handled here because they act on the whole screen and on
		/// NETIJE. Every other command goes to the current parameter object.
		/// </summary>
		public override async Task I_KomutIslet_Islet(Is3.Islemler.enKomutIslet hangiKomut)
		{
			switch (hangiKomut)
			{
				case Islemler.enKomutIslet.Baska_Temizle: fnTemizle(); break;

				case Islemler.enKomutIslet.Baska_ExceleExport: await fnExcele(); break;
				case Islemler.enKomutIslet.Baska_Print: await fnPrint(); break;

				// Commands such as search or selection inside the parameters are resolved by the
				// parameter object for the active report type.
				default: await GecerliKomutHedefi.I_KomutIslet_Islet(hangiKomut); break;
			}
		}

		/// <summary>
		/// Public entry for the calculate action. The work is done in _fnHesapla_Inner. This
		/// wrapper only decides, from that result, whether the result panel is built and shown.
		/// </summary>
		public async Task fnHesapla()
		{
			var ne = await _fnHesapla_Inner();
			// When the helper answers true for the inner result, the method stops here. The panel
			// callback is not run and the visibility flag keeps its old value.
			if (await _is.UzantilarOrtak.isHaltProcessingNeeded(ne, true)) return;

			// Passes the parameters stored inside the result, not GecerliKomutHedefi, so the panel
			// matches the data actually calculated even if the parameters were swapped later.
			fnOlusturNetijePanelini?.Invoke(NETIJE?.parHesaplama);
			IsResultsPanelVisible = true;
		}

		/// <summary>
		/// Validation and calculation run in a fixed order: a null-parameter check, a wait window,
		/// the shared pre-check for the report type, the parameter object's own check, and the
		/// licence check. Each failure returns its result at once, and later steps do not run. Only
		/// after all of them pass is NETIJE replaced, so a failed run leaves the previous result in
		/// place for print and export.
		/// </summary>
		async Task<_is._IslemSonucu> _fnHesapla_Inner()
		{
			// Without a parameter object there is nothing to calculate. The error text is prefixed
			// with this method's name followed by a colon.
			if (GecerliKomutHedefi == null)
				return _is._IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_CLN(nameof(_fnHesapla_Inner)) + enYazilar.rpr_innerHata_gecerliKomutHedefiIsNull.ToYazi());

			// Opens the wait window with the "preparing to calculate" text before the slower
			// checks begin.
			await _is.OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.rpr_hasaplamakUcinTayynlykGorulyar);

			// The shared pre-check takes only the report type and a false flag. It runs before the
			// parameter object's own validation.
			var mal = await vmRapor_Base.fnBeforeHesapla(TipRaporun, false);
			if (mal.IsFailure) return mal;

			// The parameter object's own check, for example for a required selection.
			var isNoError = GecerliKomutHedefi.fnIsHesaplanabilir();
			if (isNoError.IsFailure) return isNoError;

			// Licence check with a false flag. A failing licence stops the calculation like any
			// validation error.
			isNoError = await Isl_Ortak.Lisans.fnKontrolEtLisansi(false);
			if (isNoError.IsFailure) return isNoError;

			// Extra warning for the product-flow report. If at least one selected product has a
			// non-zero dostawkaProsent, the products whose value is zero or negative are counted
			// and reported. Example: selected products with values 5, 0 and -2 make the first Any
			// true, and the second finds two products, so the message carries the count 2. All
			// zeros or all positives give no message. The calculation continues in every case.
			if (this.TipRaporun == _is.enAppPart.Hasabat_Haryt_HarytlarynHereketi)
			{
				// Ids of the selected products go into a HashSet so that the filter below tests
				// membership in constant time per product.
				var _hsHesaplamakIcin = new HashSet<string>(GecerliKomutHedefi.verAs<vmRapor_TEK_Par_Urun_MalAkisi>().Urunler.GenelSonucListesi);
				// This is a lazy query over the cached product list. Each Any and Where below
				// enumerates it again.
				var hsUrunler = Kesh.Core.ver_LST_yi<Urun>().Where(bir => _hsHesaplamakIcin.Contains(bir.Id));
				if (hsUrunler.Any(bir => bir.dostawkaProsent != 0))
				{
					if (hsUrunler.Any(bir => bir.dostawkaProsent <= 0))
					{
						// The ids are sorted with _Sirala for products and turned into display
						// names. Only the number of names is placed into the message text.
						var lstAdlar = Kesh._Sirala(hsUrunler.Where(bir => bir.dostawkaProsent <= 0).Select(bir => bir.Id), neAraniyor.Urun).Select(bir => Kesh.Get._iSlujAdi<Urun>(bir)).ToList();
						// The message is prefixed with the report title and a colon, so the user
						// can tell which report produced it.
						Islemler.HataBelirsiz.fnMesajEkle(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(BazDbInfo.descParcaProgramin.verDesc(TipRaporun).Title), Dil.klYazi.formatla(enYazilar.rpr_shunchaHarydynGoterimiYok, lstAdlar.Count)));
					}
				}
			}

			// Restarts the wait window without a text for the calculation phase.
			await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

			// The only place NETIJE is assigned. Setting it raises the change so bound views see
			// the new result.
			NETIJE = await vmRapor_Base.fnHesapla(GecerliKomutHedefi, TipRaporun);

			// Adds the "report calculated" message with the report title after the result is
			// stored.
			HataBelirsiz.fnMesajEkle(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.rpr_hesaplandiRapor), BazDbInfo.descParcaProgramin.verDesc(TipRaporun).Title));

			await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
			// A positive result tells fnHesapla to build and show the result panel.
			return _is._IslemSonucu.verOlumluCevap();
		}

		/// <summary>
		/// Prints the rows currently visible in the filtered view. The workbook is built with the
		/// direct-printing flag, then turned into bytes and sent to the print helper with the
		/// argument 1. The outcome is reported through onPrintResult with the report title.
		/// </summary>
		async Task fnPrint()
		{
			// This report type leaves print silently, while export shows an explicit error for the
			// same type.
			if (this.TipRaporun == _is.enAppPart.Hasabat_SuWagtkyYagday) return;

			// Nothing has been calculated, or the result has no parameters, so there is nothing to
			// print.
			if (NETIJE == null || NETIJE.parHesaplama == null)
			{
				await _is.UzantilarOrtak.isHaltProcessingNeeded(_is._IslemSonucu.fnCiktiHata(enYazilar.rpr_PrintEdilecekBilgiYok), true); return;
			}

			// The filtered view is read with null-conditional access. The check below stops the
			// method before a null view is used.
			var lcvNetije = NETIJE?.NetijeSetirlerFilterable?.ResultView;
			// Printing needs source rows, a filterable wrapper and at least one visible row. Any
			// one of these being empty shows the "nothing to print" error.
			if (NETIJE.NetijeSetirler.hasNoElements() || NETIJE.NetijeSetirlerFilterable == null || NETIJE.NetijeSetirlerFilterable.ResultView.hasNoElements())
			{
				await _is.UzantilarOrtak.isHaltProcessingNeeded(_is._IslemSonucu.fnCiktiHata(enYazilar.rpr_PrintEdilecekBilgiYok), true); return;
			}

			await _is.OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.common_pleaseWaitProcessingIsDone);
			// The last argument tells the builder whether a filter hid rows. Example: 120 source
			// rows with 30 visible gives true, and report types that test this flag leave out
			// header lines built from totals of all rows.
			var barlag = await _fnExcel_TempFile(this.TipRaporun, NETIJE.parHesaplama, lcvNetije, true, lcvNetije.Count != NETIJE.NetijeSetirlerFilterable.SourceCollection.Count);
			if (barlag.IsFailure)
			{
				await _is.UzantilarOrtak.isHaltProcessingNeeded(barlag, true);
				return;
			}

			// The workbook holder travels back inside the result tag set at the end of
			// _fnExcel_TempFile.
			var temel = barlag.fnGetTag<Helper_Epp.ForSyncfusionExel>();
			// Serialising and printing run on a thread-pool thread, so the calling thread stays
			// free while the printer is fed.
			barlag = await Task.Run(() => Helper_Excel.fnNetOffice_print_excel_bytes(Helper_Epp.GetAsByteArray(temel.workbook), 1));

			// When the print result calls for a halt, the reported text is the title, a colon and
			// the error message. Otherwise it is the title alone. The success flag is passed
			// either way.
			if (await _is.UzantilarOrtak.isHaltProcessingNeeded(barlag, true))
				Islemler.HataBelirsiz.onPrintResult(barlag.IsSuccess, BazDbInfo.descParcaProgramin.verDesc(TipRaporun).Title.Anx_CLN() + barlag.fnVerHataMesajini());
			else
				Islemler.HataBelirsiz.onPrintResult(barlag.IsSuccess, BazDbInfo.descParcaProgramin.verDesc(TipRaporun).Title);
		}

		/// <summary>
		/// Saves the full calculated result to a file the user picks. Unlike print, it uses the
		/// unfiltered NetijeSetirler list, so a filter in the result view does not reduce the
		/// exported rows.
		/// </summary>
		async Task fnExcele()
		{
			// This report type has no spreadsheet form, so export is refused with a dedicated
			// message.
			if (this.TipRaporun == _is.enAppPart.Hasabat_SuWagtkyYagday)
			{
				await _is.UzantilarOrtak.isHaltProcessingNeeded(_is._IslemSonucu.fnCiktiHata(enYazilar.common_error_thisReportCanNotBeSavedToExcelFile), true); return;
			}

			if (NETIJE == null || NETIJE.parHesaplama == null)
			{
				await _is.UzantilarOrtak.isHaltProcessingNeeded(_is._IslemSonucu.fnCiktiHata(enYazilar.rpr_Excele_KayitEdilecekBilgiYok), true); return;
			}

			// Export takes every calculated row and ignores any filter applied in the view.
			var lcvNetije = NETIJE.NetijeSetirler;
			// The parameter object decides whether the row list holds anything worth exporting.
			// For example, a report can keep its data outside this list.
			if (!NETIJE.parHesaplama.IsExportIcinBilgiVar(lcvNetije))
			{
				await _is.UzantilarOrtak.isHaltProcessingNeeded(_is._IslemSonucu.fnCiktiHata(enYazilar.rpr_Excele_KayitEdilecekBilgiYok), true); return;
			}

			// Opens a save dialog for an .xlsx file. A null result means the user chose no file,
			// and the method ends quietly.
			var dosya_adi = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX(null);
			if (dosya_adi == null) return;

			// The report type, parameters and rows are passed explicitly so the static export path
			// does not depend on this instance's state.
			await _fnExcele_Inner(this.TipRaporun, NETIJE.parHesaplama, dosya_adi, lcvNetije);
		}

		#region Excele


		/// <summary>
		/// Builds only the column layout and header lines of the first sheet for one report type.
		/// Rows are written later by the helper in _fnExcel_TempFile. Each branch tests its own
		/// report type and assigns rprJenerik. Types without a branch return null, and the birthday
		/// report also returns null for an empty list. In every branch the static rows placed here
		/// and in _fnExcel_TempFile stay below the first constructor argument of TekExcelRaporu.
		/// Keep that pattern when adding header lines.
		/// </summary>
		static TekExcelRaporu_Temel _fnExcelReport_FirstPage(enAppPart raporTipi, vmRapor_Base parHesaplama, IList lcvNetije, bool wereResultsFiltered = false)
		{
			TekExcelRaporu_Temel rprJenerik = null;
			var _jenerikPar = parHesaplama;

			if (raporTipi == _is.enAppPart.Hasabat_Musderi_BirMusderininHereketleri)
			{
				// The customer-movements layout reads nothing from parHesaplama. Because of that,
				// _fnExcel_TempFile can reuse it with null parameters for the per-customer sheets.
				// A parameter read added here would break that call.
				var rprNormal = new TekExcelRaporu<_rprMust_HareketTek>(7, 1, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.UI_EnUst_Raporlar_Must_TekMusteriHareketleri.ToYazi(), 2, 1, true, true);
				_ekleCompanyCode(rprNormal);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, nameof(enYazilar.common_type_generally), (biri) => biri.Tipi_Txt);
				rprNormal.fnEkleSutun_Date_TarihOnly((bir) => bir.Tarihi);
				rprNormal.fnEkleSutun_Date_SaatOnly((bir) => bir.Tarihi);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Hesap, (x) => x.hspId);
				// The debt cell shows the amount unless the row's effect is Add. The credit cell
				// shows it unless the effect is the enum's default value. Otherwise the cell gets
				// the blank string, so a row whose effect is neither fills both cells.
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.creditdebt_debt, nameof(enYazilar.creditdebt_debt), (biri) => biri.etkisiMuste != Desc.enEtki.Add ? biri.Miktar : _is.OrtElz.BOSH);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.creditdebt_credit, nameof(enYazilar.creditdebt_credit), (biri) => biri.etkisiMuste != default(Desc.enEtki) ? biri.Miktar : _is.OrtElz.BOSH);
				// Currency column: the name of the currency of the row's book, made safe for a
				// null name.
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_money_generally, nameof(enYazilar.common_money_generally), (biri) => Isl_Hesap.ver_adini_defterWalyutasinin(biri.hspId).SafeString());
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.rpr_MustIslems_DurumHarekettenSonra, nameof(enYazilar.rpr_MustIslems_DurumHarekettenSonra), (biri) => biri.sluj_HereketdenSonkyYagdayy);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, nameof(enYazilar.common_noteSingular_generally), (biri) => biri.Bellik);
				rprJenerik = rprNormal;
			}

			if (raporTipi == _is.enAppPart.Hasabat_Musderi_KopMusderininYagdaylary)
			{
				// Balances of many customers. It reads the chosen books, the optional columns and
				// the calculated per-book results from the multi-customer parameters.
				var par_Must_Cok = _jenerikPar.verAs<vmRapor_TEK_Par_Must_Cok>();
				var rprNormal = new TekExcelRaporu<_rprMust_Kop>(1, 1, true);
				_ekleCompanyCode(rprNormal);
				// The first column produced by the customer-info helper is kept so its width and
				// wrapping can be set when only one book is shown.
				var sut1 = rprNormal.fnEkleSutuns_MustInfo((satirTek) => satirTek.mustId).First();

				// The book defaults to CouchNoId. It becomes the selected book only when the book
				// search resolved to exactly one choice (tekSecildi).
				var lastTagDefter = _is.OrtElz.CouchNoId;
				if (par_Must_Cok.Depderler != null && par_Must_Cok.Depderler.sonucTipi == enAramaSonucu.tekSecildi) lastTagDefter = par_Must_Cok.Depderler.TekSonuc_Yen;
				// With a single book there are few balance columns, so the customer column is
				// widened to 64 and wrapped.
				if (_is.OrtElz.notNoId(lastTagDefter))
				{
					sut1.Width = 64;
					sut1.WrapText = true;
				}
				// Hidden text column with the part of the balance that comes from invoices with a
				// payment date.
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MustCok_YapylmalyWagtlyFakturalardanBergisi, nameof(enYazilar.UI_Rpr_MustCok_YapylmalyWagtlyFakturalardanBergisi), (satirTek) => satirTek.sluj_yapylmalyWagtlyFatlardanBergisi, Tipler._enCellDataFormat.Text).HideColumn();

				// Optional column listing what each customer's balance is made of. DoIfNotNull
				// turns wrapping on for the returned column.
				if (par_Must_Cok.fEkSutundaMustDurumunNeleredenOlusmusOldugunuGoster)
					_is.OrtElz.DoIfNotNull(rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MustCok_durumuNeleredenOlusmus, nameof(enYazilar.UI_Rpr_MustCok_durumuNeleredenOlusmus), (satirTek) =>
					{
						// An empty source list gives a blank cell. Otherwise each entry's
						// date-and-type text is joined with NEWLINE, so the cell shows one entry
						// per line.
						if (satirTek.lstDurumuNelerdenOlushmush.isYokElemanBunda()) return _is.OrtElz.BOSH;
						return satirTek.lstDurumuNelerdenOlushmush.Select(ayri => ayri.sluj_TarihVeTipBeraber).BirlestirToString(_is.OrtElz.NEWLINE);
					}), (hrktStn) => { hrktStn.WrapText = true; });

				// Optional address column, looked up from the cached Kontragent record of each
				// row.
				if (par_Must_Cok.doAddCustomerAddressToTheExcelExport)
					rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Agent_Adres, nameof(enYazilar.UI_Frm_Agent_Adres), (satirTek) => Isl_KAgent.sluj_fnVerAdresini(Kesh.Get.Tek<Kontragent>(satirTek.mustId)));
				if (par_Must_Cok.doAddCustomerPhonesToTheExcelExport)
					rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Agent_Telefon, nameof(enYazilar.UI_Frm_Agent_Telefon), (satirTek) =>
					{
						// The customer record is read once per row, and both phone fields are read
						// from it.
						var bs = Kesh.Get.Tek<Kontragent>(satirTek.mustId);
						// The variables are used as written: cep holds Tel and tel holds CepTel.
						// Both blank gives a blank cell. Both set gives the two joined by VIRGUL
						// in that order. Otherwise the non-blank one is used. Example: Tel "555"
						// and a blank CepTel give "555".
						var cep = bs.Tel.SafeString();
						var tel = bs.CepTel.SafeString();
						if (cep == _is.OrtElz.BOSH && tel == _is.OrtElz.BOSH) return _is.OrtElz.BOSH;
						if (cep != _is.OrtElz.BOSH && tel != _is.OrtElz.BOSH) return cep + _is.OrtElz.VIRGUL + tel;
						if (cep != _is.OrtElz.BOSH) return cep;
						return tel;
					});
				// The header is the salary label, a space, and the currency name in brackets. A
				// blank salary text is returned as the text, so the cell stays empty. Otherwise
				// the cell gets the numeric salary.
				if (par_Must_Cok.doAddSalaryColumnForEmployees)
					rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Isci_Maasi.ToYazi().Anx_SPC() + _is.OrtElz.inBrackets(_is.OrtElz.paraAdi), nameof(enYazilar.UI_Frm_Isci_Maasi), (satirTek) =>
					{
						var text_MaasInternal = satirTek.sluj_salary_string;
						if (text_MaasInternal == _is.OrtElz.BOSH) return text_MaasInternal;
						return satirTek.sluj_salary;
					});

				// Book ids in header order come from the calculated result held by the parameters,
				// not from lcvNetije.
				var HesaplamaSonucu = par_Must_Cok.HesaplamaSonucu;
				var siraliHesapIdleri = HesaplamaSonucu.siraliHesapIdleri_ForHeaders;
				foreach (string tekHsp in siraliHesapIdleri)
				{
					// One column per book. The id is the book label key followed by the book id,
					// so every book column has a distinct id.
					var pHeader = HesaplamaSonucu.sluj_ver_header(tekHsp);
					var pId = nameof(enYazilar.common_bookSingular) + tekHsp;
					var cols = rprNormal.fnEkleBilgiOkuyucu(pHeader, pId, (satirTek) =>
					{
						var huhn = satirTek.fnVerDurumu(tekHsp);
						// A zero balance is written as the MINUS constant instead of 0. Any other
						// balance is written as a number.
						if (huhn == 0) return _is.OrtElz.MINUS;
						return huhn;
					});
					// When only one book column exists it gets a fixed width of 24.56.
					if (siraliHesapIdleri.Count == 1) cols.Width = 24.56;
				}
				rprJenerik = rprNormal;
			}

			if (raporTipi == _is.enAppPart.Hasabat_Musderi_WagtyGecenTolegler)
			{
				// Overdue payments: company name, title and report date are placed on rows 1 to 3.
				var rprNormal = new TekExcelRaporu<_rprMust_WagtyGecenTolegler>(5, 1, true);
				rprNormal.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.UI_EnUst_Raporlar_Must_WagtyGecenTolegler.ToYazi(), 2, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.rpr_raporTarihi.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
				_ekleCompanyCode(rprNormal);
				// Customer code column, formatted by the row and forced to text so that codes made
				// of digits are not turned into numbers. Wrapping is on.
				rprNormal.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Kodu<Kontragent>(), nameof(enYazilar.common_label_codeOf) + nameof(enYazilar.common_customerSingular), (setir) => setir.fnFormatlaMustAdini(Kesh.Get._code<Kontragent>(setir.mustId))).formatAsText().fnWrap(true); ;
				rprNormal.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Adi<Kontragent>(), nameof(enYazilar.common_label_name) + nameof(enYazilar.common_customerSingular), (setir) => Kesh.Get._name<Kontragent>(setir.mustId)).formatAsText();
				// Customer-info columns with the false flag. The code and name columns were added
				// just before, separately.
				rprNormal.fnEkleSutuns_MustInfo((setir) => setir.mustId, false);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_Must_WagtyGecenTolegler_namaninBergisi, nameof(enYazilar.UI_Rpr_Must_WagtyGecenTolegler_namaninBergisi), (bir) => bir.sluj_Fatura);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.date_dateOfEvent_generally, nameof(enYazilar.date_dateOfEvent_generally), (bir) => bir.sluj_Tarihi);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.time_timeOfEvent, nameof(enYazilar.time_timeOfEvent), (bir) => bir.sluj_Saati).formatAsText();
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_bookSingular, nameof(enYazilar.common_bookSingular), (bir) => bir.sluj_Hesap).formatAsText();
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_Must_WagtyGecenTolegler_ToplamGecKalan, nameof(enYazilar.UI_Rpr_Must_WagtyGecenTolegler_ToplamGecKalan), (bir) => bir.JemiWagtyGecenToleg);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_money_generally, nameof(enYazilar.common_money_generally), (bir) => Isl_Hesap.ver_adini_defterWalyutasinin(bir.hesapId, true));
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_Must_WagtyGecenTolegler_ToplamGunGecKalan, nameof(enYazilar.UI_Rpr_Must_WagtyGecenTolegler_ToplamGunGecKalan), (bir) => bir.daysOverdue);
				rprJenerik = rprNormal;
			}

			// Birthdays. The layout is built only when rows exist, because the header takes
			// today's date from the first row. For an empty list the builder returns null, so
			// direct printing stops with the "cannot print this report directly" error.
			if (raporTipi == _is.enAppPart.Hasabat_Musderi_DoglanGunler && lcvNetije.hasElements())
			{
				var rprNormal = new TekExcelRaporu<_rprMust_DogumGunuTek>(3, 1, true);
				// The reference date comes from the first row's DateToday, not from the clock.
				var bugun = ((lcvNetije as IEnumerable<_rprMust_DogumGunuTek>).First()).DateToday;
				rprNormal.fnEkleStatikBilgi(enYazilar.common_birthdaysPlural.ToYazi(), 1, 1, true, true);
				// The second header line is the formatted date, the VIRGUL separator and the
				// found-items count taken from lcvNetije.Count.
				rprNormal.fnEkleStatikBilgi(UzantilarOrtak.FormatlaTarihi(bugun, false) + _is.OrtElz.VIRGUL + enYazilar.search_common_foundItemsCount.ToYazi().Anx_CLN() + lcvNetije.Count.ToString(), 2, 1, true, true);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Musteri, (row) => row.mustId);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_birthdaySingular, nameof(enYazilar.common_birthdaySingular), (x) => x.slujBirthday);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.rpr_mustDogumGunu_kacGunKaldiDogumGunune, nameof(enYazilar.rpr_mustDogumGunu_kacGunKaldiDogumGunune), (x) => x.slujDaysToBirthday);
				rprJenerik = rprNormal;
			}


			// Stock report and goods-remaining-from-customer report share one layout. The second
			// reads its stock settings from the nested kayitliPar of its own parameters.
			if (raporTipi == _is.enAppPart.Hasabat_Haryt_Ostatok || raporTipi == _is.enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany)
			{
				var parOstatok = _jenerikPar.verAs<vmRapor_TEK_Par_Urun_Ostatok>();
				if (raporTipi == _is.enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany) parOstatok = _jenerikPar.verAs<vmRapor_TEK_Par_Must_PrihodyndanGalan>().kayitliPar;

				// Permitted ids among the selected warehouses. When none come back, every cached
				// warehouse is used, ordered by display name. _Sirala then applies the ordering
				// used for warehouses.
				var depoListesi = Islemler.Terminal.fnVer_izinliListeyi(neAraniyor.Depo, parOstatok.Depolar);
				if (depoListesi.isYokElemanBunda()) depoListesi = Kesh.Core.ver_LST_yi<Depo>().OrderBy(bir => bir.I_sluj_Adi).Select(bir => bir.Id).ToList();
				depoListesi = Kesh._Sirala(depoListesi, neAraniyor.Depo);

				var _buRapor = new TekExcelRaporu<_rprUrun_OstatokStukda>(2, 1, true);
				// The overall result line is left out when a filter hid rows, because a filtered
				// print shows fewer rows than that summary describes.
				if (!wereResultsFiltered)
				{
					_buRapor.fnEkleStatikBilgi(enYazilar.common_result_generally.ToYazi().Anx_CLN() + parOstatok.netije_yaziyla, 1, 1, true, true);
				}

				_ekleCompanyCode(_buRapor);
				// Marker column with the ALTCIZGI header: PROBEL for ordinary rows and YILDIZ for
				// rows that are separate movements.
				_buRapor.fnEkleBilgiOkuyucu(_is.OrtElz.ALTCIZGI, "ALTCIZGI", x => !x.sluj_isAyriHareket ? _is.OrtElz.PROBEL : _is.OrtElz.YILDIZ);
				_buRapor.fnEkleSutun_CodeAndName(neAraniyor.Urun, (row) => row.Id_Urun);
				// Purchase price is shown only when the current terminal has the matching
				// permission. The same kind of check gates the minimum sale price below.
				if (_is.OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy)
					_buRapor.fnEkleBilgiOkuyucu(enYazilar.price_priceSingular_purchasePriceGenerally, nameof(enYazilar.price_priceSingular_purchasePriceGenerally), x => x.sluj_sluj_Fiyat_Alish, Tipler._enCellDataFormat.Decimal_2decimals);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.price_priceSingular_salePriceGenerally, nameof(enYazilar.price_priceSingular_salePriceGenerally), x => x.sluj_sluj_Fiyat_Satish, Tipler._enCellDataFormat.Decimal_2decimals);
				if (_is.OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy)
					_buRapor.fnEkleBilgiOkuyucu(enYazilar.price_skuCard_type_minimumSalePrice, nameof(enYazilar.price_skuCard_type_minimumSalePrice), x => x.sluj_sluj_Fiyat_MinimumSatish, Tipler._enCellDataFormat.Decimal_2decimals);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_money_generally, nameof(enYazilar.common_money_generally), x => _is.OrtElz.paraAdi);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_barcode_barcodeOfSelf, nameof(enYazilar.common_barcode_barcodeOfSelf), x => x.sluj_barkodu).formatAsText();
				// Hidden text column with all barcodes of the product joined by COLON.
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Urun_barkodlarinHepsi, nameof(enYazilar.UI_Frm_Urun_barkodlarinHepsi), x => x.urnBu.lst_Barkodlar.BirlestirToString(_is.OrtElz.COLON.SafeString())).formatAsText().HideColumn();

				// Adds five special-code columns for indexes 1 to 5, with ids
				// "UI_Frm_Urun_OzelKod1" to "UI_Frm_Urun_OzelKod5" and headers from fnOzelKodAdi.
				_is.OrtElz.DoForEach(Enumerable.Range(1, 5), ind => _buRapor.fnEkleBilgiOkuyucu(Dil.klYazi.fnOzelKodAdi(ind), "UI_Frm_Urun_OzelKod" + ind, x => Isl_Urun.slujFn_verOz(x.urnBu, ind)).formatAsText());

				// The hidden stock-difference column exists only when separate movements are off
				// and the difference option is on.
				if (!parOstatok.isAyriHareketlerOlsun && parOstatok.fOstatokDiffOlsun) _buRapor.fnEkleBilgiOkuyucu(enYazilar.difference_generally, nameof(enYazilar.difference_generally), x => x.sluj_ostatokTapawudy, Tipler._enCellDataFormat.Text).HideColumn();

				// No single warehouse chosen. The invoice and value columns are added, then a
				// warehouse-state column for CouchNoId, which covers all warehouses.
				if (_is.OrtElz.isNoId(parOstatok._sluj_id_depo))
				{
					_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_invoiceSingular_inboundDirection, nameof(enYazilar.common_invoiceSingular_inboundDirection), x => x.sluj_fatura_TarihVeKoduTxt);
					_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_UrunOstatok_hemmesiPulda, nameof(enYazilar.UI_Rpr_UrunOstatok_hemmesiPulda), x => x.sluj_toplam_Parayla);
					Helper_ExportExcel._EkleExcelRaporunaAyriDepoDurumlarini(_buRapor, _is.OrtElz.CouchNoId);

					// Only the plain stock report adds one state column per warehouse in
					// depoListesi order. The customer-goods variant keeps just the CouchNoId
					// column.
					if (raporTipi == _is.enAppPart.Hasabat_Haryt_Ostatok)
						foreach (var tekD in depoListesi)
							Helper_ExportExcel._EkleExcelRaporunaAyriDepoDurumlarini(_buRapor, tekD);
				}
				else
					Helper_ExportExcel._EkleExcelRaporunaAyriDepoDurumlarini(_buRapor, parOstatok._sluj_id_depo);

				rprJenerik = _buRapor;
			}
			// Stock comparison: product, barcode from the cache, price, warehouse, expected and
			// actual counts, count difference and price difference. The total price difference is
			// added as a header line in _fnExcel_TempFile.
			if (raporTipi == _is.enAppPart.Hasabat_Haryt_OstatokDenesdir)
			{
				var par = new TekExcelRaporu<_rprUrun_OstatokKarsilastirTekUrun>(2, 1, true);
				_ekleCompanyCode(par);
				par.fnEkleSutun_CodeAndName(neAraniyor.Urun, (row) => row.Id_Urun);
				par.fnEkleBilgiOkuyucu(enYazilar.common_barcode_barcodeOfSelf, nameof(enYazilar.common_barcode_barcodeOfSelf), (x) => Kesh.Get._barcode(x.Id_Urun)).formatAsText();
				par.fnEkleBilgiOkuyucu(enYazilar.price_priceSingular_generally, nameof(enYazilar.price_priceSingular_generally), (x) => x.FiyatAnaOlcuBiri);
				par.fnEkleBilgiOkuyucu(enYazilar.common_warehouseSingular, nameof(enYazilar.common_warehouseSingular), (x) => x.sluj_Depo);
				par.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_UrunOstatokDenesdir_bolmalySany, nameof(enYazilar.UI_Rpr_UrunOstatokDenesdir_bolmalySany), (x) => x.sluj_Sayi_OlmasiGereken);
				par.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_UrunOstatokDenesdir_nacesiBar, nameof(enYazilar.UI_Rpr_UrunOstatokDenesdir_nacesiBar), (x) => x.sluj_Sayi_VarOlan);
				par.fnEkleBilgiOkuyucu(enYazilar.difference_generally, nameof(enYazilar.difference_generally), (x) => x.sluj_Sayi_Fark);
				par.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_UrunOstatokDenesdir_bahaTapawudy, nameof(enYazilar.UI_Rpr_UrunOstatokDenesdir_bahaTapawudy), (x) => x.FiyatFark);

				rprJenerik = par;
			}

			// Product flow. The company name and the totals line go on rows 1 and 2 in
			// _fnExcel_TempFile, and only when the results were not filtered.
			if (raporTipi == _is.enAppPart.Hasabat_Haryt_HarytlarynHereketi)
			{
				var _buRapor = new TekExcelRaporu<_rprUrun_MalAkisi>(8, 1, true);
				var srg = _jenerikPar.verAs<vmRapor_TEK_Par_Urun_MalAkisi>();
				_buRapor.fnEkleStatikBilgi(enYazilar.rpr_raporTarihi.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
				_ekleCompanyCode(_buRapor);
				_buRapor.fnEkleSutun_CodeAndName(neAraniyor.Urun, (row) => row.urunId);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_barcode_barcodeOfSelf, nameof(enYazilar.common_barcode_barcodeOfSelf), (x) => x.urnBu.sluj_Barkod_Bir).formatAsText().HideColumn();
				// Hidden month column taken from the movement date, for grouping in the
				// spreadsheet.
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.date_generally_month, nameof(enYazilar.date_generally_month), (x) => x.Tarihi.Month).HideColumn();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.date_dateOfEvent_generally, nameof(enYazilar.date_dateOfEvent_generally), (bir) => bir.Tarihi, Tipler._enCellDataFormat.Date_dd_MM_yyyy);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_time_generally, nameof(enYazilar.common_time_generally), (bir) => UzantilarOrtak.FormatlaSaati(bir.Tarihi, false)).formatAsText();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, nameof(enYazilar.common_type_generally), (bir) => bir.sluj_FaturaTipi);

				// Scans every row. The percent and sum columns for the difference from the base
				// sale price are added only if at least one row has a non-zero total difference.
				// If every row has 0, neither column appears.
				if (((from bir in lcvNetije.Cast<_rprUrun_MalAkisi>() where bir.temelSatisFiyataGoreFark_Toplam != 0 select bir).Any()))
				{
					var inv = Dil.klYazi.Anx_SPC(enYazilar.difference_generally) + _is.OrtElz.inBrackets(_is.OrtElz.YUZDE);
					_buRapor.fnEkleBilgiOkuyucu(inv, "difference_percent", (bir) => bir.temelSatisFiyataGoreFark_Yuzde).formatAsDecimal2Decimals();
					inv = Dil.klYazi.Anx_SPC(enYazilar.difference_generally) + Dil.klYazi.inBrackets(enYazilar.common_sum);
					_buRapor.fnEkleBilgiOkuyucu(inv, "difference_sum", (bir) => bir.temelSatisFiyataGoreFark_Toplam);
				}
				// The median unit price column, hidden, exists unless the option equals
				// NoMedianUnitPrice.
				if (srg.medianUnitPriceOption != Tipler.enMalAkisi_MedianUnitPrice.NoMedianUnitPrice.Degeri())
				{
					_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_birininBahasy_medianUnitPrice, nameof(enYazilar.UI_Rpr_MalAkisi_birininBahasy_medianUnitPrice), (bir) => bir.sluj_medianUnitPrice).formatAsText().HideColumn();
				}
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_ortalamaPurchasePriceTitle, nameof(enYazilar.UI_Rpr_MalAkisi_ortalamaPurchasePriceTitle), (bir) => bir.sluj_averagePurchasePriceStr).formatAsText();

				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_invoiceSingular_generally, nameof(enYazilar.common_invoiceSingular_generally), (bir) => bir.sluj_Fatura);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_warehouseSingular, nameof(enYazilar.common_warehouseSingular), (bir) => bir.sluj_Depo);
				_buRapor.fnEkleSutun_CodeAndName(neAraniyor.Hesap, (row) => row.hesapId);
				_buRapor.fnEkleSutun_CodeAndName(neAraniyor.Musteri, (row) => row.mustId);
				// Second customer column with its own header and id and the true flag, so both
				// customer columns can sit side by side.
				_buRapor.fnEkleSutun_CodeAndName(neAraniyor.Musteri, (row) => row.must2Id, enYazilar.common_customerSecondSingular.ToYazi(), nameof(enYazilar.common_customerSecondSingular), true);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_userSingular, nameof(enYazilar.common_userSingular), (bir) => bir.sluj_Terminal);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_quantity_generally, nameof(enYazilar.common_quantity_generally), (bir) => bir.sayisi);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_measureUnitSingular, nameof(enYazilar.common_measureUnitSingular), (bir) => Kesh.Get._iSlujAdi<Olcu_Birimi>(bir.olcuId));
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_sanyBile, nameof(enYazilar.UI_Rpr_MalAkisi_sanyBile), (bir) => bir.sluj_Sayisi);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.productFlow_ratioToMainMeasureOfAdditionalMeasure, nameof(enYazilar.productFlow_ratioToMainMeasureOfAdditionalMeasure), (bir) => bir.olcuTemeleOrani).HideColumn();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.price_priceSingular_unitPrice, nameof(enYazilar.price_priceSingular_unitPrice), (bir) => bir.fiyat_Biri);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_birininBahasyBile, nameof(enYazilar.UI_Rpr_MalAkisi_birininBahasyBile), (bir) => bir.sluj_Fiyat_Biri);
				_buRapor.fnEkleBilgiOkuyucu(Dil.klYazi.Anx(Dil.klYazi.Anx_NL(enYazilar.price_priceSingular_unitPrice), enYazilar.UI_Rpr_PriceList_1ninBahasyEsasyOlcegeGora), nameof(enYazilar.price_priceSingular_unitPrice) + nameof(enYazilar.UI_Rpr_PriceList_1ninBahasyEsasyOlcegeGora), (bir) => bir.AkisBu.esasOlcu_FiyatBiri).HideColumn();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_shoWagtkySatysBaha, nameof(enYazilar.UI_Rpr_MalAkisi_shoWagtkySatysBaha), (bir) => bir.kart_satish_fiayti);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_shoWagtkySatysBahaBile, nameof(enYazilar.UI_Rpr_MalAkisi_shoWagtkySatysBahaBile), (bir) => bir.sluj_fiyat_kart_satish);
				// Card minimum sale price and card purchase prices are gated by the same terminal
				// permissions as in the stock layout.
				if (_is.OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy)
				{
					_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_shoWagtkyMinimumSatysBaha, nameof(enYazilar.UI_Rpr_MalAkisi_shoWagtkyMinimumSatysBaha), (bir) => bir.kart_mimium_satish_fiyati);
				}
				if (_is.OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy)
				{
					_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_shoWagtkyAlysBaha, nameof(enYazilar.UI_Rpr_MalAkisi_shoWagtkyAlysBaha), (bir) => bir.kart_alish_fiyati);
					_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_shoWagtkyAlysBahaBile, nameof(enYazilar.UI_Rpr_MalAkisi_shoWagtkyAlysBahaBile), (bir) => bir.sluj_fiyat_kart_alish);
				}
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.price_totalPrice_generally, nameof(enYazilar.price_totalPrice_generally), (bir) => bir.fiyat_Toplam);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_percent_generally, nameof(enYazilar.common_percent_generally), (bir) => bir.prosent);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_prosentSummada, nameof(enYazilar.UI_Rpr_MalAkisi_prosentSummada), (bir) => bir.prosentSumma);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_money_generally, nameof(enYazilar.common_money_generally), (bir) => _is.OrtElz.paraAdi);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, nameof(enYazilar.common_noteSingular_generally), (bir) => bir.Bellik);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_noteOfTheInvoice, nameof(enYazilar.common_noteOfTheInvoice), (bir) => bir.BellikFat);

				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Urun_AgramyGramda1esasyOlcegin, nameof(enYazilar.UI_Frm_Urun_AgramyGramda1esasyOlcegin), (bir) => bir.gramdaAgramy1esasyOlcegin).HideColumn();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.productFlow_title_isApromotion, nameof(enYazilar.productFlow_title_isApromotion), (setir) => setir.sluj_isPromo);

				// Same five special-code columns as the stock layout, read from the row's product
				// object.
				_is.OrtElz.DoForEach(Enumerable.Range(1, 5), ind => _buRapor.fnEkleBilgiOkuyucu(Dil.klYazi.fnOzelKodAdi(ind), "UI_Frm_Urun_OzelKod" + ind, x => Isl_Urun.slujFn_verOz(x.urnBu, ind)).formatAsText());

				rprJenerik = _buRapor;
			}

			// One product's movements. The product name in row 2 comes from the Id_Urun of the
			// parameters.
			if (raporTipi == _is.enAppPart.Hasabat_Haryt_1HarydynHereketleri)
			{
				var rprNormal = new TekExcelRaporu<_rpr1HarydynHereketleri>(6, 1, true);
				rprNormal.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
				rprNormal.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.common_skuProductSingular) + Kesh.Get._iSlujAdi<Urun>((_jenerikPar.verAs<vmRapor_TEK_Par_Urun_1HarydynHereketleri>()).Id_Urun), 2, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.UI_EnUst_Raporlar_Urun_1HarydynHereketleri.ToYazi(), 3, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.rpr_raporTarihi.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 4, 1, true, true);
				_ekleCompanyCode(rprNormal);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_invoiceSingular_generally, nameof(enYazilar.common_invoiceSingular_generally), (bir) => bir.sluj_Fatura);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.date_dateOfEvent_generally, nameof(enYazilar.date_dateOfEvent_generally), (bir) => bir.sluj_Tarihi);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Musteri, (row) => row.AkisBu.MustId);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_decreased, nameof(enYazilar.common_decreased), (bir) => bir.sluj_Azaldy);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_increased, nameof(enYazilar.common_increased), (bir) => bir.sluj_Kopeldi);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_remainderInWarehouseAfterTransaction, nameof(enYazilar.common_remainderInWarehouseAfterTransaction), (bir) => bir.sluj_HereketdenSonkyYagdayAmbarda);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, nameof(enYazilar.common_noteSingular_generally), (bir) => bir.sluj_Bellik);
				rprJenerik = rprNormal;
			}

			// Price list, with prices per main unit and per additional unit. The currency name of
			// each row is looked up through walyuta_baska.
			if (raporTipi == _is.enAppPart.Hasabat_Haryt_PraysList)
			{
				var rprNormal = new TekExcelRaporu<_rprUrun_PriceList>(5, 1, true);
				rprNormal.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.UI_EnUst_Raporlar_Urun_PriceList.ToYazi(), 2, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.rpr_raporTarihi.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
				_ekleCompanyCode(rprNormal);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_barcode_generally, nameof(enYazilar.common_barcode_generally), (bir) => bir.urnBu.sluj_Barkod_Bir).formatAsText().HideColumn();
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Urun, (row) => row.Id_Urun);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_measureUnitSingular, nameof(enYazilar.common_measureUnitSingular), (bir) => bir.sluj_Olcu);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Urun_EkOlcu_TemeleOrani, nameof(enYazilar.UI_Frm_Urun_EkOlcu_TemeleOrani), (bir) => bir.sluj_Olcu_TemeleOrani);
				rprNormal.fnEkleBilgiOkuyucu(Dil.klYazi.Anx_NL(enYazilar.price_priceSingular_unitPrice) + Dil.klYazi.inBrackets(enYazilar.UI_Rpr_PriceList_1ninBahasyEsasyOlcegeGora), nameof(enYazilar.UI_Rpr_PriceList_1ninBahasyEsasyOlcegeGora), (bir) => bir.sluj_Fiyati_Decimal_EsasaGore);
				rprNormal.fnEkleBilgiOkuyucu(Dil.klYazi.Anx_NL(enYazilar.price_priceSingular_unitPrice) + Dil.klYazi.inBrackets(enYazilar.UI_Rpr_PriceList_1ninBahsyGosmacaOlcegeGora), nameof(enYazilar.UI_Rpr_PriceList_1ninBahsyGosmacaOlcegeGora), (bir) => bir.sluj_Fiyati_Decimal);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_money_generally, nameof(enYazilar.common_money_generally), (bir) => Kesh.walyuta_baska.AdiniVer(bir.Id_Walyuta));

				rprJenerik = rprNormal;
			}

			// Decreasing products: quantity and difference. The warehouse line on row 4 is added
			// in _fnExcel_TempFile from the first row.
			if (raporTipi == _is.enAppPart.Hasabat_Haryt_AzalanHarytlar)
			{
				var rprNormal = new TekExcelRaporu<_rprUrun_AzalanUrunler>(6, 1, true);
				rprNormal.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.UI_EnUst_Raporlar_Urun_AzalanUrunler.ToYazi(), 2, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.rpr_raporTarihi.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
				_ekleCompanyCode(rprNormal);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Urun, (row) => row.Id_Urun);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_quantity_generally, nameof(enYazilar.common_quantity_generally), (bir) => bir.sluj_Sayisi);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.difference_generally, nameof(enYazilar.difference_generally), (bir) => bir.sluj_fark);

				rprJenerik = rprNormal;
			}

			// Draft invoice list. The rows are Fatura records themselves.
			if (raporTipi == _is.enAppPart.Hasabat_Haryt_GaralamaFakturalarynSanawy)
			{
				var rprNormal = new TekExcelRaporu<Fatura>(5, 1, true);
				rprNormal.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.UI_EnUst_Raporlar_Urun_GaralamaFaturaListesi.ToYazi(), 2, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.rpr_raporTarihi.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
				_ekleCompanyCode(rprNormal);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, nameof(enYazilar.common_type_generally), (bir) => bir.GUI_Tipi);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.date_dateOfEvent_generally, nameof(enYazilar.date_dateOfEvent_generally), (bir) => bir.Tarihi, Tipler._enCellDataFormat.Date_dd_MM_yyyy_HH_mm);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_bookSingular, nameof(enYazilar.common_bookSingular), (bir) => bir.GUI_HesapOrtak);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_warehouseSingular, nameof(enYazilar.common_warehouseSingular), (bir) => bir.GUI_DepoOrtak);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Musteri, (row) => row.id_must1);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.total_generally, nameof(enYazilar.total_generally), (bir) => bir.GUI_ToplamPara);
				// The distance is cast to int, which drops any fractional metres.
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.gps_distanceInMeters, nameof(enYazilar.gps_distanceInMeters), (bir) => (int)bir.slujLocation_distanceDiffInMeters);
				// After each explanation cell is written, its background is set from the row's
				// distance colour. Rows that are not Fatura are skipped. Any exception is caught
				// and ignored, so a colour failure leaves the cell unfilled and the export goes
				// on.
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_explanation_generally, nameof(enYazilar.common_explanation_generally), (bir) => bir.slujLocation_explanation).DoYazilanHucreyle((hucre, setir) =>
				{
					try
					{
						if (setir is Fatura dt) Obnero.Uzantilar_Syncfusion.fnSetCellFill(hucre, dt.slujLocation_distanceDiffInMeters_fonRengi);
					}
					catch (Exception) { }
				});
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, nameof(enYazilar.common_noteSingular_generally), (bir) => bir.Bellik);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.gps_date, nameof(enYazilar.gps_date), (bir) => bir.slujLocation_date, Tipler._enCellDataFormat.Date_dd_MM_yyyy_HH_mm);
				// Coordinates of the draft and of the customer are written through ToString, or as
				// a blank when absent.
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.gps_coordinateSingular.ToYazi().Anx_CLN() + enYazilar.common_draft_invoice_generally.ToYazi(), nameof(enYazilar.common_draft_invoice_generally), (bir) => bir.GpsLocation != null ? bir.GpsLocation.ToString() : _is.OrtElz.BOSH);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.gps_coordinateSingular.ToYazi().Anx_CLN() + enYazilar.common_customerSingular.ToYazi(), nameof(enYazilar.gps_coordinateSingular), (bir) => bir.slujLocation_must != null ? bir.slujLocation_must.ToString() : _is.OrtElz.BOSH);

				rprNormal.fnEkleBilgiOkuyucu(enYazilar.dateCreated, nameof(enYazilar.dateCreated), (bir) => bir.DraftCreationDate, Tipler._enCellDataFormat.Date_dd_MM_yyyy_HH_mm);
				rprJenerik = rprNormal;
			}

			// Expiry dates. Both dates are written as formatted text, not as date cells.
			if (raporTipi == _is.enAppPart.Hasabat_Haryt_YaramlylykMohletleri)
			{
				var rprNormal = new TekExcelRaporu<vwHarytHereketi>(5, 1, true);
				rprNormal.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.UI_EnUst_Raporlar_Urun_SonKullanimTarihi.ToYazi(), 2, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.rpr_raporTarihi.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
				_ekleCompanyCode(rprNormal);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Urun, (row) => row.UrunId);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_invoiceSingular_inboundDirection, nameof(enYazilar.common_invoiceSingular_inboundDirection), (bir) => bir.FaturaKoduTxt);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.date_dateOfEvent_generally, nameof(enYazilar.date_dateOfEvent_generally), (bir) => UzantilarOrtak.FormatlaTarihi(bir.FaturaTarihi, true));
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_SonKulTarihi_BitisTarihi, nameof(enYazilar.UI_Rpr_SonKulTarihi_BitisTarihi), (bir) => UzantilarOrtak.FormatlaTarihi(bir.yaramlylykMohleti, false));
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_SonKulTarihi_DepodaKalanMiktar, nameof(enYazilar.UI_Rpr_SonKulTarihi_DepodaKalanMiktar), (bir) => bir.sluj_raporActualMiktarYaziyla);
				rprJenerik = rprNormal;
			}

			// Returned sales. Row 4 holds the result label and the found-items count from
			// lcvNetije.Count.
			if (raporTipi == _is.enAppPart.Hasabat_GirdejiCykdajy_GaytarylanSatyslar)
			{
				var rprNormal = new TekExcelRaporu<_rprKarZarar_AyrilanSatisTek>(7, 1, true);
				rprNormal.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.UI_EnUst_Raporlar_GelirGider.ToYazi(), 2, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.UI_Rpr_GelirGider_GaytarylanSatyslarTitle.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
				var sanawy = enYazilar.search_common_foundItemsCount.ToYazi().Anx_CLN() + lcvNetije.Count.ToString();
				rprNormal.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.common_result_generally) + sanawy, 4, 1, true, true);
				_ekleCompanyCode(rprNormal);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_wasFullyEliminated, nameof(enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_wasFullyEliminated), (bir) => bir.sluj_isDolyWozwrat);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Urun, (row) => row.urunId);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.date_dateOfEvent_generally, nameof(enYazilar.date_dateOfEvent_generally), (bir) => bir.Tarihi, Tipler._enCellDataFormat.Date_dd_MM_yyyy_HH_mm);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, nameof(enYazilar.common_type_generally), (bir) => bir.sluj_FaturaTipi);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_invoiceSingular_generally, nameof(enYazilar.common_invoiceSingular_generally), (bir) => bir.sluj_Fatura);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_warehouseSingular, nameof(enYazilar.common_warehouseSingular), (bir) => bir.sluj_Depo);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_bookSingular, nameof(enYazilar.common_bookSingular), (bir) => bir.sluj_Hesap);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Musteri, (row) => row.mustId);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Musteri, (row) => row.must2Id, enYazilar.common_customerSecondSingular.ToYazi(), nameof(enYazilar.common_customerSecondSingular), true);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_userSingular, nameof(enYazilar.common_userSingular), (bir) => bir.sluj_Terminal);

				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_quantity_generally, nameof(enYazilar.common_quantity_generally), (bir) => bir.sluj_Sayisi);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_wozwratSany, nameof(enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_wozwratSany), (bir) => bir.sluj_SayisiWozwratEdilen);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.difference_generally, nameof(enYazilar.difference_generally), (bir) => bir.sluj_SayisiFark);

				rprNormal.fnEkleBilgiOkuyucu(enYazilar.price_priceSingular_unitPrice, nameof(enYazilar.price_priceSingular_unitPrice), (bir) => bir.sluj_Fiyat_Biri);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.price_totalPrice_generally, nameof(enYazilar.price_totalPrice_generally), (bir) => bir.sluj_Fiyat_Toplam);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, nameof(enYazilar.common_noteSingular_generally), (bir) => bir.Bellik);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_bellikFaturanin, nameof(enYazilar.UI_Rpr_MalAkisi_bellikFaturanin), (bir) => bir.BellikFat);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.productFlow_title_isApromotion, nameof(enYazilar.productFlow_title_isApromotion), (setir) => setir.sluj_isPromo);
				rprJenerik = rprNormal;
			}

			// Returns without a sale, built like the previous branch but with its own row type,
			// title and returned-count header.
			if (raporTipi == _is.enAppPart.Hasabat_GirdejiCykdajy_SatyssyzWozwratlar)
			{
				var rprNormal = new TekExcelRaporu<_rprKarZarar_SatyssyzWozwratTek>(7, 1, true);
				rprNormal.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.UI_EnUst_Raporlar_GelirGider.ToYazi(), 2, 1, true, true);
				rprNormal.fnEkleStatikBilgi(enYazilar.UI_Rpr_GelirGider_SatyssyzWozratlarTitle.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
				var sanawy = enYazilar.search_common_foundItemsCount.ToYazi().Anx_CLN() + lcvNetije.Count.ToString();
				rprNormal.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.common_result_generally) + sanawy, 4, 1, true, true);
				_ekleCompanyCode(rprNormal);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_wasFullyEliminated, nameof(enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_wasFullyEliminated), (bir) => bir.sluj_isDolyWozwrat);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Urun, (row) => row.urunId);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.date_dateOfEvent_generally, nameof(enYazilar.date_dateOfEvent_generally), (bir) => bir.Tarihi, Tipler._enCellDataFormat.Date_dd_MM_yyyy_HH_mm);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, nameof(enYazilar.common_type_generally), (bir) => bir.sluj_FaturaTipi);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_invoiceSingular_generally, nameof(enYazilar.common_invoiceSingular_generally), (bir) => bir.sluj_Fatura);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_warehouseSingular, nameof(enYazilar.common_warehouseSingular), (bir) => bir.sluj_Depo);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_bookSingular, nameof(enYazilar.common_bookSingular), (bir) => bir.sluj_Hesap);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Musteri, (row) => row.mustId);
				rprNormal.fnEkleSutun_CodeAndName(neAraniyor.Musteri, (row) => row.must2Id, enYazilar.common_customerSecondSingular.ToYazi(), nameof(enYazilar.common_customerSecondSingular), true);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_userSingular, nameof(enYazilar.common_userSingular), (bir) => bir.sluj_Terminal);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_quantity_generally, nameof(enYazilar.common_quantity_generally), (bir) => bir.sluj_Sayisi);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_ayrylanSatysSany, nameof(enYazilar.UI_Rpr_GelirGider_ayrilanSatislar_ayrylanSatysSany), (bir) => bir.sluj_SayisiWozwratEdilen);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.difference_generally, nameof(enYazilar.difference_generally), (bir) => bir.sluj_SayisiFark);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.price_priceSingular_unitPrice, nameof(enYazilar.price_priceSingular_unitPrice), (bir) => bir.sluj_Fiyat_Biri);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.price_totalPrice_generally, nameof(enYazilar.price_totalPrice_generally), (bir) => bir.sluj_Fiyat_Toplam);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, nameof(enYazilar.common_noteSingular_generally), (bir) => bir.Bellik);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_bellikFaturanin, nameof(enYazilar.UI_Rpr_MalAkisi_bellikFaturanin), (bir) => bir.BellikFat);
				rprNormal.fnEkleBilgiOkuyucu(enYazilar.productFlow_title_isApromotion, nameof(enYazilar.productFlow_title_isApromotion), (setir) => setir.sluj_isPromo);
				rprJenerik = rprNormal;
			}

			// Profit and loss by invoice or by product, built as one layout. The stock column is
			// added only for the by-product variant.
			if (raporTipi == _is.enAppPart.Hasabat_GirdejiCykdajy_FakturaGora || raporTipi == _is.enAppPart.Hasabat_GirdejiCykdajy_HarydaGora)
			{
				var _buRapor = new TekExcelRaporu<_rprKarZarar_CikisTek>(7, 1, true);
				_buRapor.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
				_buRapor.fnEkleStatikBilgi(enYazilar.UI_EnUst_Raporlar_GelirGider.ToYazi(), 2, 1, true, true);
				_ekleCompanyCode(_buRapor);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_skuProductSingular, nameof(enYazilar.common_skuProductSingular), (bir) => bir.sluj_UrunAdi);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_invoiceSingular_inboundDirection, nameof(enYazilar.common_invoiceSingular_inboundDirection), (bir) => bir.sluj_FatGiren);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_invoiceSingular_outboundDirection, nameof(enYazilar.common_invoiceSingular_outboundDirection), (bir) => bir.sluj_FatCikan);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.generic_amount_amountCount, nameof(enYazilar.generic_amount_amountCount), (bir) => bir.sluj_Miktar);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_customerSingular, nameof(enYazilar.common_customerSingular), (bir) => bir.sluj_must_adi);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_customerSecondSingular, nameof(enYazilar.common_customerSecondSingular), (bir) => bir.sluj_must2_adi);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_sellerSingular, nameof(enYazilar.common_sellerSingular), (bir) => bir.sluj_terminal_adi);
				// Outgoing warehouse name, with permission-based naming. The MINUS constant is
				// used when the row has no outgoing flow.
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_warehouseSingular, nameof(enYazilar.common_warehouseSingular), (bir) => bir.MalAkisi_Cikis != null ? Kesh.Get._iSlujAdi_IzinBazli<Depo>(bir.MalAkisi_Cikis.depoDAN) : _is.OrtElz.MINUS);

				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_GelirGider_girisBahaBiri, nameof(enYazilar.UI_Rpr_GelirGider_girisBahaBiri), (bir) => bir.birimFiyat_Gelen);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_GelirGider_girisBahaJemi, nameof(enYazilar.UI_Rpr_GelirGider_girisBahaJemi), (bir) => bir.toplamFiyat_Gelen);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_GelirGider_cykysBahaBiri, nameof(enYazilar.UI_Rpr_GelirGider_cykysBahaBiri), (bir) => bir.birimFiyat_Cikan);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_GelirGider_cykysBahaJemi, nameof(enYazilar.UI_Rpr_GelirGider_cykysBahaJemi), (bir) => bir.toplamFiyat_Cikan);
				// Difference is outgoing total minus incoming total. Example: out 150 and in 100
				// give 50. The same formula is summed for the result line in _fnExcel_TempFile.
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.difference_generally, nameof(enYazilar.difference_generally), (bir) => bir.toplamFiyat_Cikan - bir.toplamFiyat_Gelen);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_money_generally, nameof(enYazilar.common_money_generally), (bir) => _is.OrtElz.paraAdi);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.profitloss_generally, nameof(enYazilar.profitloss_generally), (bir) => bir.sluj_GirdejiCykdajy);

				if (raporTipi == _is.enAppPart.Hasabat_GirdejiCykdajy_HarydaGora)
				{
					_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_qtyOfProductInStock_generally, nameof(enYazilar.common_qtyOfProductInStock_generally), (bir) => bir.sluj_ostatok_yazi).formatAsText();
				}

				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_warehouse_inBound, nameof(enYazilar.common_warehouse_inBound), (bir) => bir.sluj_depo_gelen);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_warehouse_outBound, nameof(enYazilar.common_warehouse_outBound), (bir) => bir.sluj_depo_giden);

				// Special-code columns here read the codes from the cache by UrunId instead of
				// from a product object.
				_is.OrtElz.DoForEach(Enumerable.Range(1, 5), ind => _buRapor.fnEkleBilgiOkuyucu(Dil.klYazi.fnOzelKodAdi(ind), "UI_Frm_Urun_OzelKod" + ind, x => Kesh.Get._ozelKod(x.UrunId, ind)).formatAsText());

				rprJenerik = _buRapor;
			}

			// Invalid records: the search settings decide whether the layout is for invoices or
			// cash transactions.
			if (raporTipi == _is.enAppPart.Hasabat_Yalnyslar)
			{

				var searchConfig = _jenerikPar.verAs<vmRapor_TEK_Par_Yanlislar>();
				// Data starts at row 5 and column 1. Both helpers place their three header lines
				// on rows 1 to 3.
				var rowStart = 5;
				var colStart = 1;
				if (searchConfig.isFaturaYanlisiIsteniyor)
				{
					rprJenerik = fnRprExcel_Yanlis_Fatlar(rowStart, colStart);
				}
				else
				{
					rprJenerik = fnRprExcel_Yanlis_Kasalar(rowStart, colStart);
				}
			}

			// Audit rows are generic search result lines whose Ek1 to Ek8 fields are mapped to
			// fixed columns. This layout gets no company code column.
			if (raporTipi == _is.enAppPart.Hasabat_Audit)
			{
				var _buRapor = new TekExcelRaporu<_is.Arama.AramaNetije_TekSatir>(1, 1, true);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.waka_haysyWaka, nameof(enYazilar.waka_haysyWaka), (x) => x.Adi).formatAsText();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_rowNumber_generally, nameof(enYazilar.common_rowNumber_generally), (x) => x.Ek1);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.waka_namaninWakasy, nameof(enYazilar.waka_namaninWakasy), (x) => x.Ek2).formatAsText();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_label_name, nameof(enYazilar.common_label_name), (x) => x.Ek3).formatAsText();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, nameof(enYazilar.common_noteSingular_generally), (x) => x.Ek4).formatAsText();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.uytgeme_db_uniqueid, nameof(enYazilar.uytgeme_db_uniqueid), (x) => x.Ek5).formatAsText();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.uytgeme_device, nameof(enYazilar.uytgeme_device), (x) => x.Ek6).formatAsText();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.uytgeme_terminal, nameof(enYazilar.uytgeme_terminal), (x) => x.Ek7).formatAsText();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.uytgeme_tarih, nameof(enYazilar.uytgeme_tarih), (x) => x.Ek8);
				rprJenerik = _buRapor;
			}

			// Exchange-rate changes: name, current rate, note and the change metadata of each
			// Kurs_Walyuta record.
			if (raporTipi == _is.enAppPart.Hasabat_Pul_WalyutaKurslarynUytgemegi)
			{
				var _buRapor = new TekExcelRaporu<Kurs_Walyuta>(2, 1, true);
				_ekleCompanyCode(_buRapor);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_label_name, nameof(enYazilar.common_label_name), (tek) => tek.I_sluj_Adi);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate, nameof(enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate), (tek) => tek.RateCurrent);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, nameof(enYazilar.common_noteSingular_generally), (tek) => tek.bellik.SafeString());
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.uytgeme_db_uniqueid, nameof(enYazilar.uytgeme_db_uniqueid), (tek) => tek.uytgeme_db_uniqueid);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.uytgeme_device, nameof(enYazilar.uytgeme_device), (tek) => tek.uytgeme_device);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.uytgeme_tarih, nameof(enYazilar.uytgeme_tarih), (tek) => tek.uytgeme_tarih.FormatlaTarihi(true));
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.uytgeme_terminal, nameof(enYazilar.uytgeme_terminal), (tek) => tek.sluj_uytgeme_terminal);
				rprJenerik = _buRapor;
			}

			// Money movements of one book. The totals line on row 1 is added in _fnExcel_TempFile.
			if (raporTipi == _is.enAppPart.Hasabat_PulBirDepderinHereketleri)
			{
				var _buRapor = new TekExcelRaporu<_rpr1DepderinPulHereketleri>(2, 1, true);
				_ekleCompanyCode(_buRapor);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.date_dateOfEvent_generally, nameof(enYazilar.date_dateOfEvent_generally), (tek) => tek.sluj_Tarihi).formatAsDate_dd_MM_yyyy_HH_mm();
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, nameof(enYazilar.common_type_generally), (tek) => tek.sluj_Tipi);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_subtype, nameof(enYazilar.common_subtype), (tek) => tek.sluj_Subtype);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_customerSingular, nameof(enYazilar.common_customerSingular), (tek) => tek.sluj_Musteri);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_decreased, nameof(enYazilar.common_decreased), (tek) => tek.sluj_Uytgan_Azaldy);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_increased, nameof(enYazilar.common_increased), (tek) => tek.sluj_Uytgan_Kopeldi);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_balanceOfBookAfterTransaction, nameof(enYazilar.common_balanceOfBookAfterTransaction), (tek) => tek.sluj_DurumHarekettenSonra);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, nameof(enYazilar.common_noteSingular_generally), (tek) => tek.sluj_Bellik);
				rprJenerik = _buRapor;
			}

			// Day summary. The rows are tuples of question, type, count and total, built in
			// _fnExcel_TempFile from grouped data.
			if (raporTipi == _is.enAppPart.Hasabat_BirGununNetijesi)
			{
				// Starts at row 2 and column 2, leaving row 1 for the date-range title added
				// later.
				var _buRapor = new TekExcelRaporu<(string sorusu, string tipi, int sany, string cemi)>(2, 2, true);
				_ekleCompanyCode(_buRapor);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_qstWhatIsThis, nameof(enYazilar.common_qstWhatIsThis), (x) => x.sorusu).fnWrap(false);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, nameof(enYazilar.common_type_generally), (x) => x.tipi).fnWrap(false);
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.common_quantity_generally, nameof(enYazilar.common_quantity_generally), (x) => x.sany).fnWrap(false);
				// The total is right-aligned with the end alignment, and wrapping is off.
				_buRapor.fnEkleBilgiOkuyucu(enYazilar.total_generally, nameof(enYazilar.total_generally), (x) => x.cemi).fnAlignH(Tipler._enAlign.end).fnWrap(false);
				rprJenerik = _buRapor;
			}

			// Null for report types without a branch. Callers treat null as "no spreadsheet
			// layout".
			return rprJenerik;
		}


		/// <summary>
		/// Builds the workbook in memory for export or print. The layout is made on the calling
		/// thread and print settings are asked for. A background task then creates the workbook,
		/// applies page setup, and writes header lines, rows and any extra sheets for the report
		/// type. On success the workbook holder is returned in the result tag. The caller saves or
		/// prints it.
		/// </summary>
		static async Task<_is._IslemSonucu> _fnExcel_TempFile(enAppPart raporTipi, vmRapor_Base parHesaplama, IList lcvNetije, bool isForDirectPrinting = false, bool wereResultsFiltered = false)
		{
			var _jenerikPar = parHesaplama;
			var TipRaporun = raporTipi;
			// The layout passes the filter flag on, so header lines built from totals can be left
			// out.
			var rprJenerik = _fnExcelReport_FirstPage(raporTipi, parHesaplama, lcvNetije, wereResultsFiltered);


			HelperDataGrid.ReportPrintSettings ayarPrint = null;
			// The key for stored print settings is "report_" plus the enum name. The
			// invalid-records report adds a suffix for its two variants, so
			// "report_Hasabat_Yalnyslar_invoice" and "report_Hasabat_Yalnyslar_cashtransactions"
			// keep separate settings.
			var _sluj_report_type = "report_" + raporTipi.ToString();
			if (isForDirectPrinting)
			{
				// Direct printing needs a layout. Report types without one end here with a
				// dedicated error.
				if (rprJenerik == null)
					return _is._IslemSonucu.fnCiktiHata(enYazilar.rpr_PrintFromAppDirectlyCantBeForThisReport);
				if (TipRaporun == _is.enAppPart.Hasabat_Yalnyslar)
				{
					if (_jenerikPar.verAs<vmRapor_TEK_Par_Yanlislar>().isFaturaYanlisiIsteniyor)
						_sluj_report_type += "_invoice";
					else
						_sluj_report_type += "_cashtransactions";
				}
				// The settings prompt for printing. A failing result, for example when the prompt
				// is dismissed, is returned as is and nothing is built.
				var hassap = await HelperDataGrid.fnPromptReport_PrintAndExcelSettings(rprJenerik, _sluj_report_type, true);
				if (hassap.IsFailure) return hassap;

				// Print settings travel in the prompt result's tag. They are read only for
				// orientation and page fitting below.
				ayarPrint = hassap.fnGetTag<HelperDataGrid.ReportPrintSettings>();
			}
			// For file export the same prompt runs with false. Its result is not checked, so the
			// export goes on whatever it returns.
			if (rprJenerik != null && !isForDirectPrinting)
			{
				await HelperDataGrid.fnPromptReport_PrintAndExcelSettings(rprJenerik, _sluj_report_type, false);
			}
			// Workbook creation and row writing run on a thread-pool thread. The async lambda is
			// awaited through Task.Run, so the method completes only after all sheets are written.
			return await Task.Run(async () =>
			{
				// The holder with its workbook and first worksheet is not disposed here. It is
				// handed back to the caller in the result tag.
				var temel = Helper_Epp.verBlankSyncfusionXlsIO(doCreateNewWorksheet: true);
				var sahypa = temel.worksheet;
				if (isForDirectPrinting && ayarPrint != null)
				{
					// The orientation follows the stored print settings.
					if (ayarPrint.IsVerticalPrint)
						sahypa.PageSetup.Orientation = Syncfusion.XlsIO.ExcelPageOrientation.Portrait;
					else
						sahypa.PageSetup.Orientation = Syncfusion.XlsIO.ExcelPageOrientation.Landscape;
					// Fits every column onto one page width. A height of 0 leaves the page count
					// down the sheet unconstrained.
					sahypa.PageSetup.FitToPagesWide = 1;
					sahypa.PageSetup.FitToPagesTall = 0;
				}

				// Customer movements. The header lines need a live balance and a totals line,
				// which the layout builder cannot know.
				if (TipRaporun == enAppPart.Hasabat_Musderi_BirMusderininHereketleri)
				{
					var par = _jenerikPar.verAs<vmRapor_TEK_Par_Must_Tek>();

					var durumuTermIzneGore = default(decimal);
					// The balance is calculated locally under the terminal's permissions. If the
					// calculation fails, the balance stays 0.
					var m = await _rprMust_DurumForKartocka.fnHesapla_Locally(par.Id_Must);
					if (m.IsSuccess) durumuTermIzneGore = m.fnGetTag<_rprMust_DurumForKartocka>().mustDurumu_TerminaleGore.toplamDurum;

					var setirler = lcvNetije.Cast<_rprMust_HareketTek>();
					// The totals line is built from all rows with fnJemSetiri and wrapped by the
					// inProbel and inSqBrackets helpers. The company code is put in front when it
					// is set.
					var probel = _is.OrtElz.inProbel(_is.OrtElz.inSqBrackets(_is.OrtElz.inProbel(_rprMust_HareketTek.fnJemSetiri(setirler))));
					if (Kesh.CompanyCode.isNotBoshOrMinus()) probel = Kesh.CompanyCode.Anx_SPC() + probel;
					var lastStickerBalance = durumuTermIzneGore.toKAgDurumuYaziyla(_is.OrtElz.CouchNoId, true);

					// With a filter active both the totals line and the balance are cleared, so
					// the header does not show figures that the visible rows do not add up to.
					if (wereResultsFiltered)
					{
						probel = _is.OrtElz.BOSH;
						lastStickerBalance = _is.OrtElz.BOSH;
					}

					var rprNormal = rprJenerik as TekExcelRaporu<_rprMust_HareketTek>;

					// Row 1 only when the totals line is non-blank. Rows 3 and 4 always carry the
					// report date and the customer. Row 5 is written only when a balance text
					// exists.
					if (probel.notBosh()) rprNormal.fnEkleStatikBilgi(probel, 1, 1, true, true);
					rprNormal.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.rpr_raporTarihi) + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
					rprNormal.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.common_customerSingular) + Kesh.Get._iSlujKAg(par.Id_Must), 4, 1, true, true);
					if (lastStickerBalance != _is.OrtElz.BOSH) rprNormal.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.customersBalance_currentBalance) + lastStickerBalance, 5, 1, true, true);
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprNormal, sahypa, setirler);
				}

				// Many customers. For file export it can also add one movements sheet per customer
				// and link each customer's cell to that sheet.
				if (TipRaporun == enAppPart.Hasabat_Musderi_KopMusderininYagdaylary)
				{
					var par = _jenerikPar.verAs<vmRapor_TEK_Par_Must_Cok>();
					var setirler = (from bir in lcvNetije.Cast<_rprMust_Kop>() select bir);
					var rprNormal = rprJenerik;
					// Extra sheets and hyperlinks are made only for file export, never for direct
					// printing.
					if (!isForDirectPrinting)
					{
						var lastTagDefter = _is.OrtElz.CouchNoId;
						if (par.Depderler != null && par.Depderler.sonucTipi == enAramaSonucu.tekSecildi) lastTagDefter = par.Depderler.TekSonuc_Yen;
						// The export option compared with none decides whether per-customer
						// movement sheets are wanted.
						if (par.tekMustExportHangiHerekets != Tipler._enExportCokMustTekMustHangiHerekets.none.Degeri())
						{
							var dicExcelSayfalary = new Dictionary<string, Syncfusion.XlsIO.IRange>();
							var bugun = DateTime.Now;
							// The sheet counter grows for every row, including rows that get no
							// sheet, so sheet names follow row positions. Example: if only rows 1
							// and 3 have movements, the sheets are named "1" and "3".
							var indexAyrySay = 0;
							foreach (var bir in setirler)
							{
								indexAyrySay++;
								var mustId = bir.mustId;
								// A customer gets a sheet only when its movements dictionary has
								// the chosen book key and the list under that key has elements.
								if (bir.dicHereket_DefterBazli.ContainsKey(lastTagDefter))
								{
									var hers = bir.dicHereket_DefterBazli[lastTagDefter];
									if (!hers.isYokElemanBunda())
									{
										// Reuses the single-customer layout with null parameters.
										// That branch of the builder never reads them.
										var rprAyri = _fnExcelReport_FirstPage(enAppPart.Hasabat_Musderi_BirMusderininHereketleri, null, hers) as TekExcelRaporu<_rprMust_HareketTek>;

										// Both texts start blank, so on these sheets only the
										// report date and customer lines are written.
										var text_startRows = OrtElz.BOSH;
										var lastStickerBalance = OrtElz.BOSH;

										if (text_startRows.notBosh()) rprAyri.fnEkleStatikBilgi(text_startRows, 1, 1, true, true);
										rprAyri.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.rpr_raporTarihi) + UzantilarOrtak.FormatlaTarihi(bugun, true), 3, 1, true, true);
										rprAyri.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.common_customerSingular) + Kesh.Get._iSlujKAg(mustId), 4, 1, true, true);
										if (lastStickerBalance != _is.OrtElz.BOSH) rprAyri.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.customersBalance_currentBalance) + lastStickerBalance, 5, 1, true, true);

										// The rows are written to a new sheet named after the
										// counter. The returned range is remembered for the
										// hyperlink.
										var barlag = Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprAyri, temel.fnEkleSayfa(indexAyrySay.ToString()), hers);
										// Dictionary.Add throws on a repeated key, so each row's
										// mustId has to be distinct here.
										dicExcelSayfalary.Add(mustId, barlag);
									}
								}
							}

							if (dicExcelSayfalary.isVarElemanBunda())
							{
								// The callback is registered on the column at index 1 of
								// bilgiOkuyucular, before the main sheet is written at the end of
								// this branch. The order in which the builder adds columns,
								// including the optional company code column, therefore decides
								// which column carries the links.
								rprNormal.bilgiOkuyucular[1].DoYazilanHucreyle((hucre, bilgiSetiri) =>
								{
									var tiz = bilgiSetiri as _rprMust_Kop;
									if (dicExcelSayfalary.ContainsKey(tiz.mustId))
									{
										var barAyri = dicExcelSayfalary[tiz.mustId];
										var cesm = sahypa.HyperLinks.Add(hucre);
										cesm.Type = Syncfusion.XlsIO.ExcelHyperLinkType.Workbook;
										// An internal workbook link that points to the first cell
										// of the customer's sheet, in R1C1 form.
										cesm.Address = barAyri.Worksheet.Cells.First().AddressR1C1;
									}
								});
							}

						}
					}
					// Writes the main sheet. The hyperlink callback, if registered, runs for each
					// written cell of that column.
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprNormal, sahypa, setirler);
				}

				if (TipRaporun == enAppPart.Hasabat_Musderi_WagtyGecenTolegler)
				{
					var rprNormal = rprJenerik as TekExcelRaporu<_rprMust_WagtyGecenTolegler>;
					var setirler = (from bir in lcvNetije.Cast<_rprMust_WagtyGecenTolegler>() select bir); ;
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprNormal, sahypa, setirler);
				}

				if (TipRaporun == enAppPart.Hasabat_Musderi_DoglanGunler)
				{
					if (rprJenerik != null)
					{
						var rprNormal = rprJenerik as TekExcelRaporu<_rprMust_DogumGunuTek>;
						var setirler = lcvNetije as IEnumerable<_rprMust_DogumGunuTek>;
						Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprNormal, sahypa, setirler);
					}
				}

				// Stock reports write the result list stored in the parameter object, not
				// lcvNetije, so the rows passed in do not change what is written.
				if (TipRaporun == enAppPart.Hasabat_Haryt_Ostatok || TipRaporun == enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany)
				{
					var parOstatok = _jenerikPar.verAs<vmRapor_TEK_Par_Urun_Ostatok>();
					if (TipRaporun == enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany) parOstatok = _jenerikPar.verAs<vmRapor_TEK_Par_Must_PrihodyndanGalan>().kayitliPar;

					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprJenerik, sahypa, parOstatok.netije_lst);
				}
				if (TipRaporun == enAppPart.Hasabat_Haryt_OstatokDenesdir)
				{
					var rprNormal = rprJenerik as TekExcelRaporu<_rprUrun_OstatokKarsilastirTekUrun>;
					var setirler = (from bir in lcvNetije.Cast<_rprUrun_OstatokKarsilastirTekUrun>() select bir);
					// Row 1 carries the summed price difference of all rows, formatted as money by
					// ParayiTmParayaCevir.
					rprNormal.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.difference_total_generally) + UzantilarOrtak.ParayiTmParayaCevir(setirler.Sum(bir => bir.FiyatFark)), 1, 1, true, true);
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprNormal, sahypa, setirler);
				}
				if (TipRaporun == enAppPart.Hasabat_Haryt_HarytlarynHereketi)
				{
					var rprNormal = rprJenerik as TekExcelRaporu<_rprUrun_MalAkisi>;
					var setirler = (from bir in lcvNetije.Cast<_rprUrun_MalAkisi>() select bir); ;

					// The company name and the totals line are added only for unfiltered output.
					// The totals come from fnJemSetiriHasapla over the rows and the product-flow
					// parameters.
					if (!wereResultsFiltered)
					{
						var surer = _jenerikPar.verAs<vmRapor_TEK_Par_Urun_MalAkisi>();
						var netije = vmRapor_TEK_Par_Urun_MalAkisi.fnJemSetiriHasapla(setirler, surer);
						rprNormal.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
						// The totals text wraps and spans 12 columns, so a long summary stays
						// readable above the table.
						var tegme = rprNormal.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.UI_EnUst_Raporlar_Urun_MalAkisi) + netije, 2, 1, true, true); tegme.doWrapText = true; tegme.span_columns = 12;
					}
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprNormal, sahypa, setirler);
				}
				if (TipRaporun == enAppPart.Hasabat_Haryt_1HarydynHereketleri)
				{
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprJenerik as TekExcelRaporu<_rpr1HarydynHereketleri>, sahypa, (from bir in lcvNetije.Cast<_rpr1HarydynHereketleri>() select bir));
				}
				if (TipRaporun == enAppPart.Hasabat_Haryt_PraysList)
				{
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprJenerik as TekExcelRaporu<_rprUrun_PriceList>, sahypa, (from bir in lcvNetije.Cast<_rprUrun_PriceList>() select bir));
				}
				// Price tags have no builder layout. Each product name becomes a bordered static
				// cell with the tag width and height, laid out in a grid.
				if (TipRaporun == enAppPart.Hasabat_Haryt_PraysListTsennik)
				{
					var rprNormal = new TekExcelRaporu<UtilsTorrizo.IdToString<string>>(1, 1, false);
					var lcvNetijeNotTyped = lcvNetije.Cast<UtilsTorrizo.IdToString<string>>().ToList();
					var parTsennik = _jenerikPar.verAs<vmRapor_TEK_Par_Urun_PriceTag>();

					// Tags per row. Example with 3 and seven items: positions
					// (1,1),(1,2),(1,3),(2,1),(2,2),(2,3),(3,1). A value of 0 or less resets the
					// column after every tag, giving one tag per row.
					var satirdaKacTsenniklarSuny = (int)parTsennik.SatirdaKacUrunOlsun;
					var satirKartka = 1;
					var gaterim = 1;

					foreach (var setr in lcvNetijeNotTyped)
					{
						var stat = rprNormal.fnEkleStatikBilgi(setr.I_sluj_Adi, satirKartka, gaterim, false, false);
						stat.isEtrafiCerceveli = true;
						stat.en = parTsennik.tek_en;
						stat.boy = parTsennik.tek_boy;
						stat.doWrapText = true;
						gaterim++;
						if (gaterim > satirdaKacTsenniklarSuny)
						{
							gaterim = 1;
							satirKartka++;
						}
					}
					// Written with an empty row list, since all content is the static tag cells.
					// The three false flags are passed as they stand.
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprNormal, sahypa, new List<UtilsTorrizo.IdToString<string>>(), false, false, false);
				}
				if (TipRaporun == enAppPart.Hasabat_Haryt_AzalanHarytlar)
				{
					var rprNormal = rprJenerik as TekExcelRaporu<_rprUrun_AzalanUrunler>;
					var setirler = (from bir in lcvNetije.Cast<_rprUrun_AzalanUrunler>() select bir);
					// The warehouse name comes from the first row, so this branch expects at least
					// one row. First throws on an empty sequence.
					var ambaryAtlary = Kesh.Get._iSlujAdi<Depo>(setirler.First().Id_Depo);
					rprNormal.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.common_warehouseSingular) + ambaryAtlary, 4, 1, true, true);
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprNormal, sahypa, setirler);
				}
				if (TipRaporun == enAppPart.Hasabat_Haryt_GaralamaFakturalarynSanawy)
				{
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprJenerik as TekExcelRaporu<Fatura>, sahypa, (from bir in lcvNetije.Cast<Fatura>() select bir));
				}
				if (TipRaporun == enAppPart.Hasabat_Haryt_YaramlylykMohletleri)
				{
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprJenerik as TekExcelRaporu<vwHarytHereketi>, sahypa, (from bir in lcvNetije.Cast<vwHarytHereketi>() select bir));
				}

				if (TipRaporun == enAppPart.Hasabat_GirdejiCykdajy_GaytarylanSatyslar)
				{
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprJenerik as TekExcelRaporu<_rprKarZarar_AyrilanSatisTek>, sahypa, (from bir in lcvNetije.Cast<_rprKarZarar_AyrilanSatisTek>() select bir));
				}
				if (TipRaporun == enAppPart.Hasabat_GirdejiCykdajy_SatyssyzWozwratlar)
				{
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprJenerik as TekExcelRaporu<_rprKarZarar_SatyssyzWozwratTek>, sahypa, (from bir in lcvNetije.Cast<_rprKarZarar_SatyssyzWozwratTek>() select bir));
				}
				if (TipRaporun == enAppPart.Hasabat_GirdejiCykdajy_FakturaGora || TipRaporun == enAppPart.Hasabat_GirdejiCykdajy_HarydaGora)
				{
					var rprNormal = rprJenerik as TekExcelRaporu<_rprKarZarar_CikisTek>;
					var setirler = (from bir in lcvNetije.Cast<_rprKarZarar_CikisTek>() select bir);
					rprNormal.fnEkleStatikBilgi(enYazilar.rpr_raporTarihi.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
					// The result is the sum of outgoing minus incoming totals. Example: rows +50
					// and -30 give 20, written as the formatted 20 with the profit text. A
					// negative sum is written as its absolute value with the loss text. Exactly 0
					// keeps the "no loss or profit" text.
					var cemiKG = setirler.Sum(bir => bir.toplamFiyat_Cikan - bir.toplamFiyat_Gelen);
					var cemiKG_str = enYazilar.profitloss_noLossOrProfit.ToYazi();
					if (cemiKG < 0) cemiKG_str = YrdStrFormat.ParayiFormatla(Math.Abs(cemiKG)).Anx_SPC() + enYazilar.profitloss_loss.ToYazi();
					else if (cemiKG > 0) cemiKG_str = YrdStrFormat.ParayiFormatla(cemiKG).Anx_SPC() + enYazilar.profitloss_profit.ToYazi();
					rprNormal.fnEkleStatikBilgi(Dil.klYazi.colonEkle(enYazilar.common_result_generally) + cemiKG_str, 4, 1, true, true);
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprNormal, sahypa, (from bir in lcvNetije.Cast<_rprKarZarar_CikisTek>() select bir));
				}

				if (TipRaporun == enAppPart.Hasabat_Yalnyslar)
				{
					var searchConfig = _jenerikPar.verAs<vmRapor_TEK_Par_Yanlislar>();
					var tekCombinedResult = lcvNetije.Cast<_rprYanlislar>();
					// The combined invalid-records rows are projected to their invoice or cash
					// record to match the layout the builder chose with the same flag.
					if (searchConfig.isFaturaYanlisiIsteniyor)
					{
						Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprJenerik, sahypa, tekCombinedResult.Select(tek => tek.fatBu));
					}
					else
					{
						Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprJenerik, sahypa, tekCombinedResult.Select(tek => tek.kasaBu));
					}
				}

				if (TipRaporun == enAppPart.Hasabat_Audit)
				{
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprJenerik as TekExcelRaporu<_is.Arama.AramaNetije_TekSatir>, sahypa, (from bir in lcvNetije.Cast<_is.Arama.AramaNetije_TekSatir>() select bir));
				}

				if (TipRaporun == enAppPart.Hasabat_Pul_WalyutaKurslarynUytgemegi)
				{
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprJenerik as TekExcelRaporu<Kurs_Walyuta>, sahypa, (from bir in lcvNetije.Cast<Kurs_Walyuta>() select bir));
				}

				if (TipRaporun == enAppPart.Hasabat_PulBirDepderinHereketleri)
				{
					var tegme = (from bir in lcvNetije.Cast<_rpr1DepderinPulHereketleri>() select bir);
					var tegrabile = rprJenerik as TekExcelRaporu<_rpr1DepderinPulHereketleri>;
					// Row 1 carries the totals line from fnVerJemSetiri over all rows, with the
					// two false flags.
					tegrabile.fnEkleStatikBilgi(_rpr1DepderinPulHereketleri.fnVerJemSetiri(tegme), 1, 1, false, false);
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(tegrabile, sahypa, tegme);
				}

				// Day summary. The main sheet gets the grouped totals, and six more sheets get all
				// and invalid invoices, cash transactions and product flows.
				if (TipRaporun == enAppPart.Hasabat_BirGununNetijesi)
				{
					var par = _jenerikPar.verAs<vmRapor_TEK_Par_GununNetijesi>();

					// The first worksheet is renamed to the "total" text.
					sahypa.Name = enYazilar.total_generally.ToYazi();
					var rprNormal = rprJenerik as TekExcelRaporu<(string sorusu, string tipi, int sany, string cemi)>;
					var rprDz = Helper_ExportExcel._OlusturTekExcelRaporu_Fatura(false, 2, 2);
					var rprKs = Helper_ExportExcel._OlusturTekExcelRaporu_Kasa(false, 2, 2);
					var rprDzYan = Helper_ExportExcel._OlusturTekExcelRaporu_Fatura(true, 2, 2);
					var rprKsYan = Helper_ExportExcel._OlusturTekExcelRaporu_Kasa(true, 2, 2);
					var rprHar = Helper_ExportExcel._OlusturTekExcelRaporu_MalAkisiForGununNetijesi(false, 2, 2);
					var rprHarYan = Helper_ExportExcel._OlusturTekExcelRaporu_MalAkisiForGununNetijesi(true, 2, 2);
					// Title text: start date, the MINUS constant in spaces, end date, both without
					// time.
					var text_Title_Time_Range = UzantilarOrtak.FormatlaTarihi(par.sluj_Netije.TarihBas, false) + OrtElz.inProbel(OrtElz.MINUS) + UzantilarOrtak.FormatlaTarihi(par.sluj_Netije.TarihSon, false);
					// When exactly one book was selected, its name is appended in brackets after
					// the book label.
					if (par.parDepder != null && par.parDepder.GenelSonucListesi.Count == 1) text_Title_Time_Range = text_Title_Time_Range.Anx_SPC() + OrtElz.inBrackets(enYazilar.common_bookSingular.ToYazi().Anx_CLN() + par.parDepder.GenelSonucListesi.Select(bir => Kesh.Get._iSlujAdi<Hesap>(bir)).BirlestirToString(OrtElz.VIRGUL));

					var dzImzaly = par.sluj_Netije.lstFatlar;
					var ksImzaly = par.sluj_Netije.lstKasalar;
					var navImzaly = par.sluj_Netije.lstMalAkisi;
					var dzImzalyYan = par.sluj_Netije.lstFatlar_Yanlis;
					var ksImzalyYan = par.sluj_Netije.lstKasalar_Yanlis;
					var navImzalyYan = par.sluj_Netije.lstMalAkisi_Yanlis;


					// All six sheets are added here, before anything is known about their rows.
					// The three invalid-record sheets are filled only when their lists have
					// elements, so otherwise they stay empty.
					var sahDz = temel.fnEkleSayfa(Dil.klYazi.Anx_SPC(enYazilar.common_invoiceSingular_generally) + Dil.klYazi.inBrackets(enYazilar.common_allnone_all));
					var sahKs = temel.fnEkleSayfa(Dil.klYazi.Anx_SPC(enYazilar.common_cashtxSingular_generally) + Dil.klYazi.inBrackets(enYazilar.common_allnone_all));
					var sahHr = temel.fnEkleSayfa(Dil.klYazi.Anx_SPC(enYazilar.common_productFlowSingular) + Dil.klYazi.inBrackets(enYazilar.common_allnone_all));
					var sahDzYan = temel.fnEkleSayfa(Dil.klYazi.Anx_SPC(enYazilar.common_invoiceSingular_invalidOne) + Dil.klYazi.inBrackets(enYazilar.common_allnone_all));
					var sahKsYan = temel.fnEkleSayfa(Dil.klYazi.Anx_SPC(enYazilar.common_cashtxSingular_invalidOne) + Dil.klYazi.inBrackets(enYazilar.common_allnone_all));
					var sahHrYan = temel.fnEkleSayfa(enYazilar.common_productFlowSingular.ToYazi() + OrtElz.inProbel(OrtElz.MINUS) + Dil.klYazi.Anx_SPC(enYazilar.common_invoiceSingular_invalidOne) + Dil.klYazi.inBrackets(enYazilar.common_allnone_all));

					// The same date-range title goes on row 1 of every sheet.
					rprNormal.fnEkleStatikBilgi(text_Title_Time_Range, 1, 1, true, true);
					rprDz.fnEkleStatikBilgi(text_Title_Time_Range, 1, 1, true, true);
					rprKs.fnEkleStatikBilgi(text_Title_Time_Range, 1, 1, true, true);
					rprHar.fnEkleStatikBilgi(text_Title_Time_Range, 1, 1, true, true);
					rprDzYan.fnEkleStatikBilgi(text_Title_Time_Range, 1, 1, true, true);
					rprKsYan.fnEkleStatikBilgi(text_Title_Time_Range, 1, 1, true, true);
					rprHarYan.fnEkleStatikBilgi(text_Title_Time_Range, 1, 1, true, true);

					// Each group becomes a tuple in the layout's column order: text, group name,
					// item count, group total.
					var arr = par.sluj_Netije.grupluFatlarKasalar.Select(x => (x.sluj_fatKasaYazisi, x.groupName, x.itemCount, x.toplamGrubun)).ToList();

					var sy = par.sluj_Netije.gelirGider;
					var isti = enYazilar.profitloss_generally.ToYazi();
					var netije = enYazilar.profitloss_profit.ToYazi();
					var say = 0;
					var cemi = OrtElz.BOSH;
					// The final profit/loss row has count 0. The amount is the absolute value with
					// the label chosen by sign. Example: -250 gives the formatted 250 with the
					// loss text. Without a profit/loss object the label is the "no permission to
					// see totals" text and the amount stays blank.
					if (sy != null)
					{
						cemi = YrdStrFormat.ParayiFormatla(Math.Abs(sy.sluj_Netije_Parayla));
						if (sy.sluj_Netije_Parayla < 0) netije = enYazilar.profitloss_loss.ToYazi();
						else if (sy.sluj_Netije_Parayla == 0) netije = enYazilar.profitloss_noLossOrProfit.ToYazi();
					}
					else
						netije = enYazilar.UI_RprOrtak_toplaminiGormeyeIzninizYok.ToYazi();
					// Appended last, so the profit/loss line is the bottom row of the main sheet.
					arr.Add((isti, netije, say, cemi));

					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprNormal, sahypa, arr);
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprDz, sahDz, dzImzaly);
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprKs, sahKs, ksImzaly);
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprHar, sahHr, navImzaly);
					// Invalid records are written only when present, and their sheets remain
					// otherwise empty.
					if (dzImzalyYan.isVarElemanBunda()) Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprDzYan, sahDzYan, dzImzalyYan);
					if (ksImzalyYan.isVarElemanBunda()) Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprKsYan, sahKsYan, ksImzalyYan);
					if (navImzalyYan.isVarElemanBunda()) Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rprHarYan, sahHrYan, navImzalyYan);
				}
				// The holder is returned as the tag. Print and export read it with fnGetTag.
				return _is._IslemSonucu.verOlumluCevap().fnSetTag(temel);
			});
		}


		/// <summary>
		/// File export: builds the workbook with default flags (not printing, not filtered), then
		/// writes it to the chosen storage item through fnDosyayiKaydet. Results of both steps are
		/// passed to the halt helper.
		/// </summary>
		static async Task _fnExcele_Inner(enAppPart raporTipi, vmRapor_Base parHesaplama, AvaCommon.lantafenStorageItem dosya_adi, IList lcvNetije)
		{
			await _is.OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.common_pleaseWaitProcessingIsDone);
			var barlag = await _fnExcel_TempFile(raporTipi, parHesaplama, lcvNetije);
			// If building fails, nothing is written to the chosen file.
			if (await _is.UzantilarOrtak.isHaltProcessingNeeded(barlag, true)) return;


			var temel = barlag.fnGetTag<Helper_Epp.ForSyncfusionExel>();
			var calisma = temel.workbook;

			// The write stream is opened only after the workbook exists, so a failed build leaves
			// the file untouched.
			var filee = await dosya_adi.OpenWriteAsync();
			// The save result replaces barlag and is handed to the halt helper below, so a write
			// failure is reported like a build failure.
			barlag = Islemler.Raporlar.OrtRpr.fnDosyayiKaydet(calisma, filee);
			await _is.UzantilarOrtak.isHaltProcessingNeeded(barlag, true);
		}

		/// <summary>
		/// Layout for invalid invoices, with company name, title and report date on rows 1 to 3.
		/// The data rows start at rowStart, 5 by default.
		/// </summary>
		public static TekExcelRaporu<Fatura> fnRprExcel_Yanlis_Fatlar(int rowStart = 5, int colStart = 1)
		{
			var rprExcel = Helper_ExportExcel._OlusturTekExcelRaporu_Fatura(true, rowStart, colStart);
			rprExcel.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
			rprExcel.fnEkleStatikBilgi(enYazilar.common_invoicesPlural_invalidOnes.ToYazi(), 2, 1, true, true);
			rprExcel.fnEkleStatikBilgi(enYazilar.rpr_raporTarihi.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
			return rprExcel;
		}

		/// <summary>
		/// Same header layout for invalid cash transactions.
		/// </summary>
		public static TekExcelRaporu<KassaHerekedi> fnRprExcel_Yanlis_Kasalar(int rowStart = 5, int colStart = 1)
		{
			var rprExcel = Helper_ExportExcel._OlusturTekExcelRaporu_Kasa(true, rowStart, colStart);
			rprExcel.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
			rprExcel.fnEkleStatikBilgi(enYazilar.common_cashtxsPlural_invalidOnes.ToYazi(), 2, 1, true, true);
			rprExcel.fnEkleStatikBilgi(enYazilar.rpr_raporTarihi.ToYazi().Anx_CLN() + UzantilarOrtak.FormatlaTarihi(DateTime.Now, true), 3, 1, true, true);
			return rprExcel;
		}

		/// <summary>
		/// Runs an invoice or cash search limited to invalid records over the last month, reads the
		/// full records, and saves them to a chosen .xlsx file. Only invoices and cash are allowed.
		/// Any other kind throws before the search.
		/// </summary>
		public static async Task fnYanlislariExcele(neAraniyor neyinkiler)
		{
			// The exception text is a translated message, not a typed error.
			if (neyinkiler != neAraniyor.Fatura && neyinkiler != neAraniyor.Kasa)
				throw new Exception(enYazilar.UI_Rpr_Yanlislar_innerHata_onlyFatKasaYanlislari.ToYazi());

			switch (neyinkiler)
			{
				case neAraniyor.Fatura:
				case neAraniyor.Kasa:
					var isDtLst = true;
					// Adjusts the search parameters before the search runs: only invalid records,
					// and a start date one month before the end date. AddMonths clamps the day, so
					// the 31st maps to the last day of a shorter previous month.
					var forArama = (object objPar) =>
					{
						(objPar as _AraPar_OrtakFatKasa).gostYanl = Tipler.enYanlisDogru.sadeceYanlislar.Degeri();
						var pp = objPar as _AraPar_OrtakFatKasa;
						pp.tarihBas = pp.tarihSon.AddMonths(-1);
					};

					// The callback receives the found items and does the reading, checking and
					// saving.
					await OrtElz.NetijeyleDo(Islemler.Helper_Arama.fnBasitAramaYap(neyinkiler, isDtLst, null, forArama), async (tapylanlar) =>
					{
						await _is.OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.UI_Frm_Kasa_tapylanHereketlerBazadanOkalyar);
						// The cache is refreshed before the found records are read.
						await Kesh.doRefreshCache();

						var lst_kasalar = new List<KassaHerekedi>();
						var lst_fatlar = new List<Fatura>();
						// Only the list for the searched kind is filled. The other stays empty,
						// and that empty list decides which layout is used below.
						if (neyinkiler == neAraniyor.Fatura) { var rtr = await AramaIslemleri.Aramalar.fnOku_Fakturalary(tapylanlar as Bulunanlar<AraPar_Fatura>); lst_fatlar = rtr; }
						if (neyinkiler == neAraniyor.Kasa) { var rtr = await AramaIslemleri.Aramalar.fnOku_KassaHereketlerini(tapylanlar as Bulunanlar<AraPar_Kasa>); lst_kasalar = rtr; }
						await _is.OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
						// Every loaded record has to carry the invalid status. A single record
						// with another status stops the whole export with an error.
						if (lst_fatlar.Any(bir => bir.isYanlis != Tipler.enStatusFatKasa.Yalnys.Degeri()) || lst_kasalar.Any(bir => bir.isYanlis != Tipler.enStatusFatKasa.Yalnys.Degeri()))
						{
							await _is.UzantilarOrtak.isHaltProcessingNeeded(_is._IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_Yanlislar_dineYanlislariEksportEtmekBolyar), true);
							return;
						}
						// Nothing found ends quietly, without a save dialog.
						if (lst_kasalar.isYokElemanBunda() && lst_fatlar.isYokElemanBunda()) return;

						var dosya_adi = await Islemler.Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
						if (dosya_adi == null) return;
						await _is.OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.common_msg_nowSavingToFile);
						// The using block disposes the workbook holder after the file has been
						// written.
						using (var temel = Helper_Epp.verBlankSyncfusionXlsIO(doCreateNewWorksheet: true))
						{
							var sahypa = temel.worksheet;
							await Task.Run(() =>
							{
								// Invoices are written when any exist. Otherwise the cash list is
								// written.
								if (lst_fatlar.isVarElemanBunda()) Islemler.Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(fnRprExcel_Yanlis_Fatlar(), sahypa, lst_fatlar); else Islemler.Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(fnRprExcel_Yanlis_Kasalar(), sahypa, lst_kasalar);
							});
							var calisma = temel.workbook;

							var filee = await dosya_adi.OpenWriteAsync();
							// The save result goes to the halt helper like other failures.
							await _is.UzantilarOrtak.isHaltProcessingNeeded(Islemler.Raporlar.OrtRpr.fnDosyayiKaydet(calisma, filee), true);
						}
						await _is.OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

					});
					break;

			}
		}

		#endregion

		/// <summary>
		/// Adds a hidden text column that repeats the company code on every row, with the fixed id
		/// "CompanyCode". Nothing is added while the code is blank. The column is appended at the
		/// point of the call, so it shifts the index of columns added after it.
		/// </summary>
		public static void _ekleCompanyCode(TekExcelRaporu_Temel buna)
		{
			if (_is.Uzantilar_String.notBosh(Kesh.CompanyCode))
			{
				var newC = new TekExcelRaporu_Temel.TekExcelSutunu_Temel
				{
					Header = enYazilar.common_companyCodeTitle.ToYazi(),
					dataFormat = Tipler._enCellDataFormat.Text,
				};
				// The getter ignores the row and returns the code current at write time.
				newC.fnDegerAlici = (birSatir) => { return Kesh.CompanyCode; };
				newC.fnSetId("CompanyCode");
				buna.bilgiOkuyucular.Add(newC);
				// The column is hidden after it is added to the list, so the value is in the file
				// but not shown.
				newC.HideColumn();
			}
		}
	}
}
