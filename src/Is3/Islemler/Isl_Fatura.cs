/*
 * Builds invoice line items for a product at a chosen or default measure, adds free promo lines,
 * estimates monthly payments, creates invoices from terminal defaults, loads invoices and splits
 * their lines into normal and promo sets, and saves pending or routed invoices as GaralamaFaktura
 * records to the database, a JSON file or an Excel workbook. Both save paths run
 * clsPreAssignZarf.doAssign and then the clsPreCheckZarf checks, and they return the first
 * failure. The nested OtoKoduTxt class proposes the next automatic invoice code from the codes in
 * the database and the codes listed in vmFatura. The class's own state is two read-only lists of
 * invoice type values, each built on first read.
 */
using System;
using System.Collections.Generic;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using System.Linq;
using AvaCommon;

namespace Is3.Islemler
{
    using System.Collections.ObjectModel;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Is3.Dil;
    using Is3.ImportExport;
    using Islemler.Raporlar;
    using Syncfusion.XlsIO;

    public static class Isl_Fatura
    {
        /// <summary>
        /// Backing field for lstTipler_Cikan; it stays null until the property is first read.
        /// </summary>
        private static ReadOnlyCollection<long> _lstTiplerCikan;
        private static ReadOnlyCollection<long> _lstTiplerGiren;
        /// <summary>
        /// Starts the quantity at 1 of the given measure. When no measure is passed, it uses the
        /// product's main measure (enOlcuTipleri.AnaOlcu). The unit price comes from the product's
        /// slujFytStsTemelAnaDovuzde.
        /// </summary>
        public static FaturaKalemi verUrunuBuOlcuyle(Urun bu, EkOlcu olcBu = null)
        {
            FaturaKalemi kla = new FaturaKalemi();
            if (olcBu == null)
                olcBu = Isl_Urun.sluj_EkOlcuyuVer(bu, enOlcuTipleri.AnaOlcu.Degeri());
            kla.Id_Urun = bu.Id;
            kla.Id_ekOlcu = olcBu.olcuId;
            // UrunEkle_PromoUrunu divides by this ratio to turn a base quantity into a count of
            // this measure.
            kla.ekOlcu_TemeleOrani = olcBu.temeleOrani;
            kla.sluj_fSuppressCascadingChanges = false; //sýrasý önemli. önce bu konacak. sonra ekOlcu_Sayisi. yoksa iki kere tetiklenme olur
            kla.ekOlcu_Sayisi = 1;
            kla.esasOlc_FiyatBiri_Iskosuz = bu.slujFytStsTemelAnaDovuzde;
            return kla;
        }

        /// <summary>
        /// Same as verUrunuBuOlcuyle, except the measure is the current terminal's default invoice
        /// unit (izinler_Fatura.def_OlcuBirimi).
        /// </summary>
        public static FaturaKalemi verUrunuDefOlcuyle(Urun bu)
        {
            EkOlcu olcBu = Isl_Urun.sluj_EkOlcuyuVer(bu, OrtElz.terminalCur.izinler_Fatura.def_OlcuBirimi);
            return verUrunuBuOlcuyle(bu, olcBu);
        }

        /// <summary>
        /// Adds nothing if any line in the collection already has this product id, whatever its
        /// flow type. Otherwise it appends one line at the default measure, with zero price and
        /// zero discount, marked as promo flow.
        /// </summary>
        public static void UrunEkle_PromoUrunu(string idUrun,ObservableCollection<FaturaKalemi> buna, decimal buSayiyla=1)
        {
            FaturaKalemi frktBak = buna.Where(bir => bir.Id_Urun== idUrun).FirstOrDefault();
            if (frktBak != null) return;
            FaturaKalemi yenru = verUrunuDefOlcuyle(HelperJson.DerinKopyaJson(Kesh.Get.Tek<Urun>(idUrun)));
            // Converts the requested base quantity into units of the default measure, rounded to 4
            // places. Example: 12 with a ratio of 6 gives 2, which is whole and is kept. With a
            // ratio of 5 it gives 2.4, so the branch below is taken.
            decimal cevzru = Math.Round(buSayiyla / yenru.ekOlcu_TemeleOrani, 4);
            if (Math.Round(cevzru) != cevzru)
            {
                // When the count is not whole, the line switches to the base measure and keeps the
                // raw quantity, so 12 stays 12. Only the measure id changes here;
                // ekOlcu_TemeleOrani keeps its earlier value.
                yenru.Id_ekOlcu = yenru.Id_EsasOlcu;
                cevzru = buSayiyla;
            }
            yenru.iskonto = 0m;
            yenru.ekOlcu_Sayisi = cevzru;
            yenru.esasOlc_FiyatBiri_Iskosuz = 0m;
            yenru.AkisTipi = enAkisTipiFatKalemi.PromoAkisi.Degeri();
            yenru.IdPromo = OrtElz.CouchNoId;
            buna.Add(yenru);
        }

        /// <summary>
        /// Returns null unless the invoice is an outgoing sale paid on credit (Veresiye) or in
        /// parts (Parca) and its closing date is later than its date. Months are floor(days / 30).
        /// Example: 95 days gives 3 months. A total of 900 with 300 already received on Parca
        /// leaves 600, so the result is 600 / 3 = 200. Zero or negative remaining money gives null.
        /// </summary>
        public static decimal? _fnCalcExpectedMonthlyPayment_Decimal(Fatura fat)
        {
            decimal? cevDecimal = default;
            if (fat.Tipi == enFatTipi.CIKAN_SATILAN.Degeri())
            {
                if (fat.odemeTipi == enFatTipi_Odemenin.Veresiye.Degeri() || fat.odemeTipi == enFatTipi_Odemenin.Parca.Degeri())
                {
                    if (fat.lastDateToCloseThisTransaction != null)
                    {
                        if (fat.Tarihi < fat.lastDateToCloseThisTransaction)
                        {
                            // The int cast drops the fraction of a day, so 59.9 days counts as 59
                            // and gives no estimate.
                            int kacGun = (int)Math.Abs((fat.lastDateToCloseThisTransaction.Value - fat.Tarihi).TotalDays);
                            int toplamCalcAyi = 0;
                            // Under 60 days the month count stays 0. From 60 days on, floor(60 /
                            // 30) is already 2, so the check below passes whenever this one did.
                            if (kacGun >= 60)
                                toplamCalcAyi = (int)Math.Floor(kacGun * 1m / 30);
                            if (toplamCalcAyi >= 2)
                            {
                                decimal paramz = fat.ToplamPara;
                                if (fat.odemeTipi == enFatTipi_Odemenin.Parca.Degeri())
                                    paramz = paramz - fat.sluj_AlinanPara;
                                if (paramz > 0m)
                                {
                                    cevDecimal = YrdStrFormat.fnRoundTheNumber(paramz / toplamCalcAyi, 4);
                                }
                            }
                        }
                    }
                }
            }
            return cevDecimal;
        }

        /// <summary>
        /// Formats the estimate with the invoice's ledger (id_defter) and passes it, or null, to
        /// Fatura.fnStrPaymentSchedule together with lstPaymentSchedule.
        /// </summary>
        public static string _fnCalcExpectedMonthlyPayment_Str(Fatura fat)
        {
            string cekebilir = null;
            decimal? cevDecimal = _fnCalcExpectedMonthlyPayment_Decimal(fat);
            if (cevDecimal != null)
                cekebilir = YrdStrFormat.ParayiFormatla(cevDecimal.Value, fat.id_defter);

            return Fatura.fnStrPaymentSchedule(fat.lstPaymentSchedule,cekebilir);
        }

        /// <summary>
        /// Fills a new invoice from the terminal's invoice defaults in OrtElz.izFat. Each customer
        /// id falls back to OrtElz.IdSluj.Kontragent when the default customer is not in Kesh.
        /// </summary>
        public static Fatura _fnYeniFatura()
        {
            Fatura bu = new Fatura()
            {
                Tipi = OrtElz.izFat.def_FatTipi,
                odemeTipi = OrtElz.izFat.def_OdemeTipi,
                id_defter = OrtElz.izFat.def_Hesap,
                //depo1
                id_depo1 = OrtElz.izFat.def_DepoDAN,
                id_depo2 = OrtElz.izFat.def_DepoYA,
                //kalem
                lstKalems = new ObservableCollection<FaturaKalemi>(),
                id_must1 = Kesh.Get.IsVar<Kontragent>(OrtElz.izFat.def_Musteri) ? OrtElz.izFat.def_Musteri : OrtElz.IdSluj.Kontragent,
                id_must2 = Kesh.Get.IsVar<Kontragent>(OrtElz.izFat.def_Musteri_2) ? OrtElz.izFat.def_Musteri_2 : OrtElz.IdSluj.Kontragent,
                KoduTxt = OrtElz.BOSH,
            };
            // The rate converts from OrtElz.IdSluj.Walyuta to the invoice's ledger currency. The
            // property is assigned only when the value differs.
            decimal vevc = Kesh.walyuta_baska.verConversionRate(OrtElz.IdSluj.Walyuta, bu.sluj_id_walyuta_defter);
            if (vevc != bu.conversionRateWalyuta) bu.conversionRateWalyuta = vevc;
            return bu;
        }

        /// <summary>
        /// Fetches the invoice by id from YerliDb, then applies the same post-load steps as the
        /// overload below.
        /// </summary>
        public static async Task<Fatura> _fnDbdenYukle(string id)
        {
            return _fnDbdenYukle(await YerliDb.GetBy.Id_Zarfdan_Faturayi(id));
        }

        /// <summary>
        /// A null invoice is returned as is. Otherwise the lines are split into sluj_kalems_normal
        /// and sluj_kalems_promo. For sales, sluj_AlinanPara is then set: cash means ToplamPara
        /// plus gaytargy, and Parca means nakitYaParcaOdeme.Miktari, or 0 when that is null. Other
        /// payment types keep their loaded value.
        /// </summary>
        public static Fatura _fnDbdenYukle(Fatura bu)
        {
            if (bu != null)
            {
                _fnKalemUrunleriYukledenSonraFiltrele(bu);
                if (bu.Tipi == enFatTipi.CIKAN_SATILAN.Degeri())
                {
                    if (bu.odemeTipi == enFatTipi_Odemenin.Nakit.Degeri())
                        bu.sluj_AlinanPara = bu.ToplamPara + bu.gaytargy;
                    else if (bu.odemeTipi == enFatTipi_Odemenin.Parca.Degeri())
                    {
                        if (bu.nakitYaParcaOdeme != null)
                            bu.sluj_AlinanPara = bu.nakitYaParcaOdeme.Miktari;
                        else
                            bu.sluj_AlinanPara = 0m;
                    }
                }
            }

            return bu;
        }

        /// <summary>
        /// Both collections are rebuilt from the lists the _fnKalemleriVer_ helpers return;
        /// lstKalems itself is not reassigned.
        /// </summary>
        public static void _fnKalemUrunleriYukledenSonraFiltrele(Fatura bu)
        {
            var lstPromolar = _fnKalemleriVer_Promo(bu);
            var lstNormal = _fnKalemleriVer_Normal(bu);

            bu.sluj_kalems_normal = new ObservableCollection<FaturaKalemi>(lstNormal);
            bu.sluj_kalems_promo = new ObservableCollection<FaturaKalemi>(lstPromolar);
        }

        /// <summary>
        /// Extension method that sets the flag on every line in sluj_kalems_normal and
        /// sluj_kalems_promo. Lines that sit only in lstKalems are not reached.
        /// </summary>
        public static void _fnDoSuppressCascadingChanges(this Fatura bunu, bool doSuppressCascadingChanges)
        {

            OrtElz.DoForEach(bunu.sluj_kalems_normal, (tek) =>
            {
                tek.sluj_fSuppressCascadingChanges = doSuppressCascadingChanges;
            });

            OrtElz.DoForEach(bunu.sluj_kalems_promo, (tek) =>
            {
                tek.sluj_fSuppressCascadingChanges = doSuppressCascadingChanges;
            });
        }

        /// <summary>
        /// Takes every line whose AkisTipi is not promo flow. Together with _fnKalemleriVer_Promo,
        /// each line of lstKalems falls into exactly one of the two lists.
        /// </summary>
        public static List<FaturaKalemi> _fnKalemleriVer_Normal(Fatura bu)
        {
            var lstNormal = bu.lstKalems.Where(bir => bir.AkisTipi !=enAkisTipiFatKalemi.PromoAkisi.Degeri()).ToList();
            return HelperJson.DerinKopyaJson_PagedListMethod(lstNormal, 300);
        }

        public static List<FaturaKalemi> _fnKalemleriVer_Promo(Fatura bu)
        {
            var lstPromolar = bu.lstKalems.Where(bir => bir.AkisTipi ==enAkisTipiFatKalemi.PromoAkisi.Degeri()).ToList();
            return HelperJson.DerinKopyaJson_PagedListMethod(lstPromolar, 300);
        }

        /// <summary>
        /// Formats the discount percentage with 0 decimals. A non-zero value gets a minus or plus
        /// sign, passed through klYazi.Anx_SPC, when addSubtract is subtract or add. Zero, or any
        /// other addSubtract value, gets no sign. OrtElz.YUZDE is always appended, so 5 with
        /// subtract becomes the minus part, then 5, then the percent part.
        /// </summary>
        public static string toSlujDiscount(this decimal isko, long addSubtract)
        {
            string cekebilir = YrdStrFormat.FormatlaGenel(isko, 0);
            if (isko != 0.0m)
            {
                if (addSubtract == enAddSubtract.subtract.Degeri())
                    cekebilir = klYazi.Anx_SPC(OrtElz.MINUS) + YrdStrFormat.FormatlaGenel(isko, 0);
                else if (addSubtract == enAddSubtract.add.Degeri())
                    cekebilir = klYazi.Anx_SPC(OrtElz.PLUS) + YrdStrFormat.FormatlaGenel(isko, 0);
            }
            return cekebilir + OrtElz.YUZDE;
        }

        /// <summary>
        /// Saves an invoice as a pending record (Faktura_Bekleyen) for the current terminal. The
        /// assign, sanitize and basic-check steps run in that order for every media type, so yen
        /// may already be modified when a failure is returned.
        /// </summary>
        public static async Task<_IslemSonucu> Ekle_BekleyenFatura(enAppPart command_origin, Fatura yen, _enBekleyenFaturaMediaTipi typeOfMedia, lantafenStorageItem dosya_adi = null)
        {
            dosya_adi = dosya_adi ?? null;

            clsPreAssignZarf.doAssign(yen);
            _IslemSonucu isSonuc;

            isSonuc = clsPreCheckZarf.fnInvoice_Sanitize(yen);
            if(isSonuc.IsFailure) return isSonuc;

            isSonuc = clsPreCheckZarf.fnInvoice_Basic(yen, true);
            if (isSonuc.IsFailure) return isSonuc;

            if (typeOfMedia == _enBekleyenFaturaMediaTipi._Database || typeOfMedia == _enBekleyenFaturaMediaTipi.Json)
            {
                if (yen.DraftCreationDate == null)
                    yen.DraftCreationDate = DateTime.Now;
                // The lines are detached before serializing, so fakturaJson holds only the header
                // and harytlarJson holds the lines. yen is left with lstKalems set to null after
                // the call.
                ObservableCollection<FaturaKalemi> lstHryt = yen.lstKalems;
                yen.lstKalems = null;
                GaralamaFaktura gf = new GaralamaFaktura()
                {
                    tipGaralamanyn = enTipGaralamanyn.Faktura_Bekleyen.Degeri(),
                    KabulEdici = OrtElz.terminalCur.Id,
                    fakturaJson = HelperJson.Serialize(yen, true),
                    harytlarJson = HelperJson.Serialize(lstHryt, true),
                };

                if (typeOfMedia == _enBekleyenFaturaMediaTipi._Database)
                    return await Isl_Ortak.Ekle(command_origin, gf, true, null);
                else
                {
                    // Before writing the file, revision, type and device fields are blanked and
                    // terminal and worker ids are set to OrtElz.CouchNoId. Reference ids go
                    // through UzantilarOrtak.toHttpId, and the loop does the same for each line.
                    yen.dokuman_rev = OrtElz.BOSH;
                    yen.dokuman_tipi = OrtElz.BOSH;
                    yen.id_defter = UzantilarOrtak.toHttpId(yen.id_defter);
                    yen.id_depo1 = UzantilarOrtak.toHttpId(yen.id_depo1);
                    yen.id_depo2 = UzantilarOrtak.toHttpId(yen.id_depo2);
                    yen.id_depoPromo = UzantilarOrtak.toHttpId(yen.id_depoPromo);
                    yen.id_must1 = UzantilarOrtak.toHttpId(yen.id_must1);
                    yen.id_must2 = UzantilarOrtak.toHttpId(yen.id_must2);
                    yen.yln_isci = OrtElz.CouchNoId;
                    yen.yln_terminal = OrtElz.CouchNoId;
                    yen.uytgeme_db_uniqueid = OrtElz.BOSH;
                    yen.uytgeme_device = OrtElz.BOSH;
                    yen.uytgeme_terminal = OrtElz.CouchNoId;
                    foreach (var bir in lstHryt)
                    {
                        bir.dokuman_rev = OrtElz.BOSH;
                        bir.dokuman_tipi = OrtElz.BOSH;
                        bir.Id = OrtElz.CouchNoId;
                        bir.IdPromo = UzantilarOrtak.toHttpId(bir.IdPromo);
                        bir.Id_ekOlcu = UzantilarOrtak.toHttpId(bir.Id_ekOlcu);
                        bir.Id_Urun = UzantilarOrtak.toHttpId(bir.Id_Urun);
                        bir.parentUrun = UzantilarOrtak.toHttpId(bir.parentUrun);
                        bir.uytgeme_db_uniqueid = OrtElz.BOSH;
                        bir.uytgeme_device = OrtElz.BOSH;
                        bir.uytgeme_terminal = OrtElz.CouchNoId;
                    }
                    // Replaces the earlier Serialize output with JsonSerialize of the rewritten
                    // header and lines.
                    gf.fakturaJson = HelperJson.JsonSerialize(yen, true);
                    gf.harytlarJson = HelperJson.JsonSerialize(lstHryt, true);

                    // A write failure comes back as an error result carrying the exception message
                    // instead of being thrown.
                    try
                    {
                        string saved = HelperJson.Serialize(gf, true);
                        await Helper_File.fnWriteAllText(dosya_adi, saved);
                        return _IslemSonucu.verOlumluCevap();
                    }
                    catch (Exception ex) { return _IslemSonucu.fnCiktiHata(ex.Message); }
                }
            }

            else if (typeOfMedia == _enBekleyenFaturaMediaTipi.Excel)
            {
                // The Excel branch builds no GaralamaFaktura record; the invoice goes to
                // BekleyenFatura_Excel, which still holds its lines, and the workbook is saved to
                // the stream opened from dosya_adi.
                IWorkbook dosya = BekleyenFatura_Excel.fnDoExport(yen).workbook;
                var write_stream = await dosya_adi.OpenWriteAsync();
                return OrtRpr.fnDosyayiKaydet(dosya, write_stream);
            }

            // Any other media type returns a not-implemented error, after the checks above have
            // already run.
            return _IslemSonucu.fnCiktiHata(enYazilar.error_notImplementedYet);

        }

        //terminalCur id yerine destination terminal id bekler. fakturayý ve kalemlerini ayýrýyorum. bütün property'leri amk. referans fln olmasýn yoksa ikisi hep eþit olacak sonra
        public static async Task<_IslemSonucu> Ekle_GaralamaFaktura(enAppPart command_origin, Fatura yen, string destinationTerminal, bool yapPreEkleKontrolunu = true)
        {
            // Builds a routing record (Faktura_Garalama) for destinationTerminal. Here the draft
            // date is set before doAssign, and the basic check can be skipped with
            // yapPreEkleKontrolunu. Both a failed check result and the final result are tagged
            // with gf.
            if (yen.DraftCreationDate == null)
                yen.DraftCreationDate = DateTime.Now;
            clsPreAssignZarf.doAssign(yen);

            _IslemSonucu isSonuc = clsPreCheckZarf.fnInvoice_Sanitize(yen);
            if(isSonuc.IsFailure) return isSonuc;

            GaralamaFaktura gf = new GaralamaFaktura()
            {
                tipGaralamanyn = enTipGaralamanyn.Faktura_Garalama.Degeri(),
                KabulEdici = destinationTerminal,
            };
            if (yapPreEkleKontrolunu)
            {
                isSonuc = clsPreCheckZarf.fnInvoice_Basic(yen, true);
                isSonuc.fnSetTag(gf);
                if (isSonuc.IsFailure) return isSonuc;
            }

            // Same header and lines split as in the pending path, so yen.lstKalems is also null
            // afterwards.
            ObservableCollection<FaturaKalemi> lstHryt = yen.lstKalems;
            yen.lstKalems = null;
            gf.fakturaJson = HelperJson.Serialize(yen, true);
            gf.harytlarJson = HelperJson.Serialize(lstHryt, true);
            var pra = await Isl_Ortak.Ekle(command_origin, gf, true, null);
            return pra.fnSetTag(gf);
        }

        /// <summary>
        /// Four outgoing and three incoming invoice types. Each list is created on its first read
        /// and the same instance is reused afterwards.
        /// </summary>
        public static ReadOnlyCollection<long> lstTipler_Cikan => _lstTiplerCikan ?? (_lstTiplerCikan = new ReadOnlyCollection<long>(new System.Collections.Generic.List<long> { enFatTipi.CIKAN_BASKA.Degeri(), enFatTipi.CIKAN_IADEEDILEN.Degeri(), enFatTipi.CIKAN_MASRAF.Degeri(), enFatTipi.CIKAN_SATILAN.Degeri() }));
        public static ReadOnlyCollection<long> lstTipler_Giren => _lstTiplerGiren ?? (_lstTiplerGiren = new ReadOnlyCollection<long> (new System.Collections.Generic.List<long> { enFatTipi.GIREN_BASKA.Degeri(), enFatTipi.GIREN_IADEEDILEN.Degeri(), enFatTipi.GIREN_SATINALINAN.Degeri() }));

        #region Irsaliye Kodu Otomatik

        public static class OtoKoduTxt
        {
            /// <summary>
            /// The prefix is the terminal's FaturaIcinOnEk, then NOKTA, the zero-padded month of
            /// Kesh.LastServerTimeRead, SLASH, the zero-padded year % 100, and MINUS. The result is
            /// the prefix plus one more than the highest number found after that prefix. Example:
            /// existing numbers 7 and 12 give 13, and no match gives 1. Any exception gives
            /// OrtElz.BOSH.
            /// </summary>
            public static string fnGet_NextFaturaKoduOtomatikIcin()
            {
                try
                {
                    string cekebilir = OrtElz.BOSH;
                    string capitalPrepared = OrtElz.terminalCur.FaturaIcinOnEk.SafeString();

                    DateTime ticksimdi = Kesh.LastServerTimeRead;
                    string kyx = $"{capitalPrepared}{OrtElz.NOKTA}{OrtElz.sayi0padded(ticksimdi.Month)}{OrtElz.SLASH.SafeString()}{OrtElz.sayi0padded(ticksimdi.Year % 100)}{OrtElz.MINUS}";

                    // Prefix matching ignores case, because both the prefix and the stored codes
                    // are compared in the lowercase form from fnCevirFatKoduTxtCacheIcin.
                    string kycax = fnCevirFatKoduTxtCacheIcin(kyx);
                    if (kycax == OrtElz.BOSH) return OrtElz.BOSH;
                    long enSonSayi = 0;
                    long yeniEnSonSayi = 0;

                    YerliDb.DoDatabaseJob((dCon) =>
                    {
                        List<string> lstKodluKyDB = Obnero.Ortak.Helper_Sqlite.Query_ForFatKodlarTxt(dCon.Table<Fatura>().Where(fatBir => fatBir.sluj_fat_kodutxt_lowered.StartsWith(kycax))
                            .OrderBy(fatBir => fatBir.sluj_fat_kodutxt_lowered)).ExecuteQuery<UtilsTorrizo.IdToString<long>>().Select(bir => bir.Yazi).ToList();


                        // Codes from vmFatura.hs_fat_bizimEkledigimiz_koduTxt are merged in, so
                        // they count even when no stored invoice has them. Distinct removes codes
                        // found in both places.
                        List<string> lstKodluKarttaKyVar = Is3.VMler.vmFatura.hs_fat_bizimEkledigimiz_koduTxt.Select(bir => fnCevirFatKoduTxtCacheIcin(bir)).Where(kodBir => kodBir.StartsWith(kycax)).ToList();
                        if (lstKodluKarttaKyVar.isVarElemanBunda())
                        {
                            lstKodluKyDB.AddRange(lstKodluKarttaKyVar);
                            lstKodluKyDB = lstKodluKyDB.OrderBy(kodBir => kodBir).Distinct().ToList();
                        }

                        // The text after the prefix is matched against
                        // OrtElz.Baska.RegExFatKoduTxtMatch, and codes with no match are skipped.
                        // Matches are parsed as long and sorted high to low. A parse failure is
                        // caught by the outer catch and yields BOSH.
                        var arama = from kod in lstKodluKyDB.Select(birKodTxt => new { tam = birKodTxt, gerisi = birKodTxt.Substring(kycax.Length) }).Select(a => new { tam = a.tam, match = Regex.Match(a.gerisi, OrtElz.Baska.RegExFatKoduTxtMatch).Value.SafeString() }).Where(a => a.match.Length > 0)
                                    let sayimsi = long.Parse(kod.match)
                                    orderby sayimsi descending
                                    select sayimsi;

                        if (arama.isVarElemanBunda())
                        {
                            enSonSayi = arama.First();
                        }

                        // The delegate stores the result in yeniEnSonSayi, and that variable is
                        // read once DoDatabaseJob has returned.
                        yeniEnSonSayi = enSonSayi + 1;

                    });
                    enSonSayi = yeniEnSonSayi;
                    cekebilir = $"{kyx}{enSonSayi}";

                    return cekebilir;
                }
                catch (Exception)
                {
                    return OrtElz.BOSH;
                }
            }

            /// <summary>
            /// Normalizes a code for comparison: SafeString, then ToLowerInvariant.
            /// </summary>
            public static string fnCevirFatKoduTxtCacheIcin(string girdi)
            {
                return girdi.SafeString().ToLowerInvariant();
            }

            /// <summary>
            /// Compares the lowered code against the stored lowered invoice codes. The flag starts
            /// true and becomes false only when the query finds no row. Codes held only in vmFatura
            /// are not checked here.
            /// </summary>
            public static bool IsVarBuKod(string girdi)
            {
                bool varBuKod = true;
                girdi = fnCevirFatKoduTxtCacheIcin(girdi);
                YerliDb.DoDatabaseJob((dCon) =>
                {
                    var enSonSayi = dCon.Table<Fatura>().Where(fatBir => fatBir.sluj_fat_kodutxt_lowered == girdi).OrderBy(bir => bir.sluj_fat_kodutxt_lowered).FirstOrDefault();
                    if (enSonSayi == null)
                        varBuKod = false;
                });

                return varBuKod;
            }
        }
        #endregion

    }
}
