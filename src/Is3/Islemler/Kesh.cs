using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.Islemler
{
    /// <summary>
    /// The runtime cache: every record of a runtime-cached type (BazDbInfo), read from the local
    /// database and kept by type, as a list and by id. Changes coming in go through
    /// _Process_Gelen_RuntimeCache_InMemory; each batch raises GenerationNo.
    /// </summary>
    public static class Kesh
    {
        static readonly Dictionary<Type, object> _atomlar = new Dictionary<Type, object>();

        public static bool sluj_WasCacheInitialized { get; private set; }
        public static long GenerationNo { get; private set; }
        public static int NumberOfChangesInThisRefresh { get; set; }

        /// <summary>
        /// Time of the last refresh; new records take it as their date.
        /// </summary>
        public static DateTime LastServerTimeRead => DateTime.Now;

        /// <summary>
        /// Identity of the open database; its id names the local database file.
        /// </summary>
        public static InfoOnemli nfoDbUniqueId { get; set; }

        /// <summary>
        /// The sequence of the last change read and when it was read; null before the first read.
        /// </summary>
        public static Ikili<string, DateTime> OkunanSonTarih { get; private set; }

        public static string CompanyCode => AyarBu.sirketAdi.SafeString();

        public static long PauseSecondsBetweenPrints => AyarBu.whenLogoExistsUsePauseBetweenReceiptPrints && AyarBu.Logo.notBosh() ? 1 : 0;

        /// <summary>
        /// The general settings record; a new one with defaults until one is cached.
        /// </summary>
        public static AyarUmum AyarBu => Core.ver_LST_yi<AyarUmum>().FirstOrDefault() ?? (_ayarDefault ??= new AyarUmum());
        static AyarUmum _ayarDefault;

        static _KeshContainerAtom<T> _atom<T>() where T : _TemelObje_02_Id
        {
            if (!_atomlar.TryGetValue(typeof(T), out var atom))
            {
                atom = new _KeshContainerAtom<T>();
                _atomlar.Add(typeof(T), atom);
            }
            return (_KeshContainerAtom<T>)atom;
        }

        /// <summary>
        /// Reads the cached types from the local database into memory on the first call, or on
        /// every call when forced.
        /// </summary>
        /// <summary>
        /// Reads the cached types from the local database into memory on the first call, or on
        /// every call when forced; changes arriving later come in through
        /// _Process_Gelen_RuntimeCache_InMemory. With a job given, the job's result is returned
        /// after a successful refresh.
        /// </summary>
        public static async Task<_IslemSonucu> doRefreshCache(bool forceControl = false, Task<_IslemSonucu> sonraBunu = null,
            bool beSilent = false, bool doShowBeklePencersini = false, bool do_RefllectTheChanges = true)
        {
            _IslemSonucu netije;
            if (doShowBeklePencersini && !beSilent) await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.server_tryingtoconnecttodatabase);
            try
            {
                if (!sluj_WasCacheInitialized || forceControl)
                {
                    List<YerliDb.CouchdbObjeKayitli> setirler = null;
                    YerliDb.DoDatabaseJob(dCon => setirler = YerliDb.Misc.constructCacheQuery(dCon).ToList());

                    var objeler = setirler.Select(bir => _YekeChangeFeed.from_CouchdbObjeKayitli(bir, true))
                        .Where(bir => bir != null && bir.isVar_DokumanTipi && bir.slujReel_ObjeTemel != null)
                        .Select(bir => bir.slujReel_ObjeTemel)
                        .ToList();

                    _atomlar.Clear();
                    Core.dic_http_id_to_object.Clear();
                    Core.dic_http_id_to_normal_id.Clear();
                    _Process_Gelen_RuntimeCache_InMemory(objeler);
                    OkunanSonTarih = new Ikili<string, DateTime>(YerliDb.Misc.getLastUpdateSeqGlobal(), DateTime.Now);
                    sluj_WasCacheInitialized = true;
                    await OrtElz.OnZalsafenPlatform.AfterCacheInitiliaze();
                }
                netije = _IslemSonucu.verOlumluCevap();
                // The server's changes (a local SQLite server's or CouchDB's) are read here, in
                // batches, from the last sequence stored locally.
                if (do_RefllectTheChanges && Helper_Couch.bagBu != null
                    && !OrtElz.isAppRun_Offline && !OrtElz.IsAppMode_Draft)
                {
                    var server = LantafenServer.getServerBu(Helper_Couch.bagBu);
                    while (netije.IsSuccess)
                    {
                        var okunan = await server.tryGetChanges(YerliDb.Misc.getLastUpdateSeqGlobal(), 500);
                        if (okunan.IsFailure) return okunan;
                        var setirler = okunan.fnGetTag<List<MyCouch.Responses.ChangesResponse<string>.Row>>();
                        if (setirler.isYokElemanBunda()) break;

                        var liste = setirler.Select(bir => _YekeChangeFeed.fromStringOf_BulkRead(bir, false)).ToList();
                        var hatali = liste.FirstOrDefault(bir => bir.isSuccess.IsFailure && !bir.isSuccess.sluj_isOzelDurumDevamEdilmesin);
                        if (hatali != null) return hatali.isSuccess;

                        netije = IcinCouchDb.fnProcess_GelenChanges(liste.Where(bir => bir.isSuccess.IsSuccess).ToList());
                        YerliDb.Misc.setLastUpdateSeqGlobalForGaralama(okunan.TagHint.SafeString());
                    }
                }
            }
            catch (Exception exc)
            {
                netije = _IslemSonucu.fnCiktiHata(exc.Message);
            }
            finally
            {
                if (doShowBeklePencersini && !beSilent) await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
            }
            if (netije.IsFailure || sonraBunu == null) return netije;
            return await sonraBunu;
        }

        /// <summary>
        /// Refreshes only when the cache was never read.
        /// </summary>
        public static Task<_IslemSonucu> doLazyRefreshCache(bool forceControl = false)
        {
            return sluj_WasCacheInitialized && !forceControl ? Task.FromResult(_IslemSonucu.verOlumluCevap()) : doRefreshCache(forceControl);
        }

        /// <summary>
        /// Puts incoming records of cached types into their lists, replacing older copies by id.
        /// </summary>
        public static void _Process_Gelen_RuntimeCache_InMemory(List<_TemelObje_02_Id> liste)
        {
            if (liste.isYokElemanBunda()) return;

            foreach (var grup in liste.GroupBy(bir => bir.GetType()))
            {
                MyRefl.Islet_GenStatMtd_TekPar(typeof(Kesh), grup.Key, nameof(_ekleListe), grup.ToList());
            }
            // The main currency (a book's default, IdSluj.Walyuta) is no record of its own: it is made
            // from the general settings.
            if (liste.OfType<AyarUmum>().Any()) _atom<Walyuta>().AddTheList(new List<Walyuta> { AyarBu.fnMakeMainCurrency() });
            GenerationNo++;
            izinliUrunMust.fnForceRecaclLists();
        }

        static void _ekleListe<T>(List<_TemelObje_02_Id> liste) where T : _TemelObje_02_Id
        {
            _atom<T>().AddTheList(liste.Cast<T>().ToList());
        }

        /// <summary>
        /// Envelopes are not cached: their invoices and cash movements are read from the local
        /// tables. A batch only moves the generation on.
        /// </summary>
        public static void _Process_Gelen_Zarflar_InMemory(List<y_Zarf> liste)
        {
            if (liste.isVarElemanBunda()) GenerationNo++;
        }

        /// <summary>
        /// Writes incoming changes to the local database: each change's stored row, for
        /// envelopes their invoices, lines and cash movements, and the search rows of products,
        /// events, drafts and orders to prepare.
        /// </summary>
        public static _IslemSonucu fnWrite2LocalDb(List<_YekeChangeFeed> liste)
        {
            try
            {
                YerliDb.DoDatabaseJob(dCon =>
                {
                    dCon.RunInTransaction(() =>
                    {
                        // Each batch moves the global sequence on; the stock triggers stamp the
                        // balance rows they change with its highest value (sekans).
                        dCon.Insert(new YerliDb.tbl_zalsafenGlobalSequence { san = liste.Count });
                        // A document read again replaces every row it left before.
                        YerliDb.Misc.deleteStaleObjects(dCon, liste.Select(bir => bir.id).ToList());
                        foreach (var tek in liste)
                        {
                            if (tek.slujForYerliDb_CouchdbObjeKayitli != null)
                                dCon.Insert(tek.slujForYerliDb_CouchdbObjeKayitli);
                            if (tek.slujReel_Zarf != null)
                            {
                                dCon.InsertAll(tek.slujReel_Zarf.sluj_fatlar ?? new List<Fatura>());
                                dCon.InsertAll(tek.slujReel_Zarf.sluj_kasalar ?? new List<KassaHerekedi>());
                                dCon.InsertAll(tek.slujReel_Zarf.sluj_akislar ?? new List<vwHarytHereketi>());
                            }
                            if (tek.slujReel_ObjeTemel is Urun urun)
                                dCon.Insert(new YerliDb.ForArama_Tbl_Urun(urun));
                            if (tek.slujReel_WakaParsed != null)
                                dCon.Insert(new YerliDb.KayitliWaka(tek, tek.slujReel_WakaParsed));
                            if (tek.slujReel_Garalama != null)
                                dCon.Insert(new YerliDb.KayitliGaralama(tek.id, tek.seq, tek.slujReel_Garalama));
                            if (tek.slujReel_BuyrukUrunHazirla != null)
                                dCon.Insert(new YerliDb.KayitliBuyrukUrunHazirla(tek, tek.slujReel_BuyrukUrunHazirla));
                        }
                    });
                });
                return _IslemSonucu.verOlumluCevap().fnSetTag(liste);
            }
            catch (Exception exc)
            {
                return _IslemSonucu.fnCiktiHata(exc.Message);
            }
        }

        /// <summary>
        /// Orders ids by the sort rule of what they are.
        /// </summary>
        public static List<string> _Sirala(this IEnumerable<string> idler, neAraniyor neyin)
        {
            return BazDbInfo.verDescNeAraniyor(neyin).fn_sort_by_id(idler) ?? new List<string>();
        }

        /// <summary>
        /// Source and destination warehouses of an invoice, as text: both when the invoice type has
        /// a destination warehouse, else the source alone.
        /// </summary>
        public static string From_To_Ambar(long fatTipi, string id_depo1, string id_depo2) => _fromTo<Depo>(id_depo1, id_depo2, Desc.GiveDescription.fnDescFat(fatTipi).depoYa != null);
        public static string From_To_Ambar(Fatura fat) => From_To_Ambar(fat.Tipi, fat.id_depo1, fat.id_depo2);
        public static string From_To_KAgent(KassaHerekedi kas) => _fromTo<Kontragent>(kas.id_must1, kas.id_must2, kas.Tipi == enKasIslTipi.musterilerArasi.Degeri());
        public static string From_To_Defter(KassaHerekedi kas) => _fromTo<Hesap>(kas.id_defter1, kas.id_defter2, kas.Tipi == enKasIslTipi.hesaplarArasi.Degeri());
        public static string From_To_Walyuta(string id_walyuta1, string id_walyuta2) => _fromTo<Walyuta>(id_walyuta1, id_walyuta2, id_walyuta1 != id_walyuta2);

        static string _fromTo<T>(string id1, string id2, bool ikisi) where T : _TemelObje_02_Id
        {
            string txt = Get._iSlujAdi<T>(id1);
            if (ikisi) txt = txt + OrtElz.inProbel(OrtElz.MINUS) + Get._iSlujAdi<T>(id2);
            return txt;
        }

        public static class Core
        {
            public static Dictionary<string, object> dic_http_id_to_object { get; } = new Dictionary<string, object>();
            public static Dictionary<string, string> dic_http_id_to_normal_id { get; } = new Dictionary<string, string>();

            public static List<T> ver_LST_yi<T>() where T : _TemelObje_02_Id => _atom<T>().LST;

            public static Dictionary<string, T> ver_DIC_yi<T>() where T : _TemelObje_02_Id => _atom<T>().DIC;

            /// <summary>
            /// Distinct values of each arbitrary property key over the records of a type.
            /// </summary>
            public static Dictionary<string, HashSet<string>> ver_DIC_ArbitraryProps<T>() where T : _TemelObje_02_Id => _atom<T>().getArbitraryProps();

            public static Dictionary<string, HashSet<string>> ver_DIC_ArbitraryPropsNonJenerik(Type tip)
            {
                return (Dictionary<string, HashSet<string>>)MyRefl.Islet_GenStatMtd_CokPar(typeof(Core), tip, nameof(ver_DIC_ArbitraryProps), new object[0]);
            }
        }

        public static class Get
        {
            public static T Tek<T>(string id) where T : _TemelObje_02_Id
            {
                if (id == null) return null;
                return Core.ver_DIC_yi<T>().TryGetValue(id, out var bu) ? bu : null;
            }

            public static bool IsVar<T>(string id) where T : _TemelObje_02_Id => Tek<T>(id) != null;

            public static bool IsYok<T>(string id) where T : _TemelObje_02_Id => !IsVar<T>(id);

            /// <summary>
            /// A deep copy, so edits leave the cached record as it is; null when not cached.
            /// </summary>
            public static T Kopyasi<T>(string id) where T : _TemelObje_02_Id => Tek<T>(id)?.DerinKopyaJson<T>();

            public static _TemelObje_02_Id KopyasiNonJenerik(Type tip, string id) => (_TemelObje_02_Id)MyRefl.Islet_GenStatMtd_TekPar(typeof(Get), tip, nameof(Kopyasi), id);

            /// <summary>
            /// The record as the cache holds it now (a save or refresh puts a new object there, so one
            /// kept from before is replaced); the given object only while the cache has none of the id.
            /// </summary>
            public static T FreshObjeTek<T>(ref T bu, string id) where T : _TemelObje_02_Id
            {
                var taze = Tek<T>(id);
                if (taze != null || bu == null || bu.Id != id) bu = taze;
                return bu;
            }

            /// <summary>
            /// The display name of a cached record; the unknown label when it is not cached.
            /// </summary>
            public static string _iSlujAdi<T>(string id) where T : _TemelObje_02_Id => _iSlujAdi<T>(Tek<T>(id));

            public static string _iSlujAdi<T>(T bu) where T : _TemelObje_02_Id
            {
                if (bu is _I_IdAdi<string> adli) return adli.I_sluj_Adi;
                return Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            }

            /// <summary>
            /// As _iSlujAdi, but a record the current terminal may not see gives the forbidden label.
            /// </summary>
            public static string _iSlujAdi_IzinBazli<T>(string id) where T : _TemelObje_02_Id
            {
                if (OrtElz.wasLoggedInSuccessfully && OrtElz.terminalCur.sluj_isYasak<T>(id))
                    return Dil.klYazi.formatla(enYazilar.common_template_thereIsObjectForbiddenToYou, BazDbInfo.fnFriendlyNameFromCloudType(BazDbInfo.verEntityInfo<T>().CloudType, false));
                return _iSlujAdi<T>(id);
            }

            public static string _iSlujAdiBirlesik<T>(IEnumerable<string> idler, string ayirici) where T : _TemelObje_02_Id
            {
                return (idler ?? Enumerable.Empty<string>()).Select(bir => _iSlujAdi<T>(bir)).BirlestirToString(ayirici);
            }

            public static string _iSlujKAg(string idMust) => _iSlujAdi<Kontragent>(idMust);

            public static string _name<T>(string id) where T : _TemelObje_02_Id
            {
                var bu = Tek<T>(id);
                return bu == null ? OrtElz.BOSH : ((dynamic)bu).Adi;
            }

            public static string _code<T>(string id) where T : _TemelObje_02_Id
            {
                var bu = Tek<T>(id);
                return bu == null ? OrtElz.BOSH : ((dynamic)bu).KoduTxt;
            }

            public static string _barcode(string idUrun) => Tek<Urun>(idUrun)?.sluj_Barkod_Bir.SafeString() ?? OrtElz.BOSH;

            public static string _ozelKod(string idUrun, int ind)
            {
                var urn = Tek<Urun>(idUrun);
                if (urn == null) return OrtElz.BOSH;
                string kod = ind switch { 1 => urn.OzelKod1, 2 => urn.OzelKod2, 3 => urn.OzelKod3, 4 => urn.OzelKod4, 5 => urn.OzelKod5, _ => OrtElz.BOSH };
                return kod.SafeString();
            }

            public static string _anaOlcId(string idUrun) => Tek<Urun>(idUrun)?.OlcuBirimi ?? OrtElz.IdSluj.Olcu;

            /// <summary>
            /// The local id of the record behind an HTTP id; the given text when none is known.
            /// </summary>
            public static string fn_HttpId_to_Id(string httpId)
            {
                return Core.dic_http_id_to_normal_id.TryGetValue(httpId.SafeString(), out var id) ? id : httpId;
            }

            public static List<string> fnGetGroupsOf_Depder() => Core.ver_LST_yi<Hesap>().Select(bir => bir.Bellik.SafeString()).Where(bir => bir != OrtElz.BOSH).Distinct().OrderBy(bir => bir).ToList();

            public static List<string> fnGetGroupsOf_Ambar() => Core.ver_LST_yi<Depo>().Select(bir => bir.Group.SafeString()).Where(bir => bir != OrtElz.BOSH).Distinct().OrderBy(bir => bir).ToList();
        }

        public static class walyuta_baska
        {
            /// <summary>
            /// Units of the second currency for one unit of the first: 1 for the same currency, the
            /// stored rate when one is kept, else the inverse of the reverse rate, else 1.
            /// </summary>
            public static decimal verConversionRate(string idWalyutaFrom, string idWalyutaTo)
            {
                if (idWalyutaFrom == idWalyutaTo) return 1;
                var kurs = Get.Tek<Kurs_Walyuta>(BazDbInfo.Id_For_KursWalyuta(idWalyutaFrom, idWalyutaTo));
                if (kurs != null && kurs.RateCurrent > 0) return kurs.RateCurrent;
                var ters = Get.Tek<Kurs_Walyuta>(BazDbInfo.Id_For_KursWalyuta(idWalyutaTo, idWalyutaFrom));
                if (ters != null && ters.RateCurrent > 0) return Math.Round(1 / ters.RateCurrent, 12);
                return 1;
            }

            /// <summary>
            /// Rate from a book's currency to the main currency.
            /// </summary>
            public static decimal verConversionRateToAnaDovuz(string idDefter) => verConversionRate(Isl_Hesap.ver_id_defterWalyutasinin(idDefter), OrtElz.IdSluj.Walyuta);

            public static string AdiniVer(string idWalyuta) => Get._iSlujAdi<Walyuta>(idWalyuta);
        }

        public static class kagent_baska
        {
            /// <summary>
            /// Distinct special codes of customers: key 0 holds all of them, keys 1 to 5 each code.
            /// </summary>
            public static Dictionary<int, List<string>> dic_ozler => _ozler(Core.ver_LST_yi<Kontragent>(), k => new[] { k.OzelKod1, k.OzelKod2, k.OzelKod3, k.OzelKod4, k.OzelKod5 });

            public static List<string> lst_Rayonlar => Core.ver_LST_yi<Kontragent>().Select(bir => bir.rayon_ozi.SafeString()).Where(bir => bir != OrtElz.BOSH).Distinct().OrderBy(bir => bir).ToList();

            /// <summary>
            /// Customers whose balances stay out of the general account.
            /// </summary>
            public static List<string> lst_GenelHesaba_Etkisizler => Core.ver_LST_yi<Kontragent>().Where(bir => !bir.isGenelHesabiEtkiliyor).Select(bir => bir.Id).ToList();
        }

        public static class urun_baska
        {
            public static Dictionary<int, List<string>> dic_ozler => _ozler(Core.ver_LST_yi<Urun>(), u => new[] { u.OzelKod1, u.OzelKod2, u.OzelKod3, u.OzelKod4, u.OzelKod5 });

            /// <summary>
            /// Product ids by each of their barcodes.
            /// </summary>
            public static Dictionary<string, List<string>> dic_barkodlar
            {
                get
                {
                    var netije = new Dictionary<string, List<string>>();
                    foreach (var urn in Core.ver_LST_yi<Urun>())
                        foreach (var bar in (IEnumerable<string>)urn.lst_Barkodlar ?? new List<string>())
                        {
                            if (bar.SafeString() == OrtElz.BOSH) continue;
                            if (!netije.ContainsKey(bar)) netije.Add(bar, new List<string>());
                            netije[bar].Add(urn.Id);
                        }
                    return netije;
                }
            }
        }

        static Dictionary<int, List<string>> _ozler<T>(List<T> liste, Func<T, string[]> kodlar)
        {
            var netije = new Dictionary<int, List<string>>();
            for (int i = 0; i <= 5; i++)
            {
                int ind = i;
                netije[i] = liste.SelectMany(bir => ind == 0 ? kodlar(bir) : new[] { kodlar(bir)[ind - 1] })
                    .Select(bir => bir.SafeString()).Where(bir => bir != OrtElz.BOSH).Distinct().OrderBy(bir => bir).ToList();
            }
            return netije;
        }

        /// <summary>
        /// Products and customers the current terminal may use.
        /// </summary>
        public static class izinliUrunMust
        {
            static List<string> _lst_urun_izinli;
            static List<string> _lst_must_izinli;

            /// <summary>
            /// Product ids copied by the user, for pasting into an invoice.
            /// </summary>
            public static List<string> lstCopiedUruns { get; set; } = new List<string>();

            public static List<string> lst_urun_izinli => _lst_urun_izinli ??= _izinliler<Urun>();
            public static List<string> lst_must_izinli => _lst_must_izinli ??= _izinliler<Kontragent>();

            static List<string> _izinliler<T>() where T : _TemelObje_02_Id
            {
                var liste = Core.ver_LST_yi<T>().Select(bir => bir.Id);
                if (OrtElz.wasLoggedInSuccessfully)
                    liste = liste.Where(bir => !OrtElz.terminalCur.sluj_isYasak<T>(bir));
                return liste.ToList();
            }

            public static void fnForceRecaclLists()
            {
                _lst_urun_izinli = null;
                _lst_must_izinli = null;
            }
        }

        /// <summary>
        /// The latest computed stock and customer balances, kept for the search lists.
        /// </summary>
        public static class Ostatok
        {
            public static Dictionary<string, _rprUrun_OstatokStukda> dicOstatokUrunEnSon { get; set; }
            public static Dictionary<string, _rprMust_Kop> dicDurumMustEnSon { get; set; }
        }

        public static class Basga
        {
            public static string key_subclass => "zenvelix_subclass";
            public static string key_subsubclass => "zenvelix_subsubclass";
            public static string key_zenvelix_seller_name => "zenvelix_seller_name";
            public static string key_zenvelix_seller_code => "zenvelix_seller_code";

            public static void doSortListeyi<T>() where T : _TemelObje_02_Id => _atom<T>().doSort();

            /// <summary>
            /// Active terminals that may open where the program runs, sorted by name.
            /// </summary>
            public static async Task<List<Terminal>> getTerminalListForLogin(_enAcilabilenYerler buradan, bool doRefresh)
            {
                if (doRefresh || !sluj_WasCacheInitialized) await doRefreshCache(doRefresh);
                return Core.ver_LST_yi<Terminal>()
                    .Where(bir => bir.fnStatus_IsActive())
                    .Where(bir => bir.ayrIzin_AcilabilenYerler.isVarIzinBuna(buradan.Degeri()))
                    .OrderBy(bir => bir.Adi)
                    .ToList();
            }
        }

        /// <summary>
        /// Search tables of the products and customers the terminal may use.
        /// </summary>
        public static class MyLiteDbCache
        {
            public static Task<_IslemSonucu> doRefreshCache(bool doForce) => Kesh.doRefreshCache(doForce);
            public static Task<_IslemSonucu> doLazyRefreshCache(bool doForce) => Kesh.doLazyRefreshCache(doForce);

            public static TableQuery<YerliDb.ForArama_Tbl_Urun> verUrunsIzinli_Sqlite()
            {
                TableQuery<YerliDb.ForArama_Tbl_Urun> netije = null;
                YerliDb.DoDatabaseJob(dCon => netije = dCon.Table<YerliDb.ForArama_Tbl_Urun>());
                return netije;
            }

            public static TableQuery<YerliDb.ForArama_Tbl_KAgent> verMustsIzinli_Sqlite()
            {
                TableQuery<YerliDb.ForArama_Tbl_KAgent> netije = null;
                YerliDb.DoDatabaseJob(dCon => netije = dCon.Table<YerliDb.ForArama_Tbl_KAgent>());
                return netije;
            }
        }
    }
}
