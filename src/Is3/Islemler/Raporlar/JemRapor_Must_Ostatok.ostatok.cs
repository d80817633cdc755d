/*
 * Builds a customer balance report. fnHesapla resolves which accounts (defters) the terminal may
 * use. It can drop customers that had chosen invoice or cash movements in a date range, then
 * computes each remaining customer's balance through _rprMust_Kop. It filters and sorts the rows
 * and adds up the totals. The returned instance holds the rows, the sorted account ids and
 * hesapId, which is the single account id when exactly one account is selected and CouchNoId
 * otherwise. The header and total string members read that state, treating positive balances as
 * Bergi and negative ones as Algy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Is3.Dil;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;

namespace Is3.Islemler.Raporlar
{
    public class JemRapor_Must_Ostatok
    {
        /// <summary>
        /// Sum of the positive row balances for hesapId, filled by fnHesapla; e.g. balances 20 and
        /// 5 give 25.
        /// </summary>
        public decimal Jemi_Bergi { get; set; }
        /// <summary>
        /// Sum of the absolute values of the negative row balances for hesapId; e.g. -30 and -10
        /// give 40.
        /// </summary>
        public decimal Jemi_Algy { get; set; }

        /// <summary>
        /// Single account id when the report covers exactly one account, otherwise CouchNoId;
        /// balance lookups for rows and totals use it.
        /// </summary>
        public string hesapId { get; set; }

        /// <summary>
        /// This is the netije that will be shown
        /// </summary>
        public List<_rprMust_Kop> NetijeSetirleri { get; set; }
        /// <summary>
        /// Copy of the parameters made through HelperJson.DerinKopyaJson; null until fnHesapla sets
        /// it.
        /// </summary>
        public vmRapor_TEK_Par_Must_Cok HesaplamakIcinParametreler { get; set; }
        /// <summary>
        /// Account ids ordered by Kesh._Sirala: the permitted accounts, or every cached Hesap when
        /// the permitted list is empty.
        /// </summary>
        public List<string> siraliHesapIdleri { get; set; }
        public List<string> siraliHesapIdleri_ForHeaders
        {
            get
            {
                // With one account there is no combined column, so the same list instance is
                // returned.
                if (siraliHesapIdleri.Count == 1)
                {
                    return siraliHesapIdleri;
                }
                else
                {
                    // The copy keeps the insert from changing siraliHesapIdleri itself; e.g. [A,
                    // B] yields [CouchNoId, A, B].
                    List<string> bty = HelperJson.DerinKopyaJson(siraliHesapIdleri);
                    bty.Insert(0, OrtElz.CouchNoId); // means combined header
                    return bty;
                }
            }
        }

        /// <summary>
        /// Joins the Algy total label and amount, five PROBEL separators, then the Bergi total
        /// label and amount, both formatted for hesapId.
        /// </summary>
        public string sluj_jemiAlgylarBergiler
        { get { return klYazi.Anx_CLN(enYazilar.UI_Rpr_SimdikiDurum_ToplamAlacak) + UzantilarOrtak.ParayiTmParayaCevir(Jemi_Algy, hesapId) + UzantilarOrtak.fnRepeat(OrtElz.PROBEL, 5) + klYazi.Anx_CLN(enYazilar.UI_Rpr_SimdikiDurum_ToplamBorc) + UzantilarOrtak.ParayiTmParayaCevir(Jemi_Bergi, hesapId); } }

        /// <summary>
        /// Header for one account column, or for the combined column when idHesap is a no-id value.
        /// It is a name line followed by that account's Algy and Bergi sums over all rows.
        /// </summary>
        public string sluj_ver_header(string idHesap)
        {
            string bty = klYazi.ToYazi(enYazilar.common_result_generally);
            if (OrtElz.notNoId(idHesap)) bty = Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<Hesap>(idHesap));

            // Positive balances sum to Bergi and negative ones to Algy, each as an absolute value;
            // e.g. balances 100, -40 and -10 give bergi 100 and algi 50.
            decimal bergi = Math.Abs(NetijeSetirleri.Select(bir => bir.fnVerDurumu(idHesap)).Where(bir => bir > 0).Sum());
            decimal algi = Math.Abs(NetijeSetirleri.Select(bir => bir.fnVerDurumu(idHesap)).Where(bir => bir < 0).Sum());

            // When both sums are zero, one no-balance line is appended instead; otherwise Algy is
            // written before Bergi and a zero side is left out.
            if (bergi == 0 && algi == 0) bty = klYazi.Anx_NL(bty) + klYazi.ToYazi(enYazilar.UI_RprOrtak_sizinAlgynyzBeginizYok);
            else
            {
                if (algi != 0) bty = klYazi.Anx_NL(bty) + klYazi.Anx_SPC(enYazilar.UI_RprOrtak_sizinAlgynyzShuncha) + YrdStrFormat.ParayiFormatla(algi, idHesap);
                if (bergi != 0) bty = klYazi.Anx_NL(bty) + klYazi.Anx_SPC(enYazilar.UI_RprOrtak_sizinBerginizShuncha) + YrdStrFormat.ParayiFormatla(bergi, idHesap);
            }

            return bty;
        }

        public JemRapor_Must_Ostatok()
        {
            Jemi_Algy = 0;
            Jemi_Bergi = 0;

            hesapId = OrtElz.CouchNoId;

            NetijeSetirleri = new List<_rprMust_Kop>();
            siraliHesapIdleri = new List<string>();

            HesaplamakIcinParametreler = null;
        }

        #pragma warning disable CS1998 // Async method lacks 'await' operators and will run synchronously
        public static async Task<JemRapor_Must_Ostatok> fnHesapla(vmRapor_TEK_Par_Must_Cok par)
        {
            JemRapor_Must_Ostatok netije = new JemRapor_Must_Ostatok();
            netije.HesaplamakIcinParametreler = HelperJson.DerinKopyaJson(par);

            netije.hesapId = OrtElz.CouchNoId;

            // This and the dummy-id check below return with no rows, zero totals, an empty account
            // list and hesapId CouchNoId.
            if (par.Musderiler == null) return netije;
            List<string> istenen_must_listesi = par.Musderiler.GenelSonucListesi;

            // An empty permitted list is treated below as no restriction, while a list holding the
            // dummy id ends with an empty result.
            List<string> defters = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, par.Depderler);
            if (Uzantilar_String.isVarElemanBunda(defters) && defters.Contains(OrtElz.DummyNonExitsentId)) return netije; // return empty netije

            if (Uzantilar_String.isYokElemanBunda(defters))
            {
                netije.siraliHesapIdleri = Kesh._Sirala(Kesh.Core.ver_LST_yi<Hesap>().Select(hsp => hsp.Id), neAraniyor.Hesap);
            }
            else
            {
                netije.siraliHesapIdleri = Kesh._Sirala(defters, neAraniyor.Hesap);
            }

            // Determine if whole report is composed of one Hesap
            if (Uzantilar_String.isVarElemanBunda(defters) && defters.Count == 1) netije.hesapId = defters.First();
            Dictionary<string, _rprMust_Kop> dicRapor = null;

            // MaxValue means no date cut-off, used when fSonDurumuGoster asks for the latest
            // state; otherwise the cut-off comes from par.Tarih through toTarihSon.
            DateTime bTarih = DateTime.MaxValue;
            #region Exclude customers with movements in the given range
            // A non-default export choice later forces the movement-based calculation and fills
            // movement info on the rows.
            _enExportCokMustTekMustHangiHerekets heryerde = (_enExportCokMustTekMustHangiHerekets)par.tekMustExportHangiHerekets;

            if (!par.fSonDurumuGoster) bTarih = UzantilarOrtak.toTarihSon(par.Tarih);
            // Customers with any movement of the chosen types between the two ordered dates are
            // collected into _olan_mustler. They are then removed from the requested list, so only
            // customers without such movements remain.
            if (par.fBelliAralikdaHareketYokMustleriGoster)
            {
                (DateTime bas_tarih, DateTime son_tarih) = OrtElz.TarihleriSirala(par.hareketYok_tarihBas, par.hareketYok_tarihSon, true);

                List<long> yok_tipler_fat = new();
                List<long> yok_tipler_kasa = new();

                HashSet<string> _olan_mustler = new();

                #region Fill yok_tipler_fat, yok_tipler_kasa

                // Type ids arrive as strings and go through Int64.Parse, which throws on any
                // non-numeric entry.
                if (par.hareketYoklar_TiplerFat != null) yok_tipler_fat = par.hareketYoklar_TiplerFat.GenelSonucListesi.Select(bir => Int64.Parse(bir)).ToList();
                if (par.hareketYoklar_TiplerKasa != null) yok_tipler_kasa = par.hareketYoklar_TiplerKasa.GenelSonucListesi.Select(bir => Int64.Parse(bir)).ToList();

                if (Uzantilar_String.isVarElemanBunda(yok_tipler_fat))
                {
                    YerliDb.DoDatabaseJob(dCon =>
                    {
                        // When defters is non-empty, invoices are limited to those accounts;
                        // id_must1 is the customer counted as having a movement.
                        SQLite.TableQuery<Fatura> xQueryFat = Helper_Sqlite._fn_fatura_TemelQuery(dCon, null, defters)
                        .Where(bir => bir.Tarihi >= bas_tarih && bir.Tarihi <= son_tarih)
                        .Where(bir => yok_tipler_fat.Contains(bir.Tipi));
                        if (Uzantilar_String.isVarElemanBunda(defters))
                            xQueryFat = xQueryFat.Where(bir => (defters.Contains(bir.id_defter)));

                        xQueryFat.ToList().ForEach(fat =>
                        {
                            _olan_mustler.Add(fat.id_must1);
                        });
                    });
                }

                if (Uzantilar_String.isVarElemanBunda(yok_tipler_kasa))
                {
                    long tip_mustara = YrdStrFormat.Degeri(enKasIslTipi.musterilerArasi);
                    YerliDb.DoDatabaseJob(dCon =>
                    {
                        SQLite.TableQuery<KassaHerekedi> xQuery = Helper_Sqlite._fn_kassa_TemelQuery(dCon, null)
                            .Where(bir => bir.Tarihi >= bas_tarih && bir.Tarihi <= son_tarih)
                            .Where(bir => yok_tipler_kasa.Contains(bir.Tipi));
                        // A cash movement counts for a permitted account through id_defter1, or
                        // for transfers between customers also through id_defter2.
                        if (Uzantilar_String.isVarElemanBunda(defters))
                            xQuery = xQuery.Where(bir => (defters.Contains(bir.id_defter1) || (bir.Tipi == tip_mustara && defters.Contains(bir.id_defter2))));

                        xQuery.ToList().ForEach(kasa =>
                        {
                            _olan_mustler.Add(kasa.id_must1);
                            // A transfer between customers involves two customers, so both are
                            // marked.
                            if (kasa.Tipi == tip_mustara) _olan_mustler.Add(kasa.id_must2);
                        });
                    });
                }

                #endregion
                OrtElz.DoForEach(_olan_mustler, tek =>
                {
                    // No-id entries are skipped, and ids not in the requested list are ignored.
                    if (OrtElz.isNoId(tek)) return;
                    if (istenen_must_listesi.Contains(tek)) istenen_must_listesi.Remove(tek);
                });
            }
            #endregion

            // If every requested customer was excluded, the result keeps its account list and
            // hesapId but has no rows.
            if (Uzantilar_String.isYokElemanBunda(istenen_must_listesi)) return netije;

            #region Calculate with or without movements
            // The movement-based calculation runs when movements are exported or when the extra
            // column showing what a balance is made of is requested.
            if (heryerde != default(_enExportCokMustTekMustHangiHerekets) || par.fEkSutundaMustDurumunNeleredenOlusmusOldugunuGoster)
            {
                dicRapor = _rprMust_Kop.fnHesapla_With_Harekets(new _rprMust_Kop._rprMust_Kop_HesaplaParams()
                {
                    lst_defter = defters,
                    buTarihSonunda = bTarih,
                    lst_must = istenen_must_listesi,
                    isGenelHesabiEtklimeyenlerHesaplansin = false
                });
            }
            else
            {
                dicRapor = _rprMust_Kop.fnHesapla_Sin_Harekets(new _rprMust_Kop._rprMust_Kop_HesaplaParams()
                {
                    lst_defter = defters,
                    buTarihSonunda = bTarih,
                    lst_must = istenen_must_listesi,
                    isGenelHesabiEtklimeyenlerHesaplansin = false
                });
            }
            #endregion

            // Second calculation with the same accounts, cut-off and customers, restricted by
            // con_dateToCloseBy; it feeds the overdue-invoice text on each row.
            Dictionary<string, _rprMust_Kop> bergiFromYapylmalyWagtlyFaktura = _rprMust_Kop.fnHesapla_Sin_Harekets(new _rprMust_Kop._rprMust_Kop_HesaplaParams()
            {
                lst_defter = defters,
                buTarihSonunda = bTarih,
                lst_must = istenen_must_listesi,
                isGenelHesabiEtklimeyenlerHesaplansin = false,
                whichToCalculateConSinDateToCloseBy = _rprMust_Kop._rprMust_Kop_HesaplaParams.enBunlariHesapla.con_dateToCloseBy
            });

            #region Keep only negative balances of overdue invoices

            OrtElz.DoForEach(bergiFromYapylmalyWagtlyFaktura.Keys, anahtar =>
            {
                // Entries with a zero or positive balance for hesapId are dropped, leaving only
                // negative (Algy) balances.
                if (bergiFromYapylmalyWagtlyFaktura[anahtar].fnVerDurumu(netije.hesapId) >= 0) bergiFromYapylmalyWagtlyFaktura.Remove(anahtar); // work on algacilar only
            });


            #endregion
            foreach (string anahtar in istenen_must_listesi)
            {
                _rprMust_Kop gf;
                // A customer with no computed row still gets an empty _rprMust_Kop, so the status
                // filter below decides on it too.
                if (dicRapor.ContainsKey(anahtar)) gf = dicRapor[anahtar];
                else gf = new _rprMust_Kop(anahtar);

                gf.hesapId = netije.hesapId;

                _enDurumTipiFiltre sil = (_enDurumTipiFiltre)par.IdDurumFiltresi;
                if (bergiFromYapylmalyWagtlyFaktura.ContainsKey(anahtar))
                {
                    // Formatted text of the customer's negative balance from the con_dateToCloseBy
                    // calculation.
                    gf.sluj_yapylmalyWagtlyFatlardanBergisi = klYazi.toKAgDurumuYaziyla(bergiFromYapylmalyWagtlyFaktura[anahtar].fnVerDurumu(netije.hesapId), netije.hesapId, true);
                }
                // Only rows whose balance matches the IdDurumFiltresi choice are kept.
                if (_rprBase.fnIsDurumFiltreyeUyuyor(gf.fnVerDurumu(netije.hesapId), sil))
                {
                    netije.NetijeSetirleri.Add(gf);
                }
            }

            if (par.doAddSalaryColumnForEmployees)
            {
                foreach (var iSetr in netije.NetijeSetirleri)
                {
                    Kontragent ksim = Kesh.Get.Tek<Kontragent>(iSetr.mustId);
                    // Salary is filled only for contacts found in the cache and flagged isIsgar,
                    // stored as an absolute value plus its formatted text.
                    if(ksim != null && ksim.isIsgar)
                    {
                        iSetr.sluj_salary = Math.Abs(ksim.Maasi);
                        iSetr.sluj_salary_string = YrdStrFormat.ParayiFormatla(iSetr.sluj_salary);
                    }
                }
            }

            // In combined mode this drops customers with a non-zero balance on at most one
            // account; e.g. {A: 50, B: 0} is removed and {A: 50, B: -20} stays. Removal runs in a
            // second loop because the list cannot change while foreach walks it.
            if (OrtElz.isNoId(netije.hesapId) && par.fSadeceBirkacDefterdeDurumuOlanlariGoster)
            {
                List<_rprMust_Kop> silakecekler = new List<_rprMust_Kop>();
                foreach (_rprMust_Kop bir in netije.NetijeSetirleri)
                {
                    if (bir.dicDurumu.Values.Where(bir => bir != 0).Count() <= 1)
                    {
                        silakecekler.Add(bir);
                    }
                }
                foreach (_rprMust_Kop bir in silakecekler)
                {
                    netije.NetijeSetirleri.Remove(bir);
                }
            }

            // Ascending order puts the largest Algy (negative) balances first and the largest
            // Bergi (positive) balances last; e.g. 20, -30, 0 becomes -30, 0, 20.
            netije.NetijeSetirleri = netije.NetijeSetirleri.OrderBy(bir => bir.fnVerDurumu(netije.hesapId)).ToList();

            foreach (_rprMust_Kop iGulpFatur in netije.NetijeSetirleri)
            {
                // Same sign rule as the headers: balances -30 and 20 add 30 to Jemi_Algy and 20 to
                // Jemi_Bergi, and zero adds nothing. Totals are taken before the inactive-account
                // cleanup below.
                decimal berAlg = iGulpFatur.fnVerDurumu(netije.hesapId);
                if (berAlg < 0) netije.Jemi_Algy += Math.Abs(berAlg);
                else if (berAlg > 0) netije.Jemi_Bergi += Math.Abs(berAlg);
            }

            #region Remove not active ones

            // In combined mode, an inactive account's entry is removed from a row's dicDurumu only
            // when that row's balance on it is zero. Non-zero balances on inactive accounts stay
            // visible.
            if (OrtElz.isNoId(netije.hesapId))
            {
                foreach (string hesapId_gor in netije.siraliHesapIdleri)
                {
                    if (!Kesh.Get.Tek<Hesap>(hesapId_gor).fnStatus_IsActive())
                    {
                        foreach (_rprMust_Kop gf in netije.NetijeSetirleri)
                        {
                            if (gf.fnVerDurumu(hesapId_gor) == 0 && gf.dicDurumu.ContainsKey(hesapId_gor)) gf.dicDurumu.Remove(hesapId_gor);
                        }
                    }
                }
            }

            #endregion

            if (heryerde != default(_enExportCokMustTekMustHangiHerekets))
            {
                foreach (_rprMust_Kop iGulpFatur in netije.NetijeSetirleri)
                {
                    // Movements are looked up under the report's hesapId, so in combined mode only
                    // movements stored under CouchNoId are used.
                    if (iGulpFatur.dicHereket_DefterBazli.ContainsKey(netije.hesapId))
                    {
                        _rprMust_HareketTek.fnAtamaYapGulpInfolarini(iGulpFatur.mustId, iGulpFatur.dicHereket_DefterBazli[netije.hesapId]);
                    }
                }
            }

            return netije;
        }
#pragma warning restore CS1998 // Async method lacks 'await' operators and will run synchronously
    }
}
