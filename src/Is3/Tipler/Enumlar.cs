/*
 * Collects shared enums for layout, alignment, document and price kinds, statuses and sorting.
 * Most are long-backed, and every member gets an explicit value.
 */
namespace Is3.Tipler
{
    /// <summary>
    /// Int-backed, with values rising from 0 (None) through 346 to 840, so members compare in width
    /// order, e.g. Medium (461) &lt; Large (596).
    /// </summary>
    public enum ScreenWidthBreakPoint { None = 0, Small = 346, Medium = 461, Large = 596, ExtraLarge = 720, ExtraExtraLarge = 840 }
    public enum _enAcilabilenYerler : long { Windows = 1, Android = 2 }
    public enum _enAlign : long { _belirsiz = 0, begin = 1, center = 2, end = 3 }
    public enum _enAramaBarkodObjenin : long { var_barkod = 1, yok_barkod = 2 }
    public enum _enBekleyenFaturaMediaTipi : long { _Database = 0, Excel = 1, Json = 2 }
    public enum _enDatePeriodDivision : long { _doNotDivide = 1, year = 2, yearQuarter = 3, yearQuarterMonth = 4, yearQuarterMonthWeek = 5, yearQuarterMonthDay = 6 }
    /// <summary>
    /// The -1 member stands apart from the four positive variants numbered 1 to 4.
    /// </summary>
    public enum _enKAgBarkdou : long { _KontragentlerdeBarkodYok = -1
        , StartsWith_0_8_hanelik = 1, StartsWith_0_13_hanelik = 2, StartsWith_2_8_hanelik = 3, StartsWith_2_13_hanelik = 4 }
    public enum _enServerType : long { couch_db = 1, pouch_db = 2, sqliteMine = 3 }
    public enum enAgentTipi : long { IsciMusteriBeraber = 0, Isci = 1, Musteri = 2 }
    public enum enZalsafenTextAlign { Left = 0, Right = 1, Center = 2, Justify = 3 }
    public enum enAkisGroupByTipi : long { AsIs = 0, HarydaGora = 1, HarytBahasynaGora = 2, FakturaGora = 3, MusderaGora = 4, DepdereGora = 5 }
    public enum enAkisTipiFatKalemi : long { NormalAkis = 0, PromoAkisi = 1 }
    public enum enEkFiyatTipleri : long { TemeldenAyir = 0, BerlenBaha = 1, TemeleEkle = 2 }
    /// <summary>
    /// Values group by hundreds: GIREN members use the 100s with GIREN_HEPSI = 100, CIKAN members
    /// use the 200s with CIKAN_HEPSI = 200, and DEPOLARARASI alone is 601.
    /// </summary>
    public enum enFatTipi : long {
        GIREN_HEPSI = 100, GIREN_SATINALINAN = 101, GIREN_IADEEDILEN = 102, GIREN_BASKA = 103
        , CIKAN_HEPSI = 200, CIKAN_SATILAN = 201, CIKAN_IADEEDILEN = 202, CIKAN_MASRAF = 203, CIKAN_BASKA = 204
        , DEPOLARARASI = 601
    }
    /// <summary>
    /// Hepsi is 0 but is listed last, while the others run 1 to 3.
    /// </summary>
    public enum enFatTipi_Odemenin : long { Veresiye = 1, Nakit = 2, Parca = 3, Hepsi = 0 }
    public enum enFiltreKarZarar : long { Hepsi = 0, Kar = 1, Zarar = 2, YokKarYaZarar = 3 }
    /// <summary>
    /// AnaFiyat is 0 and each EkFiyat value equals its suffix, so a numeric index from 1 to 11 maps
    /// directly to a member.
    /// </summary>
    public enum enFiyatTipleri : long { AnaFiyat = 0
        , EkFiyat01 = 1, EkFiyat02 = 2, EkFiyat03 = 3, EkFiyat04 = 4, EkFiyat05 = 5, EkFiyat06 = 6
        , EkFiyat07 = 7, EkFiyat08 = 8, EkFiyat09 = 9, EkFiyat10 = 10, EkFiyat11 = 11 }
    /// <summary>
    /// Deleted uses 100, well outside the 0 to 2 range of the other statuses.
    /// </summary>
    public enum enObjeStatusu : long { InAktif_Temporarily = 0, Aktif = 1, Yanlis = 2, Deleted = 100 }
    /// <summary>
    /// Laid out like enFiyatTipleri: AnaOlcu is 0 and each EkOlcu value equals its suffix.
    /// </summary>
    public enum enOlcuTipleri : long { AnaOlcu = 0
        , EkOlcu01 = 1, EkOlcu02 = 2, EkOlcu03 = 3, EkOlcu04 = 4, EkOlcu05 = 5, EkOlcu06 = 6
        , EkOlcu07 = 7, EkOlcu08 = 8, EkOlcu09 = 9, EkOlcu10 = 10, EkOlcu11 = 11 }
    public enum enPromo_FiyatTipi : long { AnaSatisFiyati = 1, AnaAlisFiyati = 2, FaturadakiFiyat = 3 }
    public enum enPromo_Tipi : long { SayiPromosu = 1, FiyatPromosu = 2 }
    public enum enRenk : long { Default = 0, Black = 1, White = 2, Green = 3, Blue = 4, Red = 5, Yellow = 6, Gold = 7 }
    /// <summary>
    /// All is -1 and SamePrice is 0, so 0 is a real choice here and not the catch-all.
    /// </summary>
    public enum enSalePricePricierCheaper : long { All = -1, SamePrice = 0, Cheaper = 1, Pricier = 2 }
    public enum enShartTipi : long { ALL = 0, Equal = 1, NotEqual = 2, In = 3, NotIn = 4 }
    /// <summary>
    /// Uses the signed values -1, 0 and 1, and the default 0 is NoSort.
    /// </summary>
    public enum enSortOrder : long { Descending = -1, NoSort = 0, Ascending = 1 }
}
