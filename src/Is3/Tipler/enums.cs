/*
 * Declares the shared enumerations used across the Is3.Tipler, Obnero.Ortak and Is3.VMler
 * namespaces. They cover log event kinds, operation result codes, alignments, price and product
 * kinds, local setting keys, list filters, search modes, terminal roles and a numbered tree of app
 * sections. Most are backed by long. Several give their values as binary literals, so the stored
 * numbers are the decimal equivalents noted below.
 */
namespace Is3.Tipler
{
    /// <summary>
    /// _belirsiz is -1, which keeps an unset value apart from the default 0; no member here is 0.
    /// The binary literals equal 11, 12 and 13 for the login events, 17 and 18 for sessions, 21 and
    /// 22 for masa, 31 for imherenow and 41 for raporHesaplandi. A new member must avoid these
    /// numbers.
    /// </summary>
    public enum enWakaTipi : long
    {
        _belirsiz=-1,

        ekd_added = 1,
        ekd_edited = 2,
        ekd_deleted = 3,
        ekd_yanlisisharetlendi = 4,



        logged_in = 0b1011,
        logged_out = 0b1100,
        tryToLoginIncorrectPassword = 0b1101,


        session_wasOpened = 0b10001,
        session_wasClosed = 0b10010,


        masa_acildi = 0b10101,
        masa_kapandi = 0b10110,


        imherenow = 0b11111,


        raporHesaplandi=0b101001,


    }

}




namespace Obnero.Ortak
{
    /// <summary>
    /// The binary literals equal 101 and 102 for the special commands, 401 and 402 for EKD_Ekle and
    /// 801 for NOT_FOUND. Each EKD group therefore keeps success at x01 and failure at x02,
    /// matching the decimal members 501 to 702.
    /// </summary>
    public enum  enIslemSonucu : long
    {
        Ortak_AllCorrect = 1,
        Ortak_BelirsizHata = 2,

        Ortak_OzelKomut_secildiDevamEdilmesin = 0b1100101,
        Ortak_OzelKomut_ForceRestart = 0b1100110,


        EKD_Ekle_Basarili = 0b110010001,
        EKD_Ekle_Basarisiz = 0b110010010,

        EKD_Degistir_Basarili = 501,
        EKD_Degistir_Basarisiz = 502,

        EKD_Sil_Basarili = 601,
        EKD_Sil_Basarisiz = 602,

        EKD_YanlisOlarakIsaretle_Basarili = 701,
        EKD_YanlisOlarakIsaretle_Basarisiz = 702,

        NOT_FOUND = 0b1100100001,
    }


    /// <summary>
    /// AsIs is the zero value in both alignment enums, so an uninitialized field holds AsIs.
    /// </summary>
    public enum HAlign
    {
        AsIs,
        Left,
        Right,
        Center
    }


    public enum VAlign
    {
        AsIs,
        Top,
        Bottom,
        Center
    }

}





namespace Is3.Tipler
{
    public enum enUrunHangiFiyati : long { belirsiz, temel_alis_fiyati, temel_satis_fiyati, minimum_satis_fiyati }





    public enum enTip_CharacterCasing : long
    {
        AsIs,
        LowerCase,
        UpperCase
    }





    public enum enTipGaralamanyn : long
    {
        Faktura_Garalama = 1,
        Faktura_Bekleyen = 2,


        Kassa_Garalama = 11,
        Kassa_Bekleyen = 12,

    }





    public enum enUrunTipi : long
    {
        Normal,

        Uretilen,

        Hizmet,

        UrunGrubu

    }





    public enum enYerliDbAyarTekSatir : long
    {
        wasCacheAtLeastOnceInitialized = 1,
	    lastChangeSequenceFromCacheView = 2,
        externalReportsEngineDbPath = 3

	}



	/// <summary>
	/// beraber is 0 and therefore the default; the two one-sided filters are 1 and 2.
	/// </summary>
	public enum enYanlisDogru : long
	{



		sadeceDogrular = 1,


		sadeceYanlislar = 2,


		beraber = 0


	}





	/// <summary>
	/// Zero, the default, is the member naming active, inactive and wrong rows together; -1 names
	/// active and inactive only; the positive values each name a single group.
	/// </summary>
	public enum enYanlisDogruSoftDelete : long
	{


		beraber_aktif_inaktif_yanlis = 0,
		beraber_aktif_inaktif = -1,
		aktifler = 1,
		inaktifler = 2,
		yanlislar = 3,
		silinenler = 4

	}





	public enum enYonArama : long
	{


		startsWith = 1,


		contains = 2
	}

}






namespace Is3.VMler
{
    public enum enKimlik_DataSource : long
    {
        Binding,
        StaticString,

        StaticByte, 
        Unknown
    }
}







namespace Is3.Tipler
{
    public enum enTerminalTipi : long
    {
        Admin = 1,
	    Kassir = 2,
	    Satici = 3,
	    DepoIscisi = 4,
	    // Terminal types the permission presets (Izin_Ana, Izin_Kasa) also name.
	    Sarhatcy = 5,
	    Kassa = 6,
	    Zakaz = 7,
	    Tb = 8
	}
}




namespace Obnero.Ortak
{
    /// <summary>
    /// Values nest by arithmetic. A top-level container n (1 to 6) has children from n*1000+1, a
    /// sub-container n*10+k has children from (n*10+k)*100+1, and a third-level container such as
    /// 421 has children from 4211. A member without a value is the previous one plus one, e.g.
    /// Faktura_Normal 1001 then Faktura_Dokunmatik 1002 up to Faktura_Smartphone 1004.
    /// </summary>
    public enum enAppPart : long
	{
        __ENUST = 0,
        M01_Faktura__CONTAINER = 1,
            Faktura_Normal = M01_Faktura__CONTAINER * 1000 + 1,
            Faktura_Dokunmatik,
            Faktura_PutevoyList,
            Faktura_Smartphone,

        M02_KassaHereketi__CONTAINER = 2,
            KassaHereketi_Normal = M02_KassaHereketi__CONTAINER * 1000 + 1,
            KassaHereketi_Topar,

        M03_Kart__CONTAINER = 3,
            Kart_Haryt = M03_Kart__CONTAINER * 1000 + 1,
            Kart_Musderi,
            Kart_Defter,
            Kart_OlcuGenel,
            Kart_Isgar,
            Kart_Terminal,
            Kart_Ambar,
            Kart_IskoGenel,
            Kart_PrinterGenel,
            Kart_PromoGenel,
            Kart_Edara,
            Kart_Walyuta,
            /// <summary>
            /// Kart_Walyuta is 3012 (Kart_Haryt 3001 plus eleven steps), so this is 3015, which
            /// leaves 3013 and 3014 unnamed.
            /// </summary>
            Kart_Walyuta_Kurs = Kart_Walyuta + 3,
            
            

        M04_Hasabat__CONTAINER = 4,
            Hasabat_SuWagtkyYagday = M04_Hasabat__CONTAINER * 1000 + 1,
            Hasabat_Audit,
            Hasabat_BirGununNetijesi,
            Hasabat_ImHereOnMap,
            Hasabat_SalesAndExpenses,
            /// <summary>
            /// Container 41; its children run 4101 to 4105, and Top10 jumps to 4111.
            /// </summary>
            Hasabat_Musderi__CONTAINER =           M04_Hasabat__CONTAINER  * 10 + 1,
                Hasabat_Musderi_KopMusderininYagdaylary = Hasabat_Musderi__CONTAINER * 100 + 1,
                Hasabat_Musderi_BirMusderininHereketleri,
                Hasabat_Musderi_WagtyGecenTolegler,
                Hasabat_Musderi_MusderidenGelenHarytlarynGalany,
                Hasabat_Musderi_DoglanGunler,
                Hasabat_Musderi_Top10satislar = Hasabat_Musderi__CONTAINER * 100 + 11,


            Hasabat_Haryt__CONTAINER =           M04_Hasabat__CONTAINER * 10+ 2,
                Hasabat_Haryt_HarytlarynHereketi = Hasabat_Haryt__CONTAINER * 100 + 1,
                Hasabat_Haryt_Ostatok,
                Hasabat_Haryt_OstatokDenesdir,
                Hasabat_Haryt_AzalanHarytlar,
                Hasabat_Haryt_FakturalarynSanawy,
                Hasabat_Haryt_YaramlylykMohletleri,
                Hasabat_Haryt_1HarydynHereketleri,
                Hasabat_Haryt_GaralamaFakturalarynSanawy,
                /// <summary>
                /// This is 4209, the value that would follow GaralamaFakturalarynSanawy (4208) in
                /// any case.
                /// </summary>
                Hasabat_Urun_Top10satislar=Hasabat_Haryt__CONTAINER * 100 + 9,

            Hasabat_GirdejiCykdajy__CONTAINER= M04_Hasabat__CONTAINER * 10 + 3,
                Hasabat_GirdejiCykdajy_FakturaGora = Hasabat_GirdejiCykdajy__CONTAINER * 100 + 1,
                Hasabat_GirdejiCykdajy_HarydaGora,
                Hasabat_GirdejiCykdajy_GaytarylanSatyslar,
                Hasabat_GirdejiCykdajy_SatyssyzWozwratlar,
                Hasabat_GirdejiCykdajy_Top10 = Hasabat_GirdejiCykdajy__CONTAINER * 100 + 11,


            Hasabat_Pul__CONTAINER =           M04_Hasabat__CONTAINER * 10 + 4,
                Hasabat_PulBirDepderinHereketleri = Hasabat_Pul__CONTAINER * 100 + 1,
                Hasabat_PullarynHereketleri,
                Hasabat_Pul_WalyutaKurslarynUytgemegi,
                Hasabat_Pul_Top10hereketler = Hasabat_Pul__CONTAINER * 100 + 11,



            Hasabat_Yalnyslar__CONTAINER = M04_Hasabat__CONTAINER * 10 + 5,
                Hasabat_Yalnyslar = Hasabat_Yalnyslar__CONTAINER * 100 + 1,
                Hasabat_Yalnyslar_Excele_Faktura,
                Hasabat_Yalnyslar_Excele_Kassa,



            /// <summary>
            /// 42*10+1 gives 421; its children 4211 to 4213 sit in the 42xx range just above the
            /// Hasabat_Haryt children, which end at 4209.
            /// </summary>
            Hasabat_Haryt_PraysList__CONTAINER = Hasabat_Haryt__CONTAINER * 10 + 1,
                Hasabat_Haryt_PraysList = Hasabat_Haryt_PraysList__CONTAINER * 10 + 1,
                Hasabat_Haryt_PraysListTsennik,
                Hasabat_Haryt_PraysListTsennik_Osen,
		


        M05_Sazlayys__CONTAINER = 5,
            Sazlayys_Global = M05_Sazlayys__CONTAINER * 1000 + 1,
            Sazlayys_Local,


        M06_Basga__CONTAINER = 6,
            Basga_Gulplar = M06_Basga__CONTAINER * 1000 + 1,
            Basga_KodyUytgetmek,
            Basga_HarytlaryBirbadaUytgetmek,
            /// <summary>
            /// This is explicitly 6008, placed ahead of 6004. The implicit members after
            /// Basga_YDK_Backup count 6005, 6006 and 6007. One more implicit member after
            /// Basga_HttpServer would also be 6008 and duplicate this value.
            /// </summary>
            Basga_MustleriBirbadaUytgetmek = M06_Basga__CONTAINER * 1000 + 8,
            Basga_YDK_Backup = M06_Basga__CONTAINER * 1000 + 4,
            Basga_BuyrukUrunHazirla,
            Basga_AylikAchar,
            Basga_HttpServer,
            Basga_ExternalReportsDbExport = M06_Basga__CONTAINER * 1000 + 301,

        /// <summary>
        /// Containers 61 and 62, so the export children are 6101 and 6102 and the import children
        /// are 6201 and 6202.
        /// </summary>
        Basga_Export__CONTAINER = M06_Basga__CONTAINER * 10 + 1,
            Basga_Export_Haryt = Basga_Export__CONTAINER * 100 + 1,
            Basga_Export_Musderi,

        Basga_Import__CONTAINER = M06_Basga__CONTAINER * 10 + 2,
            Basga_Import_Haryt = Basga_Import__CONTAINER * 100 + 1,
            Basga_Import_Musderi,


        /// <summary>
        /// 998 and 999 lie below the 1001-and-up range of section members.
        /// </summary>
        TerminalBasgaGec = 998,
	    CikProgramdan=999

	}
}







