/*
 * Registers the application's parts (top-level containers, screens and reports) as
 * descParcaProgramin descriptors in the shared _dic dictionary, keyed by enAppPart, each with a
 * localized title and a font-icon name and glyph. Report entries also get a factory for their
 * default parameter view-model. The _container_ builders return their descriptors so the _items_
 * builders can copy their icons, so the containers have to be registered before the item builders
 * that take them as arguments. _Ekle creates and stores each descriptor, _EkleCocuk links
 * already-registered parts as children, and verDesc reads them back. The static constructor first
 * maps enAppPart values to permission properties of Izin_Ana by reflection, then calls
 * fnReInitializeAppParts.
 */
using Is3.Dil;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Net.Cache;

namespace Is3.Islemler
{
	public static partial class BazDbInfo
	{
		public partial class descParcaProgramin
		{
			#region _Container_Init_... (lives at the top level)

			/// <summary>
			/// Registers the products report container and returns it, so item builders such as
			/// _items_05_products can reuse its icon for their own entries.
			/// </summary>
			static descParcaProgramin _container_report_product()
			{
				const enAppPart dataWhole = enAppPart.Hasabat_Haryt__CONTAINER;
				// Title is stored as a plain string, so it holds whatever text ToYazi returns at
				// the moment of registration.
				var ret = _Ekle(dataWhole, enYazilar.common_skuProductsPlural.ToYazi());
				// The icon name string and the IkonFont glyph are set separately and nothing ties
				// them together, so changing one means changing the other by hand.
				ret.FontIconName = "ep_dropbox";
				ret.FontIconValue = IkonFont.ep_dropbox;
				return ret;
			}

			/// <summary>
			/// Registers the container for the invalid-records reports and returns its descriptor
			/// to the caller.
			/// </summary>
			static descParcaProgramin _container_report_invalids()
			{
				const enAppPart dataWhole = enAppPart.Hasabat_Yalnyslar__CONTAINER;
				var ret = _Ekle(dataWhole, enYazilar.UI_EnUst_Raporlar_Yanlislar.ToYazi());
				ret.FontIconName = "fas_trash_alt";
				ret.FontIconValue = IkonFont.fas_trash_alt;
				return ret;
			}

			/// <summary>
			/// Registers the money reports container; its descriptor is the one
			/// _container_misc_ones and _items_08_money borrow icons from.
			/// </summary>
			static descParcaProgramin _container_report_money()
			{
				const enAppPart dataWhole = enAppPart.Hasabat_Pul__CONTAINER;
				var ret = _Ekle(dataWhole, enYazilar.UI_EnUst_Raporlar_Para__CONTAINER.ToYazi());
				ret.FontIconName = "fas_donate";
				ret.FontIconValue = IkonFont.fas_donate;
				return ret;
			}

			/// <summary>
			/// Registers nine containers in one pass. money_container must already be built,
			/// because the cash-movements container copies its icon from it.
			/// </summary>
			static void _container_misc_ones(descParcaProgramin money_container)
			{
				// Each braced block below scopes its own dataWhole and ret, so every entry can
				// reuse those names; tmp is declared outside the blocks and is overwritten for
				// each entry.
				string tmp = OrtElz.BOSH;
				{
					const enAppPart dataWhole = enAppPart.M06_Basga__CONTAINER;
					tmp = enYazilar.common_category_other.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = "fas_archive";
					ret.FontIconValue = IkonFont.fas_archive;
				}
				{
					const enAppPart dataWhole = enAppPart.Basga_Import__CONTAINER;
					tmp = enYazilar.UI_EnUst_Genel_Import.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = "mdi_application_import";
					ret.FontIconValue = IkonFont.mdi_application_import;
				}
				{
					const enAppPart dataWhole = enAppPart.Basga_Export__CONTAINER;
					tmp = enYazilar.UI_EnUst_Genel_Export.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = "mdi_application_export";
					ret.FontIconValue = IkonFont.mdi_application_export;
				}
				{
					const enAppPart dataWhole = enAppPart.M04_Hasabat__CONTAINER;
					tmp = enYazilar.UI_EnUst_Raporlar.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = "fas_chart_pie";
					ret.FontIconValue = IkonFont.fas_chart_pie;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_GirdejiCykdajy__CONTAINER;
					tmp = enYazilar.UI_EnUst_Raporlar_GelirGider.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = "fas_chart_line";
					ret.FontIconValue = IkonFont.fas_chart_line;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Haryt_PraysList__CONTAINER;
					tmp = enYazilar.UI_EnUst_Raporlar_Urun_PriceListPapka.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = "ep_price_tag";
					ret.FontIconValue = IkonFont.ep_price_tag;
				}
				{
					const enAppPart dataWhole = enAppPart.M03_Kart__CONTAINER;
					tmp = enYazilar.UI_EnUst_Kartlar.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = "ep_archive";
					ret.FontIconValue = IkonFont.ep_archive;
				}
				{
					const enAppPart dataWhole = enAppPart.M02_KassaHereketi__CONTAINER;
					tmp = enYazilar.UI_EnUst_Kasa.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					// The cash container has no icon of its own; it copies both name and glyph
					// from the money container passed in, so the two always match.
					ret.FontIconName = money_container.FontIconName;
					ret.FontIconValue = money_container.FontIconValue;
				}
				{
					const enAppPart dataWhole = enAppPart.M05_Sazlayys__CONTAINER;
					tmp = enYazilar.UI_EnUst_Ayarlar.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = "ep_cog";
					ret.FontIconValue = IkonFont.ep_cog;
				}
			}

			/// <summary>
			/// Registers bulk-edit, export/import and lock entries. urnContainerDesc supplies the
			/// product icon and kagContainerDesc the customer icon, so both must be registered
			/// first.
			/// </summary>
			static void _items_01(descParcaProgramin urnContainerDesc, descParcaProgramin kagContainerDesc)
			{
				string tmp = OrtElz.BOSH;
				{
					const enAppPart dataWhole = enAppPart.Basga_HarytlaryBirbadaUytgetmek;
					tmp = enYazilar.UI_EnUst_Baska_UrunleriToptanDegistirmek.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					// Only the two bulk-edit entries and the lock entry in this method record a
					// view-model type; the export/import entries leave vmTypeToUniquelyIdentify
					// null.
					ret.vmTypeToUniquelyIdentify = typeof(vmUrun_ToptanDegistir);
					ret.FontIconName = "ep_documents";
					// The glyph is composed: klYazi.Anx_SPC applied to the documents glyph, then
					// the products container's glyph, giving a two-symbol icon while FontIconName
					// names only one.
					ret.FontIconValue = klYazi.Anx_SPC(IkonFont.ep_documents) + urnContainerDesc.FontIconValue;
				}
				{
					const enAppPart dataWhole = enAppPart.Basga_MustleriBirbadaUytgetmek;
					tmp = enYazilar.UI_EnUst_Baska_MustleriToptanDegistirmek.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.vmTypeToUniquelyIdentify = typeof(vmMust_ToptanDegistir);
					ret.FontIconName = "mdi_account_multiple_check";
					ret.FontIconValue = IkonFont.mdi_account_multiple_check;
				}
				{
					const enAppPart dataWhole = enAppPart.Basga_Export_Haryt;
					// The title is built from the generic export caption passed through
					// klYazi.Anx_CLN, followed by the products caption. The import entries below
					// use the same pattern with the import caption.
					tmp = klYazi.Anx_CLN(enYazilar.UI_EnUst_Genel_Export) + enYazilar.common_skuProductsPlural.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = urnContainerDesc.FontIconName;
					ret.FontIconValue = urnContainerDesc.FontIconValue;
				}
				{
					const enAppPart dataWhole = enAppPart.Basga_Export_Musderi;
					tmp = klYazi.Anx_CLN(enYazilar.UI_EnUst_Genel_Export) + enYazilar.common_customersPlural_generally.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = kagContainerDesc.FontIconName;
					ret.FontIconValue = kagContainerDesc.FontIconValue;
				}
				{
					const enAppPart dataWhole = enAppPart.Basga_Import_Haryt;
					tmp = klYazi.Anx_CLN(enYazilar.UI_EnUst_Genel_Import) + enYazilar.common_skuProductsPlural.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = urnContainerDesc.FontIconName;
					ret.FontIconValue = urnContainerDesc.FontIconValue;
				}
				{
					const enAppPart dataWhole = enAppPart.Basga_Import_Musderi;
					tmp = klYazi.Anx_CLN(enYazilar.UI_EnUst_Genel_Import) + enYazilar.common_customersPlural_generally.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.FontIconName = kagContainerDesc.FontIconName;
					ret.FontIconValue = kagContainerDesc.FontIconValue;
				}
				{
					const enAppPart dataWhole = enAppPart.Basga_Gulplar;
					tmp = enYazilar.UI_EnUst_Baska_Gulplar.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.vmTypeToUniquelyIdentify = typeof(vmKilit);
					ret.FontIconName = "ep_lock";
					ret.FontIconValue = IkonFont.ep_lock;
				}
			}

			/// <summary>
			/// Registers the four invoice-entry variants. Only the normal variant borrows the icon
			/// of fatContainerDesc; the others set their own.
			/// </summary>
			static void _items_02_faturalar(descParcaProgramin fatContainerDesc)
			{
				string tmp = OrtElz.BOSH;
				{
					const enAppPart dataWhole = enAppPart.Faktura_Normal;
					// The title joins the generic invoice word, passed through klYazi.Anx_SPC,
					// with the caption of the invoice type, so every variant shares the same
					// leading word.
					tmp = klYazi.Anx(klYazi.Anx_SPC(enYazilar.common_invoiceSingular_generally), enYazilar.UI_Frm_Fat_tip_adaty);
					var ret = _Ekle(dataWhole, tmp);
					// Each variant is identified by its own view-model type, so the four entries
					// can be told apart by that type as well as by their enAppPart.
					ret.vmTypeToUniquelyIdentify = typeof(vmFatura_Dummy_Normal);
					ret.FontIconName = fatContainerDesc.FontIconName;
					ret.FontIconValue = fatContainerDesc.FontIconValue;
				}
				{
					const enAppPart dataWhole = enAppPart.Faktura_Dokunmatik;
					tmp = klYazi.Anx(klYazi.Anx_SPC(enYazilar.common_invoiceSingular_generally), enYazilar.UI_Frm_Fat_tip_duygurEkran);
					var ret = _Ekle(dataWhole, tmp);
					ret.vmTypeToUniquelyIdentify = typeof(vmFatura_Dummy_Dokunmatik);
					ret.FontIconName = "mdi_gesture_double_tap";
					ret.FontIconValue = IkonFont.mdi_gesture_double_tap;
				}
				{
					const enAppPart dataWhole = enAppPart.Faktura_Smartphone;
					tmp = klYazi.Anx(klYazi.Anx_SPC(enYazilar.common_invoiceSingular_generally), enYazilar.UI_Frm_Fat_tip_smartphone);
					var ret = _Ekle(dataWhole, tmp);
					ret.vmTypeToUniquelyIdentify = typeof(vmFatura_Dummy_Smartphone);
					ret.FontIconName = "mdi_cellphone";
					ret.FontIconValue = IkonFont.mdi_cellphone;
				}
				{
					const enAppPart dataWhole = enAppPart.Faktura_PutevoyList;
					tmp = klYazi.Anx(klYazi.Anx_SPC(enYazilar.common_invoiceSingular_generally), enYazilar.common_group_generally);
					var ret = _Ekle(dataWhole, tmp);
					ret.vmTypeToUniquelyIdentify = typeof(vmPutevoyList);
					ret.FontIconName = "fas_table";
					ret.FontIconValue = IkonFont.fas_table;
				}
			}

			/// <summary>
			/// Registers the single day-result report; it takes no container, so its icon is set
			/// directly.
			/// </summary>
			static void _items_03_rapor_gunSonucu()
			{
				const enAppPart dataWhole = enAppPart.Hasabat_BirGununNetijesi;
				var ret = _Ekle(dataWhole, enYazilar.UI_EnUst_Raporlar_GunSonucu.ToYazi());
				// The lambda builds a new parameter object on every call, so each use of the
				// factory gets its own default instance and no state is shared between report
				// openings.
				ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_GununNetijesi(); };
				ret.FontIconName = "fas_chart_bar";
				ret.FontIconValue = IkonFont.fas_chart_bar;
			}

			/// <summary>
			/// Registers the profit-and-loss reports. The invoice-based and product-based entries
			/// copy their icons from the two containers passed in.
			/// </summary>
			static void _items_04_profit_and_loss(descParcaProgramin fatContainerDesc, descParcaProgramin urnContainerDesc)
			{
				string tmp = OrtElz.BOSH;
				{
					const enAppPart dataWhole = enAppPart.Hasabat_GirdejiCykdajy_FakturaGora;
					tmp = enYazilar.UI_EnUst_Raporlar_GelirGider_FaturaBazinda.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_GelirGider_FaturaBazinda(); };
					ret.FontIconName = fatContainerDesc.FontIconName;
					ret.FontIconValue = fatContainerDesc.FontIconValue;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_GirdejiCykdajy_HarydaGora;
					tmp = enYazilar.UI_EnUst_Raporlar_GelirGider_UrunBazinda.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_GelirGider_UrunBazinda(); };
					ret.FontIconName = urnContainerDesc.FontIconName;
					ret.FontIconValue = urnContainerDesc.FontIconValue;
				}
                {
                    const enAppPart dataWhole = enAppPart.Hasabat_GirdejiCykdajy_GaytarylanSatyslar;
                    tmp = enYazilar.UI_Rpr_GelirGider_GaytarylanSatyslarTitle.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_GelirGider_GaytarylanSatyslar(); };
					ret.FontIconName = "fas_ad";
					ret.FontIconValue = IkonFont.fas_recycle;
				}
                {
                    const enAppPart dataWhole = enAppPart.Hasabat_GirdejiCykdajy_SatyssyzWozwratlar;
                    tmp = enYazilar.UI_Rpr_GelirGider_SatyssyzWozratlarTitle.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_GelirGider_WozwratlarSatyssyz(); };
					ret.FontIconName = "fas_ad";
					ret.FontIconValue = IkonFont.fas_recycle;
					// This entry has the same glyph as the returned-sales entry above; the red
					// colour is the only visual difference between the two icons.
					ret.FontIconColor = enRenk.Red;
				}
                {
                    const enAppPart dataWhole = enAppPart.Hasabat_GirdejiCykdajy_Top10;
					// The title is the top-10 caption joined to OrtElz.VIRGUL through klYazi.Anx,
					// followed by the profit-and-loss caption. The product and customer top-10
					// entries follow the same pattern.
					tmp = klYazi.Anx(enYazilar.UI_Rpr_Top10title, OrtElz.VIRGUL) + enYazilar.UI_EnUst_Raporlar_GelirGider.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_GelirGider_Top10(); };
					ret.FontIconName = "mdi_playlist_star";					
					// Only the top-10 entries and the red entry above change FontIconColor; every
					// other descriptor keeps enRenk.Default from the constructor.
					ret.FontIconColor = enRenk.Blue;
					ret.FontIconValue = IkonFont.mdi_playlist_star;
				}
			}

			/// <summary>
			/// Registers the product reports; urnContainerDesc must already exist because the
			/// decreasing-products entry builds its glyph from it.
			/// </summary>
			static void _items_05_products(descParcaProgramin urnContainerDesc)
			{
				string tmp = OrtElz.BOSH;
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Haryt_AzalanHarytlar;
					tmp = enYazilar.UI_EnUst_Raporlar_Urun_AzalanUrunler.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Urun_Azalanlar(); };
					ret.FontIconName = urnContainerDesc.FontIconName;
					// The glyph is the down-arrow glyph followed by the container's glyph, while
					// FontIconName keeps only the container's name.
					ret.FontIconValue = IkonFont.ep_arrow_bold_down + urnContainerDesc.FontIconValue;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Haryt_GaralamaFakturalarynSanawy;
					tmp = enYazilar.UI_EnUst_Raporlar_Urun_GaralamaFaturaListesi.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Urun_GaralamaFaturaListesi(); };
					ret.FontIconName = "fas_receipt";
					ret.FontIconValue = IkonFont.fas_receipt;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Haryt_HarytlarynHereketi;
					tmp = enYazilar.UI_EnUst_Raporlar_Urun_MalAkisi.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Urun_MalAkisi(); };
					ret.FontIconName = "fas_file_medical_alt";
					ret.FontIconValue = IkonFont.fas_file_medical_alt;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Haryt_Ostatok;
					tmp = enYazilar.UI_EnUst_Raporlar_Urun_Ostatok.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Urun_Ostatok(); };
					ret.FontIconName = "ep_time_slot";
					ret.FontIconValue = IkonFont.ep_time_slot;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Haryt_OstatokDenesdir;
					tmp = enYazilar.UI_EnUst_Raporlar_Urun_OstatokDenesdirmek.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Urun_OstatokKarsilastir(); };
					ret.FontIconName = "fas_tasks";
					ret.FontIconValue = IkonFont.fas_tasks;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Haryt_PraysList;
					tmp = enYazilar.UI_EnUst_Raporlar_Urun_PriceList.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Urun_PriceList(); };
					ret.FontIconName = "fas_list_ol";
					ret.FontIconValue = IkonFont.fas_list_ol;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Haryt_PraysListTsennik;
					tmp = enYazilar.UI_EnUst_Raporlar_Urun_PriceListPriceTag.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Urun_PriceTag(); };
					ret.FontIconName = "ep_price_tag";
					ret.FontIconValue = IkonFont.ep_price_tag;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Haryt_PraysListTsennik_Osen;
					tmp = enYazilar.UI_EnUst_Raporlar_Urun_PriceListPriceTag_Osen.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					// Unlike the other entries here, this one sets a view-model type and no
					// default-parameter factory, so its RaporJenerik_fnDefaultParams stays null.
					ret.vmTypeToUniquelyIdentify = typeof(vmKimlik);
					ret.FontIconName = "ep_price_ribbon";
					ret.FontIconValue = IkonFont.ep_price_ribbon;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Haryt_YaramlylykMohletleri;
					tmp = enYazilar.UI_EnUst_Raporlar_Urun_SonKullanimTarihi.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Urun_SonKT(); };
					ret.FontIconName = "ep_hour_glass";
					ret.FontIconValue = IkonFont.ep_hour_glass;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Haryt_1HarydynHereketleri;
					tmp = enYazilar.UI_EnUst_Raporlar_Urun_1HarydynHereketleri.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Urun_1HarydynHereketleri(); };
					ret.FontIconName = "ep_swap";
					ret.FontIconValue = IkonFont.ep_swap;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Urun_Top10satislar;
					tmp = klYazi.Anx(enYazilar.UI_Rpr_Top10title, OrtElz.VIRGUL) + enYazilar.common_skuProductsPlural.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Urun_Top10satishlar(); };
					ret.FontIconName = "mdi_playlist_star";
					ret.FontIconColor = enRenk.Blue;
					ret.FontIconValue = IkonFont.mdi_playlist_star;
				}
			}

			/// <summary>
			/// Registers the customer reports. It takes no container, and every entry sets its own
			/// icon.
			/// </summary>
			static void _items_06_customers()
			{
				string tmp = OrtElz.BOSH;
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Musderi_BirMusderininHereketleri;
					tmp = enYazilar.UI_EnUst_Raporlar_Must_TekMusteriHareketleri.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Must_Tek(); };
					ret.FontIconName = "ep_swap";
					ret.FontIconValue = IkonFont.ep_swap;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Musderi_KopMusderininYagdaylary;
					tmp = enYazilar.UI_EnUst_Raporlar_Must_CokMusterilerinDurumlari.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Must_Cok(); };
					ret.FontIconName = "ep_users";
					ret.FontIconValue = IkonFont.ep_users;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany;
					tmp = enYazilar.UI_EnUst_Raporlar_Must_PrihodyndanGalanOstatok.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Must_PrihodyndanGalan(); };
					ret.FontIconName = "ep_time_slot";
					ret.FontIconValue = IkonFont.ep_time_slot;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Musderi_DoglanGunler;
					tmp = enYazilar.common_birthdaysPlural.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Must_DogumGunler(); };
					ret.FontIconName = "fas_birthday_cake";
					ret.FontIconValue = IkonFont.fas_birthday_cake;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Musderi_Top10satislar;
					tmp = klYazi.Anx(enYazilar.UI_Rpr_Top10title, OrtElz.VIRGUL) + enYazilar.common_customersPlural_generally.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Must_Top10satishlar(); };
					ret.FontIconName = "mdi_playlist_star";
					ret.FontIconColor = enRenk.Blue;
					ret.FontIconValue = IkonFont.mdi_playlist_star;
				}
				{
					const enAppPart dataWhole = enAppPart.Hasabat_Musderi_WagtyGecenTolegler;
					tmp = enYazilar.UI_EnUst_Raporlar_Must_WagtyGecenTolegler.ToYazi();
					var ret = _Ekle(dataWhole, tmp);
					ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Must_WagtyGecenTolegler(); };
					ret.FontIconName = "ep_back_in_time";
					ret.FontIconValue = IkonFont.ep_back_in_time;
				}
			}

			/// <summary>
			/// Registers the current-state report as a single entry with its own icon and parameter
			/// factory.
			/// </summary>
			static void _items_07_shuwagtkyyagday()
			{
				const enAppPart dataWhole = enAppPart.Hasabat_SuWagtkyYagday;
				var ret = _Ekle(dataWhole, enYazilar.UI_EnUst_Raporlar_SimdikiDurum.ToYazi());
				ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_SonDurum(); };
				ret.FontIconName = "fas_clock";
				ret.FontIconValue = IkonFont.fas_clock;
			}

			/// <summary>
			/// Registers two money reports. The account-movements entry gets a parameter factory;
			/// the money-flows entry only copies the money container's icon and has no factory.
			/// </summary>
			static void _items_08_money(descParcaProgramin pulContainerDesc)
			{
				const enAppPart dataWhole = enAppPart.Hasabat_PulBirDepderinHereketleri;
				var ret = _Ekle(dataWhole, enYazilar.UI_EnUst_Raporlar_ParaTekHesapHareketleri.ToYazi());
				ret.RaporJenerik_fnDefaultParams = () => { return new vmRapor_TEK_Par_Para_1DepderinHereketleri(); };
				ret.FontIconName = "ep_swap";
				ret.FontIconValue = IkonFont.ep_swap;
				string tmp = OrtElz.BOSH;
				{
					// The names dataWhole2 and ret2 are needed because dataWhole and ret are
					// already declared in the enclosing method scope, and C# does not allow a
					// nested block to redeclare them.
					const enAppPart dataWhole2 = enAppPart.Hasabat_PullarynHereketleri;
					tmp = enYazilar.UI_EnUst_Raporlar_ParaAkishlari.ToYazi();
					var ret2 = _Ekle(dataWhole2, tmp);
					ret2.FontIconName = pulContainerDesc.FontIconName;
					ret2.FontIconValue = pulContainerDesc.FontIconValue;
				}
			}

			#endregion _Container_Init_... (lives at the top level)

			#region FIELDS, PROPERTIES and FUNCTIONS...

			/// <summary>
			/// Static, so there is one root node for the whole hierarchy; it can only be assigned
			/// from inside descParcaProgramin.
			/// </summary>
			public static descParcaProgramin HiyerarshiUstNode { get; private set; }
			public enAppPart ReelParca { get; private set; }
			/// <summary>
			/// Computed from the child list on each read rather than stored, so a part becomes a
			/// container only once _EkleCocuk has added children to it, whatever its enum name
			/// says.
			/// </summary>
			public bool IsContainer => lstCocuklari.isVarElemanBunda();
			/// <summary>
			/// Evaluated on every read by passing ReelParca to _isVarIzinBuParcaya; the result is
			/// not cached on the descriptor.
			/// </summary>
			public bool IsVarIzinBuParcaya => _isVarIzinBuParcaya(ReelParca);

			/// <summary>
			/// Null unless a builder assigns a view-model type, as the bulk-edit, lock, invoice and
			/// price-tag entries do.
			/// </summary>
			public Type vmTypeToUniquelyIdentify { get; private set; }

			public string Title { get; private set; }
			public string yolResimProgramin { get; private set; }
			public string FontIconName { get; private set; }
			public string FontIconValue { get; private set; }
			public enRenk FontIconColor { get; private set; }

			/// <summary>
			/// Starts empty in the constructor; _EkleCocuk is the only method here that appends to
			/// it.
			/// </summary>
			public List<descParcaProgramin> lstCocuklari { get; private set; }

			/// <summary>
			/// Stays null on every descriptor whose builder does not assign it, such as the
			/// containers and the money-flows entry, so it has to be checked before it is invoked.
			/// </summary>
			public Func<vmBase> RaporJenerik_fnDefaultParams { get; private set; }

			/// <summary>
			/// Private, so descriptors can only be created inside this class. It fills in
			/// placeholder defaults that _Ekle and the builders then overwrite.
			/// </summary>
			descParcaProgramin()
			{
				vmTypeToUniquelyIdentify = null;
				// A placeholder title used until the object initializer in _Ekle replaces it.
				Title = enYazilar.other_category_qstMarksUnknown.ToYazi();
				yolResimProgramin = OrtElz.BOSH;
				lstCocuklari = new List<descParcaProgramin>();

				FontIconName = OrtElz.BOSH;
				FontIconValue = OrtElz.BOSH;
				FontIconColor = enRenk.Default;
			}

			static descParcaProgramin _Ekle(enAppPart parca, string title)
			{
				// _dic is passed by ref, so OrtElz.IfNull_New can assign the field itself before
				// YoksaEkle uses it on the same registration.
				OrtElz.IfNull_New(ref _dic);
				// The object initializer runs after the constructor, so ReelParca and the real
				// title replace the defaults before the descriptor is stored.
				var tmpVar = new descParcaProgramin() { ReelParca = parca, Title = title };
				Uzantilar_String.YoksaEkle(_dic, parca, tmpVar);
				// The caller gets back this same instance and sets icons and factories on it after
				// it has been handed to YoksaEkle.
				return tmpVar;
			}

			/// <summary>
			/// The child part must already be registered through _Ekle, because it is fetched from
			/// _dic by key. Returning this lets several calls be chained on one parent.
			/// </summary>
			descParcaProgramin _EkleCocuk(enAppPart bunu)
			{
				// List.Add keeps duplicates, so linking the same part twice makes it appear twice
				// among the children.
				lstCocuklari.Add(_dic[bunu]);
				return this;
			}

			/// <summary>
			/// Reads a registered descriptor straight from _dic by its enAppPart, with no fallback
			/// for parts that were never registered.
			/// </summary>
			public static descParcaProgramin verDesc(enAppPart parca) => _dic[parca];

			#endregion FIELDS, PROPERTIES and FUNCTIONS...

			/// <summary>
			/// Runs once, before the first use of descParcaProgramin. It builds the permission map
			/// first and only then calls fnReInitializeAppParts.
			/// </summary>
			static descParcaProgramin()
			{
				// If dic_attrib_izinler is already set, the reflection scan is skipped and the
				// existing map is kept.
				if (dic_attrib_izinler == null)
				{
					dic_attrib_izinler = new Dictionary<enAppPart, System.Reflection.PropertyInfo>();
					// Type.GetMembers() with no arguments returns only public members, so a
					// non-public property of Izin_Ana carrying the attribute is never mapped.
					foreach (var mi1 in typeof(Izin_Ana).GetMembers())
					{
						// GetCustomAttribute returns null when the member has no such attribute;
						// it throws if the same attribute appears more than once on one member.
						var attrib = (_attrib_GUI_GorunebilirlikEnUst)System.Attribute.GetCustomAttribute(mi1, typeof(_attrib_GUI_GorunebilirlikEnUst));
						if (attrib != null)
						{
							// Every part listed in the attribute maps to this member. The cast
							// requires the member to be a property, and Dictionary.Add throws on a
							// repeated key: if part B is listed on property P1 and again on P2,
							// the second Add fails inside the static constructor, so each part may
							// appear under only one property.
							foreach (var p in attrib.parcalar)
								dic_attrib_izinler.Add(p, (System.Reflection.PropertyInfo)mi1);
						}
					}
				}

				// Called after the permission map is complete, so that map is already filled when
				// fnReInitializeAppParts runs.
				fnReInitializeAppParts();
			}
		}

		public partial class neAraniyorDesc
		{
			static void _Init_Specific(neAraniyor _gornusBir, neAraniyorDesc tek)
			{
			}
		}

	}
}
