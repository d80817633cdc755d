/*
 * Builds the overdue-payments report: one summary row per customer and ledger with an overdue
 * total, optionally followed by one detail row per overdue movement. `fnHesapla` picks the
 * permitted customers and ledgers, runs a balance-only pass to find customers with nonzero
 * balances, and then recalculates those customers with their movements up to the report date.
 * `fnIshleTekMusteriyi` walks each ledger's movements to split the balance into overdue pieces. A
 * separate database pass adds invoices whose last close-by date has passed and which are not fully
 * paid. `fnPostProcessBirNetijani` totals every row and appends the detail rows, and the display
 * properties render the summary and detail rows differently. `_rprParaAkishlari` formats a
 * per-currency totals line for cash movements.
 */
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Is3.Islemler.Raporlar
{
    /// <summary>
    /// One report row. When `isAyriHareket` is false it is a summary for a customer and ledger;
    /// otherwise it is a detail row wrapping exactly one movement in `lstWagtyGecenTolegler`, which
    /// the display properties read at index 0.
    /// </summary>
    public class _rprMust_WagtyGecenTolegler
    {
        public string mustId { get; set; }
        public string hesapId { get; set; }
        public List<_rprMust_HareketTek> lstWagtyGecenTolegler { get; set; }
        /// <summary>
        /// Sum of the overdue amounts of the contained movements, filled by
        /// `fnPostProcessBirNetijani`.
        /// </summary>
        public decimal JemiWagtyGecenToleg { get; set; }
        /// <summary>
        /// Largest days-overdue value among the contained movements, or that movement's own value
        /// on a detail row.
        /// </summary>
        public long daysOverdue { get; set; }

        public bool isAyriHareket { get; set; }
        /// <summary>
        /// Marks rows built from close-by-dated invoices rather than from balance allocation; the
        /// customer name gets a label prefix for them.
        /// </summary>
        public bool isForKapatmaTarihliFatura { get; set; }

        /// <summary>
        /// Both ids start as the no-id constant and the list starts empty, so an unfilled row never
        /// has null ids or a null list.
        /// </summary>
        public _rprMust_WagtyGecenTolegler()
        {
            mustId = Obnero.Ortak.OrtElz.CouchNoId;
            hesapId = Obnero.Ortak.OrtElz.CouchNoId;
            lstWagtyGecenTolegler = new List<_rprMust_HareketTek>();
        }
        /// <summary>
        /// Summary rows show the ledger name through a permission-aware lookup; detail rows show
        /// the ledger text stored on their single movement.
        /// </summary>
        public String sluj_Hesap
        {
            get
            {
                if (isAyriHareket == false)
                {
                    return Kesh.Get._iSlujAdi_IzinBazli<Hesap>(hesapId);
                }
                else
                {
                    return lstWagtyGecenTolegler[0].sluj_Defter;
                }
            }
        }
        public String sluj_Agent
        {
            get
            {
                return fnFormatlaMustAdini(Kesh.Get._iSlujAdi_IzinBazli<Kontragent>(mustId));
            }
        }
        /// <summary>
        /// The close-by label is prefixed first, and the indentation and marker are then put in
        /// front of the result. A close-by detail row therefore reads as indentation, marker, label
        /// and then name.
        /// </summary>
        public string fnFormatlaMustAdini(String adi_must)
        {

            string aktar = adi_must;
            string netije = aktar;


            if (isForKapatmaTarihliFatura)
            {
                netije = Dil.klYazi.Anx_CLN(enYazilar.invoice_dateToCloseBy) + aktar;

            }
            if (isAyriHareket)
            {
                // Detail rows get three repetitions of the padding constant plus a marker, which
                // sets them apart from summary rows in the name column.
                netije = Obnero.Ortak.UzantilarOrtak.fnRepeat(Obnero.Ortak.OrtElz.PROBEL, 3) + Dil.klYazi.Anx_SPC(Obnero.Ortak.OrtElz.YILDIZ) + netije;
            }
            return netije;

        }
        public String sluJ_ToplamGecKalan
        {
            get
            {
                // Formatting is keyed by the ledger id, so the amount is shown in that ledger's
                // format.
                return YrdStrFormat.ParayiFormatla(
                    JemiWagtyGecenToleg,
                    hesapId
                    );
            }
        }
        public String sluj_Fatura
        {
            get
            {
                if (isAyriHareket == false)
                {
                    return Obnero.Ortak.OrtElz.SORAG;
                }
                else
                {
                    return lstWagtyGecenTolegler[0].Tipi_Txt;
                }
            }
        }
        /// <summary>
        /// Summary rows return the no-id constant. Detail rows return the id of the underlying
        /// invoice, or of the cash transaction when the movement is not an invoice.
        /// </summary>
        public String sluj_Id
        {
            get
            {
                if (isAyriHareket == false)
                {
                    return Obnero.Ortak.OrtElz.CouchNoId;
                }
                else
                {
                    var ber = this.lstWagtyGecenTolegler[0];
                    if (ber.IsFatura)
                    {
                        return ber.buFat.Id;
                    }
                    else
                    {
                        return ber.buKasaIslemi.Id;
                    }
                }
            }
        }
        public bool sluj_Is_Fatura
        {
            get
            {
                if (isAyriHareket == false)
                {
                    return false;
                }
                else
                {
                    return this.lstWagtyGecenTolegler[0].IsFatura;
                }
            }
        }
        public String sluj_Tarihi
        {
            get
            {
                if (isAyriHareket == false)
                {
                    return Obnero.Ortak.OrtElz.SORAG;
                }
                else
                {
                    return lstWagtyGecenTolegler[0].Tarihi.FormatlaTarihi(false);
                }
            }
        }
        /// <summary>
        /// Null for summary rows, so a date filter can tell them apart from detail rows, which
        /// carry the movement's full date and time.
        /// </summary>
        public DateTime? sluj_Tarihi_ForFilter
        {
            get
            {
                if (isAyriHareket == false)
                {
                    return null;
                }
                else
                {
                    return lstWagtyGecenTolegler[0].Tarihi;
                }
            }
        }

        public String sluj_Saati
        {
            get
            {
                if (isAyriHareket == false)
                {
                    return Obnero.Ortak.OrtElz.SORAG;
                }
                else
                {
                    return lstWagtyGecenTolegler[0].Tarihi.ToString("HH:mm");
                }
            }
        }
        /// <summary>
        /// Entry point of the report. It returns summary rows, each optionally followed by its
        /// detail rows, in customer order and then ledger order. An empty list is returned when no
        /// customer is left after filtering.
        /// </summary>
        public static List<_rprMust_WagtyGecenTolegler> fnHesapla(Is3.VMler.vmRapor_TEK_Par_Must_WagtyGecenTolegler par)
        {
            List<_rprMust_WagtyGecenTolegler> laLstLgd_retunz = new List<_rprMust_WagtyGecenTolegler>();

            List<string> lstMustler = Terminal.fnVer_izinliListeyi(neAraniyor.Musteri, par.Musderiler);
            List<string> lstDefters = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, par.Depderler);
            // With no customer selection, every customer in the cache is used.
            if (lstMustler.isYokElemanBunda<string>())
            {
                lstMustler = Kesh.Core.ver_LST_yi<Kontragent>().Select(bir => bir.Id).ToList<string>();
            }

            // Customers listed as not affecting the general account are dropped, when that list
            // exists.
            Obnero.Ortak.OrtElz.DoIfNotNull(Kesh.kagent_baska.lst_GenelHesaba_Etkisizler, (_lst) =>
            {
                lstMustler = lstMustler.Where(tek => !_lst.Contains(tek)).ToList();
            });

            lstMustler.AyirVarsa(Obnero.Ortak.OrtElz.CouchNoId);
            lstMustler.AyirVarsa(Obnero.Ortak.OrtElz.IdSluj.Kontragent);
            lstMustler = Kesh._Sirala(lstMustler, neAraniyor.Musteri);
            // A null ledger selection means all ledgers. An empty but non-null list stays empty.
            if (lstDefters == null)
            {
                lstDefters = Kesh.Core.ver_LST_yi<Hesap>().Select(bir => bir.Id).ToList<string>();
            }

            lstDefters = Kesh._Sirala(lstDefters, neAraniyor.Hesap);

            if (lstMustler.isYokElemanBunda())
            {
                //no customers return empty result
                return laLstLgd_retunz;
            }

            // Customer id, then ledger id, then the overdue close-by invoices for that pair,
            // filled inside the database job below.
            Dictionary<string/*_id_must*/, Dictionary<string/*id_defter*/, List<_rprMust_HareketTek>>> dicKapatmaTarihiGecipYapylmadykFakturalar = new Dictionary<string, Dictionary<string, List<_rprMust_HareketTek>>>();
            Dictionary<string, Is3.Islemler.Raporlar._rprMust_Kop> dicDurums = new Dictionary<string, _rprMust_Kop>();
            // This pass has no end-date limit and only finds which customers have a nonzero
            // balance on some chosen ledger. The per-movement calculation below is then run for
            // just those customers.
            Dictionary<string/*id_must*/, Islemler.Raporlar._rprMust_Kop> dic_tumuYapilmamisKapatmaTariglileri = _rprMust_Kop.fnHesapla_Sin_Harekets(new _rprMust_Kop._rprMust_Kop_HesaplaParams()
            {
                lst_defter = lstDefters,
                lst_must = lstMustler,
                buTarihSonunda = DateTime.MaxValue,
            });

            List<string> lst_mustSadeceHarketOlanlar_Genel = new List<string>();

            // A customer is added once for each chosen ledger with a nonzero balance.
            foreach (string bir_id_must in lstMustler)
                foreach (string bir_id_defter in lstDefters)
                {
                    if (dic_tumuYapilmamisKapatmaTariglileri.ContainsKey(bir_id_must) && dic_tumuYapilmamisKapatmaTariglileri[bir_id_must].fnVerDurumu(bir_id_defter) != 0)
                    {
                        lst_mustSadeceHarketOlanlar_Genel.Add(bir_id_must);
                    }
                }
            if (lst_mustSadeceHarketOlanlar_Genel.isVarElemanBunda())
            {
                // Recalculates those customers with their movements up to the report date, using
                // the flag that leaves out invoices still governed by a close-by date.
                dicDurums = _rprMust_Kop.fnHesapla_With_Harekets(new _rprMust_Kop._rprMust_Kop_HesaplaParams()
                {
                    lst_defter = lstDefters.DerinKopyaJson(),
                    buTarihSonunda = par.HangiTarihSonunda,
                    lst_must = lst_mustSadeceHarketOlanlar_Genel.ToList(),
                    isGenelHesabiEtklimeyenlerHesaplansin = false,
                    //sadece kapatma tarihine gore yapilmamis olan faturalari getirebilmek icin yapildi
                    whichToCalculateConSinDateToCloseBy = _rprMust_Kop._rprMust_Kop_HesaplaParams.enBunlariHesapla.sin_dateToCloseBy
                });
            }

            // The keys are copied to a list first, because removing entries while enumerating the
            // dictionary's own key collection would throw.
            dicDurums.Keys.ToList().ForEach(id_must =>
            {
                if (lstMustler.Contains(id_must) == false)
                {
                    dicDurums.Remove(id_must);
                }
            });



            YerliDb.DoDatabaseJob(dcon =>
            {

                // Tomorrow at midnight. With the strict less-than below, invoices whose last
                // close-by date is today or earlier qualify.
                DateTime dToday = DateTime.Today.Date.AddDays(1).Date;
                string foOrter_sebepTarihi = dToday.ToString("yyyy-MM-dd");
                string foOrter_fatCond = Helper_Sqlite.FaturaIcin.fnKapatmaTarihliFatura_Fatura_WhereQuery() +
                    $" AND {SqlMap.Fat.lastDateToCloseThisTransaction} < '{foOrter_sebepTarihi}'";
                string foOrter_sclFatura = $"SELECT {SqlMap.Fat.Id} AS Key, {SqlMap.Fat.ToplamPara} AS Value FROM {SqlMap.Fat.TABLE_NAME}  " + foOrter_fatCond;

                // Each qualifying invoice id is paired with its total rounded to 4 decimals. These
                // totals are then reduced by the summed payments made against them.
                var lst_ki_ka = (dcon.Query<Ikili<string, decimal>>(foOrter_sclFatura)).Select(bir => new Ikili<string, decimal>(
                    bir.Key, YrdStrFormat.fnRoundTheNumber(bir.Value, 4))).ToList();
                Dictionary<string, decimal> dic_ozelDurum_kapatmaTarhli_odemeKiLazim = new Dictionary<string, decimal>();
                if (lst_ki_ka.isVarElemanBunda())
                {
                    dic_ozelDurum_kapatmaTarhli_odemeKiLazim = lst_ki_ka.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

                    var lstOdemeSumlar = Helper_Sqlite.KasaIcin.fnKapatmaTarihliFatura_Kasa_SumOfOdemeler(dcon);
                    if (lstOdemeSumlar.isVarElemanBunda())
                    {
                        foreach (var ikili in lstOdemeSumlar)
                        {
                            string idFatura = ikili.Key;
                            decimal odenenToplam = ikili.Value;

                            if (dic_ozelDurum_kapatmaTarhli_odemeKiLazim.ContainsKey(idFatura))
                            {
                                // Paid in full or overpaid drops the invoice. Otherwise only the
                                // unpaid part is kept: for example, a total of 500 with 200 paid
                                // leaves 300.
                                if (dic_ozelDurum_kapatmaTarhli_odemeKiLazim[idFatura] <= odenenToplam)
                                {
                                    //odemis tamamen odemis
                                    dic_ozelDurum_kapatmaTarhli_odemeKiLazim.Remove(idFatura);
                                }
                                else
                                {
                                    dic_ozelDurum_kapatmaTarhli_odemeKiLazim[idFatura] -= odenenToplam;
                                }
                            }
                        }
                    }
                }
                if (dic_ozelDurum_kapatmaTarhli_odemeKiLazim.isVarElemanBunda())
                {
                    List<string> dic_keys = dic_ozelDurum_kapatmaTarhli_odemeKiLazim.Keys.ToList();
                    // Loads the still-unpaid invoices newest first, so each ledger's list below
                    // stays newest first.
                    var lstFaturalar_hepsi = Helper_Sqlite._fnCustomWhere<Fatura>(dcon.Table<Fatura>(), dcon, dic_keys, SqlMap.Fat.Id)
                        .OrderByDescending(bir => bir.Tarihi).ToList();
                    foreach (var kiTekFatura in lstFaturalar_hepsi)
                    {
                        // The query ran across all invoices, so those outside the chosen ledgers
                        // or customers are skipped here.
                        if (lstDefters.Contains(kiTekFatura.id_defter) == false || lstMustler.Contains(kiTekFatura.id_must1) == false)
                        {
                            continue;
                        }
                        if (dicKapatmaTarihiGecipYapylmadykFakturalar.ContainsKey(kiTekFatura.id_must1) == false)
                        {
                            dicKapatmaTarihiGecipYapylmadykFakturalar.Add(kiTekFatura.id_must1, new Dictionary<string, List<_rprMust_HareketTek>>());
                        }
                        var dic_mustDepdBazli = dicKapatmaTarihiGecipYapylmadykFakturalar[kiTekFatura.id_must1];
                        if (dic_mustDepdBazli.ContainsKey(kiTekFatura.id_defter) == false)
                        {
                            dic_mustDepdBazli.Add(kiTekFatura.id_defter, new List<_rprMust_HareketTek>());
                        }
                        var birHaraket = OrtRpr.Cevir2hareketTek(kiTekFatura, kiTekFatura.id_must1);
                        // The overdue amount is the unpaid remainder, not the invoice total.
                        birHaraket.sluj_WagtyGecenToleginMukdary = dic_ozelDurum_kapatmaTarhli_odemeKiLazim[kiTekFatura.Id];
                        // Days overdue are counted from the invoice's last close-by date to the
                        // report date. The cast relies on that date being set, which the query's
                        // condition on it requires.
                        birHaraket.sluj_daysOverdue = _fnCalc_daysOverdue(par.HangiTarihSonunda, (DateTime)birHaraket.buFat.lastDateToCloseThisTransaction);
                        dic_mustDepdBazli[kiTekFatura.id_defter].Add(birHaraket);
                    }
                }


            });

            foreach (string idMust in lstMustler)
            {
                // Customers with neither a balance-based result nor an overdue close-by invoice
                // produce no rows.
                if (dicDurums.ContainsKey(idMust) == false && dicKapatmaTarihiGecipYapylmadykFakturalar.ContainsKey(idMust) == false)
                {
                    continue;
                }
                if (dicDurums.ContainsKey(idMust))
                {
                    _rprMust_Kop tek = dicDurums[idMust];
                    // Ledgers with a nonzero balance, ordered by balance from lowest to highest.
                    var lst_uDepderSirasindaUurunKop = lstDefters
                        .Where(depder_bir => tek.fnVerDurumu(depder_bir) != 0)
                        .OrderBy(depderBir => tek.fnVerDurumu(depderBir))
                        .ToList();
                    if (lst_uDepderSirasindaUurunKop.isVarElemanBunda())
                    {
                        foreach (var Id_Hesap in lst_uDepderSirasindaUurunKop)
                        {
                            // Returns only movements past the customer's delay threshold; a ledger
                            // with none yields no row.
                            var lstHareketTek_gecikmis = fnIshleTekMusteriyi(par, Id_Hesap, tek);

                            if (lstHareketTek_gecikmis.isYokElemanBunda())
                                continue;
                            _rprMust_WagtyGecenTolegler birNetije = new _rprMust_WagtyGecenTolegler()
                            {
                                mustId = idMust,
                                hesapId = Id_Hesap,
                            };
                            birNetije.lstWagtyGecenTolegler.AddRange(lstHareketTek_gecikmis);

                            fnPostProcessBirNetijani(laLstLgd_retunz, birNetije, par.isAyriHareketlerOlsun);
                        }
                    }

                }
                if (dicKapatmaTarihiGecipYapylmadykFakturalar.ContainsKey(idMust))
                {
                    //buna ek olarak yapilmamis forKapatma Tarihlerinede bakalim
                    var tek = dicKapatmaTarihiGecipYapylmadykFakturalar[idMust];
                    // Ledgers holding close-by invoices, ordered by their total unpaid amount from
                    // lowest to highest.
                    var lst_uDepderSirasindaUurunKop = lstDefters
                        .Where(depder_bir => tek.ContainsKey(depder_bir))
                        .OrderBy(depderbir => tek[depderbir].Sum(bir => bir.sluj_WagtyGecenToleginMukdary))
                        .ToList();
                    if (lst_uDepderSirasindaUurunKop.isVarElemanBunda())
                    {
                        foreach (var Id_Hesap in lst_uDepderSirasindaUurunKop)
                        {
                            if (tek.ContainsKey(Id_Hesap))
                            {
                                var lst = tek[Id_Hesap];
                                if (lst.isYokElemanBunda() == false)
                                {
                                    // These rows are kept separate from the balance-based row of
                                    // the same customer and ledger and are flagged for the name
                                    // label.
                                    var birNetije = new _rprMust_WagtyGecenTolegler()
                                    {
                                        mustId = idMust,
                                        hesapId = Id_Hesap,
                                        isForKapatmaTarihliFatura = true
                                    };
                                    birNetije.lstWagtyGecenTolegler.AddRange(lst);
                                    fnPostProcessBirNetijani(laLstLgd_retunz, birNetije, par.isAyriHareketlerOlsun);
                                }
                            }
                        }
                    }
                }
            }

            // Rows are sorted by total only for a single ledger without detail rows. When detail
            // rows are present this sort is skipped, and each summary stays directly followed by
            // its movements.
            if (par.isAyriHareketlerOlsun == false && lstDefters.isVarElemanBunda() && lstDefters.Count == 1)
            {
                laLstLgd_retunz = laLstLgd_retunz.OrderBy(uno => uno.JemiWagtyGecenToleg).ToList();
            }


            return laLstLgd_retunz;
        }
        /// <summary>
        /// Picks the minimum days overdue for a movement to count. The report setting is used, or
        /// the customer card's value when asked and positive, and 20 when the result is still zero
        /// or negative. For example, a card value of 0 with a report setting of 0 gives 20.
        /// </summary>
        private static long fnVerGecikmeAyarini(Is3.VMler.vmRapor_TEK_Par_Must_WagtyGecenTolegler par, String idMust)
        {
            //musteri karttan gecikme ayarini bas
            long dayAyar = par.KacGunGecikenler;
            if (par.isGecikmeAyariFromMustKartindan)
            {
                dayAyar = Kesh.Get.Tek<Kontragent>(idMust).KacGunVadeyleUrunAliyor;
                if (dayAyar <= 0)
                {
                    dayAyar = par.KacGunGecikenler;
                }
            }
            if (dayAyar <= 0)
            {
                dayAyar = 20;
            }
            return dayAyar;
        }
        /// <summary>
        /// Sets the row's total as the sum of the movement amounts and its days overdue as the
        /// maximum, then appends it. When detail rows are wanted, one row per movement follows it,
        /// carrying that movement's own amount and days and the parent's close-by flag.
        /// </summary>
        static void fnPostProcessBirNetijani(List<_rprMust_WagtyGecenTolegler> ekleBuna, _rprMust_WagtyGecenTolegler birNetije, bool doEkleAyriHareketleri)
        {
            birNetije.JemiWagtyGecenToleg = birNetije.lstWagtyGecenTolegler.Sum(bir => bir.sluj_WagtyGecenToleginMukdary);
            if (birNetije.lstWagtyGecenTolegler.isVarElemanBunda())
            {
                birNetije.daysOverdue = birNetije.lstWagtyGecenTolegler.Max(uno => uno.sluj_daysOverdue);
            }
            ekleBuna.Add(birNetije);
            if (doEkleAyriHareketleri)
            {
                foreach (var liOlanHareket in birNetije.lstWagtyGecenTolegler)
                {
                    var hcOrnekNetije = new _rprMust_WagtyGecenTolegler()
                    {
                        hesapId = birNetije.hesapId,
                        mustId = birNetije.mustId
                    };
                    hcOrnekNetije.lstWagtyGecenTolegler.Add(liOlanHareket);
                    hcOrnekNetije.JemiWagtyGecenToleg = liOlanHareket.sluj_WagtyGecenToleginMukdary;
                    hcOrnekNetije.daysOverdue = liOlanHareket.sluj_daysOverdue;
                    hcOrnekNetije.isForKapatmaTarihliFatura = birNetije.isForKapatmaTarihliFatura;
                    hcOrnekNetije.isAyriHareket = true;
                    ekleBuna.Add(hcOrnekNetije);
                }
            }
        }

        /// <summary>
        /// Whole days between the two calendar dates, ignoring time of day. For example, a movement
        /// late on the 1st against a report date early on the 10th gives 9.
        /// </summary>
        static long _fnCalc_daysOverdue(DateTime today, DateTime transaction_date)
        {
            return (long)(today.Date - transaction_date.Date).TotalDays;
        }

        /// <summary>
        /// Splits one ledger's balance over its movements in list order and returns those old
        /// enough to count as overdue. The movements are copies, so setting their overdue fields
        /// leaves the cached `tek` data untouched.
        /// </summary>
        private static List<_rprMust_HareketTek> fnIshleTekMusteriyi(Is3.VMler.vmRapor_TEK_Par_Must_WagtyGecenTolegler par, string Id_Hesap, _rprMust_Kop tek)
        {
            if (Obnero.Ortak.OrtElz.isNoId(Id_Hesap))
            {
                throw new Exception("Id_Hesap.isNoId() is invalid here");
            }
            List<_rprMust_HareketTek> lstLgd = new List<_rprMust_HareketTek>();

            DateTime buTarihSon = par.HangiTarihSonunda.toTarihSon();
            long dayAyar = fnVerGecikmeAyarini(par, tek.mustId);

            // Zero balance means nothing is owed either way, so no movement is returned.
            decimal hesaplanan = tek.fnVerDurumu(Id_Hesap);
            if (hesaplanan == 0)
            {
                return lstLgd;
            }

            var lstFaturalar = tek.dicHereket_DefterBazli.YoksaEkle(Id_Hesap).DerinKopyaJson_PagedListMethod<_rprMust_HareketTek>(300);

            // Negative balance: only movements whose effect on the customer is Subtract are
            // allocated. Each gets the smaller of the remaining balance and its own amount, and
            // the walk stops once the balance reaches zero or above. For example, -150 over two
            // movements of 100 gives 100, then 50.
            if (hesaplanan < 0)
            {
                foreach (var ber in lstFaturalar)
                {
                    if (hesaplanan >= 0)
                    {
                        break;
                    }
                    var mikt = ber.Miktar;
                    if (ber.etkisiMuste == Is3.Desc.enEtki.Subtract)
                    {
                        if (Math.Abs(hesaplanan) <= mikt)
                        {
                            ber.sluj_WagtyGecenToleginMukdary = Math.Abs(hesaplanan);
                        }
                        else
                        {
                            ber.sluj_WagtyGecenToleginMukdary = mikt;
                        }
                        // The balance moves by the full amount even when only part was assigned,
                        // which is what ends the loop.
                        hesaplanan += mikt;

                        // Allocation happens before this date test, so recent movements still use
                        // up balance even though they are not reported.
                        if (ber.Tarihi.Date < buTarihSon.Date)
                        {
                            long alaveDaysLeft = _fnCalc_daysOverdue(buTarihSon, ber.Tarihi);
                            if (alaveDaysLeft >= dayAyar)
                            {
                                ber.sluj_daysOverdue = alaveDaysLeft;
                                lstLgd.Add(ber);
                            }
                        }
                    }
                }

            }
            else
            {
                // Positive balance mirrors the negative case with movements whose effect is Add,
                // storing the assigned amounts negated. For example, 80 over a movement of 100
                // gives -80.
                foreach (var ber in lstFaturalar)
                {
                    if (hesaplanan <= 0)
                    {
                        break;
                    }
                    var mikt = ber.Miktar;
                    if (Obnero.Ortak.OrtElz.isNoId(Id_Hesap))
                    {
                        mikt *= (Kesh.walyuta_baska.verConversionRateToAnaDovuz(ber.hspId));
                    }
                    if (ber.etkisiMuste == Is3.Desc.enEtki.Add)
                    {
                        if (Math.Abs(hesaplanan) <= mikt)
                        {
                            ber.sluj_WagtyGecenToleginMukdary = YrdStrFormat.fnNegate(Math.Abs(hesaplanan));
                        }
                        else
                        {
                            ber.sluj_WagtyGecenToleginMukdary = YrdStrFormat.fnNegate(mikt);
                        }
                        hesaplanan -= mikt;

                        if (ber.Tarihi.Date < buTarihSon.Date)
                        {
                            long alaveDaysLeft = _fnCalc_daysOverdue(buTarihSon, ber.Tarihi);
                            if (alaveDaysLeft >= dayAyar)
                            {
                                ber.sluj_daysOverdue = alaveDaysLeft;
                                lstLgd.Add(ber);
                            }
                        }
                    }
                }
            }

            return lstLgd;
        }

    }

    public class _rprParaAkishlari
    {
        /// <summary>
        /// Starts with the general total label. When there are movements, it appends the
        /// per-currency sums joined by the comma constant; otherwise the label is returned alone.
        /// </summary>
        public static string fnVerJemSetiri(IEnumerable<KassaHerekedi> liste)
        {
            string netije = Dil.klYazi.Anx_CLN(enYazilar.total_generally);
            if (liste.isVarElemanBunda())
            {
                // Sums the amounts per ledger and attaches each ledger's currency.
                var iklilerler = liste.GroupBy(bir => bir.id_defter1)
                    .Select(grp => new ah<decimal, string, string>(
                            grp.Sum(bir => bir.Miktari),
                            grp.Key,
                            Isl_Hesap.ver_id_defterWalyutasinin(grp.Key)));
                // Merges ledgers that share a currency, so two ledgers in the same currency give
                // one formatted amount.
                var jemiSetir = iklilerler.GroupBy(bir => bir.walyuta)
                    .Select(grp => YrdStrFormat.WalyutanyFormatla(grp.Sum(bir => bir.summa), grp.Key))
                    .BirlestirToString(Obnero.Ortak.OrtElz.VIRGUL);
                netije += jemiSetir;
            }
            return netije;
        }

        /// <summary>
        /// One ledger's total with the ledger and its currency, for the per-currency totals line.
        /// </summary>
        record ah<TSumma, TDefter, TWalyuta>(TSumma summa, TDefter id_defter, TWalyuta walyuta);
    }

}
