/*
 * Builds the program's menu of app parts and decides which of them the current terminal may use.
 * fnReInitializeAppParts empties the shared _dic registry and registers each part with _Ekle under
 * its enAppPart key. Each entry gets a localized caption, an icon and, where set, a view-model
 * type or a default report-parameter factory. The method then links the registered parts into a
 * tree under an __ENUST root and stores that root in HiyerarshiUstNode; registration has to come
 * first because the linking section looks parts up in _dic by key. _isVarIzinBuParcaya grants or
 * denies a part through fixed rules, then a reflected permission flag, and for containers by
 * asking their children.
 */
using Is3.Dil;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using System.Data;

namespace Is3.Islemler;

public static partial class BazDbInfo
{
    public partial class descParcaProgramin
    {
        /// <summary>
        /// Rebuilds the whole part registry and tree on each call, in a fixed order: containers
        /// first, then helper groups and leaf entries, then the parent/child links, and the root is
        /// published last.
        /// </summary>
        public static void fnReInitializeAppParts()
        {
            // Emptying _dic first means a repeated call keeps no entries from the previous run;
            // _Ekle registers into this collection, so nothing may be added before this line.
            _dic = [];


            // ret is only a scratch caption, overwritten before each _Ekle call; its initial value
            // is never passed on.
            string ret = OrtElz.BOSH;
            // Containers are built first and kept in locals because later entries copy their
            // FontIconName/FontIconValue (Kart_Haryt, Kart_Musderi, KassaHereketi_Normal and
            // Hasabat_Yalnyslar) and helper calls below take them as arguments.
            var container_fatura = _container_fatura();
            var container_report_customer = _container_report_customer();
            var container_report_product = _container_report_product();
            var container_report_invalids = _container_report_invalids();
            var container_report_money = _container_report_money();


            // These helpers take containers created just above, so they must run after them.
            _container_misc_ones(container_report_money);
            _items_01(container_report_product, container_report_customer);


            var ap_yzBarkody = enAppPart.Basga_KodyUytgetmek;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_SifreDegistirmek, false);
            // _Ekle returns the newly registered entry, and the lines after it fill in that same
            // object.
            var itemk = _Ekle(ap_yzBarkody, ret);
            itemk.vmTypeToUniquelyIdentify = typeof(vmSifreDegistir);
            itemk.FontIconName = "fas_key";
            itemk.FontIconValue = IkonFont.fas_key;

            var ap_RestoreBackupAllDatabases = enAppPart.Basga_YDK_Backup;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Baska_RestoreBackup_Backup, false);
            // This entry gets an icon but no vmTypeToUniquelyIdentify.
            var itemkBackup = _Ekle(ap_RestoreBackupAllDatabases, ret);
            itemkBackup.FontIconName = "fas_save_1";
            itemkBackup.FontIconValue = IkonFont.fas_save_1;

            var ap_HttpServer = enAppPart.Basga_HttpServer;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Baska_HttpServer, false);
            var itemkHttpServer = _Ekle(ap_HttpServer, ret);
            itemkHttpServer.vmTypeToUniquelyIdentify = typeof(vmHttpServer);
            itemkHttpServer.FontIconName = "fas_server";
            itemkHttpServer.FontIconValue = IkonFont.fas_server;

            var ap_Buyruk_UrunHazirla = enAppPart.Basga_BuyrukUrunHazirla;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Baska_BuyrukUrunHazirla, false);
            var itemkBuyrukUrunHazirla = _Ekle(ap_Buyruk_UrunHazirla, ret);
            itemkBuyrukUrunHazirla.vmTypeToUniquelyIdentify = typeof(vmBuyrukUrunHazirla);
            itemkBuyrukUrunHazirla.FontIconName = "fas_bullhorn";
            itemkBuyrukUrunHazirla.FontIconValue = IkonFont.fas_bullhorn;

            // Outside draft mode, _isVarIzinBuParcaya allows this part unconditionally.
            var ap_Achar = enAppPart.Basga_AylikAchar;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Baska_AylikAchar, false);
            var itemkAchar = _Ekle(ap_Achar, ret);
            itemkAchar.FontIconName = "mdi_key_change";
            itemkAchar.FontIconValue = IkonFont.mdi_key_change;

            var ap_reports_db_export = enAppPart.Basga_ExternalReportsDbExport;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Baska_ExternalReportsDbExport, false);
            var itemkDbExport = _Ekle(ap_reports_db_export, ret);
            itemkDbExport.FontIconName = "mdi_database_export";
            itemkDbExport.FontIconValue = IkonFont.mdi_database_export;
            // Only a few entries set FontIconColor; the rest keep the entry's default.
            itemkDbExport.FontIconColor = enRenk.Red;



            // Each helper gets the container locals it takes as parameters, and anything it
            // registers is in _dic before the linking section below reads it.
            _items_02_faturalar(container_fatura);
            _items_03_rapor_gunSonucu();
            _items_04_profit_and_loss(container_fatura, container_report_product);
            _items_05_products(container_report_product);
            _items_06_customers();
            _items_07_shuwagtkyyagday();
            _items_08_money(container_report_money);



            var ap_fakturaSanawy = enAppPart.Hasabat_Haryt_FakturalarynSanawy;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Raporlar_Urun_FaturaListesi, false);
            var item = _Ekle(ap_fakturaSanawy, ret);
            item.FontIconName = "fas_receipt";
            item.FontIconValue = IkonFont.fas_receipt;


            var apRprWalyuta = enAppPart.Hasabat_Pul_WalyutaKurslarynUytgemegi;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Raporlar_Walyuta_KursUytgemegi, false);
            var itemWalyuta = _Ekle(apRprWalyuta, ret);
            // The factory is a lambda, so each invocation builds a new
            // vmRapor_TEK_Par_PulWalyutaKursTarihi instead of sharing one parameter object between
            // report runs.
            itemWalyuta.RaporJenerik_fnDefaultParams = () => new vmRapor_TEK_Par_PulWalyutaKursTarihi();
            itemWalyuta.FontIconName = "fas_euro_sign";
            // FontIconValue holds two glyphs: the euro glyph passed through Anx_SPC, followed by
            // the pound glyph. Kart_Walyuta below uses the same composite.
            itemWalyuta.FontIconValue = $"{IkonFont.fas_euro_sign.Anx_SPC()}{IkonFont.fas_pound_sign}";


            var apRprAkishlary = enAppPart.Hasabat_Pul_Top10hereketler;
            // The caption is assembled from three localized pieces: the Anx_SPC/Anx chain over the
            // top-10 and flow titles, then OrtElz.VIRGUL, then the general money text.
            ret = $"{Dil.klYazi.Anx_SPC(enYazilar.UI_Rpr_Top10title).Anx(enYazilar.rpr_flowTitle)}{OrtElz.VIRGUL}{Dil.klYazi.ToYazi(enYazilar.common_money_generally, false)}";
            var itemAkishlary = _Ekle(apRprAkishlary, ret);
            itemAkishlary.RaporJenerik_fnDefaultParams = () => new vmRapor_TEK_Par_Para_Top10akishlar();
            itemAkishlary.FontIconName = "mdi_playlist_star";
            itemAkishlary.FontIconColor = enRenk.Blue;
            itemAkishlary.FontIconValue = IkonFont.mdi_playlist_star;


            var apRprSalesAndExpenses = enAppPart.Hasabat_SalesAndExpenses;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Raporlar_SalesAndExpenses, false);
            var itemRprSalesAndExpenses = _Ekle(apRprSalesAndExpenses, ret);
            itemRprSalesAndExpenses.RaporJenerik_fnDefaultParams = () => new vmRapor_TEK_Par_SalesAndExpenses();
            itemRprSalesAndExpenses.FontIconColor = enRenk.Blue;
            itemRprSalesAndExpenses.FontIconName = "mdi_arrow_decision";
            itemRprSalesAndExpenses.FontIconValue = IkonFont.mdi_arrow_decision;


            var apRprImHereOnMap = enAppPart.Hasabat_ImHereOnMap;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Raporlar_ImHereOnMap, false);
            var itemImHereOnMap = _Ekle(apRprImHereOnMap, ret);
            itemImHereOnMap.RaporJenerik_fnDefaultParams = () => new vmRapor_TEK_Par_ImHereMap();
            itemImHereOnMap.FontIconName = "fas_map_marker_alt";
            itemImHereOnMap.FontIconValue = IkonFont.fas_map_marker_alt;


            var apRpr_Yanlislar = enAppPart.Hasabat_Yalnyslar;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Raporlar_Yanlislar, false);
            var itemk_Yanlislar = _Ekle(apRpr_Yanlislar, ret);
            itemk_Yanlislar.RaporJenerik_fnDefaultParams = () => new vmRapor_TEK_Par_Yanlislar();
            // Copies the icon of the invalids report container, so container_report_invalids must
            // already exist at this point.
            itemk_Yanlislar.FontIconName = container_report_invalids.FontIconName;
            itemk_Yanlislar.FontIconValue = container_report_invalids.FontIconValue;

            var ap_hasabatAudit = enAppPart.Hasabat_Audit;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Raporlar_Audit, false);
            var itemkaudit = _Ekle(ap_hasabatAudit, ret);
            itemkaudit.RaporJenerik_fnDefaultParams = () => new vmRapor_TEK_Par_Waka();
            itemkaudit.FontIconName = "fas_search_dollar";
            itemkaudit.FontIconValue = IkonFont.fas_search_dollar;

            var apRpr_yanlisExcele_faturalari = enAppPart.Hasabat_Yalnyslar_Excele_Faktura;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Raporlar_Yanlislar_ExceleFaturalari, false);
            var itemk_yanlisExcele_faturalari = _Ekle(apRpr_yanlisExcele_faturalari, ret);
            itemk_yanlisExcele_faturalari.FontIconName = "fas_file_excel_1";
            itemk_yanlisExcele_faturalari.FontIconValue = IkonFont.fas_file_excel_1;

            var apRpr_yanlisExcele_kassa = enAppPart.Hasabat_Yalnyslar_Excele_Kassa;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Raporlar_Yanlislar_ExceleKasaIslemlerini, false);
            var itemk_yanlisExcele_kassa = _Ekle(apRpr_yanlisExcele_kassa, ret);
            itemk_yanlisExcele_kassa.FontIconName = "fas_file_excel_1";
            itemk_yanlisExcele_kassa.FontIconValue = IkonFont.fas_file_excel_1;



            var ap_depolar = enAppPart.Kart_Ambar;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_Depolar, false);
            var item_depolar = _Ekle(ap_depolar, ret);
            item_depolar.vmTypeToUniquelyIdentify = typeof(vmDepo);
            item_depolar.FontIconName = "fas_warehouse";
            item_depolar.FontIconValue = IkonFont.fas_warehouse;

            var ap_harytlar = enAppPart.Kart_Haryt;
            ret = Dil.klYazi.ToYazi(enYazilar.common_skuProductsPlural, false);
            var item_harytlar = _Ekle(ap_harytlar, ret);
            item_harytlar.vmTypeToUniquelyIdentify = typeof(vmUrun);
            // Product cards share the icon of the product report container.
            item_harytlar.FontIconName = container_report_product.FontIconName;
            item_harytlar.FontIconValue = container_report_product.FontIconValue;

            var ap_iscilar = enAppPart.Kart_Isgar;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_Isciler, false);
            var item_iscilar = _Ekle(ap_iscilar, ret);
            // This entry gets a view-model type but no icon fields.
            item_iscilar.vmTypeToUniquelyIdentify = typeof(vmKAgent);

            var ap_musderiler = enAppPart.Kart_Musderi;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_Musteriler, false);
            var item_musderiler = _Ekle(ap_musderiler, ret);
            // Uses the same vmKAgent type as the Kart_Isgar entry above.
            item_musderiler.vmTypeToUniquelyIdentify = typeof(vmKAgent);
            item_musderiler.FontIconName = container_report_customer.FontIconName;
            item_musderiler.FontIconValue = container_report_customer.FontIconValue;

            var ap_terminaller = enAppPart.Kart_Terminal;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_Terminaller, false);
            var item_terminaller = _Ekle(ap_terminaller, ret);
            item_terminaller.vmTypeToUniquelyIdentify = typeof(vmTerminal);
            item_terminaller.FontIconName = "fas_desktop";
            item_terminaller.FontIconValue = IkonFont.fas_desktop;

            var ap_DefterlerMazmuny = enAppPart.Kart_Defter;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_Defterler, false);
            var itemkDefterlerMazmuny = _Ekle(ap_DefterlerMazmuny, ret);
            itemkDefterlerMazmuny.vmTypeToUniquelyIdentify = typeof(vmHesap);
            itemkDefterlerMazmuny.FontIconName = "fas_book";
            itemkDefterlerMazmuny.FontIconValue = IkonFont.fas_book;


            var apOlculer = enAppPart.Kart_OlcuGenel;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_OlculerGenel, false);
            var item_olculer = _Ekle(apOlculer, ret);
            item_olculer.vmTypeToUniquelyIdentify = typeof(vmOlcuGenel);
            item_olculer.FontIconName = "fas_balance_scale";
            item_olculer.FontIconValue = IkonFont.fas_balance_scale;

            var ap_irzdkiler = enAppPart.Kart_IskoGenel;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_IskolarGenel, false);
            var itemk_irzdkiler = _Ekle(ap_irzdkiler, ret);
            itemk_irzdkiler.vmTypeToUniquelyIdentify = typeof(vmUrun_IskolarGenel);
            itemk_irzdkiler.FontIconName = "fas_percent";
            itemk_irzdkiler.FontIconValue = IkonFont.fas_percent;



            var ap_printer = enAppPart.Kart_PrinterGenel;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_PrinterGenel, false);
            var itemk_printer = _Ekle(ap_printer, ret);
            itemk_printer.vmTypeToUniquelyIdentify = typeof(vmPrinterUmumy);
            itemk_printer.FontIconName = "ep_print";
            itemk_printer.FontIconValue = IkonFont.ep_print;



            var ap_promowesh = enAppPart.Kart_PromoGenel;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_PromoGenel, false);
            var itemk_promowesh = _Ekle(ap_promowesh, ret);
            itemk_promowesh.vmTypeToUniquelyIdentify = typeof(vmUrun_Promo);
            itemk_promowesh.FontIconName = "fas_gift";
            itemk_promowesh.FontIconValue = IkonFont.fas_gift;

            var ap_edara = enAppPart.Kart_Edara;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_Edara, false);
            var itemk_edara = _Ekle(ap_edara, ret);
            itemk_edara.vmTypeToUniquelyIdentify = typeof(vmEdara);
            itemk_edara.FontIconName = "fas_network_wired";
            itemk_edara.FontIconValue = IkonFont.fas_network_wired;


            var ap_walyuta = enAppPart.Kart_Walyuta;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_Walyuta, false);
            var itemk_walyuta = _Ekle(ap_walyuta, ret);
            itemk_walyuta.vmTypeToUniquelyIdentify = typeof(vmWalyuta);
            itemk_walyuta.FontIconName = "fas_euro_sign";
            itemk_walyuta.FontIconValue = $"{IkonFont.fas_euro_sign.Anx_SPC()}{IkonFont.fas_pound_sign}";


            var apWalyuta_Kurs = enAppPart.Kart_Walyuta_Kurs;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_Frm_Walyuta_KurslaryWalyutanyn, false);
            var itemk_walyuta_Kurs = _Ekle(apWalyuta_Kurs, ret);
            itemk_walyuta_Kurs.FontIconColor = enRenk.Red;
            itemk_walyuta_Kurs.FontIconName = "fas_euro_sign";
            itemk_walyuta_Kurs.FontIconValue = IkonFont.fas_exchange_alt;



            var apKassa = enAppPart.KassaHereketi_Normal;
            // The caption is the cash text, then OrtElz.MINUS wrapped by inProbel, then the
            // normal-type text. The same pattern builds the group, global-settings and
            // local-settings captions below.
            ret = $"{Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kasa, false)}{OrtElz.inProbel(OrtElz.MINUS)}{Dil.klYazi.ToYazi(enYazilar.UI_Frm_Fat_tip_adaty, false)}";
            var itemkKasa = _Ekle(apKassa, ret);
            itemkKasa.vmTypeToUniquelyIdentify = typeof(vmKasa);
            itemkKasa.FontIconName = container_report_money.FontIconName;
            itemkKasa.FontIconValue = container_report_money.FontIconValue;

            var apKassaTopar = enAppPart.KassaHereketi_Topar;
            ret = $"{Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kasa, false)}{OrtElz.inProbel(OrtElz.MINUS)}{Dil.klYazi.ToYazi(enYazilar.common_group_generally, false)}";
            var itemkKassaTopar = _Ekle(apKassaTopar, ret);
            itemkKassaTopar.vmTypeToUniquelyIdentify = typeof(vmKasa_Topar);
            itemkKassaTopar.FontIconName = "fas_table";
            itemkKassaTopar.FontIconValue = IkonFont.fas_table;


            var apAyarlar_Genel = enAppPart.Sazlayys_Global;
            ret = $"{Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Ayarlar, false)}{OrtElz.inProbel(OrtElz.MINUS)}{Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Ayarlar_Genel, false)}";
            var itemkAyarlarGenel = _Ekle(apAyarlar_Genel, ret);
            itemkAyarlarGenel.vmTypeToUniquelyIdentify = typeof(vmAyarlar_Genel);
            itemkAyarlarGenel.FontIconName = "ep_globe";
            itemkAyarlarGenel.FontIconValue = IkonFont.ep_globe;


            var apAyarlar_Local = enAppPart.Sazlayys_Local;
            ret = $"{Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Ayarlar, false)}{OrtElz.inProbel(OrtElz.MINUS)}{Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Ayarlar_Yerel, false)}";
            var itemkAyarlarLokal = _Ekle(apAyarlar_Local, ret);
            itemkAyarlarLokal.vmTypeToUniquelyIdentify = typeof(vmAyarlar_Yerel);
            itemkAyarlarLokal.FontIconName = "fas_desktop";
            itemkAyarlarLokal.FontIconValue = IkonFont.fas_desktop;


            // Whether this entry is usable is decided by the terminal-count rule in
            // _isVarIzinBuParcaya.
            var apTerminalenGiregi = enAppPart.TerminalBasgaGec;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_basgaUlanyjaGec, false);
            var itemkTerminalenGiregi = _Ekle(apTerminalenGiregi, ret);
            itemkTerminalenGiregi.FontIconName = "mdi_account_switch";
            itemkTerminalenGiregi.FontIconValue = IkonFont.mdi_account_switch;



            // Outside draft mode, exit is always allowed by _isVarIzinBuParcaya.
            var apExit = enAppPart.CikProgramdan;
            ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_exitApp, false);
            var itemkExit = _Ekle(apExit, ret);
            itemkExit.FontIconName = "mdi_logout";
            itemkExit.FontIconValue = IkonFont.mdi_logout;
            itemkExit.FontIconColor = enRenk.Red;




            // Root node of the tree under the __ENUST key, captioned with the unknown-category
            // text; every top-level container and leaf below is attached to it.
            var itemUst = _Ekle(enAppPart.__ENUST, Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown, false));

            // Each _dic[...] lookup in this section relies on that key having been registered
            // earlier in this method or in one of its helpers.
            itemUst._EkleCocuk(enAppPart.M01_Faktura__CONTAINER);
            // On mobile the smartphone invoice entry is attached before the other invoice entries,
            // so it comes first among this container's children.
            if (OrtElz.isMobileApp) _dic[enAppPart.M01_Faktura__CONTAINER]._EkleCocuk(enAppPart.Faktura_Smartphone);
            _dic[enAppPart.M01_Faktura__CONTAINER]
                ._EkleCocuk(enAppPart.Faktura_Normal)
                ._EkleCocuk(enAppPart.Faktura_Dokunmatik)
                ._EkleCocuk(enAppPart.Faktura_PutevoyList);

            itemUst._EkleCocuk(enAppPart.M02_KassaHereketi__CONTAINER);
            _dic[enAppPart.M02_KassaHereketi__CONTAINER]
                ._EkleCocuk(enAppPart.KassaHereketi_Normal)
                ._EkleCocuk(enAppPart.KassaHereketi_Topar);

            // The order of the chained calls is the order in which the parts are attached under
            // the card container.
            itemUst._EkleCocuk(enAppPart.M03_Kart__CONTAINER);
            _dic[enAppPart.M03_Kart__CONTAINER]
                ._EkleCocuk(enAppPart.Kart_Haryt)
                ._EkleCocuk(enAppPart.Kart_Musderi)
                ._EkleCocuk(enAppPart.Kart_Defter)
                ._EkleCocuk(enAppPart.Kart_OlcuGenel)
                ._EkleCocuk(enAppPart.Kart_Terminal)
                ._EkleCocuk(enAppPart.Kart_Ambar)
                ._EkleCocuk(enAppPart.Kart_IskoGenel)
                ._EkleCocuk(enAppPart.Kart_PrinterGenel)
                ._EkleCocuk(enAppPart.Kart_PromoGenel)
                ._EkleCocuk(enAppPart.Kart_Edara)
                ._EkleCocuk(enAppPart.Kart_Walyuta)
                ._EkleCocuk(enAppPart.Kart_Walyuta_Kurs);


            itemUst._EkleCocuk(enAppPart.M04_Hasabat__CONTAINER);

            // The report section nests sub-containers: each is attached to M04 first and then
            // filled through its own _dic entry.
            _dic[enAppPart.M04_Hasabat__CONTAINER]._EkleCocuk(enAppPart.Hasabat_Musderi__CONTAINER);
            _dic[enAppPart.Hasabat_Musderi__CONTAINER]
                ._EkleCocuk(enAppPart.Hasabat_Musderi_KopMusderininYagdaylary)
                ._EkleCocuk(enAppPart.Hasabat_Musderi_BirMusderininHereketleri)
                ._EkleCocuk(enAppPart.Hasabat_Musderi_WagtyGecenTolegler)
                ._EkleCocuk(enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany)
                ._EkleCocuk(enAppPart.Hasabat_Musderi_DoglanGunler)
                ._EkleCocuk(enAppPart.Hasabat_Musderi_Top10satislar);

            _dic[enAppPart.M04_Hasabat__CONTAINER]._EkleCocuk(enAppPart.Hasabat_Haryt__CONTAINER);
            _dic[enAppPart.Hasabat_Haryt__CONTAINER]
                ._EkleCocuk(enAppPart.Hasabat_Haryt_HarytlarynHereketi)
                ._EkleCocuk(enAppPart.Hasabat_Haryt_Ostatok)
                ._EkleCocuk(enAppPart.Hasabat_Haryt_OstatokDenesdir)
                ._EkleCocuk(enAppPart.Hasabat_Haryt_AzalanHarytlar)
                ._EkleCocuk(enAppPart.Hasabat_Haryt_FakturalarynSanawy)
                ._EkleCocuk(enAppPart.Hasabat_Haryt_GaralamaFakturalarynSanawy)
                ._EkleCocuk(enAppPart.Hasabat_Haryt_YaramlylykMohletleri)
                ._EkleCocuk(enAppPart.Hasabat_Haryt_1HarydynHereketleri)
                ._EkleCocuk(enAppPart.Hasabat_Urun_Top10satislar);


            // Price lists form a third level, under the product report container rather than
            // directly under M04.
            _dic[enAppPart.Hasabat_Haryt__CONTAINER]._EkleCocuk(enAppPart.Hasabat_Haryt_PraysList__CONTAINER);
            _dic[enAppPart.Hasabat_Haryt_PraysList__CONTAINER]
                ._EkleCocuk(enAppPart.Hasabat_Haryt_PraysList)
                ._EkleCocuk(enAppPart.Hasabat_Haryt_PraysListTsennik)
                ._EkleCocuk(enAppPart.Hasabat_Haryt_PraysListTsennik_Osen);


            _dic[enAppPart.M04_Hasabat__CONTAINER]._EkleCocuk(enAppPart.Hasabat_Pul__CONTAINER);
            _dic[enAppPart.Hasabat_Pul__CONTAINER]
                ._EkleCocuk(enAppPart.Hasabat_PulBirDepderinHereketleri)
                ._EkleCocuk(enAppPart.Hasabat_PullarynHereketleri)
                ._EkleCocuk(enAppPart.Hasabat_Pul_WalyutaKurslarynUytgemegi)
                ._EkleCocuk(enAppPart.Hasabat_Pul_Top10hereketler);


            _dic[enAppPart.M04_Hasabat__CONTAINER]._EkleCocuk(enAppPart.Hasabat_GirdejiCykdajy__CONTAINER);
            _dic[enAppPart.Hasabat_GirdejiCykdajy__CONTAINER]
                ._EkleCocuk(enAppPart.Hasabat_GirdejiCykdajy_FakturaGora)
                ._EkleCocuk(enAppPart.Hasabat_GirdejiCykdajy_HarydaGora)
                ._EkleCocuk(enAppPart.Hasabat_GirdejiCykdajy_GaytarylanSatyslar)
                ._EkleCocuk(enAppPart.Hasabat_GirdejiCykdajy_SatyssyzWozwratlar)
                ._EkleCocuk(enAppPart.Hasabat_GirdejiCykdajy_Top10);

            // These leaf reports are attached directly to M04, between the sub-containers, in the
            // order of the calls.
            _dic[enAppPart.M04_Hasabat__CONTAINER]
                ._EkleCocuk(enAppPart.Hasabat_SuWagtkyYagday)
                ._EkleCocuk(enAppPart.Hasabat_BirGununNetijesi)
                ._EkleCocuk(enAppPart.Hasabat_Audit)
                ._EkleCocuk(enAppPart.Hasabat_SalesAndExpenses);

            _dic[enAppPart.M04_Hasabat__CONTAINER]._EkleCocuk(enAppPart.Hasabat_Yalnyslar__CONTAINER);
            _dic[enAppPart.Hasabat_Yalnyslar__CONTAINER]
                ._EkleCocuk(enAppPart.Hasabat_Yalnyslar)
                ._EkleCocuk(enAppPart.Hasabat_Yalnyslar_Excele_Faktura)
                ._EkleCocuk(enAppPart.Hasabat_Yalnyslar_Excele_Kassa);

            // The map report is registered on every platform but attached only on Windows;
            // elsewhere it stays in _dic with no place in this tree.
            if (OperatingSystem.IsWindows())
            {
                _dic[enAppPart.M04_Hasabat__CONTAINER]
                    ._EkleCocuk(enAppPart.Hasabat_ImHereOnMap);
            }


            itemUst._EkleCocuk(enAppPart.M05_Sazlayys__CONTAINER);
            _dic[enAppPart.M05_Sazlayys__CONTAINER]
                ._EkleCocuk(enAppPart.Sazlayys_Global)
                ._EkleCocuk(enAppPart.Sazlayys_Local);



            itemUst._EkleCocuk(enAppPart.M06_Basga__CONTAINER);
            _dic[enAppPart.M06_Basga__CONTAINER]
                ._EkleCocuk(enAppPart.Basga_Gulplar)
                ._EkleCocuk(enAppPart.Basga_KodyUytgetmek);

            _dic[enAppPart.M06_Basga__CONTAINER]
                ._EkleCocuk(enAppPart.Basga_Import__CONTAINER);
            _dic[enAppPart.Basga_Import__CONTAINER]
                ._EkleCocuk(enAppPart.Basga_Import_Haryt)
                ._EkleCocuk(enAppPart.Basga_Import_Musderi);

            _dic[enAppPart.M06_Basga__CONTAINER]
                ._EkleCocuk(enAppPart.Basga_Export__CONTAINER);
            _dic[enAppPart.Basga_Export__CONTAINER]
                ._EkleCocuk(enAppPart.Basga_Export_Haryt)
                ._EkleCocuk(enAppPart.Basga_Export_Musderi);

            _dic[enAppPart.M06_Basga__CONTAINER]
                ._EkleCocuk(enAppPart.Basga_HarytlaryBirbadaUytgetmek)
                ._EkleCocuk(enAppPart.Basga_MustleriBirbadaUytgetmek)
                ._EkleCocuk(enAppPart.Basga_YDK_Backup)
                ._EkleCocuk(enAppPart.Basga_BuyrukUrunHazirla)
                ._EkleCocuk(enAppPart.Basga_AylikAchar)
                ._EkleCocuk(enAppPart.Basga_HttpServer)
                ;

            // The external reports export follows the same pattern and is attached only when
            // OrtElz.isDesktopApp is true.
            if (OrtElz.isDesktopApp)
            {
                _dic[enAppPart.M06_Basga__CONTAINER]
                    ._EkleCocuk(enAppPart.Basga_ExternalReportsDbExport);
            }
            // Switch-terminal and exit are leaves directly under the root, after all the
            // containers.
            itemUst._EkleCocuk(enAppPart.TerminalBasgaGec);
            itemUst._EkleCocuk(enAppPart.CikProgramdan);


            // Assigned last, so HiyerarshiUstNode only points at a fully linked tree. While the
            // build runs, it still holds whatever root the previous call left.
            HiyerarshiUstNode = itemUst;
        }



        /// <summary>
        /// Answers whether the current terminal (OrtElz.terminalCur) may use a part. Checks run in
        /// a fixed order and the first one that returns wins: draft mode, hard-coded parts, a
        /// reflected flag from dic_attrib_izinler, then the container rule. It reads _dic, so
        /// fnReInitializeAppParts must have run first.
        /// </summary>
        static bool _isVarIzinBuParcaya(enAppPart parca)
        {
            // In draft mode only the three invoice entry parts are allowed. Every other part,
            // containers and exit included, gets false.
            if (OrtElz.IsAppMode_Draft)
            {
                if (parca == enAppPart.Faktura_Normal ||
                    parca == enAppPart.Faktura_Dokunmatik ||
                    parca == enAppPart.Faktura_Smartphone) return true;
                return false;
            }


            if (parca == enAppPart.Basga_AylikAchar) return true;
            // Kart_Terminal returns true here only when isSlujId accepts the current terminal's
            // Id. Otherwise it does not return false; it falls through to the dic_attrib_izinler
            // lookup and the container rule below.
            if (parca == enAppPart.Kart_Terminal && OrtElz.isSlujId(OrtElz.terminalCur.Id)) return true;
            // Switching needs another terminal. With one cached Terminal the count is 1 and the
            // result is false; with two or more it is true.
            if (parca == enAppPart.TerminalBasgaGec) return Kesh.Core.ver_LST_yi<Terminal>().Count > 1;
            // Customer cards are allowed when either the customer-card flag or the worker-card
            // flag is set.
            if (parca == enAppPart.Kart_Musderi) return OrtElz.terminalCur.izinler_Genel.Kart_Musteriler ||
                                                        OrtElz.terminalCur.izinler_Genel.Kart_Isciler;
            if (parca == enAppPart.CikProgramdan) return true;


            // dic_attrib_izinler maps a part to a member of izinler_Genel. Its value is read by
            // reflection on the current terminal's permissions and cast to bool, so the mapped
            // member must hold a bool.
            if (dic_attrib_izinler.ContainsKey(parca))
            {
                return (bool)dic_attrib_izinler[parca]!.GetValue(OrtElz.terminalCur.izinler_Genel)!;
            }


            // Reaching this point means no rule matched, and the part must already be registered
            // in _dic.
            var cur = _dic![parca];

            // A leaf with no rule raises an error instead of being denied, so a new leaf part
            // needs either a rule above or a dic_attrib_izinler entry.
            if (!cur.IsContainer) throw new Exception($"garip bir hata, container degil ama izin belirsiz: {parca}");


            // A container is allowed when at least one child is. For children answering false then
            // true, the loop sets true at the second child and stops; a container with no children
            // returns false.
            var ret = false;
            foreach (var item in cur.lstCocuklari)
            {
                if (item.IsVarIzinBuParcaya)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }


        /// <summary>
        /// Registers the invoice container with a cart icon and returns it, so the caller can pass
        /// it to the helpers that take it.
        /// </summary>
        static descParcaProgramin _container_fatura()
        {
            var ap = enAppPart.M01_Faktura__CONTAINER;
            var ret = Dil.klYazi.ToYazi(enYazilar.common_invoiceSingular_generally, false);
            var item = _Ekle(ap, ret);
            item.FontIconName = "mdi_cart";
            item.FontIconValue = IkonFont.mdi_cart;

            return item;
        }

        /// <summary>
        /// Registers the customer reports container. Its caption reuses the customer-cards text,
        /// and its fas_users icon is later copied onto the Kart_Musderi entry.
        /// </summary>
        static descParcaProgramin _container_report_customer()
        {
            var ap_musderiHasabatlary = enAppPart.Hasabat_Musderi__CONTAINER;
            var ret = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Kartlar_Musteriler, false);
            var item_musderiler = _Ekle(ap_musderiHasabatlary, ret);
            item_musderiler.FontIconName = "fas_users";
            item_musderiler.FontIconValue = IkonFont.fas_users;
            return item_musderiler;
        }
    }
}
