/*
 * Declares the numeric codes for search targets and command kinds, plus screen-size and
 * search-mode selectors, with one enum placed in Is3.Tipler instead of Is3.Islemler.
 */
using System.Dynamic;
using System.Transactions;
using Newtonsoft.Json;




namespace Is3.Islemler
{
    /// <summary>
    /// Values are explicit and run 0 to 4 in declaration order.
    /// </summary>
    public enum enHarytGymmatlygy : long { EsasyGirisBahaGora = 0, EsasyCykysBahaGora = 1, HakykyPrihodaGora = 2, FakturaGora = 3, MinimumSatysbahaGora = 4 }
    /// <summary>
    /// Codes are grouped in blocks of ten, with a base code and variants at +1 and +2, e.g. Kasa =
    /// 21, Kasa_BekleyenKasa = 22, Kasa_Garalama = 23. Fatura_Topar = 15 is listed near the end but
    /// still falls in the Fatura block. The 200s, 400s, 600s and 700 hold further groups. No value
    /// repeats, and 603 is not assigned.
    /// </summary>
    public enum neAraniyor : long { Belirsiz = 0
                           , Fatura = 11, Fatura_BekleyenFatura = 12, Fatura_Garalama = 13
                           , Kasa = 21, Kasa_BekleyenKasa = 22, Kasa_Garalama = 23
                           , Urun = 31, Terminal = 41
                           , Musteri = 51, Musteri_SadeceMusteri = 52, Isci = 53
                           , xSluj_fatTipleri = 61, xSluj_odemeTipleri = 62, xSluj_olcuSiraNo = 63, xSLuj_kasaTipleri = 64, xSluj_terminalNerelerdeAcilabilir = 65
                           , xSluj_waka_tipleri = 66, xSluj_waka_obje_tipleri = 67, xSluj_waka_obje_tipleri_gyzykly = 68
                           , Printer = 71
                           , Depo = 81, Hesap = 91, OlcuBirimi = 101
                           , IskontoGenel = 111, KimlikSablonUrun = 131
                           , PromoAksiya = 141
                           , Edara = 161
                           , Walyuta = 171, Kurs_Walyuta = 172
                           , Fatura_Topar = 15
                           , localsluj_fat_yatdaky = 201, localsluj_fat_ugradylan = 202, localsluj_fat_ugradylmadyk = 203
                           , localsluj_kasa_yatdaky = 211, localsluj_kasa_ugradylan = 212, localsluj_kasa_ugradylmadyk = 213
                           , waka = 401
                           , ozelRapor = 411
                           , ayar_Genel = 421
                           , swerka_Genel = 431, swerka_Must = 432
                           , uytgemeCihazFrom = 441, uytgemeDbIdFrom = 442
                           , arbitraryProps = 601, arbitraryPropsVals = 602, arbitraryIkili = 604
                           , xSluj_bindAddress = 701
    }
    /// <summary>
    /// Only the first member has an explicit value (0), and the rest count up in order, e.g.
    /// Ara_Fatura = 1 and Ara_Depo = 6. Inserting, removing or reordering a member shifts every
    /// later value.
    /// </summary>
    public enum enKomutIslet : long
    {
        _Ara_Generic = 0
        , Ara_Fatura, Ara_KasaIslemi, Ara_Urun, Ara_Musteri, Ara_Terminal, Ara_Depo, Ara_Hesap, Ara_OlcuBirimi
        , Ara_IskoGenel
        , Ara_PrinterGenel
        , EKD_Ekle, EKD_Degistir, EKD_Sil, EKD_YanlisOlaraIsaretle, EKD_YanlisOlaraIsaretleZorla
        , Baska_Temizle, Baska_ExceleExport, Baska_Print
        , Baska_LoadAllTheHistoryOfTheDoc, Baska_ForceRefreshCache
        , OpenCashDrawer, Fatura_BekleyenFatura_Upload, Fatura_BekleyenFatura_Download, Fatura_GaralamaFatura_Upload, Fatura_GaralamaFatura_Download, Fatura_GaralamaFatura_BirinjisiniAc
        , Fatura_SetFocus_Barcode, Fatura_SetFocus_UrunArama, Fatura_SetFocus_KalemEditCurrent
        , Fatura_PutevoyListSablon_Gozle, Fatura_PutevoyListSablon_Yansit
        , xSluj_DoNothing
        , xDraftMode_searchForLocalGaralama_Ugradylan, xDraftMode_searchForLocalGaralama_Ugradylmadyk
    }

    /// <summary>
    /// Both enums set their values explicitly, starting from 0.
    /// </summary>
    public enum enScreenSize : long { Wide = 0, Narrow = 1}
    public enum enSearchByMode : long { None = 0, SearchButton = 1, Hyperlink = 2 }

}

namespace Is3.Tipler
{
    /// <summary>
    /// Values start at 1, so default(enMalAkisiVarlarYoklar), which is 0, matches no named member.
    /// </summary>
    public enum enMalAkisiVarlarYoklar : long { SadeceVarOlanlar = 1, SadeceYokOlanlar = 2, YoklarGosterilsinAs0 = 3 }
}
