/*
 * Builds per-customer balance reports, keyed by customer id. fnHesapla_Sin_Harekets fills each
 * report's per-ledger balances in dicDurumu. It uses YerliDbEnSon.fnHesapla_MustOstatok when every
 * record is wanted with no date cutoff; otherwise it runs grouped SQLite queries over invoices and
 * cash movements. fnHesapla_With_Harekets starts from that result, attaches the individual
 * movements, sorts them by date and computes running balances per ledger and overall. It then
 * picks the newest movements that account for the final balance. Both methods write back into the
 * shared parameter object by replacing buTarihSonunda with its toTarihSon() value.
 */
using Is3.Desc;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using static Is3.Islemler.Kesh;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using static Is3.Islemler.Raporlar._rprMust_Kop._rprMust_Kop_HesaplaParams;

namespace Is3.Islemler.Raporlar
{
    public class _rprMust_Kop : I_UniqueId
    {
        /// <summary>
        /// For a no-id ledger, the balances of all ledgers are combined by fnJemleWalyutaGora and
        /// its CouchNoId entry is returned; otherwise the stored balance of that one ledger is
        /// returned, or 0 when the ledger has no entry.
        /// </summary>
        public decimal fnVerDurumu(string hesapId)
        {
            if (OrtElz.isNoId(hesapId)) { return Isl_Hesap.fnJemleWalyutaGora(dicDurumu, true)[OrtElz.CouchNoId]; }
            return dicDurumu.fnGetVal(hesapId, 0);
        }
        //---------------------------------------------------------------------/ prop
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public decimal toplamDurum
        {
            // Depends on hesapId, which fnHesapla_Sin_Harekets sets to the single requested ledger
            // or to CouchNoId, so the total is either one ledger's balance or the converted sum of
            // all of them.
            get { return fnVerDurumu(hesapId); }
        }
        public string this[string buHesabin]
        {
            get
            {
                // Formats the balance of the given ledger as text, so a no-id key gives the
                // combined total.
                return klYazi.toKAgDurumuYaziyla(fnVerDurumu(buHesabin), buHesabin);
            }
        }
        public string androidIcinNoIdToplamDurumu { get { return this[OrtElz.CouchNoId]; } }
        #region SLUJ
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public decimal sluj_salary { get; set; }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string sluj_yapylmalyWagtlyFatlardanBergisi { get; set; } = OrtElz.MINUS;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string sluj_salary_string { get; set; } = OrtElz.BOSH;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string slj_Agent
        {
            // Looks up the cache by this report's customer id.
            get { return Kesh.Get._iSlujKAg(mustId); }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string sluj_HesaplaTekMustHareketleri
        {
            get
            {
                // Returns twelve NOKTA strings whatever the data.
                return OrtElz.NOKTA.fnRepeat(12);
            }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string sluj_DurumuNelerdenOlushmush
        {
            // lstDurumuNelerdenOlushmush is filled only by fnHesapla_With_Harekets, so after the
            // balance-only method the count is 0.
            get { return klYazi.formatla(enYazilar.UI_Rpr_MustCok_thereAreThisNumberOfTxs, lstDurumuNelerdenOlushmush.Count); }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string SonDurum_Yaziyla_AyriSatirlardaHesaplar
        {
            get
            {
                // Works on a deep copy so that removing the CouchNoId key and the zero balances
                // does not touch dicDurumu itself.
                var djins = dicDurumu.DerinKopyaJson().AyirVarsa(OrtElz.CouchNoId).fnRemove(x => x.Value == 0);
                List<string> netije = djins.Select(kvp => klYazi.from_to_strelka(Kesh.Get._iSlujAdi<Hesap>(kvp.Key), klYazi.toKAgDurumuYaziyla(kvp.Value, kvp.Key, true))).ToList();
                // The combined total, computed from the filtered copy, is placed first, ahead of
                // the one line per ledger.
                netije.Insert(0, klYazi.Anx_CLN(enYazilar.total_generally) + klYazi.toKAgDurumuYaziyla(Isl_Hesap.fnJemleWalyutaGora(djins, true)[OrtElz.CouchNoId], OrtElz.CouchNoId, true));
                // The blank separator line is added only when at least one ledger line follows the
                // total.
                if (netije.Count > 1) { netije.Insert(1, OrtElz.BOSH); }
                return netije.BirlestirToString(OrtElz.NEWLINE);
            }
        }
        //-----------------------------------------------------------------/ sluj

        #endregion
        //---------------------------------------------------------------------/ methods ozel
        public static Dictionary<string, _rprMust_Kop> fnHesapla_Sin_Harekets(_rprMust_Kop_HesaplaParams par)
        {
            Dictionary<string, _rprMust_Kop> netije = new Dictionary<string, _rprMust_Kop>();

            // Fast path only when every record is wanted and the cutoff is DateTime.MaxValue or
            // MinValue, both of which mean no cutoff.
            if (par.whichToCalculateConSinDateToCloseBy == enBunlariHesapla.all && par.buTarihSonunda.isMaxOrMinDateTime())
            { netije = YerliDbEnSon.fnHesapla_MustOstatok(par.lst_must, par.lst_defter); }

            // Gives every requested customer an entry even with no movements; YoksaEkle adds only
            // missing keys, so balances from the fast path stay.
            par.lst_must.isVarElemanBunda().DoIfTrue(() => { par.lst_must.ForEach(tek => netije.YoksaEkle(tek, new _rprMust_Kop(tek))); });

            // This is the exact negation of the fast-path test, so exactly one of the two ways of
            // computing balances runs.
            if (par.whichToCalculateConSinDateToCloseBy != enBunlariHesapla.all || !par.buTarihSonunda.isMaxOrMinDateTime())
            {
                // Numeric code of the between-customers cash type, used to match the second ledger
                // and to build the third grouped query.
                long tip_mustara = YrdStrFormat.Degeri(enKasIslTipi.musterilerArasi);
                YerliDb.DoDatabaseJob(con =>
                {
                    void _FlstDurum(_Yrd_Durum_Must bir)
                    {
                        // Grouped sums arrive as long values scaled by 10000, e.g. miktar_azalan
                        // 25000 becomes -2.5; decreases are subtracted and increases are added.
                        if (bir.miktar_azalan != 0) { OrtRpr._fnDegistir_Durum_Musterinin(netije, bir.id_must, bir.id_defter, -1m * bir.miktar_azalan / 10000m); }
                        if (bir.miktar_cogalan != 0) { OrtRpr._fnDegistir_Durum_Musterinin(netije, bir.id_must, bir.id_defter, 1m * bir.miktar_cogalan / 10000m); }
                        // Unlike the cash handlers, an invoice group whose two sums are both zero
                        // still produces a call, with amount 0.
                        if (bir.miktar_azalan == 0 && bir.miktar_cogalan == 0) { OrtRpr._fnDegistir_Durum_Musterinin(netije, bir.id_must, bir.id_defter, 0); }
                    }
                    void _FlstDurum_Kassa(_Yrd_Durum_Must bir)
                    {
                        if (bir.miktar_azalan != 0) { OrtRpr._fnDegistir_Durum_Musterinin(netije, bir.id_must, bir.id_defter, -1m * bir.miktar_azalan / 10000m); }
                        if (bir.miktar_cogalan != 0) { OrtRpr._fnDegistir_Durum_Musterinin(netije, bir.id_must, bir.id_defter, 1m * bir.miktar_cogalan / 10000m); }
                    }
                    void _FlstDurum_MusterilerArasi(_Yrd_Durum_Must bir)
                    {
                        // For the between-customers query only the decreasing sum is applied.
                        if (bir.miktar_azalan != 0) { OrtRpr._fnDegistir_Durum_Musterinin(netije, bir.id_must, bir.id_defter, -1m * bir.miktar_azalan / 10000m); }
                    }

                    // Only incoming and outgoing invoice types count toward the balance, and
                    // CIKAN_MASRAF is left out.
                    var qFat = Helper_Sqlite._fn_fatura_TemelQuery(con, par.lst_must, par.lst_defter)
                        .Where(bir => (Isl_Fatura.lstTipler_Giren.Contains(bir.Tipi) || Isl_Fatura.lstTipler_Cikan.Contains(bir.Tipi)))
                        .Where(bir => bir.Tipi != (long)enFatTipi.CIKAN_MASRAF);
                    var qKs = Helper_Sqlite._fn_kassa_TemelQuery(con, par.lst_must);
                    if (!par.buTarihSonunda.isMaxOrMinDateTime())
                    {
                        // Overwrites the caller's parameter object, so the normalized cutoff is
                        // visible after the call.
                        par.buTarihSonunda = par.buTarihSonunda.toTarihSon();
                        qFat = qFat.Where(bir => bir.Tarihi <= par.buTarihSonunda);
                        qKs = qKs.Where(bir => bir.Tarihi <= par.buTarihSonunda);
                    }
                    if (par.lst_defter.isVarElemanBunda())
                    {
                        qFat = qFat.Where(bir => par.lst_defter.Contains(bir.id_defter));
                        // A cash entry matches on its first ledger, or, when it is between
                        // customers, on its second ledger.
                        qKs = qKs.Where(bir => par.lst_defter.Contains(bir.id_defter1) || (bir.Tipi == tip_mustara && par.lst_defter.Contains(bir.id_defter2)));
                    }
                    // Narrows both queries to records with or without a closing date, as the enum
                    // value asks.
                    if (par.whichToCalculateConSinDateToCloseBy != enBunlariHesapla.all) { qFat = Helper_Sqlite.FaturaIcin.fnQry_KapatmaTarihli_Fatura_OnlyThese(qFat, par.whichToCalculateConSinDateToCloseBy); qKs = Helper_Sqlite.KasaIcin.fnQry_KapatmaTarihli_FaturaOdemesi_OnlyThese(qKs, par.whichToCalculateConSinDateToCloseBy); }

                    string qs1, qs2, qs3, qs4, qs5, qs6;
                    // Six query-string pieces, one pair for each of the three grouped commands
                    // built below.
                    Helper_Sqlite.QueryString_ForOstatokMust(out qs1, out qs2, out qs3, out qs4, out qs5, out qs6);
                    var cmd = qFat.GenerateCommand_GroupBy(qs1, qs2);
                    var cmd2 = qKs.GenerateCommand_GroupBy(qs3, qs4);
                    var cmd2j = qKs.Where(bir => bir.Tipi == tip_mustara).GenerateCommand_GroupBy(qs5, qs6);
                    // Invoices, then cash, then between-customers groups are each applied into the
                    // same netije dictionary.
                    var lstFat = cmd.ExecuteQuery<_Yrd_Durum_Must>();
                    lstFat.ForEach(_FlstDurum);
                    var lstTip1 = cmd2.ExecuteQuery<_Yrd_Durum_Must>();
                    lstTip1.ForEach(_FlstDurum_Kassa);
                    var lstTip2 = cmd2j.ExecuteQuery<_Yrd_Durum_Must>();
                    lstTip2.ForEach(_FlstDurum_MusterilerArasi);
                });
            }
            // Removes the Kontragent service id if the queries produced it.
            netije.AyirVarsa(OrtElz.IdSluj.Kontragent);
            //-----------------------------------------------------------------/ durum hesaba ekle
            string defterVarsa = OrtElz.CouchNoId;
            // A single requested ledger becomes every report's hesapId; with none or several,
            // CouchNoId makes toplamDurum a combined total.
            if (par.lst_defter.isVarElemanBunda() && par.lst_defter.Count == 1) { defterVarsa = par.lst_defter[0]; }
            foreach (var tek in netije.Values) { tek.hesapId = defterVarsa; }
            //-----------------------------------------------------------------/ hesaba etklmyn
            if (!par.isGenelHesabiEtklimeyenlerHesaplansin)
            {
                // Unless the flag is set, customers listed in the cache as not affecting the
                // general account are dropped.
                Kesh.kagent_baska.lst_GenelHesaba_Etkisizler.ForEach(tek => netije.AyirVarsa(tek));
            }
            return netije;
        }
        public static Dictionary<string, _rprMust_Kop> fnHesapla_With_Harekets(_rprMust_Kop_HesaplaParams par)
        {
            // Movements are attached only to customers present in this balance result.
            var netije = fnHesapla_Sin_Harekets(par);
            //-----------------------------------------------------------------/ harekets ekle
            long tip_mustara = YrdStrFormat.Degeri(enKasIslTipi.musterilerArasi);
            YerliDb.DoDatabaseJob(dCon =>
            {
                // The movement list also takes DEPOLARARASI invoices, and it has no CIKAN_MASRAF
                // filter.
                var gerekTiplerFat = new List<long> { YrdStrFormat.Degeri(enFatTipi.DEPOLARARASI) };
                gerekTiplerFat.AddRange(Isl_Fatura.lstTipler_Cikan);
                gerekTiplerFat.AddRange(Isl_Fatura.lstTipler_Giren);
                // The invoice base query receives lst_defter directly, while cash entries are
                // filtered by ledger just below.
                var qFat = Helper_Sqlite._fn_fatura_TemelQuery(dCon, par.lst_must, par.lst_defter).Where(bir => gerekTiplerFat.Contains(bir.Tipi));
                var qKs = Helper_Sqlite._fn_kassa_TemelQuery(dCon, par.lst_must);
                if (par.lst_defter.isVarElemanBunda())
                {
                    qKs = qKs.Where(bir => par.lst_defter.Contains(bir.id_defter1) || (bir.Tipi == tip_mustara && par.lst_defter.Contains(bir.id_defter2)));
                }
                if (!par.buTarihSonunda.isMaxOrMinDateTime())
                {
                    // par.buTarihSonunda was already rewritten by fnHesapla_Sin_Harekets, so
                    // toTarihSon is applied to that value again here.
                    par.buTarihSonunda = par.buTarihSonunda.toTarihSon();
                    qFat = qFat.Where(bir => bir.Tarihi <= par.buTarihSonunda);
                    qKs = qKs.Where(bir => bir.Tarihi <= par.buTarihSonunda);
                }
                if (par.whichToCalculateConSinDateToCloseBy != enBunlariHesapla.all) { qFat = Helper_Sqlite.FaturaIcin.fnQry_KapatmaTarihli_Fatura_OnlyThese(qFat, par.whichToCalculateConSinDateToCloseBy); qKs = Helper_Sqlite.KasaIcin.fnQry_KapatmaTarihli_FaturaOdemesi_OnlyThese(qKs, par.whichToCalculateConSinDateToCloseBy); }
                //-------------------------------------------------------------/ sorgu olusturma bitiyor
                string id_hesap = OrtElz.CouchNoId;
                if (par.lst_defter.isVarElemanBunda() && par.lst_defter.Count == 1) { id_hesap = par.lst_defter[0]; }
                qFat.OrderBy(bir => bir.Tarihi).ToList().ForEach(tek =>
                {
                    // Skips service or no-id customers and customers absent from netije, so
                    // _YoksaEkle only finds existing reports here.
                    if (OrtElz._isSlujOrNoId(tek.id_must1) || !netije.ContainsKey(tek.id_must1)) { return; }
                    OrtRpr._YoksaEkle(netije, tek.id_must1)._HareketEkle(tek, id_hesap);
                });
                qKs.OrderBy(bir => bir.Tarihi).ToList().ForEach(tek =>
                {
                    if (OrtElz._isSlujOrNoId(tek.id_must1)) { return; }
                    if (netije.ContainsKey(tek.id_must1)) { netije[tek.id_must1]._HareketEkle(tek, id_hesap); }
                    // A between-customers entry is also added to the second customer's list, but
                    // not twice when both sides are the same customer.
                    if (tek.Tipi == tip_mustara && tek.id_must1 != tek.id_must2 && netije.ContainsKey(tek.id_must2)) { netije[tek.id_must2]._HareketEkle(tek, id_hesap); }
                });
            });
            //-----------------------------------------------------------------/ hesapla
            OrtElz.DoForEach(netije.Values.AsParallel(), forTekMust =>
            {
                // Sorts by date, and on the same date cash entries (IsFatura false) come before
                // invoices.
                forTekMust.lstHareketsAll = forTekMust.lstHareketsAll.OrderBy(bir => bir.Tarihi).ThenBy(bir => bir.IsFatura).ToList();
            });
            OrtElz.DoForEach(netije.Values.AsParallel(), forTekMust =>
            {
                // Deep copy with the same order and indexes; the copies go into the per-ledger
                // lists, so per-ledger and overall running balances live on separate objects.
                List<_rprMust_HareketTek> zzkisa = forTekMust.lstHareketsAll.DerinKopyaJson_PagedListMethod(300);
                // Running balances keyed by ledger, with CouchNoId holding the overall balance in
                // the main currency.
                Dictionary<string, decimal> dicDurumSimdiki = new Dictionary<string, decimal> { { OrtElz.CouchNoId, 0 } };
                for (int i = 0; i < forTekMust.lstHareketsAll.Count; i++)
                {
                    _rprMust_HareketTek tek = forTekMust.lstHareketsAll[i];
                    _rprMust_HareketTek tekKisa = zzkisa[i];
                    decimal tekDurumSimdiki = dicDurumSimdiki.YoksaEkle(tek.hspId, 0);
                    decimal genelDurumSimdiki = dicDurumSimdiki[OrtElz.CouchNoId];
                    // Inserting at index 0 leaves each list newest first.
                    forTekMust.dicHereket_DefterBazli.YoksaEkle(OrtElz.CouchNoId).Insert(0, tek);
                    forTekMust.dicHereket_DefterBazli.YoksaEkle(tek.hspId).Insert(0, tekKisa);
                    // Converts to the main currency, e.g. Miktar 10 at rate 2.5 adds 25 to the
                    // overall balance and 10 to the ledger's own balance.
                    decimal tekMiktarGumus = tekKisa.Miktar * Kesh.walyuta_baska.verConversionRateToAnaDovuz(tekKisa.hspId);
                    if (tek.etkisiMuste == enEtki.Add)
                    {
                        genelDurumSimdiki += tekMiktarGumus;
                        tekDurumSimdiki += tekKisa.Miktar;
                    }
                    else if (tek.etkisiMuste == enEtki.Subtract)
                    {
                        genelDurumSimdiki -= tekMiktarGumus;
                        tekDurumSimdiki -= tekKisa.Miktar;
                    }
                    // The ledger running balance goes on the copy, and the overall running balance
                    // goes on the original.
                    dicDurumSimdiki[tek.hspId] = tekKisa.DurumHarekettenSonra = tekDurumSimdiki;
                    dicDurumSimdiki[OrtElz.CouchNoId] = tek.DurumHarekettenSonra = genelDurumSimdiki;
                }
                if (forTekMust.toplamDurum != 0)
                {
                    // Keeps only movements in the direction of the final balance: additions when
                    // it is positive, subtractions when it is negative.
                    IEnumerable<_rprMust_HareketTek> ensonBunlardanOlussun = zzkisa.Where(bir => bir.etkisiMuste != enEtki.NoChange);
                    ensonBunlardanOlussun = forTekMust.toplamDurum > 0 ? ensonBunlardanOlussun.Where(bir => bir.etkisiMuste == enEtki.Add) : ensonBunlardanOlussun.Where(bir => bir.etkisiMuste == enEtki.Subtract);
                    decimal toplamDurumAutoKalan = Math.Abs(forTekMust.toplamDurum);
                    // Walks from newest to oldest, subtracting amounts until the balance is
                    // covered. E.g. with a total of 100 and newest amounts 70 and 50, the
                    // remaining amount goes 30, then -20, and the partial share is -20 + 50 = 30.
                    foreach (var item in ensonBunlardanOlussun.Reverse())
                    {
                        decimal miktar = item.Miktar;
                        // With a no-id hesapId the total is in the main currency, so each amount
                        // is converted before it is subtracted.
                        if (OrtElz.isNoId(forTekMust.hesapId)) { miktar = item.Miktar.toDovuzAna(item.hspId); }
                        toplamDurumAutoKalan -= miktar;
                        forTekMust.lstDurumuNelerdenOlushmush.Add(item);
                        if (toplamDurumAutoKalan <= 0)
                        {
                            // An exact cover returns from the lambda, which ends only this
                            // customer's pass and records no partial amount.
                            if (toplamDurumAutoKalan >= 0) { return; }
                            decimal eklenen = toplamDurumAutoKalan + miktar;
                            // The partial amount is converted back into the movement's own
                            // currency before it is formatted.
                            if (OrtElz.isNoId(forTekMust.hesapId)) { eklenen = eklenen.fromDovuzAna(item.hspId); }
                            item.sluj_TarihVeTipBeraber = eklenen.MiktariFormatla(); break;
                        }
                    }
                }
            });//-----------------------------------------------------------------/ durum 
            return netije;
        }
        //---------------------------------------------------------------------/ methods func
        public class _Yrd_Durum_Must { public long miktar_cogalan { get; set; } = 0; public long miktar_azalan { get; set; } = 0; public string id_defter { get; set; } = OrtElz.BOSH; public string id_must { get; set; } = OrtElz.BOSH; }
        /// <summary>
        /// Both lists default to null. The cutoff defaults to now, so a date filter applies unless
        /// MaxValue or MinValue is set.
        /// </summary>
        public class _rprMust_Kop_HesaplaParams
        {
            public List<string> lst_defter { get; set; } = null;
            public List<string> lst_must { get; set; } = null;
            public DateTime buTarihSonunda { get; set; } = DateTime.Now;
            public bool isGenelHesabiEtklimeyenlerHesaplansin { get; set; } = false;
            public enBunlariHesapla whichToCalculateConSinDateToCloseBy { get; set; } = enBunlariHesapla.all;
            /// <summary>
            /// all takes every record; the other two values pass to the Helper_Sqlite closing-date
            /// filters.
            /// </summary>
            public enum enBunlariHesapla { all, sin_dateToCloseBy, con_dateToCloseBy }
        }
        //---------------------------------------------------------------------/ 3cu
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public Guid UniqueId { get; } = Guid.NewGuid();
        public string mustId { get; set; }
        public string hesapId { get; set; }
        /// <summary>
        /// Balance per ledger id, changed through fnAlacakBorc_DurumDegistir.
        /// </summary>
        public Dictionary<string, decimal> dicDurumu { get; set; } = new Dictionary<string, decimal>();
        public List<_rprMust_HareketTek> lstHareketsAll { get; set; }
        public List<_rprMust_HareketTek> lstDurumuNelerdenOlushmush { get; set; }
        /// <summary>
        /// Movements grouped by ledger id plus a CouchNoId list holding all of them, each kept
        /// newest first.
        /// </summary>
        public Dictionary<string, List<_rprMust_HareketTek>> dicHereket_DefterBazli { get; set; }
        public _rprMust_Kop(string idMust)
        {
            mustId = idMust;
            hesapId = OrtElz.CouchNoId;
            dicDurumu = new Dictionary<string, decimal>();
            lstHareketsAll = new List<_rprMust_HareketTek>();
            lstDurumuNelerdenOlushmush = new List<_rprMust_HareketTek>();
            dicHereket_DefterBazli = new Dictionary<string, List<_rprMust_HareketTek>>();
        }
        public void fnAlacakBorc_DurumDegistir(string hesap, decimal miktar)
        {
            // Ignores no-id ledgers and zero amounts, so a ledger key appears only after a
            // non-zero change.
            if (OrtElz.isNoId(hesap) || miktar == 0) { return; }
            dicDurumu.YoksaEkle(hesap, 0);
            dicDurumu[hesap] += miktar;
        }
        public _rprMust_HareketTek _HareketEkle(Fatura fat, string par_id_hesap)
        {
            // Converts the invoice into a movement for this customer, records the ledger parameter
            // on it and appends it unsorted; ordering happens later.
            var netijeHsp = OrtRpr.Cevir2hareketTek(fat, mustId); netijeHsp.PAR_Hesaplama_defterId = par_id_hesap; this.lstHareketsAll.Add(netijeHsp); return netijeHsp;
        }
        public _rprMust_HareketTek _HareketEkle(KassaHerekedi kasa, string par_id_hesap)
        {
            // The cash overload also passes the ledger id into the conversion itself.
            var netijeHsp = OrtRpr.Cevir2hareketTek(kasa, mustId, par_id_hesap); netijeHsp.PAR_Hesaplama_defterId = par_id_hesap; this.lstHareketsAll.Add(netijeHsp); return netijeHsp;
        }
    }
}
