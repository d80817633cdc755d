/*
 * Picks the database server implementation for a connection and numbers the program's sections.
 * Both getServerBu overloads fall back to the connection in Helper_Couch.bagBu when given null,
 * and return null if none is available. Otherwise they build a LorvoZo.ServerSqlite or
 * LorvoZo.ServerCouchdb from a UnifiedBag, choosing by the connection's SQLite flag.
 */
using Is3;
using Is3.Islemler;

namespace Obnero.Ortak;

public static class Isl_Db
{
    /// <summary>
    /// Reads the SQLite flag from the saved connection itself, then converts the connection with
    /// fnVerUnifiedBagi for either server's constructor.
    /// </summary>
    public static LorvoZo.I_DbServer? getServerBu(YerliAyar.kayitli_CouchBag? buBag = null)
    {
        if(buBag == null)
        {
            buBag = Helper_Couch.bagBu;
        }
        if(buBag == null)
        {
            return null;
        }
        if(buBag.sluj_isSqliteServer)
        {
            return new LorvoZo.ServerSqlite(buBag.fnVerUnifiedBagi());
        }else
        {
            return new LorvoZo.ServerCouchdb(buBag.fnVerUnifiedBagi());
        }
    }

    public static LorvoZo.I_DbServer? getServerBu(YerliAyar.UnifiedBag? buBag = null)
    {
        if(buBag == null)
        {
            // The null-conditional call yields null when bagBu is null, and the next check turns
            // that into a null result instead of an exception.
            buBag = Helper_Couch.bagBu?.fnVerUnifiedBagi();
        }
        if(buBag == null)
        {
            return null;
        }
        if(buBag.isSqliteServer)
        {
            return new LorvoZo.ServerSqlite(buBag);
        }
        else
        {
            return new LorvoZo.ServerCouchdb(buBag);
        }
    }
}

/// <summary>
/// The digits of each member's value begin with those of the container listed first on its line.
/// For example, Hasabat_Musderi__CONTAINER is 41 and its members run from 4101 to 4111, while
/// Hasabat_Haryt_PraysList__CONTAINER, 421, nests under 42 the same way. __ENUST is 0, and
/// TerminalBasgaGec and CikProgramdan stand outside any container.
/// </summary>
public enum _enParcaProgramin:long
{
    __ENUST = 0,
    M01_Faktura__CONTAINER = 1,   Faktura_Normal = 1001,   Faktura_Dokunmatik = 1002,   Faktura_PutevoyList = 1003,   Faktura_Smartphone = 1004,
    M02_KassaHereketi__CONTAINER = 2,   KassaHereketi_Normal = 2001,   KassaHereketi_Topar = 2002,
    M03_Kart__CONTAINER = 3,   Kart_Haryt = 3001,   Kart_Musderi = 3002,   Kart_Defter = 3003,   Kart_OlcuGenel = 3004,   Kart_Isgar = 3005,   Kart_Terminal = 3006,   Kart_Ambar = 3007,   Kart_IskoGenel = 3008,   Kart_PrinterGenel = 3009,   Kart_PromoGenel = 3010,   Kart_Edara = 3011, Kart_Walyuta = 3012, Kart_Walyute_Kurs = 3015,
    M04_Hasabat__CONTAINER = 4,   Hasabat_SuWagtkyYagday = 4001,   Hasabat_Audit = 4002,   Hasabat_BirGununNetijesi = 4003,   Hasabat_ImHereOnMap = 4004,   Hasabat_SalesAndExpenses = 4005,
    Hasabat_Musderi__CONTAINER = 41,   Hasabat_Musderi_KopMusderininYagdaylary = 4101,   Hasabat_Musderi_BirMusderininHereketleri = 4102,   Hasabat_Musderi_WagtyGecenTolegler = 4103,   Hasabat_Musderi_MusderidenGelenHarytlarynGalany = 4104,   Hasabat_Musderi_DoglanGunler = 4105,   Hasabat_Musderi_Top10satislar = 4111, 
    Hasabat_Haryt__CONTAINER = 42,   Hasabat_Haryt_HarytlarynHereketi = 4201,   Hasabat_Haryt_Ostatok = 4202,   Hasabat_Haryt_OstatokDenesdir = 4203,   Hasabat_Haryt_AzalanHarytlar = 4204,   Hasabat_Haryt_FakturalarynSanawy = 4205,   Hasabat_Haryt_YaramlylykMohletleri = 4206,   Hasabat_Haryt_1HarydynHereketleri = 4207,   Hasabat_Haryt_GaralamaFakturalarynSanawy = 4208, Hasabat_Urun_Top10satislar = 4209,
    Hasabat_GirdejiCykdajy__CONTAINER = 43,   Hasabat_GirdejiCykdajy_FakturaGora = 4301,   Hasabat_GirdejiCykdajy_HarydaGora = 4302,   Hasabat_GirdejiCykdajy_GaytarylanSatyslar = 4303,   Hasabat_GirdejiCykdajy_SatyssyzWozwratlar = 4304, Hasabat_GirdejiCykdajy_Top10 = 4311,
    Hasabat_Pul__CONTAINER = 44,   Hasabat_PulBirDepderinHereketleri = 4401,   Hasabat_PullarynHereketleri = 4402,   Hasabat_Pul_WalyutaKurslarynUytgemegi = 4403,   Hasabat_Pul_Top10hereketler=4411,
    Hasabat_Yalnyslar__CONTAINER = 45,   Hasabat_Yalnyslar = 4501, Hasabat_Yalnyslar_Excele_Faktura=4502, Hasabat_Yalnyslar_Excele_Kassa=4503,
    Hasabat_Haryt_PraysList__CONTAINER = 421,   Hasabat_Haryt_PraysList = 4211,Hasabat_Haryt_PraysListTsennik=4212,   Hasabat_Haryt_PraysListTsennik_Osen=4213,
    M05_Sazlayys__CONTAINER = 5,   Sazlayys_Global = 5001,   Sazlayys_Local = 5002,
    M06_Basga__CONTAINER = 6,   Basga_Gulplar = 6001,   Basga_KodyUytgetmek = 6002,   Basga_HarytlaryBirbadaUytgetmek = 6003,   Basga_MustleriBirbadaUytgetmek = 6008,   Basga_YDK_Backup = 6004,   Basga_BuyrukUrunHazirla = 6005,   Basga_AylikAchar = 6006,   Basga_HttpServer = 6007,
    Basga_Export__CONTAINER = 61,   Basga_Export_Haryt = 6101,   Basga_Export_Musderi = 6102,
    Basga_Import__CONTAINER = 62,   Basga_Import_Haryt = 6201,   Basga_Import_Musderi = 6202,
    TerminalBasgaGec = 998,
    CikProgramdan = 999,
}
