/*
 * Declares the enKasIslTipi code table and the three-member enLocalFatKasaTipi, both long-backed.
 */
using Is3.Islemler;




namespace Is3.Tipler
{
    /// <summary>
    /// Codes are grouped by hundreds. In the 100, 200, 1000, 1100, 1200 and 1300 groups the round
    /// number is the group-wide entry and its members follow at +1, +2 and so on, e.g. cikan_Hepsi
    /// = 200 and cikan_Tolege = 201. The values 400 and 500 stand alone.
    /// </summary>
    public enum enKasIslTipi : long {
        giren_Hepsi = 100
        , giren_Tolegden = 101
        , giren_MayaGoyum = 102
        , giren_KarzAlnan = 103
        , giren_Basga = 104
        , cikan_Hepsi = 200
        , cikan_Tolege = 201
        , cikan_Cykdajy = 202
        , cikan_KarzBerlen = 203
        , cikan_Basga = 204
        , basDurum__Hepsi = 1000
        , basDurum_Alacak = 1001
        , basDurum_Borc = 1002
        , hesaplarArasi = 400
        , musterilerArasi = 500
        , hrtGln__BahaUytgedi = 1100
        , hrtGln_Arzanlady = 1101
        , hrtGln_Gymmatlady = 1102
        , hrtCkn__BahaUytgedi = 1200
        , hrtCkn_Arzanlady = 1201
        , hrtCkn_Gymmatlady = 1202
        , hizmet__Genel = 1300
        , hizmet_Verildi = 1301
        , hizmet_Alindi = 1302
    }
    /// <summary>
    /// Only ugradylan is explicit (1), and the next two follow as 2 and 3, so no member has the
    /// value 0.
    /// </summary>
    public enum enLocalFatKasaTipi : long { ugradylan = 1, ugradylmadyk, yatdaky }
}
