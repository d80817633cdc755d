/*
 * Backs a screen that builds many cash transactions at once, one row per customer, and saves them
 * as one batch. Rows live in _ocIslemler, which vc_Islemler wraps to total the Miktari column.
 * Date, type and account are held on the view model and copied onto every row just before saving.
 * Rows enter through fnMustEkle, which is called by the customer search command and by
 * fnYasaFromGaralamalar. fnEkle runs a chain of checks, stopping at the first one that halts, then
 * saves through vmKasa.fnEkle_Inner and gives each saved row a new Guid as its Id.
 */
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Is3.VMler
{
    public class vmKasa_Topar : vmBase
    {
        /// <summary>
        /// The rows being prepared. vc_Islemler is built over this same collection, so adding or
        /// removing rows here also changes the view and its total.
        /// </summary>
        public ObservableCollection<KassaHerekedi> _ocIslemler;
        /// <summary>
        /// Totals Miktari over the rows. Its ToplamDegisti callback raises the GUI_ToplamPara
        /// change so the displayed total follows edits.
        /// </summary>
        public bnmLCV_Temel<KassaHerekedi> vc_Islemler { get; private set; }

        public DateTime Tarihi
        {
            get => _Tarihi;
            // isTarihUyarisiGorunur is computed from Tarihi, so it is notified here as well.
            set { _Tarihi = value; OnPropertyChanged("Tarihi"); OnPropertyChanged(nameof(isTarihUyarisiGorunur)); }
        }

        /// <summary>
        /// True while the chosen date is outside the dates a save accepts.
        /// </summary>
        public bool isTarihUyarisiGorunur
        {
            get
            {
                // The bounds are read again on every get. A date equal to either bound counts as
                // inside and shows no warning.
                var (tarih_bas, tarih_son) = Isl_Zrf.verTarihSinirlarini();
                return Tarihi < tarih_bas || Tarihi > tarih_son;
            }
        }

        public long Tipi
        {
            get => _Tipi;
            set { _Tipi = value; OnPropertyChanged("Tipi"); }
        }

        public string IdHesap
        {
            get => _IdHesap;
            set
            {
                _IdHesap = value;
                OnPropertyChanged("IdHesap");
                // Changing the account rewrites id_defter1 on every existing row. The total is
                // then recalculated because GUI_ToplamPara formats it using IdHesap. The null
                // check covers calls made before vc_Islemler is assigned.
                _ocIslemler.DoForEach(tek => tek.id_defter1 = value);
                vc_Islemler?.fnToplamiHesapla();
            }
        }

        public string subType { get; set; }
        public string GUI_ToplamPara
        {
            // The total is formatted for the current account.
            get => vc_Islemler.Toplam.ParayiFormatla(IdHesap);
            // The assigned value is ignored. Any assignment, such as the constructor's callback
            // storing OrtElz.BOSH, only makes bound views read the getter again.
            set { OnPropertyChanged("GUI_ToplamPara"); }
        }

        DateTime _Tarihi = DateTime.Now;
        /// <summary>
        /// The same default type is the fallback in fnTemizle.
        /// </summary>
        long _Tipi = enKasIslTipi.giren_Tolegden.Degeri();
        private string _IdHesap = OrtElz.IdSluj.Defter;

        public vmKasa_Topar()
        {
            _ocIslemler = new ObservableCollection<KassaHerekedi>();
            vc_Islemler = new bnmLCV_Temel<KassaHerekedi>(_ocIslemler, "Miktari", bir => bir.Miktari)
            {
                ToplamDegisti = () => GUI_ToplamPara = OrtElz.BOSH,
            };
            // Runs after vc_Islemler exists, so setting IdHesap inside fnTemizle can recalculate
            // the total.
            fnTemizle();
        }

        public void fnTemizle()
        {
            _ocIslemler.Clear();
            // A fresh template record supplies the default type, account and date for the cleared
            // screen.
            var yeni = Isl_KasaIslemi._fnYeniIslem();

            // The template's type is kept only if it is one of the types listed for this screen.
            // Otherwise the screen falls back to giren_Tolegden.
            if (TiplerCols.oc_KasaIslemi_Tipleri_ToparUcin.Any(bir => bir.Id == yeni.Tipi))
                Tipi = yeni.Tipi;
            else
                Tipi = enKasIslTipi.giren_Tolegden.Degeri();

            IdHesap = yeni.id_defter1;
            Tarihi = yeni.Tarihi;
        }

        public async Task fnYasaFromGaralamalar()
        {
            List<string> _id_listesi_gelen = null;
            var ishment = await Helper_Arama.fnBasitAramaYap(neAraniyor.Kasa_Garalama,
                                                             true, null, null, null, null, null, null, null, null, null)
                                            .NetijeyleDo(gzl => _id_listesi_gelen = gzl.GenelSonucListesi);
            // Leaves without changes when the search reports no result to use.
            if (!ishment) return;

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.toparFat_garalamalarBazadanOkalyar);
            var lstGaralamaGelen = new List<KassaHerekedi>();

            await Task.Run(async () =>
            {
                foreach (var idTek in _id_listesi_gelen)
                {
                    // The record is first read with isSilinmedenAlinsin true, only to test its
                    // customer.
                    var bu = await Isl_Garalama.verFromId<KassaHerekedi>(idTek, isSilinmedenAlinsin: true);

                    // A record is kept only if its customer is not a service id and is in the
                    // cache. It is also skipped if that customer is already gathered or already
                    // has a row. So each customer yields at most one row, and the first matching
                    // record wins.
                    if (!bu.id_must1.isSlujId() &&
                        !Kesh.Get.IsYok<Kontragent>(bu.id_must1) &&
                        !lstGaralamaGelen.Any(bir => bir.id_must1 == bu.id_must1) &&
                        !_ocIslemler.Any(bir => bir.id_must1 == bu.id_must1))
                    {
                        // When the record passes, it is read again with isSilinmedenAlinsin false,
                        // and that second copy is the one kept.
                        bu = await Isl_Garalama.verFromId<KassaHerekedi>(idTek, isSilinmedenAlinsin: false);
                        lstGaralamaGelen.Add(bu);
                    }
                }
            });

            foreach (var g in lstGaralamaGelen)
            {
                // A new row is built for the customer and only the amount is copied from the
                // record, rounded. If fnMustEkle returns null because the customer is not cached,
                // the record is skipped.
                var kasa = fnMustEkle(g.id_must1);
                if (kasa != null) kasa.Miktari = g.Miktari.fnRoundTheNumber();
            }

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }

        /// <summary>
        /// Returns null, adding nothing, when the customer is not cached. The new row takes the
        /// current Tipi and Tarihi and the no-id Id, which later marks it as not yet saved. It is
        /// placed right after afterThis when that row is in the list. With rows [A, B, C] and
        /// afterThis B, it goes to index 2, between B and C. Otherwise it is appended. Repeated
        /// customers are not checked here; fnEkle handles them.
        /// </summary>
        public KassaHerekedi fnMustEkle(string idMust, string toparIcinFatTutari = null, KassaHerekedi afterThis = null)
        {
            if (!Kesh.Get.IsVar<Kontragent>(idMust)) return null;

            var onc = Isl_KasaIslemi._fnYeniIslem();
            onc.Tipi = Tipi;
            onc.Tarihi = Tarihi;
            onc.id_must1 = idMust;
            onc.Id = OrtElz.CouchNoId;
            onc.sluj_topar_icin_fat_tutari = toparIcinFatTutari.SafeString();

            if (afterThis == null || (_ocIslemler.IndexOf(afterThis) < 0))
                _ocIslemler.Add(onc);
            else
                _ocIslemler.Insert(_ocIslemler.IndexOf(afterThis) + 1, onc);

            return onc;
        }

        private async Task fnEkle()
        {
            if (isPreviewMode) return;

            if (!OrtElz.isGectiSaniyeler(neAraniyor.Kasa, enDbIslemi.Ekle, 2)) return;

            // Stops when there are no rows or every amount is zero or less.
            if (_ocIslemler.isYokElemanBunda() || _ocIslemler.All(bir => bir.Miktari <= 0))
            {
                var barb = _IslemSonucu.fnCiktiHata(enYazilar.common_error_noDataForCrud_adding);
                await barb.isHaltProcessingNeeded(true);
                return;
            }

            // A row whose Id is not the no-id value was already saved by an earlier add, so the
            // batch is refused.
            if (_ocIslemler.Any(bir => bir.Id.notNoId()))
            {
                var barb = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_KasaTopar_toparHereketleri2gezekGosmakBolmayar);
                await barb.isHaltProcessingNeeded(true);
                return;
            }

            _ocIslemler.DoForEach(kasa => kasa.subType = subType.SafeString());

            if (_ocIslemler.Any(bir => bir.Miktari <= 0))
            {
                // Answering no cancels the whole add. Answering yes drops the rows with zero or
                // negative amounts.
                if (!await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(enYazilar.UI_Frm_KasaTopar_mukdary0mustlerAyyrylsynmy))
                    return;

                var lstNotOk = new List<KassaHerekedi>();
                // The rows are collected first and removed afterwards, because removing from an
                // ObservableCollection while enumerating it throws.
                foreach (var bir in _ocIslemler) if (bir.Miktari <= 0) lstNotOk.Add(bir);
                foreach (var bir in lstNotOk) _ocIslemler.Remove(bir);
            }

            var hints = new List<string>();

            var barlag = await Kesh.doRefreshCache(true);
            if (await barlag.isHaltProcessingNeeded()) return;

            barlag = await clSessionControl.fnSessionCheck();
            if (await barlag.isHaltProcessingNeeded()) return;

            var _tarih = Tarihi;
            // When the terminal's permission sets the date automatically, the last server time
            // replaces the chosen Tarihi.
            if (OrtElz.terminalCur.izinler_Kasa.oto_TarihOtomatik) _tarih = Kesh.LastServerTimeRead;

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            // This start time is what fnTimeoutOldumu measures against after the checks.
            var tarih_beginning = DateTime.Now;
            foreach (var bir in _ocIslemler)
            {
                // Header values are stamped on every row here, so changes made to date, type or
                // account after rows were added still take effect.
                bir.Tarihi = _tarih;
                bir.Tipi = Tipi;
                bir.id_defter1 = IdHesap;
                bir.sluj_IdHangiFaturayaAit = bir.sluj_IdHangiFaturayaAit.SafeString();
                // The invoice id is copied into zalsafenTag before the duplicate check below,
                // because that check groups on zalsafenTag.
                bir.zalsafenTag = bir.sluj_IdHangiFaturayaAit;
                bir.sluj_AitOlduguFaturaKoduTxt = bir.sluj_AitOlduguFaturaKoduTxt.SafeString();
            }

            foreach (var bir in _ocIslemler)
            {
                // Each row gets its own pre-add check. The first row that halts ends the add.
                barlag = Isl_Zrf.fnKasa_EkleOncesiKontrol(bir, true);
                if (await barlag.isHaltProcessingNeeded()) return;
            }

            // duplicate must and fat control
            {
                var dic_duplicates = new Dictionary<string, List<KassaHerekedi>>();
                // Groups rows by customer and keeps only the customers that appear two or more
                // times.
                _ocIslemler.GroupBy(uno => uno.id_must1)
                          .Where(grp => grp.Count() > 1)
                          .DoForEach(grp => dic_duplicates.Add(grp.Key, grp.ToList()));

                if (dic_duplicates.isVarElemanBunda())
                {
                    // A repeated customer is accepted only for the giren_Tolegden type. For any
                    // other type this error is raised and the halt check decides whether to stop.
                    if (Tipi != enKasIslTipi.giren_Tolegden.Degeri())
                    {
                        barlag = _IslemSonucu.fnCiktiHata(Dil.klYazi.formatla(enYazilar.UI_Frm_KasaTopar_duplicatecustomer_onlyInboundPaymentdeDublikatMustBolupBilyar, Dil.klYazi.KasaIslTipi(Tipi)));
                        if (await barlag.isHaltProcessingNeeded(true)) return;
                    }

                    foreach (var bir in dic_duplicates)
                    {
                        // Repeated customers are allowed only when their zalsafenTag values (the
                        // invoice id copied in above) are all different. For example, two rows for
                        // one customer with tags "" and "A" pass, but two rows with "" and "" stop
                        // the add.
                        var dinstincBars = bir.Value.Select(uno => uno.zalsafenTag).Distinct();
                        if (dinstincBars.Count() != bir.Value.Count)
                        {
                            barlag = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_KasaTopar_duplicatecustomer_thereCanOnlyBeSingleIndependentTxAndOneTxForEachInvoiceWithDateToCloseBy);
                            if (await barlag.isHaltProcessingNeeded(true)) return;
                        }
                    }
                }
            }

            // The customer state check may add hints, which are passed on to the save.
            barlag = await Isl_KasaIslemi._fnMustDurumuKontrolu(_ocIslemler, Tipi, hints);
            if (await barlag.isHaltProcessingNeeded()) return;

            var now = DateTime.Now;
            barlag = Isl_Zrf.fnTimeoutOldumu(tarih_beginning, now);
            if (await barlag.isHaltProcessingNeeded()) return;

            // The cache is refreshed again, this time with false, before the save.
            await Kesh.doRefreshCache(false);

            if (OrtElz.terminalCur.izinler_Kasa.baska_kasaIslemiEkledenOnceTasdikIstenilsin)
            {
                if (!await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(Dil.klYazi.ToYazi(enYazilar.UI_Frm_Kasa_BuIslemEklensinmiSorusu)))
                {
                    // The wait window is closed before leaving when the user declines.
                    await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                    return;
                }
            }

            barlag = await vmKasa.fnEkle_Inner(enAppPart.KassaHereketi_Topar, _ocIslemler, OrtElz.terminalCur, hints);

            if (OrtElz.isStandaloneVersion)
            {
                await _fnAzajykGarash_ForZarf();
                await Kesh.doRefreshCache(false);
            }

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

            if (barlag.IsSuccess)
            {
                await OrtElz.AfterEkdFatKasa_UpdateVmKagent();

                // Saved rows get a new Guid as Id. This lets fnExcele export them and makes fnEkle
                // refuse to add them again.
                _ocIslemler.DoForEach(bir => bir.Id = Guid.NewGuid().ToString());

                if (await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(enYazilar.common_qst_saveToExcelFile))
                    await fnExcele();

                if (await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(enYazilar.common_askConfirmationForClearAction))
                    fnTemizle();
            }
            else
            {
                // On failure the result may carry the rows that could not be added.
                var lst_notOk = barlag.fnGetTag<List<KassaHerekedi>>();
                var r = barlag.fnVerHataMesajini();

                if (lst_notOk.isVarElemanBunda())
                {
                    // Removes every row that is not in the failed list, working on a copy so
                    // removal is allowed. Only the failed rows remain, so the count in the message
                    // equals their number. Each failed row's account name and ylnBellik are then
                    // appended on its own line.
                    _ocIslemler.ToList().ForEach(bir => { if (!lst_notOk.Contains(bir)) { _ocIslemler.Remove(bir); } });
                    r = Dil.klYazi.formatla(enYazilar.UI_Frm_KasaTopar_shunchaHerekediGosmakBasartmady, _ocIslemler.Count);
                    foreach (var bir in lst_notOk)
                        r = Dil.klYazi.Anx_NL(r) + OrtElz.TAB + Kesh.Get._iSlujAdi<Hesap>(bir.id_defter1) + OrtElz.inProbel(OrtElz.MINUS) + bir.ylnBellik;
                }

                // Remaining rows are reset to the no-id value so they can be corrected and added
                // again.
                _ocIslemler.DoForEach(bir => bir.Id = OrtElz.CouchNoId);

                await _IslemSonucu.fnCiktiHata(r).isHaltProcessingNeeded(true);
            }
        }

        private async Task fnExcele()
        {
            // Export is blocked while any row still has the no-id value, meaning it has not been
            // saved.
            var notyet_ekledi = _ocIslemler.Where(bir => bir.Id.isNoId()).FirstOrDefault();
            if (notyet_ekledi != null)
            {
                var barb = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_KasaTopar_gosulmadykHereketleriExceleBermekBolmayar);
                if (await barb.isHaltProcessingNeeded(true)) return;
            }

            var f = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
            // A null file means no file was chosen.
            if (f == null) return;

            if (vc_Islemler.kaynak.isYokElemanBunda())
            {
                var barb = _IslemSonucu.fnCiktiHata(enYazilar.rpr_Excele_KayitEdilecekBilgiYok);
                await barb.isHaltProcessingNeeded(true);
                return;
            }

            // The formatted total text becomes a header line of the report.
            await fnExcel_CokIslemleriYazExcele(vc_Islemler.kaynak, GUI_ToplamPara, await f.OpenWriteAsync());
        }


        /// <summary>
        /// Fills column 1, rows 1 to 4, with the company name, a title, the report date taken at
        /// call time, and the given total text.
        /// </summary>
        public static JenerikExcelExport.TekExcelRaporu<KassaHerekedi> _OlusturTekExcelRaporunu(string toplam)
        {
            var raporPek = Helper_ExportExcel._OlusturTekExcelRaporu_Kasa(false, 6, 1);

            raporPek.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1);
            raporPek.fnEkleStatikBilgi(Dil.klYazi.ToYazi(enYazilar.common_cashtxsPlural_generally), 2, 1);
            raporPek.fnEkleStatikBilgi(Dil.klYazi.Anx_CLN(enYazilar.rpr_raporTarihi) + DateTime.Now.FormatlaTarihi(true), 3, 1);
            raporPek.fnEkleStatikBilgi(toplam, 4, 1);

            return raporPek;
        }

        public static async Task fnExcel_CokIslemleriYazExcele(IEnumerable<KassaHerekedi> liste, string toplam, Stream stream)
        {
            // Nothing is written when the list is empty.
            if (liste.isYokElemanBunda()) return;

            await Helper_Epp.fnYazRaporuSyncfusion(_OlusturTekExcelRaporunu(toplam), stream, liste)
                            .isHaltProcessingNeeded(true);
        }


        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            // Commands not listed here are ignored.
            switch (hangiKomut)
            {
                case enKomutIslet.EKD_Ekle: await fnEkle(); break;
                case enKomutIslet.Baska_Temizle: fnTemizle(); break;
                case enKomutIslet.Baska_ExceleExport: await fnExcele(); break;

                case enKomutIslet.Ara_Musteri:
                    await Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri,
                                                       true, null, null, null, null, null, null, null, null, null)
                                      .NetijeyleDo(async gzl =>
                                      {
                                          // Rows are matched to search results by customer id.
                                          var mosCurList = _ocIslemler.Select(bir => bir.id_must1).ToList();
                                          var bulunanList = gzl.GenelSonucListesi;

                                          // Judging by its use below, this holds the found
                                          // customers that have no row yet.
                                          var missing_in_cur = mosCurList.fnGetNotIn(bulunanList);

                                          // Rejects the whole selection when the result would
                                          // exceed 100 rows. For example, 95 rows plus 6 new
                                          // customers gives 101 and nothing is added, while 5 new
                                          // customers gives exactly 100 and is accepted.
                                          if ((mosCurList.Count + missing_in_cur.Count) > 100)
                                          {
                                              var barb = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_KasaTopar_enFazla100mustOlabilir);
                                              await barb.isHaltProcessingNeeded(true);
                                              return;
                                          }

                                          // New rows are appended in the order the search returned
                                          // them.
                                          foreach (var bir in bulunanList)
                                              if (missing_in_cur.Contains(bir))
                                                  fnMustEkle(bir);
                                      });
                    break;
            }
        }
    }
}
