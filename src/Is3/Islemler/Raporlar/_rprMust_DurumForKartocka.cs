/*
 * Builds a customer card summary: the customer's balances, both in total and limited to accounts
 * the current terminal may use, plus its ten most recent invoice and cash movements.
 * fnHesapla_Locally refreshes the cache first and returns early with an empty report when that
 * fails or the customer is unknown. Otherwise it does the work in a thread-pool task. Every
 * result, failures included, carries the report as its tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;
using SQLite;


namespace Is3.Islemler.Raporlar
{
    public class _rprMust_DurumForKartocka : _TemelObje
    {
        public string IdMust { get; set; } = OrtElz.CouchNoId;
        public _rprMust_Kop mustDurumu_Hepsi { get; set; }
        public _rprMust_Kop mustDurumu_TerminaleGore { get; set; }

        public List<_rprMust_HareketTek> lstSonHareketler { get; set; } = new List<_rprMust_HareketTek>();


        public _rprMust_DurumForKartocka()
        {
        }
        public _rprMust_DurumForKartocka(string mustId) : this()
        {
            IdMust = mustId;
        }




        public static async Task<_IslemSonucu> fnHesapla(string mustId)
        {
            return await fnHesapla_Locally(mustId);
        }
        public static async Task<_IslemSonucu> fnHesapla_Locally(string mustId)
        {
            _IslemSonucu cv_kes = await Kesh.doRefreshCache(false, null);

            _rprMust_DurumForKartocka cevap = new _rprMust_DurumForKartocka(mustId);
            // The report keeps the id as passed, while the lookups and queries below use the
            // SafeString result.
            mustId = mustId.SafeString();
            if (cv_kes.IsFailure)
            {
                return cv_kes.fnSetTag(cevap);
            }
            // A service or missing id, or an id with no cached Kontragent, is not an error:
            // success is returned with the empty report.
            if (OrtElz._isSlujOrNoId(mustId) || Kesh.Get.IsYok<Kontragent>(mustId))
            {
                return _IslemSonucu.verOlumluCevap().fnSetTag(cevap);
            }

            return await Task.Run(() =>
            {
                try
                {
                    // Balances are computed over all dates, with DateTime.MaxValue as the end, for
                    // this single customer.
                    var dc1 = _rprMust_Kop.fnHesapla_Sin_Harekets(new _rprMust_Kop._rprMust_Kop_HesaplaParams()
                    {
                        buTarihSonunda = DateTime.MaxValue,
                        lst_must = mustId.fnTekObjeListeHalinde(),
                        isGenelHesabiEtklimeyenlerHesaplansin = true
                    });

                    if (dc1.ContainsKey(mustId))
                    {
                        cevap.mustDurumu_Hepsi = dc1[mustId];

                        _rprMust_Kop _cn_teminaleGore = new _rprMust_Kop(mustId);
                        // Only nonzero entries for accounts the terminal has permission for are
                        // copied into the terminal view.
                        foreach (var birkalem in cevap.mustDurumu_Hepsi.dicDurumu)
                        {
                            if (birkalem.Value != 0 && OrtElz.terminalCur.ayrIzin_Hesap.isVarIzinBuna(birkalem.Key))
                            {
                                _cn_teminaleGore.fnAlacakBorc_DurumDegistir(birkalem.Key, birkalem.Value);
                            }
                        }
                        cevap.mustDurumu_TerminaleGore = _cn_teminaleGore;
                    }
                    else
                    {
                        // With no entry for the customer, both views are empty objects rather than
                        // null.
                        cevap.mustDurumu_Hepsi = new _rprMust_Kop(mustId);
                        cevap.mustDurumu_TerminaleGore = new _rprMust_Kop(mustId);
                    }
                    cevap.lstSonHareketler = new List<_rprMust_HareketTek>();

                    var izinli_hesaplar = Terminal.sluj_lst_izinli_hesaplar();

                    // Movements are loaded only when the terminal may use all accounts or has at
                    // least one permitted account; otherwise the list stays empty.
                    if (OrtElz.terminalCur.ayrIzin_Hesap.isHepsineIzinVar() || izinli_hesaplar.isVarElemanBunda())
                    {
                        long tip_mustarasi = YrdStrFormat.Degeri(enKasIslTipi.musterilerArasi);

                        YerliDb.DoDatabaseJob(delegate (SQLiteConnection ses)
                        {
                            var b1 = Sorgular._srg_TekMust_Fat(ses.Table<Fatura>(), mustId);
                            var c1 = Sorgular._srg_TekMust_Kasa(ses.Table<KassaHerekedi>(), mustId);

                            // Under restricted permission, invoices need a permitted ledger. Cash
                            // movements need a permitted first ledger or, for inter-customer
                            // transfers, a permitted second ledger.
                            if (!OrtElz.terminalCur.ayrIzin_Hesap.isHepsineIzinVar())
                            {
                                b1 = b1.Where(bir => izinli_hesaplar.Contains(bir.id_defter));

                                c1 = c1.Where(bir => izinli_hesaplar.Contains(bir.id_defter1) || (bir.Tipi == tip_mustarasi && izinli_hesaplar.Contains(bir.id_defter2)));
                            }

                            // Each source is capped at its 100 newest rows before merging. For
                            // example, 100 invoices and 100 cash rows give 200 entries, and the
                            // next step keeps the 10 newest of them by date.
                            cevap.lstSonHareketler.AddRange(b1.OrderByDescending(bir => bir.Tarihi).Take(100).ToList().Select(bir => OrtRpr.Cevir2hareketTek(bir, mustId)));
                            cevap.lstSonHareketler.AddRange(c1.OrderByDescending(bir => bir.Tarihi).Take(100).ToList().Select(bir => OrtRpr.Cevir2hareketTek(bir, mustId, OrtElz.CouchNoId)));

                            cevap.lstSonHareketler = cevap.lstSonHareketler.OrderByDescending(bir => bir.Tarihi).Take(10).ToList();
                        });
                    }

                    return _IslemSonucu.verOlumluCevap().fnSetTag(cevap);
                }
                catch (Exception ex)
                {
                    // Any exception becomes a failure whose message joins the localized
                    // calculation-failed text with the exception message. The result is tagged
                    // with whatever the report holds so far.
                    return _IslemSonucu.fnCiktiHata(klYazi.hasaplamakBashartmady(enYazilar.UI_Frm_Agent_kartockadaBirMusderininYagdayyny) + klYazi.Anx_SPC(OrtElz.NOKTA) + ex.Message).fnSetTag(cevap);
                }
            });
        }






    }
}
