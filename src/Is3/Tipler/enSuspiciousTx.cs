/*
 * Numbers a set of document and envelope conditions, explicitly and contiguously from _belirsiz =
 * 0 to 10.
 */
namespace Is3.Tipler
{
    /// <summary>
    /// Because the values are explicit and contiguous, a stored number from 1 to 10 names exactly
    /// one member. The two kendiTarihiVeUytgemeTarihiDenkGelmeyenZarflar members differ only by
    /// their _dogru or _yanlis suffix and take 9 and 10.
    /// </summary>
    public enum enSuspiciousTx : long { _belirsiz = 0
                             , dogruAmaRevi1denYuksekZarflar = 1
                             , yanlisAmaRevi2denYuksekZarflar = 2
                             , unrecognizedStatuslyZarflar = 3
                             , varDogruAmaEkleWakasyzZarflar = 4
                             , varYanlisAmaYanlisIsaretleWakasyzZarflar = 5
                             , tipCloudyOlmayanDokuman = 6
                             , revi1denYuksekOlanWakalar = 7
                             , zarfIdsiAmaIciZarfDegil = 8
                             , kendiTarihiVeUytgemeTarihiDenkGelmeyenZarflar_dogru = 9
                             , kendiTarihiVeUytgemeTarihiDenkGelmeyenZarflar_yanlis = 10
                             }
}
