/*
 * Runs the checks an envelope of invoices must pass before it is accepted, and each check returns
 * an _IslemSonucu whose failure stops the chain. The async fnConstructEnvelope wraps the invoices
 * in a y_Zarf, then calls doCheck_01, optional automatic promos with a cache refresh, and
 * doCheck_02; it then builds cash records and runs the customer, limit and price checks before a
 * timeout check. Several checks change the invoices they inspect, so their order matters. Terminal
 * permissions can turn some errors into warnings: wasHaltProcessingSelected decides whether to
 * stop, or to pass on and add a hint. fnInvoice_Sanitize, fnInvoice_Basic and the two isEnough
 * methods are separate entry points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Is3.Desc;
using static LorvoZo.Cmds;
using Is3.Islemler.Raporlar;
using Is3.VMler;
using Is3.Dil;
using Obnero.Ortak;
using Newtonsoft.Json;
using Is3.Tipler;


namespace Is3.Islemler
{
    /// <summary>
    /// Holds no fields of its own; every check reads or changes only the envelope, its invoices,
    /// the hints list and the cached settings it looks up.
    /// </summary>
    public static class clsPreCheckZarf
    {
        /// <summary>
        /// Add1By1 yapilmasi icin alttaki metot hazirlayip gonderiliyor genelde.
        /// </summary>
        /// <param name="toEkle"></param>
        public static y_Zarf fnConstructEnvelope(KassaHerekedi toEkle)
        {
            // Only lst_kasa is set and no check runs here, so the caller has to run whatever
            // validation the single cash movement needs.
            return new y_Zarf() { lst_kasa = new List<KassaHerekedi> { toEkle } };
        }

        /// <summary>
        /// Bir zarf olusturup arz ediyor. Arayuze sunmadan once
        /// Mobile uzerinden hazir bir zarf geldiginde ise bunu kullanilabilir.
        /// </summary>
        public static async Task<_IslemSonucu> fnConstructEnvelope(List<Fatura> lst_invoices, bool do_promt_auto_promos, bool is_for_draft, List<string> hints)
        {
            // Taken before any step runs, so the duration passed to fnTimeoutOldumu also counts
            // time spent awaiting promo handling, the cache refresh and any user warnings in
            // between.
            DateTime tarih_beginning = DateTime.Now;

            // The envelope holds the caller's own list object, so lines removed and fields changed
            // by the checks below also show in the invoices the caller passed in.
            y_Zarf netije = new y_Zarf() { lst_fatura = lst_invoices };
            // Runs first because it drops zero lines and makes sure all invoices share type,
            // payment type, book and both warehouses; every later step reads those values from the
            // first invoice only.
            _IslemSonucu barlag = doCheck_01(netije);
            if (await barlag.isHaltProcessingNeeded(false)) { return barlag; }

            // Automatic promos and the cache refresh run only for final saves, so a draft keeps
            // exactly the promo lines it was given.
            if (do_promt_auto_promos && (!is_for_draft))
            {
                // Receives the envelope itself, so any change the promo step makes is on the same
                // invoice objects that doCheck_02 then sums and checks.
                barlag = await vmFatura._fnPromo_IsleOtomatikleri(netije);
                if (await barlag.isHaltProcessingNeeded(false)) { return barlag; }

                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
                // The refresh is awaited before doCheck_02, which reads cached settings, products
                // and customers when it checks prices and permissions.
                barlag = await Kesh.doRefreshCache();
                if (await barlag.isHaltProcessingNeeded(false)) { return barlag; }
            }

            // Recomputes invoice totals with fnInvoiceSum and sets the change amount, so
            // ToplamPara and sluj_AlinanPara are final before the cash records below are built
            // from them.
            barlag = doCheck_02(netije, hints, is_for_draft);
            if (await barlag.isHaltProcessingNeeded(false)) { return barlag; }

            // A draft returns here with the envelope as tag and skips the cash records, the
            // customer, limit, price and timeout checks.
            if (is_for_draft)
            {
                return barlag.fnSetTag(netije);
            }

            // Reading the first invoice's type is enough because doCheck_01 already rejected
            // envelopes whose invoices differ in type.
            if (Desc.GiveDescription.fnDescFat(netije.lst_fatura[0].Tipi).isNakitOdenebilir)
            {
                // Builds one incoming cash record per invoice. Hepsi and Veresiye invoices get
                // none. For Nakit the record takes the whole total, for example 120 for a 120
                // invoice; every other payment type, Parca included, takes the received amount,
                // for example 50.
                foreach (var blgFat in netije.lst_fatura)
                {
                    if (blgFat.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Hepsi)) { continue; }
                    if (blgFat.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye)) { continue; }

                    KassaHerekedi kasaAdiAlinan = new KassaHerekedi()
                    {
                        Tipi = YrdStrFormat.Degeri(enKasIslTipi.giren_Tolegden),
                        id_must1 = blgFat.id_must1,
                        Tarihi = blgFat.Tarihi,
                        id_defter1 = blgFat.id_defter,
                    };

                    if (blgFat.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Nakit))
                    {
                        kasaAdiAlinan.Miktari = blgFat.ToplamPara;
                    }
                    else // Parcali odeme
                    {
                        // Reached by any payment type other than Hepsi, Veresiye and Nakit.
                        kasaAdiAlinan.Miktari = blgFat.sluj_AlinanPara;
                    }

                    // doCheck_mustBuHesapdakiDurumuUyarisiVeMustLimitiKontrolu reads
                    // nakitYaParcaOdeme.Miktari for partial sales, so this assignment has to
                    // happen before that check runs.
                    blgFat.nakitYaParcaOdeme = kasaAdiAlinan;
                }
            }
            // The remaining checks run one at a time, and some may await
            // wasHaltProcessingSelected; a halting result from any of them ends the method before
            // the next runs.
            barlag = await doCheck_onlyCashPaymentCustomers(netije, hints);
            if (await barlag.isHaltProcessingNeeded(false)) { return barlag; }

            barlag = await doCheck_mustBuHesapdakiDurumuUyarisiVeMustLimitiKontrolu(netije, hints);
            if (await barlag.isHaltProcessingNeeded(false)) { return barlag; }

            barlag = await doCheck_minimumFiyatdanDahaUcuzSatilmakUzereOlanUrunler(netije, hints);
            if (await barlag.isHaltProcessingNeeded(false)) { return barlag; }

            barlag = await doCheck_giristenDahaUcuzSatilmakUzereOlanUrunler(netije, hints);
            if (await barlag.isHaltProcessingNeeded(false)) { return barlag; }

            DateTime tarih_END = DateTime.Now;

            // The end time is taken only after every check has finished, so a long wait on a
            // warning can make the whole construction fail here.
            barlag = Isl_Zrf.fnTimeoutOldumu(tarih_beginning, tarih_END);
            if (await barlag.isHaltProcessingNeeded(false)) { return barlag; }

            // On success the caller gets the checked envelope back as the result's tag.
            return barlag.fnSetTag(netije);
        }

        /// <summary>
        /// Faturanin toplamini, son kullanma tarihlerini ve promo ambarini kontrol eder.
        /// Bu fonksiyon zarf olmadan bir faturada kullanilabilir.
        /// </summary>
        /// <param name="yen"></param>
        public static _IslemSonucu fnInvoice_Sanitize(Fatura yen)
        {
            // Rejects a negative total first; the expiry and promo warehouse checks below run only
            // when the total is zero or more.
            if (yen.ToplamPara < 0) { return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatToplami0danKucukOlamaz); }

            Desc.descFatura buDesc = Desc.GiveDescription.fnDescFat(yen.Tipi);
            string hata_Mesaji = OrtElz.BOSH;

            // Products without expiry tracking get the no-date marker written onto the line. Lines
            // with zero quantity are skipped. A positive quantity is checked only if the type
            // requires isSonKTelzem, and a negative one only if it requires
            // isSonKTelzem_UrunSayisiEksiIkenFaturada; for example quantity 5 on a type without
            // isSonKTelzem is never flagged.
            foreach (var bir in yen.lstKalems)
            {
                if (!bir.slujUrunBu.isYaramlylykBar)
                {
                    bir.yaramlylykMohleti = OrtElz.yaramlylykTarihYok;
                    continue;
                }
                if (bir.esasOlc_SayisiToplam == 0) { continue; }
                if ((bir.esasOlc_SayisiToplam > 0) && (!buDesc.isSonKTelzem)) { continue; }
                if ((bir.esasOlc_SayisiToplam < 0) && (!buDesc.isSonKTelzem_UrunSayisiEksiIkenFaturada)) { continue; }

                // Flags the line when no expiry was entered, meaning the value is at or below the
                // no-date marker, or when the expiry converted by toTarihBas comes before the
                // invoice date converted by toTarihSon.
                if (
                    (bir.yaramlylykMohleti <= OrtElz.yaramlylykTarihYok) ||
                        (bir.yaramlylykMohleti.toTarihBas() < yen.Tarihi.toTarihSon())
                        )
                {
                    // Every failing line is flagged, and they all share the same message text.
                    bir.sluj_IsHataliUrun = true; hata_Mesaji = enYazilar.zarf_fatSonKTkendiTarihindenSonraOlacak.ToYazi();
                }
            }

            // The flag is read back from the lines and the loop never sets it to false, so a line
            // already flagged before the call is also reported.
            var aslinda_yaramlyk_bu = yen.lstKalems.Where(bir => bir.sluj_IsHataliUrun).Select(bir => bir.Id_Urun);
            if (aslinda_yaramlyk_bu.isVarElemanBunda())
            {
                return _IslemSonucu.fnCiktiHata(hata_Mesaji)
                    .toFaturaIslemSonucu().fnSet_HataliUrunleri(aslinda_yaramlyk_bu.ToList());
            }

            // When a promo warehouse is configured, an invoice whose first warehouse is that promo
            // warehouse passes only if it is an inter-warehouse transfer.
            if (OrtElz.hasPromoDepo && (buDesc.FaturaTipi != enFatTipi.DEPOLARARASI) && (yen.id_depo1 == Kesh.AyarBu.promoAmbaryId))
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_promoAmbaryndaDineAmbarlarynArasyndakyHereketBolupBilyar);
            }

            return _IslemSonucu.verOlumluCevap(); // success
        }

        /// <summary>
        /// Faturanin hesap, musteri, depo ve urun izinlerini kontrol eder.
        /// Bu fonksiyon zarf olmadan bir faturada kullanilabilir.
        /// </summary>
        /// <param name="yen"></param>
        public static _IslemSonucu fnInvoice_Basic(Fatura yen, bool isGaralamaOrYygnalan = false)
        {
            // Starts as success, and the descriptor's result replaces it below; that result is
            // what the method returns when every later check passes.
            _IslemSonucu done = _IslemSonucu.verOlumluCevap();
            Desc.descFatura buDesc = Desc.GiveDescription.fnDescFat(yen.Tipi);

            // For a draft, customer, account and warehouse permission checks are skipped unless
            // the terminal setting asks for them even on drafts.
            bool mustKontroluYapilsin = true;
            if (isGaralamaOrYygnalan && (!OrtElz.terminalCur.izinler_Fatura.izin_garalamaEkle_depoHesapMustIzinKontroluYapilsin))
            {
                mustKontroluYapilsin = false; // Draftta kullanici hatali secse bile iskelet olabilir diye izin veriyorum.
            }

            // The descriptor checks both accounts, both customers and both warehouses of the
            // invoice; a failure returns before any product check.
            done = buDesc._KontrolEtFaturayi_hspBirIki_mustBirIki_dpoBirIki(yen, mustKontroluYapilsin);
            if (done.IsFailure) { return done.toFaturaIslemSonucu(); }

            // Product ids of all lines, without duplicates; with the promo warehouse in use this
            // list is narrowed at 213 before the warehouse checks.
            List<string> listeUid_Urun = yen.lstKalems.Select(bir => bir.Id_Urun).Distinct().ToList();

            // Promo product ids are taken from the same lines, so each of them also appears in
            // listeUid_Urun.
            List<string> listeUid_Urun_promo = yen.lstKalems.Where(bir => bir.IsPromo).Select(bir => bir.Id_Urun).Distinct().ToList();

            if (listeUid_Urun.isVarElemanBunda())
            {
                // Each product is passed to _OrtakKontrol_Urun with true, and every failing id is
                // collected so the error lists all of them at once.
                List<string> hatalilar = listeUid_Urun.Where(bir => (Isl_Zrf._OrtakKontrol_Urun(bir, true)).IsFailure).ToList();
                if (hatalilar.isVarElemanBunda())
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_izinYokTerminal_buUrune).toFaturaIslemSonucu().fnSet_HataliUrunleri(hatalilar);
                }
            }
            bool isPromo_Otomatik = buDesc.isPromo_OtomatikOlabilir && (OrtElzNonStatic.Instance.FakturaUmumy_PromoOtomatikVerilsin);
            // Promo products go through the same terminal check when automatic promos are not in
            // effect, that is when the type cannot carry automatic promos or the global setting is
            // off.
            if (listeUid_Urun_promo.isVarElemanBunda() && (!isPromo_Otomatik))
            {
                List<string> hatalilar = listeUid_Urun_promo.Where(bir => (Isl_Zrf._OrtakKontrol_Urun(bir, true)).IsFailure).ToList();
                if (hatalilar.isVarElemanBunda())
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_izinYokTerminal_buUrune).toFaturaIslemSonucu().fnSet_HataliUrunleri(hatalilar);
                }
            }

            List<string> hepsiUrnler = new List<string>();
            if (listeUid_Urun.isVarElemanBunda()) { hepsiUrnler.AddRange(listeUid_Urun); }
            if (listeUid_Urun_promo.isVarElemanBunda()) { hepsiUrnler.AddRange(listeUid_Urun_promo); }
            if (hepsiUrnler.isVarElemanBunda())
            {
                // Duplicates are removed because a promo product is added from both lists.
                hepsiUrnler = hepsiUrnler.Distinct().ToList();

                // On failure the tag of the returned result holds the offending ids, and they are
                // passed on as the faulty products of the error.
                _IslemSonucu barlag = Isl_Urunler.AreAllUrunsAdetiTipliUrun(hepsiUrnler);
                if (barlag.IsFailure)
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_olamazFaturadaAdiUrundenBaskasi)
                        .toFaturaIslemSonucu().fnSet_HataliUrunleri(barlag.fnGetTag<List<string>>());
                }
            }

            // Her depoda hangi urunlere izin olmasi gerektigi
            List<Ikili<string, List<string>>> lstDepoUrunleri = new List<Ikili<string, List<string>>>();
            // With a promo warehouse and promo lines, promo products are checked against the promo
            // warehouse and only non-promo products against the invoice warehouses. For example,
            // normal A and promo B give promo warehouse [B] and depo1 [A]; without a promo
            // warehouse, depo1 is checked for [A, B].
            if (OrtElz.hasPromoDepo && listeUid_Urun_promo.isVarElemanBunda())
            {
                listeUid_Urun = yen.lstKalems.Where(bir => !bir.IsPromo).Select(bir => bir.Id_Urun).Distinct().ToList();
                lstDepoUrunleri.Add(new Ikili<string, List<string>>(Kesh.AyarBu.promoAmbaryId, listeUid_Urun_promo));
            }
            // Only the warehouse sides the descriptor declares are checked; a type with neither
            // side adds no pair, and the loop below then does nothing.
            if (buDesc.depoDan != null)
            {
                lstDepoUrunleri.Add(new Ikili<string, List<string>>(yen.id_depo1, listeUid_Urun));
            }
            if (buDesc.depoYa != null)
            {
                lstDepoUrunleri.Add(new Ikili<string, List<string>>(yen.id_depo2, listeUid_Urun));
            }

            foreach (var depoBir in lstDepoUrunleri)
            {
                Depo _dpo = HelperJson.DerinKopyaJson(Kesh.Get.Tek<Depo>(depoBir.Key));
                // Lists every product this warehouse has no permission for, and the error message
                // names the warehouse in brackets.
                List<string> hatalilar = depoBir.Value.Where(uno_urun => !_dpo.ayrIzin_Urun.isVarIzinBuna(uno_urun)).ToList();
                if (hatalilar.isVarElemanBunda())
                {
                    return _IslemSonucu.fnCiktiHata(
                        enYazilar.zarf_buUruneBuAmbardaRugsatYok.Anx_SPC() + OrtElz.inBrackets(_dpo.I_sluj_Adi.SafeString()))
                        .toFaturaIslemSonucu().fnSet_HataliUrunleri(hatalilar);
                }
            }

            return done; // Succesfull outcome
        }

        /// <summary>
        /// Zarfi kontrol eder bir sorun varsa hatayi firlatir. Burasi sadece burada
        /// yapilacak temel kontrolleri yapar o yuzden private
        /// </summary>
        /// <param name="zrf">Zarf envelope object</param>
        static _IslemSonucu doCheck_01(y_Zarf zrf)
        {
            // Checks each invoice on its own first, and a failure there carries that invoice; the
            // envelope-wide consistency checks come only after all invoices pass. Customer
            // permission is not checked here (false), since doCheck_02 handles it.
            List<Fatura> lstFats = zrf.lst_fatura;

            foreach (var buFat in lstFats)
            {
                Desc.descFatura buDesc = Desc.GiveDescription.fnDescFat(buFat.Tipi);

                _IslemSonucu done = buDesc._KontrolEtFaturayi_hspBirIki_mustBirIki_dpoBirIki(buFat, false);
                if (done.IsFailure) { return done.toFaturaIslemSonucu().fnSet_ZrfIslemindeHataliFatura(buFat); }

                // Types that cannot be paid in cash are forced to Veresiye before the payment type
                // consistency check at 293, so the check sees the forced value.
                if (!buDesc.isNakitOdenebilir)
                {
                    buFat.odemeTipi = YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye);
                    // zorunlu veresiye yapiyoruz.
                }

                if (buFat.sluj_isFarkliWalyutalar)
                {
                    if (!OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_WalyutaKursuny)
                    {
                        // Without permission to change the rate, the invoice's rate has to equal
                        // the current rate from IdSluj.Walyuta to the book currency exactly; any
                        // decimal difference fails, with no tolerance.
                        var valikiValikiRate = Kesh.walyuta_baska.verConversionRate(OrtElz.IdSluj.Walyuta, buFat.sluj_id_walyuta_defter);
                        if (valikiValikiRate != buFat.conversionRateWalyuta)
                        {
                            return OrtElz.fnCiktiHata(enYazilar.zarf_fatWalyutaKursyUytgemeliDal)
                                .toFaturaIslemSonucu().fnSet_ZrfIslemindeHataliFatura(buFat);
                        }
                    }
                }

                // Drops lines whose main or extra quantity is zero. ToList copies the matches
                // first, so removing from lstKalems does not change the sequence being enumerated.
                buFat.lstKalems.Where(bir => ((bir.esasOlc_SayisiToplam == 0) || (bir.ekOlcu_Sayisi == 0)))
                    .ToList().ForEach(bir => { buFat.lstKalems.Remove(bir); });
                // Runs after the zero lines are gone, so only quantities below zero reach this
                // rejection.
                if (buFat.lstKalems.Where(bir => bir.esasOlc_SayisiToplam < 0).FirstOrDefault() != null)
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHicKalemSayisi0danKucukOlmayacak)
                        .toFaturaIslemSonucu().fnSet_ZrfIslemindeHataliFatura(buFat);
                }
                // A negative unit price or a negative line total fails the invoice.
                if (buFat.lstKalems.Where(bir => (bir.esasOlc_FiyatBiri < 0) || (bir.Fiyat_Toplam < 0)).FirstOrDefault() != null)
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHicKalemToplami0danKucukOlmayacak)
                        .toFaturaIslemSonucu().fnSet_ZrfIslemindeHataliFatura(buFat);
                }
            }

            // Each field must have exactly one distinct value across all invoices. For example,
            // two invoices with depo1 X and Y give a count of 2 and fail. An empty list gives a
            // count of 0 and fails at the type check.
            if (lstFats.Select(bir => bir.Tipi).Distinct().Count() != 1)
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHepsiAyniTipOlacak);
            }
            if (lstFats.Select(bir => bir.odemeTipi).Distinct().Count() != 1)
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHepsiAyniOdemeTipOlacak);
            }
            if (lstFats.Select(bir => bir.id_defter).Distinct().Count() != 1)
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHepsiAyniHesapOlacak);
            }
            if (lstFats.Select(bir => bir.id_depo1).Distinct().Count() != 1)
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHepsiAyniDepo1Olacak);
            }
            if (lstFats.Select(bir => bir.id_depo2).Distinct().Count() != 1)
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHepsiAyniDepo2Olacak);
            }

            return _IslemSonucu.verOlumluCevap(); // success
        }

        /// <summary>
        /// Draft and final saves share the structural checks: descriptor, line count, promo
        /// pricing, non-negative values, the sum and promo flags. Only final saves go on to
        /// permissions, payment handling, promos, discounts, prices and zero prices.
        /// </summary>
        static _IslemSonucu doCheck_02(y_Zarf zrf, List<string> hints, bool is_for_draft = false)
        {
            // Using the first invoice is valid because doCheck_01 has already made sure every
            // invoice has the same type.
            Desc.descFatura dcs = Desc.GiveDescription.fnDescFat(zrf.lst_fatura[0].Tipi);
            enFatTipi valikiTip = (enFatTipi)zrf.lst_fatura[0].Tipi;

            bool mustKontroluYapilsin = true;
            if (is_for_draft && (!OrtElz.terminalCur.izinler_Fatura.izin_garalamaEkle_depoHesapMustIzinKontroluYapilsin))
            {
                mustKontroluYapilsin = false; // Draftta kullanici hatali secse bile iskelet olabilir diye izin veriyorum.
            }

            // A null hints becomes a new local list, so hints added in this call are not seen by
            // the caller.
            if (hints == null) { hints = new List<string>(); }

            foreach (var buFat in zrf.lst_fatura)
            {
                // The second descriptor call at 470 repeats the check with customer permission
                // always on, for final saves only.
                _IslemSonucu done = dcs._KontrolEtFaturayi_hspBirIki_mustBirIki_dpoBirIki(buFat, mustKontroluYapilsin);
                if (done.IsFailure) { return done; }
                if (buFat.lstKalems.isYokElemanBunda())
                {
                    return OrtElz.fnCiktiHata(enYazilar.invoice_invoiceHasToHaveAtLeastOneLineItem);
                }

                // Promo lines lose their discount and undiscounted unit price before fnInvoiceSum
                // runs, so the sum sees these zeroed values.
                buFat.lstKalems.Where(bir => bir.IsPromo).ToList().ForEach(bir =>
                {
                    bir.iskonto = 0; bir.esasOlc_FiyatBiri_Iskosuz = 0;
                });

                if (buFat.lstKalems.Any(bir => bir.Fiyat_Toplam < 0))
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHicKalemToplami0danKucukOlmayacak);
                }
                if (buFat.lstKalems.Any(bir => bir.esasOlc_SayisiToplam < 0))
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHicKalemSayisi0danKucukOlmayacak);
                }
                // Totals are recalculated from the lines here, so the ToplamPara check below and
                // every later check read the fresh value.
                clsCalcZarf.fnInvoiceSum(buFat);
                if (buFat.ToplamPara < 0) { return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatToplami0danKucukOlamaz); }

                // The line list is not empty here (checked at 330), so All returns true only when
                // every line really is a promo.
                if (buFat.lstKalems.All(bir => bir.IsPromo))
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatSadecePromodanOlusamaz);
                }

                // A line marked as promo must refer to a product whose own card is flagged
                // IsPromo.
                if (buFat.lstKalems.Where(bir => bir.IsPromo).Any(bir => !bir.slujUrunBu.IsPromo))
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatPromoOlarakVerilenUrunKartindaPtickaGoylanBolmaly);
                }

                // A final save of an invoice that already has an id needs permission to re-add
                // existing invoices; drafts and invoices without an id skip this check.
                if ((!is_for_draft) && (!OrtElz.izFat.izin_VarOlanFaturayiYenidenEkleyebilir) && (!OrtElz.isNoId(buFat.Id)))
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatVarOlanFaturayiEditYaparakYenidenEklemeyeIzninizYok);
                }

                if (!is_for_draft)
                {
                    // Customer copy taken for the cash-sale rule at 460.
                    Kontragent mstr = Kesh.Get.Kopyasi<Kontragent>(buFat.id_must1);

                    if (!OrtElz.terminalCur.izinler_Fatura.ayrIzinFatTipi.isVarIzinBuna(buFat.Tipi))
                    {
                        return OrtElz.fnCiktiHata(enYazilar.UI_Frm_Fat_TerminalBuFaturaTipiniOlusturamaz);
                    }

                    // The payment type permission applies only to cash-payable types; any other
                    // type is forced to Veresiye without a permission check.
                    if (dcs.isNakitOdenebilir)
                    {
                        if (!OrtElz.terminalCur.izinler_Fatura.ayrIzinOdemeTipi.isVarIzinBuna(buFat.odemeTipi))
                        {
                            return OrtElz.fnCiktiHata(enYazilar.UI_Frm_Fat_TerminalBuOdemeTipiniOlusturamaz);
                        }
                    }
                    else
                    {
                        buFat.odemeTipi = YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye);
                    }

                    // The change is reset on every run and is set again below only for an overpaid
                    // cash invoice, so a stale value never survives.
                    buFat.gaytargy = 0;
                    if (dcs.isNakitOdenebilir)
                    {
                        // A negative received amount is clamped to 0 before the payment type rules
                        // below run.
                        if (buFat.sluj_AlinanPara < 0) { buFat.sluj_AlinanPara = 0; }

                        if (buFat.odemeTipi != YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye))
                        {
                            if (buFat.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Nakit))
                            {
                                if (buFat.sluj_AlinanPara >= buFat.ToplamPara)
                                {
                                    // Caps the received amount at 1000 times the total. For
                                    // example, a total of 80 allows up to 80000, and a total of 0
                                    // rejects any positive amount.
                                    if (buFat.sluj_AlinanPara > (buFat.ToplamPara * 1000))
                                    {
                                        return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatAlinanParaZarfToplamindan1000katdanDahaFazlaOlamaz);
                                    }

                                    // Change is the overpayment; for example, 100 received on an
                                    // 80 total gives 20.
                                    buFat.gaytargy = buFat.sluj_AlinanPara - buFat.ToplamPara;
                                }
                            }
                            else if (buFat.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Parca))
                            {
                                // A partial payment must be above zero and below the total. For
                                // example, with a total of 80, 30 passes, while 80 or 0 fails.
                                if (buFat.sluj_AlinanPara >= buFat.ToplamPara)
                                {
                                    return OrtElz.fnCiktiHata(enYazilar.UI_Frm_Fat_ParcaOdemedeAlinanParaToplamParadanAzOlmali);
                                }

                                if (buFat.sluj_AlinanPara <= 0)
                                {
                                    return OrtElz.fnCiktiHata(enYazilar.UI_Frm_Fat_AlinanPara0danBuyukOlmali);
                                }
                            }
                        }
                    }

                    // Promo lines need a type that allows normal promos. Unless automatic promos
                    // are in effect, they also need the manual promo permission for the sales side
                    // or the purchase side; other types keep false and fail.
                    if (buFat.lstKalems.Any(bir => bir.IsPromo))
                    {
                        if (!dcs.isPromo_NormalOlabilir)
                        {
                            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatBuTipdePromoOlamaz);
                        }
                        if (!((dcs.isPromo_OtomatikOlabilir) && (OrtElzNonStatic.Instance.FakturaUmumy_PromoOtomatikVerilsin)))
                        {
                            bool is_manually_izinOlmali = false;
                            if ((valikiTip == enFatTipi.CIKAN_SATILAN) ||
                                (valikiTip == enFatTipi.CIKAN_IADEEDILEN))
                            {
                                is_manually_izinOlmali = OrtElz.terminalCur.izinler_Fatura.izin_PromoyaIzinVarManually_Satisda;
                            }
                            else if ((valikiTip == enFatTipi.GIREN_SATINALINAN) ||
                                (valikiTip == enFatTipi.GIREN_IADEEDILEN))
                            {
                                is_manually_izinOlmali = OrtElz.terminalCur.izinler_Fatura.izin_PromoyaIzinVarManually_Alisda;
                            }

                            if (!is_manually_izinOlmali)
                            {
                                return _IslemSonucu.fnCiktiHata(klYazi.FatTipi(valikiTip, false).Anx_CLN() + enYazilar.zarf_fatBuTipFaturadaManualPromoyaIzninizYok.ToYazi());
                            }
                        }
                        else
                        {
                            // With automatic promos in effect the lines are accepted, and the hint
                            // records that this invoice went the automatic way.
                            hints.fnAddHint(Hint.Invoice_WasAutoPromo);
                        }
                    }

                    // Without discount permission, any nonzero discount fails, on the invoice or
                    // on a line. Promo line discounts were already zeroed at 337, so those lines
                    // cannot cause this failure.
                    if (!OrtElz.izFat.izin_Degistirebilir_Iskontolari)
                    {
                        if ((buFat.iskonto != 0) || buFat.lstKalems.Any(bir => bir.iskonto != 0))
                        {
                            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatManualIskoyaIzninizYok);
                        }
                    }

                    // When the setting isMusterilereNakitSatilamaz is on, a cash sale passes only
                    // if the customer is flagged isSadeceNakitSatinAlabilir.
                    if ((buFat.Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN)) &&
                        (buFat.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Nakit)) &&
                        (Kesh.AyarBu.isMusterilereNakitSatilamaz) &&
                        (mstr.isSadeceNakitSatinAlabilir == false)
                        )
                    {
                        return OrtElz.fnCiktiHata(enYazilar.UI_Frm_Fat_BuMusteriyeNakitSatisYapilamaz);
                    }

                    // Hesap, Must ve Depo izinlerini kontrol et
                    done = dcs._KontrolEtFaturayi_hspBirIki_mustBirIki_dpoBirIki(buFat, true);
                    if (done.IsFailure) { return done; }

                    // Runs only when the type checks product prices and the terminal cannot change
                    // them. Each non-promo line gets a list of acceptable prices, and its
                    // undiscounted unit price must fall in the range around one of them. Failures
                    // from all lines are gathered into one error.
                    if (dcs.isUrunFiyatiKontroluYapiliyor && (!OrtElz.izFat.izin_Degistirebilir_UrunFiyatini))
                    {
                        List<string> lstStrHatalilar = new List<string>();
                        // Tolerance used below only when the invoice currency differs from the
                        // book's.
                        decimal deltaToIgnore = Kesh.AyarBu.cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli;

                        foreach (var birAdet in buFat.lstKalems)
                        {
                            if (birAdet.IsPromo) { continue; }

                            List<decimal> lstBolmalyFiyatlar = new List<decimal>();

                            // An undiscounted line is compared with the customer-specific
                            // undiscounted price; a discounted line is compared with the base
                            // price for the invoice type at 513.
                            if (birAdet.iskonto == 0)
                            {
                                decimal? oFyt = Isl_Urunler.verUrunFiyatini_Iskosuz(valikiTip, buFat.id_must1, birAdet.Id_Urun,
                                    out bool isDepoyaOzelFiyat
                                    );
                                // A missing price becomes 0, so such a line passes only at price 0
                                // unless one of the extra prices below is added.
                                if (oFyt == null) { oFyt = 0; }

                                lstBolmalyFiyatlar.Add(oFyt.Value);

                                // Yetki olmasa bile ana alis ve minimum satis fiyatina satilabilir
                                if (!isDepoyaOzelFiyat)
                                {
                                    // For sales, the terminal may also allow the base purchase
                                    // price or the minimum sale price even without price
                                    // permission. A price is added only if it is positive and not
                                    // already in the list, and for undiscounted lines only when
                                    // the price is not warehouse-specific.
                                    if (dcs.FaturaTipi == enFatTipi.CIKAN_SATILAN)
                                    {
                                        if (OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToAnaAlisFiyatina)
                                        {
                                            decimal idlrmez = Isl_Urunler.verTemelFiyati_anaDovuzde(enUrunHangiFiyati.temel_alis_fiyati, birAdet.Id_Urun);
                                            if (idlrmez > 0) { if (!lstBolmalyFiyatlar.Contains(idlrmez)) { lstBolmalyFiyatlar.Add(idlrmez); } }
                                        }
                                        if (OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToMinimumSatisFiyatina)
                                        {
                                            decimal idlrmez = Isl_Urunler.verTemelFiyati_anaDovuzde(enUrunHangiFiyati.minimum_satis_fiyati, birAdet.Id_Urun);
                                            if (idlrmez > 0) { if (!lstBolmalyFiyatlar.Contains(idlrmez)) { lstBolmalyFiyatlar.Add(idlrmez); } }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                decimal _hailede = Isl_Urunler.verTemelFiyati_anaDovuzde(valikiTip, birAdet.Id_Urun);
                                lstBolmalyFiyatlar.Add(_hailede);

                                if (dcs.FaturaTipi == enFatTipi.CIKAN_SATILAN)
                                {
                                    if (OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToAnaAlisFiyatina)
                                    {
                                        decimal idlrmez = Isl_Urunler.verTemelFiyati_anaDovuzde(enUrunHangiFiyati.temel_alis_fiyati, birAdet.Id_Urun);
                                        if (idlrmez > 0) { if (!lstBolmalyFiyatlar.Contains(idlrmez)) { lstBolmalyFiyatlar.Add(idlrmez); } }
                                    }
                                    if (OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToMinimumSatisFiyatina)
                                    {
                                        decimal idlrmez = Isl_Urunler.verTemelFiyati_anaDovuzde(enUrunHangiFiyati.minimum_satis_fiyati, birAdet.Id_Urun);
                                        if (idlrmez > 0) { if (!lstBolmalyFiyatlar.Contains(idlrmez)) { lstBolmalyFiyatlar.Add(idlrmez); } }
                                    }
                                }
                            }

                            // With different currencies the range is price minus delta to price
                            // plus delta, converted with the invoice rate; the lower bound keeps
                            // the price itself when the price is not above delta. For example, 10
                            // with delta 0.05 gives 9.95 to 10.05, and 0.03 gives 0.03 to 0.08.
                            // With the same currency both bounds are the price rounded to 4
                            // places.
                            if (!lstBolmalyFiyatlar.Any(bolmalyBaha =>
                            {
                                decimal bolmalyBaha_altlimit = bolmalyBaha;
                                decimal bolmalyBaha_ustLimit = bolmalyBaha;
                                if (buFat.sluj_isFarkliWalyutalar)
                                {
                                    if (bolmalyBaha > deltaToIgnore)
                                    {
                                        bolmalyBaha_altlimit = bolmalyBaha - deltaToIgnore;
                                    }
                                    bolmalyBaha_ustLimit = bolmalyBaha + deltaToIgnore;

                                    bolmalyBaha_altlimit = Isl_Urunler.verWalyutadakyBahasyny(bolmalyBaha_altlimit, buFat.conversionRateWalyuta);
                                    bolmalyBaha_ustLimit = Isl_Urunler.verWalyutadakyBahasyny(bolmalyBaha_ustLimit, buFat.conversionRateWalyuta);
                                }
                                else
                                {
                                    bolmalyBaha_altlimit = YrdStrFormat.fnRoundTheNumber(bolmalyBaha_altlimit, 4);
                                    bolmalyBaha_ustLimit = YrdStrFormat.fnRoundTheNumber(bolmalyBaha_ustLimit, 4);
                                }
                                return ((birAdet.esasOlc_FiyatBiri_Iskosuz >= bolmalyBaha_altlimit) &&
                                    (birAdet.esasOlc_FiyatBiri_Iskosuz <= bolmalyBaha_ustLimit));
                            }))
                            {
                                // Only the first acceptable price is shown in the message: the
                                // list price or the base price added first.
                                var blgnBaha = YrdStrFormat.ParayiFormatla(lstBolmalyFiyatlar.First());
                                var kendiCumlesi = Kesh.Get._iSlujAdi<Urun>(birAdet.Id_Urun).Anx_CLN()
                                    + enYazilar.zarf_fatUrunBolmalyBaha.formatla(blgnBaha);
                                lstStrHatalilar.Add(kendiCumlesi);
                            }
                        }

                        if (lstStrHatalilar.isVarElemanBunda())
                        {
                            return _IslemSonucu.fnCiktiHata(
                                enYazilar.invoice_lineitem_youHaveNoPermissionToModifySalePrice.Anx_CLN().Anx_NL() + lstStrHatalilar.BirlestirToString(OrtElz.NEWLINE)
                                );
                        }
                    }

                    // A zero or negative price on a non-promo line needs the zero-price permission
                    // for sales or for purchases; other invoice types pass with such prices.
                    if (buFat.lstKalems.Where(bir => (!bir.IsPromo)).Any(bir => (bir.esasOlc_FiyatBiri <= 0)))
                    {
                        if (
                            (buFat.Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN)) &&
                            (!OrtElz.terminalCur.izinler_Genel.izin_baska_Urun_0_a_Satilabilir)
                            )
                        {
                            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatUrun0danSatilamaz);
                        }
                        if (
                            (buFat.Tipi == YrdStrFormat.Degeri(enFatTipi.GIREN_SATINALINAN)) &&
                            (!OrtElz.terminalCur.izinler_Genel.izin_baska_Urun_0_dan_SatinAlinabilir)
                            )
                        {
                            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatUrun0danAlinamaz);
                        }
                    }
                }
            }
            return _IslemSonucu.verOlumluCevap(); // success
        }

        /// <summary>
        /// Sadece nakit satin alabilen musterilere nakit disi satis yapilip yapilmadigini kontrol eder.
        /// </summary>
        /// <param name="zrf"></param>
        static async Task<_IslemSonucu> doCheck_onlyCashPaymentCustomers(y_Zarf zrf, List<string> hints)
        {
            // Applies only to non-cash sales. Invoices for customers flagged as cash-only are
            // collected and either rejected, or checked against the customer's balance when the
            // setting allows credit up to that balance. A permission can turn the rejection into a
            // warning for each invoice.
            List<Fatura> lstFats = zrf.lst_fatura;
            Fatura ilkFat = lstFats.First();
            Desc.descFatura intDnsAlandaDurumKopXV = Desc.GiveDescription.fnDescFat(ilkFat.Tipi);
            // Payment type is read from the first invoice, since doCheck_01 ensures it is the same
            // on all.
            enFatTipi_Odemenin intDnsOdemen123 = (enFatTipi_Odemenin)ilkFat.odemeTipi;

            // One error object is built up front and reused for every warning and for the final
            // rejection.
            _Fatura_IslemSonucu hataSadeceNakit = OrtElz.fnCiktiHata(enYazilar.UI_Frm_Fat_BuMusteriyeSadeceNakitSatisYapilabilir).toFaturaIslemSonucu();

            if ((intDnsAlandaDurumKopXV.FaturaTipi == enFatTipi.CIKAN_SATILAN) &&
                (intDnsOdemen123 != enFatTipi_Odemenin.Nakit)
                )
            {
                // Each customer is looked up once, and only those flagged
                // isSadeceNakitSatinAlabilir are kept.
                List<string> must_sadecenakit = lstFats.Select(bir => bir.id_must1).Distinct()
                    .Where(bir => Kesh.Get.Tek<Kontragent>(bir).isSadeceNakitSatinAlabilir).ToList();
                if (must_sadecenakit.isVarElemanBunda())
                {
                    try
                    {
                        List<Fatura> ffffvv =
                            lstFats.Where(bir => must_sadecenakit.Contains(bir.id_must1)).ToList();
                        List<Fatura> bilinehyle = new List<Fatura>();

                        // Balances come from fnHesapla_Sin_Harekets with no end date limit. An
                        // invoice fails when the customer's balance is below the amount put on
                        // credit, which is the total minus the received amount for Parca. For
                        // example, balance 100, total 150 and received 60 gives 90 and passes; a
                        // total of 200 gives 140 and fails.
                        if (Kesh.AyarBu.isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir)
                        {
                            // One book is enough for the report because all invoices share the
                            // first invoice's book.
                            var _rMusts = _rprMust_Kop.fnHesapla_Sin_Harekets(
                                new _rprMust_Kop._rprMust_Kop_HesaplaParams()
                                {
                                    lst_defter = ffffvv.First().id_defter.fnTekObjeListeHalinde(),
                                    buTarihSonunda = DateTime.MaxValue,
                                    lst_must = must_sadecenakit,
                                    isGenelHesabiEtklimeyenlerHesaplansin = true,

                                });

                            foreach (Fatura ffv in ffffvv)
                            {
                                decimal mstDrms = 0;
                                // A customer missing from the report counts as balance 0, so any
                                // positive credit amount fails.
                                if (_rMusts.TryGetValue(ffv.id_must1, out _rprMust_Kop rprMstKop))
                                {
                                    mstDrms = rprMstKop.fnVerDurumu(ffv.id_defter);
                                }

                                decimal buSatisiVeresiyeYapTut = ffv.ToplamPara;
                                if (intDnsOdemen123 == enFatTipi_Odemenin.Parca)
                                {
                                    buSatisiVeresiyeYapTut = buSatisiVeresiyeYapTut - ffv.sluj_AlinanPara;
                                }

                                if (mstDrms < buSatisiVeresiyeYapTut)
                                {
                                    bilinehyle.Add(ffv);
                                }
                            }
                        }
                        else
                        {
                            bilinehyle = ffffvv;
                        }

                        if (bilinehyle.isVarElemanBunda())
                        {
                            // With warning permission, each failing invoice is checked with
                            // wasHaltProcessingSelected; stopping returns a halting result naming
                            // that invoice, and continuing adds a hint for each invoice.
                            if (OrtElz.terminalCur.izinler_Fatura.izin_YasakDegildeUyariOlsun_SadeceNakitSatilmaliMusteriyeVeresiyede)
                            {
                                foreach (var fatBir in bilinehyle)
                                {
                                    if (await hataSadeceNakit.wasHaltProcessingSelected())
                                    {
                                        hataSadeceNakit.fnSetNetijani(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin);
                                        return hataSadeceNakit.fnSet_ZrfIslemindeHataliFatura(fatBir);
                                    }

                                    hints.fnAddHint(Hint.Invoice_ContinueOnOnlyCashCustomers);
                                }
                                return _IslemSonucu.verOlumluCevap().toFaturaIslemSonucu();
                            }

                            // Without that permission the check fails outright, naming only the
                            // first failing invoice.
                            return hataSadeceNakit
                                .fnSet_ZrfIslemindeHataliFatura(bilinehyle.First());
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while computing balances becomes an ordinary error result
                        // with the exception message appended.
                        return _IslemSonucu.fnCiktiHata(
                            klYazi.hasaplamakBashartmady(enYazilar.common_balanceOfCustomerOrCustomers_generally) +
                            OrtElz.NOKTA + OrtElz.PROBEL + ex.Message
                            ).toFaturaIslemSonucu();
                    }
                }
            }

            return _IslemSonucu.verOlumluCevap().toFaturaIslemSonucu(); // success
        }

        /// <summary>
        /// Musterilerin bu hesaptaki durumunu ve hesap ile musteri limitlerini kontrol eder.
        /// </summary>
        /// <param name="zrf"></param>
        static async Task<_IslemSonucu> doCheck_mustBuHesapdakiDurumuUyarisiVeMustLimitiKontrolu(y_Zarf zrf, List<string> hints)
        {
            // Checks book and customer credit for invoices that reduce a mandatory customer
            // balance, but not cash sales. It compares the new amount with the book limit, then
            // the amount plus existing debts with the limit. Then it warns about each customer's
            // old debt, and blocks or warns on each customer limit.
            List<Fatura> lstFats = zrf.lst_fatura;

            if (lstFats.isYokElemanBunda())
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_innerHata_faturaListesiNull.ToYazi());
            }

            Fatura ilkFat = lstFats.First();
            string hesapId = ilkFat.id_defter;
            // Uses absolute totals, and for partial sales subtracts the cash parts built in
            // fnConstructEnvelope. For example, totals 100 and 50 with partial payments 30 and 20
            // give 150 - 50 = 100.
            decimal kodeksDktkNhapsttkFatlarToplami = lstFats.Sum(bir => Math.Abs(bir.ToplamPara));
            enFatTipi intDnsOdemen00 = (enFatTipi)ilkFat.Tipi;
            enFatTipi_Odemenin intDnsOdemen1 = (enFatTipi_Odemenin)ilkFat.odemeTipi;
            descFatura intDnsAlandaDurumKopXV = Desc.GiveDescription.fnDescFat(intDnsOdemen00);
            decimal rtClcBakzKot = ilkFat.conversionRateWalyuta;

            // Types where the customer is optional or not reduced by Subtract return success with
            // no limit check.
            if ((intDnsAlandaDurumKopXV.musteri == null) || (intDnsAlandaDurumKopXV.musteri.FieldGerekliligi != enGrk.Hokmany))
            {
                return _IslemSonucu.verOlumluCevap();
            }
            if (intDnsAlandaDurumKopXV.musteri.NasilEtkileniyor != enEtki.Subtract)
            {
                return _IslemSonucu.verOlumluCevap();
            }
            if ((intDnsOdemen00 == enFatTipi.CIKAN_SATILAN) && (intDnsOdemen1 == enFatTipi_Odemenin.Nakit))
            {
                return _IslemSonucu.verOlumluCevap();
            }

            // A negative book limit is treated as 0, and every limit check below requires a limit
            // above 0, so 0 means the book has no limit.
            decimal buHesapLimiti = Kesh.Get.Tek<Hesap>(hesapId).LimitiBorcda;
            if (buHesapLimiti < 0) { buHesapLimiti = 0; }

            string hesapAdi = Kesh.Get._iSlujAdi<Hesap>(hesapId).Anx_CLN() +
                enYazilar.UI_Frm_Fat_buDepderinInKopSuncaBergisiBolupBilyar.Anx_CLN() +
                YrdStrFormat.ParayiFormatla(buHesapLimiti, hesapId);
            string upto_fihJi = enYazilar.common_bookSingular.ToYazi().Anx_CLN() + Kesh.Get._name<Hesap>(hesapId);

            if ((intDnsOdemen00 == enFatTipi.CIKAN_SATILAN) && (intDnsOdemen1 == enFatTipi_Odemenin.Parca))
            {
                kodeksDktkNhapsttkFatlarToplami -= lstFats.Sum(bir => Math.Abs(bir.nakitYaParcaOdeme.Miktari));
                kodeksDktkNhapsttkFatlarToplami = Math.Abs(kodeksDktkNhapsttkFatlarToplami);
            }

            // The customer list must be non-empty, must not hold the no-id or service ids, and
            // every id must exist in the cache before balances are read.
            List<string> lstStr_mustIdleri = lstFats.Select(bir => bir.id_must1).Distinct().ToList();
            if (lstStr_mustIdleri.isYokElemanBunda())
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_innerHata_mustIdleriYokElemanBunda.ToYazi());
            }
            if (lstStr_mustIdleri.Contains(OrtElz.CouchNoId))
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_innerHata_mustIdleriContainsNoId.ToYazi());
            }
            if (lstStr_mustIdleri.Contains(OrtElz.IdSluj.Kontragent))
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_innerHata_mustIdleriContainsSlujId.ToYazi());
            }
            if (lstStr_mustIdleri.Any(bir => Kesh.Get.IsYok<Kontragent>(bir)))
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_innerHata_mustIdleriContainsNonExistentId.ToYazi());
            }

            // The new amount alone must not exceed the book limit; for example, a limit of 500
            // with an amount of 600 fails.
            if ((buHesapLimiti > 0) && (kodeksDktkNhapsttkFatlarToplami > 0))
            {
                // Defterin limiti var ve buraya veresiye satiliyor
                if (kodeksDktkNhapsttkFatlarToplami > buHesapLimiti)
                {
                    return _IslemSonucu.fnCiktiHata(hesapAdi + OrtElz.NEWLINE_DOUBLE +
                        enYazilar.UI_Frm_Fat_buDepdereBergiEdiljekBolyanSumma.ToYazi().Anx_CLN() +
                        YrdStrFormat.ParayiFormatla(kodeksDktkNhapsttkFatlarToplami, hesapId));
                }
            }

            Dictionary<string, decimal> dicDurums_BeforeIslemler = new Dictionary<string, decimal>();
            Dictionary<string, decimal> dicDurumsAfter_IslemlerImola = new Dictionary<string, decimal>();
            try
            {
                // Every customer is seeded with 0 first, so a customer the report leaves out still
                // has a key; the -= at 820 reads the key first and would throw
                // KeyNotFoundException without it.
                lstStr_mustIdleri.ForEach(idMustBir => { dicDurums_BeforeIslemler.Add(idMustBir, 0); });

                _rprMust_Kop.fnHesapla_Sin_Harekets(
                    new _rprMust_Kop._rprMust_Kop_HesaplaParams()
                    {
                        lst_defter = hesapId.fnTekObjeListeHalinde(),
                        buTarihSonunda = DateTime.MaxValue,
                        lst_must = lstStr_mustIdleri,
                        isGenelHesabiEtklimeyenlerHesaplansin = true,
                    }).ToList().ForEach(kvp =>
                    {
                        dicDurums_BeforeIslemler[kvp.Key] = kvp.Value.fnVerDurumu(hesapId);
                    });

                if (buHesapLimiti > 0)
                {
                    // Called without lst_must, so the debts summed here come from every balance
                    // the report returns for the book, not only from this envelope's customers.
                    var bnymBzmAlmBkyorm = _rprMust_Kop.fnHesapla_Sin_Harekets(
                        new _rprMust_Kop._rprMust_Kop_HesaplaParams()
                        {
                            lst_defter = hesapId.fnTekObjeListeHalinde(),
                            buTarihSonunda = DateTime.MaxValue,
                            isGenelHesabiEtklimeyenlerHesaplansin = true,
                        }).Select(bir => bir.Value.fnVerDurumu(hesapId));

                    var sadeceBorclu = bnymBzmAlmBkyorm.Where(bir => bir < 0);
                    decimal onceki_borc_miktari = sadeceBorclu.Sum();

                    // Existing debt counts at its absolute value. For example, a limit of 1000
                    // with debts -300 and -200 and a new amount of 600 gives 1100 and fails.
                    if (
                        kodeksDktkNhapsttkFatlarToplami + Math.Abs(onceki_borc_miktari) > buHesapLimiti
                        )
                    {
                        return _IslemSonucu.fnCiktiHata(hesapAdi.Anx_NL().Anx_NL() +
                        enYazilar.UI_Frm_Fat_buDepdereBergiEdiljekBolyanSumma.ToYazi().Anx_CLN() +
                        YrdStrFormat.ParayiFormatla(kodeksDktkNhapsttkFatlarToplami, hesapId).Anx_NL().Anx_NL() +
                        enYazilar.UI_Frm_Fat_buDepderinOndenBarBergisi.ToYazi().Anx_CLN() +
                        YrdStrFormat.ParayiFormatla(onceki_borc_miktari, hesapId));
                    }
                }

                // The after-balances start from a copy of the before-balances, so subtracting
                // invoice amounts below leaves the before values unchanged for the old debt
                // warning.
                dicDurumsAfter_IslemlerImola = HelperJson.DerinKopyaJson(dicDurums_BeforeIslemler);

                foreach (Fatura fat in lstFats)
                {
                    decimal benceEtkilenenMiktar = fat.ToplamPara;
                    if ((intDnsOdemen00 == enFatTipi.CIKAN_SATILAN) && (intDnsOdemen1 == enFatTipi_Odemenin.Parca))
                    {
                        benceEtkilenenMiktar -= fat.sluj_AlinanPara;
                    }

                    // Each invoice lowers its customer's balance by its total, or by total minus
                    // received for partial sales; for example, 50 minus a 120 invoice gives -70.
                    dicDurumsAfter_IslemlerImola[fat.id_must1] -= benceEtkilenenMiktar;
                }
            }
            catch (Exception ex)
            {
                return _IslemSonucu.fnCiktiHata(klYazi.hasaplamakBashartmady(enYazilar.common_balanceOfCustomerOrCustomers_generally) + OrtElz.NOKTA.Anx_SPC() + ex.Message);
            }

            List<string> lstStrBoncluMsgs = new List<string>();
            List<string> lstStrLimtinAsan = new List<string>();

            foreach (string tekMust_uid in lstStr_mustIdleri)
            {
                // A negative balance before this envelope produces a warning about old debt that
                // shows its absolute amount.
                decimal _hesab_must_coraklanmis = dicDurums_BeforeIslemler.fnGetVal(tekMust_uid, 0m);

                if (_hesab_must_coraklanmis < 0)
                {
                    string kendiCumlesi =
                        Kesh.Get._iSlujAdi<Kontragent>(tekMust_uid) +
                        OrtElz.NOKTA.Anx_SPC() +
                        enYazilar.zarf_eskidenBorcuVarUyarisi.formatla(
                            YrdStrFormat.ParayiFormatla(Math.Abs(_hesab_must_coraklanmis), ilkFat.id_defter));

                    lstStrBoncluMsgs.Add(kendiCumlesi);
                }

                // The after-balance is divided by the first invoice's conversion rate before the
                // limit check; Key true means over the limit, and Value holds the message.
                var carit = dicDurumsAfter_IslemlerImola.fnGetVal(tekMust_uid, 0m) / rtClcBakzKot;
                var kontroletMust_limit_Bor = Isl_KasaIslemi._Is_MustLimitiniAshiyor(tekMust_uid, carit);

                if (kontroletMust_limit_Bor.Key)
                {
                    // The terminal setting decides whether an over-limit customer blocks the save
                    // or only adds a warning and a hint.
                    if (OrtElz.terminalCur.izinler_Fatura.baska_LimitiniAsanMusterilereSatisYapilmasin)
                    {
                        lstStrLimtinAsan.Add(kontroletMust_limit_Bor.Value);
                    }
                    else
                    {
                        lstStrBoncluMsgs.Add(kontroletMust_limit_Bor.Value);
                        hints.fnAddHint(Hint.Invoice_ContinueOnCustomerLimit);
                    }
                }
            }

            // Blocking messages return a hard error before any warnings are shown.
            if (lstStrLimtinAsan.isVarElemanBunda())
            {
                return _IslemSonucu.fnCiktiHata(
                        upto_fihJi.Anx_NL().Anx_NL() +
                        lstStrLimtinAsan.BirlestirToString().Anx_NL() +
                        enYazilar.UI_Frm_Fat_limitiniGecenMustlereSatisYapilamaz.ToYazi()
                        );
            }

            // All warnings go into one message; a stop from wasHaltProcessingSelected returns the
            // special do-not-continue result, and otherwise the check passes.
            if (lstStrBoncluMsgs.isVarElemanBunda())
            {
                if (await _IslemSonucu.fnCiktiHata(
                             upto_fihJi.Anx_NL().Anx_NL() +
                             lstStrBoncluMsgs.BirlestirToString().Anx_NL() +
                             enYazilar.UI_Frm_Fat_fakturalarShondadaGosuhlsynmy.ToYazi()
                             ).wasHaltProcessingSelected())
                {
                    return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
                }
            }

            return _IslemSonucu.verOlumluCevap(); // success
        }

        /// <summary>
        /// Satis faturasinda minimum satis fiyatindan ucuz satilan ve sadece nakit satilabilen urunleri kontrol eder.
        /// </summary>
        /// <param name="zrf"></param>
        static async Task<_IslemSonucu> doCheck_minimumFiyatdanDahaUcuzSatilmakUzereOlanUrunler(y_Zarf zrf, List<string> hints)
        {
            // Applies only to sales. Non-cash sales of cash-only products fail outright, and that
            // check comes before the minimum price. Any line priced below its minimum, converted
            // to the invoice currency, is reported, and a permission can turn that report into a
            // warning.
            bool is_nakit;
            HashSet<string> onlyForCash = new HashSet<string>();
            decimal kursWalyuta;

            var lstFats = zrf.lst_fatura;
            var ilkFat = lstFats.First();
            kursWalyuta = ilkFat.conversionRateWalyuta;

            // Mixed types throw an exception here instead of returning an error result.
            if (lstFats.Select(bir => bir.Tipi).Distinct().Count() != 1)
            {
                throw new Exception(enYazilar.zarf_fatHepsiAyniTipOlacak.ToYazi());
            }

            if (ilkFat.Tipi != YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN))
            {
                return _IslemSonucu.verOlumluCevap();
            }

            is_nakit = (ilkFat.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Nakit));
            decimal deltaToIgnore = Kesh.AyarBu.cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli;

            var netije = new List<string>();

            // Non-promo lines from all invoices are checked together, so a product on several
            // lines can be added more than once; that is undone at 950.
            lstFats.SelectMany(bir => bir.lstKalems)
                .Where(bir => !bir.IsPromo)
                .ToList().ForEach(klm =>
                {
                    Urun buUrun = klm.slujUrunBu;
                    // Cash-only products are collected before the minimum price test, so the early
                    // return at 930 does not hide them.
                    if (!is_nakit)
                    {
                        if (buUrun.sluj_isCashSaleOnly == true)
                        {
                            onlyForCash.Add(klm.Id_Urun);
                        }
                    }

                    decimal blg = buUrun.slujFytMinimumStsAnaDovuzde;
                    // A missing or zero minimum price skips only this line, because the return
                    // leaves the lambda and not the method.
                    if (blg <= 0) { return; }

                    // Minimum price is converted with the first invoice's rate and rounded to 4
                    // places, and reduced by delta only for a different currency. For example, 10
                    // at rate 1.2 gives 12, or 11.95 with delta 0.05, so a line priced 11.90 is
                    // flagged.
                    decimal bltr = YrdStrFormat.fnRoundTheNumber(blg * kursWalyuta, 4);
                    if (ilkFat.sluj_isFarkliWalyutalar)
                    {
                        bltr -= deltaToIgnore;
                    }

                    if (bltr > klm.esasOlc_FiyatBiri)
                    {
                        netije.Add(klm.Id_Urun);
                    }
                });

            // The cash-only failure returns without any warning choice, before the minimum price
            // results are looked at.
            if (onlyForCash.isVarElemanBunda())
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_BuUrunlerSadeceNakitSatilabilir)
                    .toFaturaIslemSonucu().fnSet_HataliUrunleri(Kesh._Sirala(onlyForCash, neAraniyor.Urun));
            }

            netije = netije.Distinct().ToList();
            if (netije.isYokElemanBunda()) { return _IslemSonucu.verOlumluCevap(); }

            var barlag = OrtElz.fnCiktiHata(enYazilar.UI_Frm_Fat_UrunleriMinimumSatisFiyatdanUcuzSatilamaz)
                .toFaturaIslemSonucu().fnSet_HataliUrunleri(netije);

            // With warning permission, a stop sets the do-not-continue result; otherwise a hint is
            // added and success replaces the error.
            if (OrtElz.terminalCur.izinler_Fatura.izin_YasakDegildeUyariOlsun_Urun_MinimimumSatisdanUcuzSatisda)
            {
                if (await barlag.wasHaltProcessingSelected())
                {
                    barlag.fnSetNetijani(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin);
                }
                else
                {
                    hints.fnAddHint(Hint.Invoice_ContinueOnSaleLessThanMinimumPrice);
                    barlag = _IslemSonucu.verOlumluCevap().toFaturaIslemSonucu();
                }
            }

            return barlag;
        }

        /// <summary>
        /// Satis faturasinda alis fiyatindan ucuz satilan urunleri kontrol eder.
        /// </summary>
        /// <param name="zrf"></param>
        static async Task<_IslemSonucu> doCheck_giristenDahaUcuzSatilmakUzereOlanUrunler(y_Zarf zrf, List<string> hints)
        {
            // Applies only to sales, and only when the global setting forbids selling below cost.
            // Lines whose products allow it are left out. The reference price is either the
            // product card's base purchase price or the latest incoming price from
            // fnSonkyPrihodlar, converted and compared the same way as the minimum price.
            List<Fatura> lstFats = zrf.lst_fatura;
            var netije = new List<string>();

            Fatura ilkFat = lstFats.First();
            decimal kursWalyuta = ilkFat.conversionRateWalyuta;

            if (lstFats.Select(bir => bir.Tipi).Distinct().Count() != 1)
            {
                throw new Exception(enYazilar.zarf_fatHepsiAyniTipOlacak.ToYazi());
            }

            if (ilkFat.Tipi != YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN))
            {
                return _IslemSonucu.verOlumluCevap();
            }

            // A global setting turns the whole check off before any product is looked at.
            if (Kesh.AyarBu.isUrnsGiristenUcuzSatilabilir)
            {
                return _IslemSonucu.verOlumluCevap(); // ppl can sell their things cheaper than they bought anyway.
            }

            // Non-promo lines whose product does not allow selling below cost are kept; if none
            // remain the check passes.
            var _lstKalemsForBarlag = new List<FaturaKalemi>();
            lstFats.SelectMany(bir => bir.lstKalems)
                .Where(klm => !klm.IsPromo)
                .Where(bir => !Kesh.Get.Tek<Urun>(bir.Id_Urun).isGiristenUcuzSatilabilir)
                .ToList().ForEach(bir =>
                {
                    _lstKalemsForBarlag.Add(bir);
                });

            if (_lstKalemsForBarlag.isYokElemanBunda()) { return _IslemSonucu.verOlumluCevap(); }

            decimal deltaToIgnore = Kesh.AyarBu.cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli;

            // The setting picks the card purchase price; any other value uses the latest incoming
            // prices.
            if (Kesh.AyarBu.urnsGiristenUcuzSatilmaAyari == YrdStrFormat.Degeri(_enDahaUcuzSatylmasyn.urunKartiAlishFiyatindan))
            {
                foreach (var bir in _lstKalemsForBarlag)
                {
                    // A missing or zero purchase price skips the line.
                    decimal blg = Kesh.Get.Tek<Urun>(bir.Id_Urun).slujFytAlsTemelAnaDovuzde;
                    if (blg <= 0) { continue; }

                    // Same conversion as the minimum price check: rate, 4 places, minus delta when
                    // the currencies differ.
                    decimal bltr = YrdStrFormat.fnRoundTheNumber(blg * kursWalyuta, 4);
                    if (ilkFat.sluj_isFarkliWalyutalar)
                    {
                        bltr -= deltaToIgnore;
                    }
                    if (bltr > bir.esasOlc_FiyatBiri)
                    {
                        netije.Add(bir.Id_Urun);
                    }
                }
            }
            else
            {
                Dictionary<string, decimal> dicHesaplananyan = new Dictionary<string, decimal>();

                List<string> hepsiUids_urunler = _lstKalemsForBarlag.Select(bir => bir.Id_Urun).Distinct().ToList();
                if (hepsiUids_urunler.isVarElemanBunda())
                {
                    // Fetched once for all distinct products; a failure is returned as is.
                    _IslemSonucu barlmana = await YerliDb.GetBy.fnSonkyPrihodlar(hepsiUids_urunler);
                    if (barlmana.IsFailure) { return barlmana; }

                    dicHesaplananyan = barlmana.fnGetTag<Dictionary<string, decimal>>();
                }

                foreach (var bir in _lstKalemsForBarlag)
                {
                    // Products with no latest incoming price are skipped, so they can never fail
                    // this check.
                    if (!dicHesaplananyan.ContainsKey(bir.Id_Urun)) { continue; }

                    decimal bltr = YrdStrFormat.fnRoundTheNumber(dicHesaplananyan[bir.Id_Urun] * kursWalyuta, 4);
                    if (ilkFat.sluj_isFarkliWalyutalar)
                    {
                        bltr -= deltaToIgnore;
                    }
                    if (bltr > bir.esasOlc_FiyatBiri)
                    {
                        netije.Add(bir.Id_Urun);
                    }
                }
            }

            // Duplicates from several lines of the same product are removed before reporting.
            netije = netije.Distinct().ToList();
            if (netije.isYokElemanBunda()) { return _IslemSonucu.verOlumluCevap(); }

            var barlag = OrtElz.fnCiktiHata(enYazilar.UI_Frm_Fat_UrunleriAlisFiyatdanUcuzSatilamaz)
                .toFaturaIslemSonucu().fnSet_HataliUrunleri(netije);

            // Same warning pattern as the minimum price check, with its own permission and hint.
            if (OrtElz.terminalCur.izinler_Fatura.izin_YasakDegildeUyariOlsun_Urun_UcuzSatisda)
            {
                if (await barlag.wasHaltProcessingSelected())
                {
                    barlag.fnSetNetijani(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin);
                }
                else
                {
                    hints.fnAddHint(Hint.Invoice_ContinueOnCheaperSale);
                    barlag = _IslemSonucu.verOlumluCevap().toFaturaIslemSonucu();
                }
            }

            return barlag;
        }

        public static async Task<_IslemSonucu> isEnough_depodaUrun
            (y_Zarf buZarf, bool isYanlisOlarakIsaretleniyor, List<string> hints)
        {
            // The stock check is skipped entirely when the setting turns it off.
            if (Kesh.AyarBu.isFaturadaDepoKontroluYapilmasin) { return _IslemSonucu.verOlumluCevap(); }

            _IslemSonucu barlag = _IslemSonucu.verOlumluCevap();
            _Fatura_IslemSonucu hsptFzldu;

            // Reads the first invoice only, relying on all invoices sharing type and warehouses.
            Fatura ilkFat = buZarf.lst_fatura.First();
            descFatura dsssc = Desc.GiveDescription.fnDescFat(ilkFat.Tipi);
            string uid_dpo = ilkFat.id_depo1;
            string uid_dpyo = OrtElz.CouchNoId;
            bool izleyenMane = true;

            if (!dsssc.isDepoyuEtkileyenTip)
            {
                return _IslemSonucu.verOlumluCevap();
            }

            // Effects of both warehouse sides, reversed when the envelope is being marked as
            // wrong. If neither side subtracts, no stock can run short and the method returns
            // success.
            enEtki etStmebpln = dsssc.depoDan.NasilEtkileniyor();
            enEtki mZbdn0991 = dsssc.depoYa.NasilEtkileniyor();
            if (isYanlisOlarakIsaretleniyor)
            {
                etStmebpln = Desc.GiveDescription.fnVerTersini(etStmebpln);
                mZbdn0991 = Desc.GiveDescription.fnVerTersini(mZbdn0991);
            }

            if ((etStmebpln != enEtki.Subtract) && (mZbdn0991 != enEtki.Subtract)) { return _IslemSonucu.verOlumluCevap(); }

            // Stock is read from depo1 by default and from depo2 when depo2 subtracts. In that
            // case promo stock is not checked separately, because izleyenMane is false.
            if (mZbdn0991 == enEtki.Subtract)
            {
                uid_dpo = ilkFat.id_depo2;
                izleyenMane = false;
            }

            // When reversing, promo stock comes from the envelope's recorded promo warehouse.
            // Otherwise the global promo warehouse is used if it exists, and the first warehouse's
            // own promo warehouse replaces it when doUsePromoWarehouseIfExists is on.
            if (buZarf.sluj_hasPromo && dsssc.isPromo_NormalOlabilir)
            {
                if (isYanlisOlarakIsaretleniyor)
                {
                    uid_dpyo = buZarf.id_depoPromo;
                }
                else
                {
                    if (OrtElz.hasPromoDepo && Kesh.Get.IsVar<Depo>(Kesh.AyarBu.promoAmbaryId))
                    {
                        uid_dpyo = Kesh.AyarBu.promoAmbaryId.SafeString();
                    }

                    // o anki ambarin kendi promo ambari var mi
                    if (Kesh.AyarBu.doUsePromoWarehouseIfExists)
                    {
                        Depo mogazinInv = Kesh.Get.Kopyasi<Depo>(ilkFat.id_depo1);
                        if (Kesh.Get.IsVar<Depo>(mogazinInv.idBununPromoDeposu))
                        {
                            uid_dpyo = mogazinInv.idBununPromoDeposu.SafeString();
                        }
                    }
                }
            }

            Dictionary<string, clsTekUrunToplamSayisiZarf> _dicZrfToplamUrunSayilari = new Dictionary<string, clsTekUrunToplamSayisiZarf>();
            // Sums main quantities per product across all invoices, split into promo and normal
            // totals, in the entry fnGetValMandatory gives for the product id.
            buZarf.lst_fatura.ForEach(tekFat =>
            {
                tekFat.lstKalems.DoForEach(kalemBir =>
                {
                    clsTekUrunToplamSayisiZarf pldmcx = _dicZrfToplamUrunSayilari.fnGetValMandatory(kalemBir.Id_Urun);
                    pldmcx.ToplamHepsi += kalemBir.esasOlc_SayisiToplam;

                    if (kalemBir.IsPromo) { pldmcx.PromoToplami += kalemBir.esasOlc_SayisiToplam; }
                    else { pldmcx.NormalKalemToplami += kalemBir.esasOlc_SayisiToplam; }
                });
            });

            // Products are tracked unless they may go negative with no positive maximum negative
            // stock; those have no limit and are never checked.
            var _lstUrunler_catchup = Kesh.Core.ver_LST_yi<Urun>().Where(bir =>
            {
                if (bir.isEksiyeGidebilir) { return (bir.sluj_maximumNegativeStockInMainMeasure > 0); }

                return true;
            }).Select(bir => bir.Id).ToList();

            var _dicUrunysHollam_extucxuma2 = new Dictionary<string, decimal>();
            // Allowed negative stock for each product that has one, added to available stock
            // below.
            _dicUrunysHollam_extucxuma2 = Kesh.Core.ver_LST_yi<Urun>().Where(bir =>
            {
                if (bir.isEksiyeGidebilir) { return (bir.sluj_maximumNegativeStockInMainMeasure > 0); }

                return false;
            }).ToList().ToDictionary(uno => uno.Id, uno => uno.sluj_maximumNegativeStockInMainMeasure.Value);

            // Drops untracked products; the keys are copied with ToList so removing entries does
            // not disturb the loop.
            foreach (var k in _dicZrfToplamUrunSayilari.Keys.ToList())
            {
                if (!_lstUrunler_catchup.Contains(k))
                {
                    _dicZrfToplamUrunSayilari.Remove(k);
                }
            }
            List<string> _lstUrunlerToZrf_yenSatis_uid = _dicZrfToplamUrunSayilari.Keys.ToList();

            var _dicUrunlerVufqcpro = new Dictionary<string, decimal>();
            HashSet<string> _urunlerAdi_depoyetmeyen_oktz = new HashSet<string>();

            if (_lstUrunlerToZrf_yenSatis_uid.isVarElemanBunda())
            {
                Dictionary<string, _rprUrun_OstatokStukda> hepsiOstatok123 =
                    YerliDbEnSon.fnHesapla_UrunOstatok(_lstUrunlerToZrf_yenSatis_uid);

                // Needed quantity is the total. If there is promo quantity, izleyenMane is set and
                // a promo warehouse is chosen, promo quantity is checked against promo stock and
                // needed becomes normal only. For example, normal 8, promo 2, stock 5, allowance 3
                // and promo stock 1 flag promo, while 8 is not above 8 and passes.
                foreach (string birKeyBun in _lstUrunlerToZrf_yenSatis_uid)
                {
                    var buSettle = _dicZrfToplamUrunSayilari[birKeyBun];

                    var render_uspgmili = buSettle.ToplamHepsi;
                    decimal bump_ampg = 0;
                    decimal ovwgramTaximeters = _dicUrunysHollam_extucxuma2.fnGetVal(birKeyBun, 0m);

                    // A product missing from the stock report counts as stock 0.
                    if (hepsiOstatok123.TryGetValue(birKeyBun, out _rprUrun_OstatokStukda buTekStok))
                    {
                        bump_ampg = buTekStok.sluj_fnVerStokDurumunu(uid_dpo);
                    }
                    if (
                        (buSettle.PromoToplami > 0) && (izleyenMane) && OrtElz.notNoId(uid_dpyo)
                        )
                    {
                        decimal nxjCrmysbnpgd = 0;
                        if (hepsiOstatok123.TryGetValue(birKeyBun, out _rprUrun_OstatokStukda buTekStok2))
                        {
                            nxjCrmysbnpgd = buTekStok2.sluj_fnVerStokDurumunu(uid_dpyo);
                        }

                        render_uspgmili = buSettle.NormalKalemToplami;

                        if (buSettle.PromoToplami > nxjCrmysbnpgd)
                        {
                            _urunlerAdi_depoyetmeyen_oktz.Add(birKeyBun);
                            _dicUrunlerVufqcpro.YoksaEkle(birKeyBun, buSettle.PromoToplami);
                        }
                    }
                    // Fails when the needed quantity is above stock plus allowed negative stock,
                    // and records the available stock through YoksaEkle.
                    if (render_uspgmili > (bump_ampg + ovwgramTaximeters))
                    {
                        _urunlerAdi_depoyetmeyen_oktz.Add(birKeyBun);
                        _dicUrunlerVufqcpro.YoksaEkle(birKeyBun, bump_ampg);
                    }
                }
            }

            // The failure carries the product ids sorted by _Sirala and the per-product amounts
            // from _dicUrunlerVufqcpro.
            if (_urunlerAdi_depoyetmeyen_oktz.isVarElemanBunda())
            {
                barlag = _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatYetersizUrun)
                    .toFaturaIslemSonucu().fnSet_IsYetersizUrunSayisi()
                    .fnSet_HataliUrunleri(Kesh._Sirala(_urunlerAdi_depoyetmeyen_oktz, neAraniyor.Urun))
                    .fnSet_dicGerekliDepodakiYetmedikHarytlar(_dicUrunlerVufqcpro);
            }

            if (barlag.IsFailure)
            {
                // Warnings apply only when the failure is an insufficient stock result and the
                // terminal allows a warning; a stop returns at once, and continuing adds a hint
                // and returns success.
                hsptFzldu = barlag as _Fatura_IslemSonucu;
                if ((hsptFzldu != null) &&
                    (hsptFzldu.isYetersizUrunSayisi) &&
                    (OrtElz.terminalCur.izinler_Fatura.izin_YasakDegildeUyariOlsun_Urun_YetersizStokda)
                    )
                {
                    if (await barlag.wasHaltProcessingSelected())
                    {
                        barlag.fnSetNetijani(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin);
                        return barlag;
                    }
                    else
                    {
                        hints.fnAddHint(Hint.Invoice_ContinueOnNegativeStock);
                        barlag = _IslemSonucu.verOlumluCevap();
                    }
                }
            }

            return barlag;
        }

        /// <summary>
        /// Zarftaki kasa hareketlerinden sonra defterlerde yeterli para kalip kalmadigina bakar.
        /// </summary>
        /// <param name="zrf"></param>
        public static _IslemSonucu isEnough_hesapdaPara(y_Zarf zrf, bool isYanlisOlarakIsaretleniyor)
        {
            // Applies the envelope's cash movements to the books they touch, and fails when a book
            // would go below its stored balance. Structure rules run first. If there are
            // independent cash movements, exactly one ordinary movement is allowed; there can be
            // at most one operational income or expense movement, and only together with an
            // ordinary one.
            var lstDff = clsParseDiffZarf.verKasalarinHepsini(zrf);
            if (lstDff.isYokElemanBunda()) { return _IslemSonucu.verOlumluCevap(); }

            List<KassaHerekedi> lstKasaHrk = lstDff.Where(bir => !bir.isOperasyonelGelirGider).ToList();
            List<KassaHerekedi> lstOperasyonelGelirGider = lstDff.Where(bir => bir.isOperasyonelGelirGider).ToList();

            if (zrf.sluj_isVar_BagimsizKasalar() && (lstKasaHrk.Count != 1))
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_zarftaTekBagimsizKasaOlabilir);
            }
            if (lstOperasyonelGelirGider.isVarElemanBunda() && (lstOperasyonelGelirGider.Count != 1))
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_zarftaTekOperasyonelGiderOlabilir);
            }
            // After these three rules, lstKasaHrk always has at least one movement, so First below
            // cannot throw.
            if (lstKasaHrk.isYokElemanBunda() && lstOperasyonelGelirGider.isVarElemanBunda())
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_zarftaTekOperasyonelGiderOlabilir);
            }

            // Null when there is no operational movement, and the ?. calls then do nothing.
            KassaHerekedi opGider = lstOperasyonelGelirGider.FirstOrDefault();

            // The first ordinary movement's descriptor and books are used for every movement in
            // the loop; each book change starts from 0.
            descKasaIslemi desicKP = Desc.GiveDescription.fnDescKasa(lstKasaHrk.First().Tipi);
            var defter1 = new Ikili<string, decimal>(lstKasaHrk.First().id_defter1, 0);
            var defter2 = new Ikili<string, decimal>(lstKasaHrk.First().id_defter2, 0);

            enEtki etki1Hesaptan = desicKP.sluj_Etkisi_HesapDAN;
            enEtki etki1Hesaba = desicKP.sluj_Etkisi_HesabA;

            // When marking as wrong, both effects are reversed and the operational amount is added
            // back to book one instead of taken from it.
            if (isYanlisOlarakIsaretleniyor)
            {
                etki1Hesaptan = Desc.GiveDescription.fnVerTersini(etki1Hesaptan);
                etki1Hesaba = Desc.GiveDescription.fnVerTersini(etki1Hesaba);

                opGider?.DoIfNotNull(gdr =>
                {
                    defter1.Value += opGider.Miktari;
                });
            }
            else
            {
                opGider?.DoIfNotNull(gdr =>
                {
                    defter1.Value -= opGider.Miktari;
                });
            }

            // Book one changes by Miktari and book two by Miktar_VaranHesabA.
            foreach (KassaHerekedi tek in lstKasaHrk)
            {
                // Subtract takes away from the book and Add puts in; any other effect leaves that
                // book unchanged.
                if (etki1Hesaptan == enEtki.Subtract)
                {
                    defter1.Value -= tek.Miktari;
                }
                else if (etki1Hesaptan == enEtki.Add)
                {
                    defter1.Value += tek.Miktari;
                }

                if (etki1Hesaba == enEtki.Subtract)
                {
                    defter2.Value -= tek.Miktar_VaranHesabA;
                }
                else if (etki1Hesaba == enEtki.Add)
                {
                    defter2.Value += tek.Miktar_VaranHesabA;
                }
            }

            // Only a negative change reads stored balances; a book missing from them counts as 0.
            // Book one is checked first. For example, a change of -110 against a balance of 100
            // fails.
            if ((defter1.Value < 0) || (defter2.Value < 0))
            {
                Dictionary<string, decimal> dicHesapStuduOstatock = YerliDbEnSon.fnHesapla_DefterOstatok(OrtElz.CouchNoId);

                if ((defter1.Value < 0) &&
                        (Math.Abs(defter1.Value) > dicHesapStuduOstatock.fnGetVal(defter1.Key, 0m)))
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaYetersizPara);
                }
                else if ((defter2.Value < 0) &&
                    (Math.Abs(defter2.Value) > dicHesapStuduOstatock.fnGetVal(defter2.Key, 0m)))
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaYetersizPara);
                }
            }

            return _IslemSonucu.verOlumluCevap();
        }
    }
}
