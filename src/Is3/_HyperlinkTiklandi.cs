/*
 * Handles clicks on entity hyperlinks and shows the clicked object in a modal preview dialog.
 * JenerikTiklama drops repeated clicks, turns a type and id into an object from the cache or the
 * database, and passes it to JenerikObjeTiklama. JenerikObjeTiklama checks the current terminal's
 * permissions and builds the window content for the type. It also adds toolbar buttons and hands
 * everything to fnShow. fnShow creates the dialog, and fnAddRightWindowCommands puts the buttons
 * into its template grid. The only shared state is the enSonTiklama timestamp, which every call of
 * JenerikTiklama reads and writes, whatever the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Obnero.Ortak;
using Is3.Islemler;
using Is3.VMler;
using Is3.Dil;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Markup.Xaml;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Is3.Behaviors;
using Is3.Converters;
using static Is3.Islemler.HataBelirsiz;
using Is3.Tipler;
using cyrivio;



namespace Is3
{


	public static class _HyperlinkTiklandi
	{
		/// <summary>
		/// Time of the last accepted JenerikTiklama call. It is shared by all types. A click less
		/// than one second after it is ignored; for example, clicks at 10:00:00.2 and 10:00:00.9
		/// are 0.7 s apart, so the second is dropped.
		/// </summary>
		static DateTime enSonTiklama = DateTimeOffset.MinValue.UtcDateTime;//ilk etapda asagidaki shertleri dolduramsin diye, bu isledilsin

		/// <summary>
		/// Resolves buId for the given type and shows it. If nothing resolves, it returns quietly
		/// without any message. requestIsFromReport is passed through to the Fatura permission
		/// check.
		/// </summary>
		public static async Task JenerikTiklama(this Type tip, string buId, bool requestIsFromReport = false)
		{
			var now = DateTime.Now;
			if (!enSonTiklama.isMaxOrMinDateTime())
			{
				// Math.Abs means a clock that has moved back by less than a second also counts as
				// a repeat click.
				var tempSpan = now - enSonTiklama;
				if (Math.Abs(tempSpan.TotalSeconds) < 1)
					return;
			}
			// The stamp is set before the object is resolved or any permission is checked. A click
			// that ends up showing nothing still blocks the next click for a second.
			enSonTiklama = now;

			_TemelObje_02_Id _bunuObjeyiGoster = null;

			// When no entity info is found for the type, only the KayitliGaralama case below can
			// produce an object.
			var entInfo = BazDbInfo.tryVerEntityInfo(tip);
			if (entInfo != null)
			{
				if (entInfo.IsRuntimeCachedType)//is user class(EntityInfo)
				{
					if (entInfo.objSluj_Id == OrtElz.IdSluj.Kontragent && OrtElz._isSlujOrNoId(buId))
						return; //dolgunu kashaladyp barmasak shu harydy biz otkazip yibermeli yewmish onki ozi jogap berip almawsa

					// A Terminal id that is not in the cache ends the click here, before the cache
					// copy is attempted.
					if (entInfo.IsRuntimeCachedType && tip == typeof(Terminal) && Kesh.Get.IsYok<Islemler.Terminal>(buId)) return;


					_bunuObjeyiGoster = Kesh.Get.KopyasiNonJenerik(tip, buId); //sadece kesh olan yerler ucin kullanilir.
				}

				// For Fatura and KassaHerekedi, a database load replaces any cached copy. The
				// loaded object may be a y_Zarf envelope; the matching branch in
				// JenerikObjeTiklama then takes its first item.
				if (!OrtElz._isSlujOrNoId(buId))
				{

					if (tip == typeof(Fatura))
						_bunuObjeyiGoster = await Isl_Fatura._fnDbdenYukle(buId);
					else if (tip == typeof(KassaHerekedi))
						_bunuObjeyiGoster = await YerliDb.GetBy.Id_Zarfdan_Kasayi(buId);
				}
			}

			// Only the id is wrapped here. The saved record itself is loaded by id in the
			// KayitliGaralama branch of JenerikObjeTiklama.
			if (tip == typeof(YerliDb.KayitliGaralama))
				_bunuObjeyiGoster = new _TemelObje_02_Id() { Id = buId };


			if (_bunuObjeyiGoster != null)
				await tip.JenerikObjeTiklama(_bunuObjeyiGoster, requestIsFromReport);

		}

		/// <summary>
		/// Maps a search kind to the type used for the preview. Fatura_Topar previews the whole
		/// y_Zarf, and any other neAraniyor value does nothing.
		/// </summary>
		public static async Task fnTiklandiZarf(neAraniyor aramasiNeyin, y_Zarf zrf)
		{

			if (aramasiNeyin == neAraniyor.Fatura)
				await typeof(Fatura).JenerikObjeTiklama(zrf);
			else if (aramasiNeyin == neAraniyor.Fatura_Topar)
				await typeof(y_Zarf).JenerikObjeTiklama(zrf);
			else if (aramasiNeyin == neAraniyor.Kasa)
				await typeof(KassaHerekedi).JenerikObjeTiklama(zrf);
		}

		/// <summary>
		/// Picks the user control, the app part (hangiParca) and the size key (previewOfWhat) for
		/// each type, checking permissions as it goes. It then lets the VM load the object, builds
		/// the toolbar buttons and shows the dialog. A type with no branch, or a branch that leaves
		/// pencereIcerigi null, shows nothing, because fnShow returns on null content.
		/// </summary>
		public static async Task JenerikObjeTiklama(this Type tip, _TemelObje_02_Id _bunuObjeyiGoster, bool requestIsFromReport = false)
		{
			if (_bunuObjeyiGoster == null)
				return;

			await VMler.vmBase._fnAzajykGarash(100);

			var terminalCur = OrtElz.terminalCur;

			Avalonia.Controls.Grid pencereIcerigi = null;
			string previewOfWhat = OrtElz.BOSH;
			// __ENUST means there is no app part to open, so the "open part" button is not
			// created. Kurs_Walyuta and Swerka_Gulp keep this value.
			var hangiParca = enAppPart.__ENUST;

			// Set only by the KayitliGaralama branch, whose VM is already filled by id. This makes
			// the later onObjeSecilince call be skipped.
			bool handleded = false;

			if (tip == typeof(Urun))
			{
				if (!terminalCur.izinler_Genel.izin_Hyperlink_Gorebilir_Urun)
					return;

				// The per-item permission is checked only for a real id. An object without one
				// passes on the general flag alone.
				if (_bunuObjeyiGoster.Id.notNoId() && terminalCur.ayrIzin_Urun.isYokIzinBuna(_bunuObjeyiGoster.Id))
				{
					fnMesajEkle(klYazi.izinTermYok(neAraniyor.Urun));
					return;
				}

				hangiParca = enAppPart.Kart_Haryt;

				pencereIcerigi = verPencereIcerigini(new ucUrun(), enYazilar.common_skuProductsPlural);
				previewOfWhat = PreviewOf.Urun;

			}
			else if (tip == typeof(Kontragent))
			{
				if (!terminalCur.izinler_Genel.izin_Hyperlink_Gorebilir_MustVeIsci)
					return;

				// Only an actual Kontragent instance with a real id is shown. A bare
				// _TemelObje_02_Id wrapper returns here.
				if (!(_bunuObjeyiGoster is Kontragent) || _bunuObjeyiGoster.Id._isSlujOrNoId())
					return;

				if (terminalCur.ayrIzin_KAg.isYokIzinBuna(_bunuObjeyiGoster.Id))
				{
					fnMesajEkle(klYazi.izinTermYok(neAraniyor.Musteri));
					return;
				}


				hangiParca = enAppPart.Kart_Musderi;

				previewOfWhat = PreviewOf.kag_must;
				pencereIcerigi = verPencereIcerigini(new ucKAgent());
				// No title was passed above, so the grid's Tag is set here. fnShow reads this Tag
				// as the dialog title.
				pencereIcerigi.Tag = klYazi.ToYazi(enYazilar.common_customerSingular);

			}
			else if (tip == typeof(Islemler.Depo))
			{
				// Depo, and Hesap below, have no general hyperlink flag; only the per-item
				// permission list is checked.
				if (terminalCur.ayrIzin_Depo.isYokIzinBuna(_bunuObjeyiGoster.Id))
				{
					fnMesajEkle(klYazi.izinTermYok(neAraniyor.Depo));
					return;
				}

				hangiParca = enAppPart.Kart_Ambar;

				pencereIcerigi = verPencereIcerigini(new ucDepo(), enYazilar.UI_EnUst_Kartlar_Depolar);
				previewOfWhat = PreviewOf.depo;

			}
			else if (tip == typeof(Hesap))
			{
				if (terminalCur.ayrIzin_Hesap.isYokIzinBuna(_bunuObjeyiGoster.Id))
				{
					fnMesajEkle(klYazi.izinTermYok(neAraniyor.Hesap));
					return;
				}

				hangiParca = enAppPart.Kart_Defter;
				pencereIcerigi = verPencereIcerigini(new ucHesapGenel(), enYazilar.UI_EnUst_Kartlar_Defterler);
				previewOfWhat = PreviewOf.defter;

			}
			else if (tip == typeof(Kurs_Walyuta))
			{
				pencereIcerigi = verPencereIcerigini(new ucWalyuta_Kurs(), enYazilar.common_currency_exchangeRateSingular);
				previewOfWhat = PreviewOf.KursWalyuta;
			}
			else if (tip == typeof(Terminal))
			{
				if (!terminalCur.izinler_Genel.izin_Hyperlink_Gorebilir_Terminal)
					return;

				hangiParca = enAppPart.Kart_Terminal;
				pencereIcerigi = verPencereIcerigini(new ucTerminal(), enYazilar.UI_EnUst_Kartlar_Terminaller);
				previewOfWhat = PreviewOf.Terminal;
			}

			else if (tip == typeof(Olcu_Birimi))
			{
				if (_bunuObjeyiGoster.Id._isSlujOrNoId()) return;

				hangiParca = enAppPart.Kart_OlcuGenel;
				pencereIcerigi = verPencereIcerigini(new ucOlcuGenel(), enYazilar.UI_EnUst_Kartlar_OlculerGenel);
				previewOfWhat = PreviewOf.olcu_genel;
			}

			else if (tip == typeof(Edara))
			{
				hangiParca = enAppPart.Kart_Edara;
				pencereIcerigi = verPencereIcerigini(new ucEdara(), enYazilar.UI_EnUst_Kartlar_Edara);
				previewOfWhat = PreviewOf.edara;
			}

			else if (tip == typeof(UmumyPrinter))
			{
				hangiParca = enAppPart.Kart_PrinterGenel;
				pencereIcerigi = verPencereIcerigini(new ucPrinterGenel(), enYazilar.UI_EnUst_Kartlar_PrinterGenel);
				previewOfWhat = PreviewOf.printer_genel;
			}

			else if (tip == typeof(UmumySkidka))
			{
				hangiParca = enAppPart.Kart_IskoGenel;
				pencereIcerigi = verPencereIcerigini(new ucIskoGenel(), enYazilar.UI_EnUst_Kartlar_IskolarGenel);
				previewOfWhat = PreviewOf.isko_genel;
			}
			else if (tip == typeof(AyarUmum))
			{
				hangiParca = enAppPart.Sazlayys_Global;
				pencereIcerigi = verPencereIcerigini(new ucAyar_Genel(), enYazilar.UI_EnUst_Ayarlar_Genel);
				previewOfWhat = PreviewOf.ayar_genel;
			}

			else if (tip == typeof(PromoUrunun))
			{
				hangiParca = enAppPart.Kart_PromoGenel;
				pencereIcerigi = verPencereIcerigini(new ucPromoGenel(), enYazilar.UI_EnUst_Kartlar_PromoGenel);
				previewOfWhat = PreviewOf.promo_aksiya;
			}
			else if (tip == typeof(BarkodSablon))
			{
				hangiParca = enAppPart.Hasabat_Haryt_PraysListTsennik_Osen;
				pencereIcerigi = verPencereIcerigini(new ucKimlik(), enYazilar.common_priceLabel_generally);
				previewOfWhat = PreviewOf.barkod_sablon;
			}

			else if (tip == typeof(Swerka_Gulp))
			{
				pencereIcerigi = verPencereIcerigini(new ucKilitler(), enYazilar.UI_EnUst_Baska_Gulplar);
				previewOfWhat = PreviewOf.swerka_gulp;
			}

			else if (tip == typeof(Walyuta))
			{
				hangiParca = enAppPart.Kart_Walyuta;

				pencereIcerigi = verPencereIcerigini(new ucWalyuta(), enYazilar.UI_EnUst_Kartlar_Walyuta);
				previewOfWhat = PreviewOf.Walyuta;
			}

			else if (tip == typeof(y_Zarf))
			{
				if (!OrtElz.terminalCur.izinler_Genel.izin_Hyperlink_Gorebilir_Fatura)
					return;

				hangiParca = enAppPart.Faktura_PutevoyList;

				var grk = _bunuObjeyiGoster as y_Zarf;
				// The grouped invoice view is built only when the first invoice in the envelope is
				// a group part. Otherwise pencereIcerigi stays null and no dialog opens, even
				// though hangiParca was set.
				if (grk != null && grk.lst_fatura.isVarElemanBunda() && grk.lst_fatura.First().isGrupParcasi)
				{

					pencereIcerigi = verPencereIcerigini(new ucFatura_PutevoyList());
					previewOfWhat = PreviewOf.fatura_topar;

				}
			}

			else if (tip == typeof(Fatura))
			{
				if (!terminalCur.izinler_Genel.izin_Hyperlink_Gorebilir_Fatura)
					return;

				hangiParca = enAppPart.Faktura_Normal;

				pencereIcerigi = verPencereIcerigini(new ucFatura(), enYazilar.common_invoicesPlural_generally);
				previewOfWhat = PreviewOf.fatura;
				// If the object is a y_Zarf, its first invoice is filtered and then replaces the
				// captured local. The report check and onObjeSecilince below then see the Fatura
				// rather than the envelope.
				OrtElz.DoIfNotNull(_bunuObjeyiGoster as y_Zarf, delegate (y_Zarf grk)
				{
					if (grk.lst_fatura.isVarElemanBunda())
					{
						Isl_Fatura._fnKalemUrunleriYukledenSonraFiltrele(grk.lst_fatura.First());
						_bunuObjeyiGoster = grk.lst_fatura.First();
					}
				});

				if (requestIsFromReport)
				{
					var faturaObje = _bunuObjeyiGoster as Fatura;
					// From a report, incoming invoice types (lstTipler_Giren) need
					// izin_RaporHyperlink_GirisFaturalar. Without it the already built content is
					// dropped and nothing is shown.
					if (faturaObje != null && !terminalCur.izinler_Genel.izin_RaporHyperlink_GirisFaturalar && Isl_Fatura.lstTipler_Giren.Contains(faturaObje.Tipi))
						return;
				}
			}


			else if (tip == typeof(KassaHerekedi))
			{
				if (!terminalCur.izinler_Genel.izin_Hyperlink_Gorebilir_KasaIslemi)
					return;

				hangiParca = enAppPart.KassaHereketi_Normal;
				pencereIcerigi = verPencereIcerigini(new ucKasa(), enYazilar.UI_EnUst_Kasa);
				previewOfWhat = PreviewOf.kasa;

				OrtElz.DoIfNotNull(_bunuObjeyiGoster as y_Zarf, delegate (y_Zarf grk)
				{
					if (grk.lst_kasa.isVarElemanBunda())
						_bunuObjeyiGoster = grk.lst_kasa.First();
				});
			}

			else if (tip == typeof(YerliDb.KayitliGaralama))
			{
				// Loads the saved record by id. A missing record, or a tipGaralamanyn value
				// outside the enum, ends the click.
				var temp = await YerliDb.GetBy.Id_Garalamany(_bunuObjeyiGoster.Id, true);
				if (temp == null)
					return;

				if (!Enum.IsDefined(typeof(enTipGaralamanyn), temp.tipGaralamanyn))
					return;

				// Set before the type-specific permission checks. A defined type that is neither
				// an invoice nor a cash type leaves pencereIcerigi null, so nothing is shown.
				handleded = true;

				var type = (enTipGaralamanyn)temp.tipGaralamanyn;
				string overridenTitle = OrtElz.BOSH;


				if (type == enTipGaralamanyn.Faktura_Garalama || type == enTipGaralamanyn.Faktura_Bekleyen)
				{
					if (!terminalCur.izinler_Genel.izin_Hyperlink_Gorebilir_Fatura)
						return;

					if (type == enTipGaralamanyn.Faktura_Garalama)
						overridenTitle = klYazi.ToYazi(enYazilar.common_draft_invoice_generally);
					else if (type == enTipGaralamanyn.Faktura_Bekleyen)
						overridenTitle = klYazi.ToYazi(enYazilar.common_tuckedaway_invoice_generally);

					pencereIcerigi = verPencereIcerigini(new ucFatura());

					// The VM is filled straight from the saved record by id, which is why
					// onObjeSecilince is skipped later.
					await OrtElz.VerDataContextAsVM<vmFatura>(pencereIcerigi).fnGaralamaFaktura_Yansit_ById(_bunuObjeyiGoster.Id, true);

					previewOfWhat = PreviewOf.fatura;
					pencereIcerigi.Tag = overridenTitle;//altta lazim olacak, cunki yokse default ola VM TAG
				}

				if (type == enTipGaralamanyn.Kassa_Bekleyen || type == enTipGaralamanyn.Kassa_Garalama)
				{
					if (!terminalCur.izinler_Genel.izin_Hyperlink_Gorebilir_KasaIslemi)
						return;

					if (type == enTipGaralamanyn.Kassa_Garalama)
						overridenTitle = klYazi.ToYazi(enYazilar.common_draft_cashtx_generally);
					else if (type == enTipGaralamanyn.Kassa_Bekleyen)
						overridenTitle = klYazi.ToYazi(enYazilar.common_tuckedaway_cashtx_generally);

					pencereIcerigi = verPencereIcerigini(new ucKasa());

					await OrtElz.VerDataContextAsVM<vmKasa>(pencereIcerigi).fnGaralamaFaktura_Yansit_ById(_bunuObjeyiGoster.Id, true);

					previewOfWhat = PreviewOf.kasa;
					pencereIcerigi.Tag = overridenTitle;//altta lazim olacak, cunki yokse default ola VM TAG
				}

			}

			// Every button goes on the dialog toolbar. Only the buttons also in
			// lstCloseAfterTheseCommands get a handler in fnShow that closes the dialog after the
			// click.
			var lstLeftButtons = new List<Avalonia.Controls.Button>();
			var lstCloseAfterTheseCommands = new List<Avalonia.Controls.Button>();

			vmBase _vm = null;
			if (pencereIcerigi != null)
			{
				// _vm can be null if the content's DataContext is not a vmBase. In that case the
				// object is not passed to any VM.
				_vm = OrtElz.VerDataContextAsVM<vmBase>(pencereIcerigi);

				if (!handleded && _vm != null)
					await _vm.onObjeSecilince(_bunuObjeyiGoster);

				// Navigation, report and print buttons exist only in full app mode; other modes
				// show the preview alone.
				if (OrtElz.IsAppMode_Full)
				{
					if (hangiParca != enAppPart.__ENUST)
					{
						var btnOpenPart = new Avalonia.Controls.Button();
						btnOpenPart.Content = IkonFont.fas_book_open;
						btnOpenPart.FontFamily = IkonFont.FONT_AWESOME;

						Helper_Wpf.fnSetTip(btnOpenPart, enYazilar.previewOf_komut_ozuniAc);
						// If the part's description has vmTypeToUniquelyIdentify, the part is
						// first opened without an id and then opened again with the object's id.
						// Otherwise it is opened once with the id.
						btnOpenPart.Click += async delegate (object x, RoutedEventArgs y)
						{
							if (BazDbInfo.descParcaProgramin.verDesc(hangiParca).vmTypeToUniquelyIdentify != null)
								await LANTAFEN.AppParts.fnOpenThisPart(hangiParca, null);

							await LANTAFEN.AppParts.fnOpenThisPart(hangiParca, _bunuObjeyiGoster.Id);
						};
						lstCloseAfterTheseCommands.Add(btnOpenPart);
						lstLeftButtons.Add(btnOpenPart);
					}

					if (tip == typeof(Urun))
					{
						if (terminalCur.izinler_Genel.Rapor_Urun_MalAkisi)
						{
							// The id is copied before the handler is built, so the click uses the
							// id of the object shown now.
							var _id = _bunuObjeyiGoster.Id;
							var btnRprHaryt = new Avalonia.Controls.Button();
							btnRprHaryt.Content = IkonFont.fas_chart_pie;
							btnRprHaryt.FontFamily = IkonFont.FONT_AWESOME;


							Helper_Wpf.fnSetTip(btnRprHaryt, enYazilar.UI_EnUst_Raporlar_Urun_1HarydynHereketleri);
							btnRprHaryt.Click += async delegate (object x, RoutedEventArgs y)
							{
								await ucRprTek.fnOpenTekUrunHarekets(_id);
							};
							lstCloseAfterTheseCommands.Add(btnRprHaryt);
							lstLeftButtons.Add(btnRprHaryt);
						}
					}

					else if (tip == typeof(Kontragent))
					{
						if (terminalCur.izinler_Genel.Rapor_Must_TekMustHareketleri)
						{
							var _id = _bunuObjeyiGoster.Id;

							var btnRprMust = new Avalonia.Controls.Button();
							btnRprMust.Content = IkonFont.fas_chart_pie;
							btnRprMust.FontFamily = IkonFont.FONT_AWESOME;

							Helper_Wpf.fnSetTip(btnRprMust, enYazilar.UI_EnUst_Raporlar_Must_TekMusteriHareketleri);
							btnRprMust.Click += async delegate (object x, RoutedEventArgs y)
							{
								await ucRprTek.fnOpenTekMustHarekets(_id, OrtElz.CouchNoId);
							};
							lstCloseAfterTheseCommands.Add(btnRprMust);
							lstLeftButtons.Add(btnRprMust);
						}
					}

					if (tip == typeof(Fatura) || tip == typeof(y_Zarf) || tip == typeof(KassaHerekedi))
					{
						// A terminal whose own id passes isSlujId gets these buttons for Fatura,
						// y_Zarf and KassaHerekedi. Any other terminal needs the per-type preview
						// permission, which exists only for Fatura and KassaHerekedi. So for
						// y_Zarf, a terminal without such an id gets none of these buttons.
						if (OrtElz.isSlujId(OrtElz.terminalCur.Id) ||
							(
								tip == typeof(Fatura) && OrtElz.terminalCur.izinler_Fatura.izin_previewde_print_ve_excelexport_yapabilir ||
								tip == typeof(KassaHerekedi) && OrtElz.terminalCur.izinler_Kasa.izin_previewde_print_ve_excelexport_yapabilir
							)
						)
						{
							if (OrtElz.isSlujId(OrtElz.terminalCur.Id))
							{
								// The history button is added only for that terminal case, as the
								// first button of this group.
								var btnWakala = new Avalonia.Controls.Button();
								btnWakala.Content = IkonFont.ep_archive;
								btnWakala.FontFamily = IkonFont.FONT_ENTYPO;

								Helper_Wpf.fnSetTip(btnWakala, enYazilar.previewOf_komut_wakalary);
								btnWakala.Click += async delegate (object x, RoutedEventArgs y)
								{
									await _vm?.I_KomutIslet_Islet(enKomutIslet.Baska_LoadAllTheHistoryOfTheDoc);
								};
								lstLeftButtons.Add(btnWakala);
							}

							var btnPrint = new Avalonia.Controls.Button();
							btnPrint.Content = IkonFont.fas_print;
							btnPrint.FontFamily = IkonFont.FONT_AWESOME;
							Helper_Wpf.fnSetTip(btnPrint, enYazilar.previewOf_komut_capEt);
							btnPrint.Click += async delegate (object x, RoutedEventArgs y)
							{
								await _vm?.I_KomutIslet_Islet(enKomutIslet.Baska_Print);
							};

							var btnExcel = new Avalonia.Controls.Button();
							btnExcel.Content = IkonFont.fas_file_excel;
							btnExcel.FontFamily = IkonFont.FONT_AWESOME;

							Helper_Wpf.fnSetTip(btnExcel, enYazilar.previewOf_komut_excele);
							btnExcel.Click += async delegate (object x, RoutedEventArgs y)
							{
								await _vm?.I_KomutIslet_Islet(enKomutIslet.Baska_ExceleExport);
							};

							// Excel is added before print, and neither is in the close list. The
							// dialog stays open after printing or exporting.
							lstLeftButtons.Add(btnExcel);
							lstLeftButtons.Add(btnPrint);

						}
					}
				}
			}

			// fnShow returns at once when pencereIcerigi is null, which covers every case above
			// that built no content.
			await fnShow(pencereIcerigi, previewOfWhat, lstLeftButtons, lstCloseAfterTheseCommands);
		}




		/// <summary>
		/// Replaces the command panel named panelRightWindowCommands in toGrid. An old panel is
		/// always removed first, so calling this again does not stack panels. With an empty or null
		/// list, the old panel is removed and nothing new is added. A null toGrid does nothing.
		/// </summary>
		public static void fnAddRightWindowCommands(Avalonia.Controls.Grid toGrid, bool isAnaWnd, System.Collections.Generic.List<Avalonia.Controls.Button> komutlar, bool doApplyGrayBackground = true)
		{
			var _sName = "panelRightWindowCommands";
			if (toGrid != null && toGrid.Children.hasElements())
			{
				Avalonia.Controls.Control eskiCommandyy = null;
				foreach (Avalonia.Controls.Control item in toGrid.Children)
				{
					if (item.Name == _sName)
					{
						eskiCommandyy = item;
						break;
					}
				}
				if (eskiCommandyy != null)
					toGrid.Children.Remove(eskiCommandyy);
			}

			if (toGrid != null && komutlar.isVarElemanBunda())
			{
				var komutlarYuvasy = new Is3.TorrizoHorizontalGrid
				{
					VerticalAlignment = VerticalAlignment.Top,
					HorizontalAlignment = HorizontalAlignment.Right,
					Margin = new Thickness(10, 0, 5, 0),
					Name = _sName
				};

				// The half-transparent black background applies only when asked for. fnShow passes
				// false, so dialog panels have no background.
				if (doApplyGrayBackground)
				{
					komutlarYuvasy.Background = Avalonia.Media.Brushes.Black;
					komutlarYuvasy.Opacity = 0.5;
				}

				// A main window gets a tighter margin and keeps the 0.5 panel opacity. Any other
				// window sets the panel back to full opacity.
				if (isAnaWnd)
				{
					komutlarYuvasy.Margin = new Thickness(5, 0, 5, 0);
				}
				else
					komutlarYuvasy.Opacity = 1;

				foreach (var btn in komutlar)
				{
					if (btn != null)
					{
						var btn222 = btn;
						btn222.Foreground = Avalonia.Media.Brushes.White;
						btn222.Background = Avalonia.Media.Brushes.Transparent;
						btn222.Opacity = 0.8;
						btn222.FontSize = OrtElzNonStatic.Instance.FontSize_NormalText;

						// Outside the main window the buttons are fully opaque rather than 0.8.
						// The font size is the same in both cases.
						if (!isAnaWnd)
						{
							btn222.Opacity = 1;
							btn222.FontSize = OrtElzNonStatic.Instance.FontSize_NormalText;
						}
					}
					komutlarYuvasy.Children.Add(btn);
				}
				toGrid.Children.Add(komutlarYuvasy);
			}

		}


		/// <summary>
		/// Builds and awaits the modal dialog for the prepared content. komutlar go into the
		/// template's right command grid, and the buttons in lstCloseAfterTheseCommands also close
		/// the dialog.
		/// </summary>
		static async Task fnShow(Avalonia.Controls.Grid content, string previewOfWhat, List<Button> komutlar, List<Button> lstCloseAfterTheseCommands = null)
		{
			if (content == null) return;
			var pencere = new MyDialogPresenter();

			// MaxWidth follows OrtElzNonStatic.Instance.currentScreenWidth one way, through
			// UssuneGoshCevirici with parameter -16. The dialog is limited again whenever that
			// value changes.
			pencere[!Avalonia.Layout.Layoutable.MaxWidthProperty] = new Binding("currentScreenWidth") { Mode = BindingMode.OneWay, Converter = new UssuneGoshCevirici(), ConverterParameter = -16, Source = OrtElzNonStatic.Instance };
			pencere.Background = Brushes.Cornsilk;

			pencere.Content = content;

			pencere.DoCloseOnEscape = true;


			// The content Tag set by verPencereIcerigini or by a branch becomes the title. An
			// empty Tag leaves the dialog's default title.
			var tempTag_bunuNenenSeliekKaldir = content.Tag.SafeString();
			if (tempTag_bunuNenenSeliekKaldir != OrtElz.BOSH)
				pencere.Title = tempTag_bunuNenenSeliekKaldir;

			// The PreviewOf key is passed to the size behavior for this dialog. The instance is
			// not stored here.
			new BehaviorDlgPresenterSize_HyperlinkTiklandi(previewOfWhat, pencere);


			#region KOMUTLAR
			// The close handler is added after each button's own handler, so the command runs
			// first and then the dialog closes.
			if (lstCloseAfterTheseCommands.isVarElemanBunda())
				lstCloseAfterTheseCommands.ForEach(delegate (Avalonia.Controls.Button btn)
				{ btn.Click += delegate (object x, RoutedEventArgs y) { pencere.Close(); }; });


			// The buttons are placed when the template is applied, because that is when
			// pencere.gridRightCommandButtons is read.
			pencere.TemplateApplied += delegate (object x, TemplateAppliedEventArgs y)
			{
				fnAddRightWindowCommands(pencere.gridRightCommandButtons, false, komutlar, false);
			};


			#endregion KOMUTLAR

			await pencere.ShowDialog();
		}


		/// <summary>
		/// Keys that tell one preview kind from another; JenerikObjeTiklama passes one of them to
		/// fnShow. _prefix is a separate constant and is not part of the keys.
		/// </summary>
		public static class PreviewOf
		{
			public static string _prefix { get; } = "WindowSize_ForPreview_";

			public static string Urun { get; } = "Haryt";
			public static string KursWalyuta { get; } = "kurs_walyuta";

			public static string kag_isci { get; } = "Isgar";
			public static string kag_must { get; } = "Musderi";
			public static string Terminal { get; } = "Terminal";
			public static string olcu_genel { get; } = "OlcuGenel";

			public static string edara { get; } = "Edara";
			public static string depo { get; } = "Depo";
			public static string printer_genel { get; } = "UmumyPrinter";
			public static string isko_genel { get; } = "UmumySkidka";
			public static string defter { get; } = "Defter";

			public static string ayar_genel { get; } = "AyarGenel";
			public static string promo_aksiya { get; } = "PromoAksiya";
			public static string barkod_sablon { get; } = "BarkodSablon";
			public static string swerka_gulp { get; } = "Swerka_Gulp";
			public static string ozel_rapor_001 { get; } = "OzelRapor001";
			public static string Walyuta { get; } = "Walyuta";
			public static string fatura_topar { get; } = "ToparFaktura";
			public static string fatura { get; } = "Faktura";
			public static string kasa { get; } = "KassaHereketi";

		}


		/// <summary>
		/// The default title is a sentinel that means no title. With it, the string overload gets
		/// null, so no title text is resolved for the window.
		/// </summary>
		private static Avalonia.Controls.Grid verPencereIcerigini(Avalonia.Controls.UserControl uc, enYazilar title = enYazilar.other_category_qstMarksUnknown)
		{
			if (title == enYazilar.other_category_qstMarksUnknown)
				return verPencereIcerigini(uc, null);
			else
				return verPencereIcerigini(uc, klYazi.ToYazi(title));
		}
		/// <summary>
		/// Wraps the control in a MyBusyIndicator inside a Grid. It links both the indicator's and
		/// the grid's DataContext to the user control. A vmBase found through the indicator is
		/// switched to preview mode.
		/// </summary>
		private static Avalonia.Controls.Grid verPencereIcerigini(Avalonia.Controls.UserControl uc, string title)
		{

			var control = new MyBusyIndicator
			{
				Content = uc
			};

			var gridForTitle = new Avalonia.Controls.Grid();
			gridForTitle.Children.Add(control);

			OrtElz.fnOlustur_DataContextBaglantisini(control, uc);
			OrtElz.fnOlustur_DataContextBaglantisini(gridForTitle, uc);

			OrtElz.DoIfNotNull(OrtElz.VerDataContextAsVM<vmBase>(control), delegate (vmBase vm)
			{
				vm.isPreviewMode = true;
			});

			control.Tag = title.SafeString();
			// The title is copied to the outer grid because fnShow and the branches above read and
			// set the Tag on that grid.
			gridForTitle.Tag = control.Tag;

			return gridForTitle;
		}
	}


}
