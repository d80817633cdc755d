/*
 * Converts non-negative whole numbers up to 999,999,999,999,999 into words, and money amounts into
 * words plus currency and subunit names. A static table of number words, built from klYazi texts
 * on the first conversion and then reused, covers every value 0–999 plus the scale words. Larger
 * numbers are split into groups of three digits, and each group is written as a table entry
 * followed by its scale word. The table holds the language that was active when it was built.
 */
using Obnero.Ortak;

namespace Is3.Dil
{
    public static class Sayi2Yazi
    {
        /// <summary>
        /// Lazily filled word table keyed by number: 0–999, 1000, 1000000, 1000000000,
        /// 1000000000000 and -1.
        /// </summary>
        private static Dictionary<long, string> _dicSayi2Yazi;

        private static String _Cevir(long sayi)
        {
            long _trillion = 1000000000000;
            long _milyar = 1000000000;
            long _milyon = 1000000;
            long _bin = 1000;

            String result;

            if (_dicSayi2Yazi == null)
            {
                Obnero.Ortak.OrtElz.IfNull_New(ref _dicSayi2Yazi);
                _dicSayi2Yazi.Add(0, klYazi.ToYazi(enYazilar.number_single_0));
                _dicSayi2Yazi.Add(1, klYazi.ToYazi(enYazilar.number_single_1));
                _dicSayi2Yazi.Add(2, klYazi.ToYazi(enYazilar.number_single_2));
                _dicSayi2Yazi.Add(3, klYazi.ToYazi(enYazilar.number_single_3));
                _dicSayi2Yazi.Add(4, klYazi.ToYazi(enYazilar.number_single_4));
                _dicSayi2Yazi.Add(5, klYazi.ToYazi(enYazilar.number_single_5));
                _dicSayi2Yazi.Add(6, klYazi.ToYazi(enYazilar.number_single_6));
                _dicSayi2Yazi.Add(7, klYazi.ToYazi(enYazilar.number_single_7));
                _dicSayi2Yazi.Add(8, klYazi.ToYazi(enYazilar.number_single_8));
                _dicSayi2Yazi.Add(9, klYazi.ToYazi(enYazilar.number_single_9));

                _dicSayi2Yazi.Add(10, klYazi.ToYazi(enYazilar.number_ten_1));
                _dicSayi2Yazi.Add(11, klYazi.ToYazi(enYazilar.number_teen_11));
                _dicSayi2Yazi.Add(12, klYazi.ToYazi(enYazilar.number_teen_12));
                _dicSayi2Yazi.Add(13, klYazi.ToYazi(enYazilar.number_teen_13));
                _dicSayi2Yazi.Add(14, klYazi.ToYazi(enYazilar.number_teen_14));
                _dicSayi2Yazi.Add(15, klYazi.ToYazi(enYazilar.number_teen_15));
                _dicSayi2Yazi.Add(16, klYazi.ToYazi(enYazilar.number_teen_16));
                _dicSayi2Yazi.Add(17, klYazi.ToYazi(enYazilar.number_teen_17));
                _dicSayi2Yazi.Add(18, klYazi.ToYazi(enYazilar.number_teen_18));
                _dicSayi2Yazi.Add(19, klYazi.ToYazi(enYazilar.number_teen_19));
                _dicSayi2Yazi.Add(20, klYazi.ToYazi(enYazilar.number_ten_2));
                _dicSayi2Yazi.Add(30, klYazi.ToYazi(enYazilar.number_ten_3));
                _dicSayi2Yazi.Add(40, klYazi.ToYazi(enYazilar.number_ten_4));
                _dicSayi2Yazi.Add(50, klYazi.ToYazi(enYazilar.number_ten_5));
                _dicSayi2Yazi.Add(60, klYazi.ToYazi(enYazilar.number_ten_6));
                _dicSayi2Yazi.Add(70, klYazi.ToYazi(enYazilar.number_ten_7));
                _dicSayi2Yazi.Add(80, klYazi.ToYazi(enYazilar.number_ten_8));
                _dicSayi2Yazi.Add(90, klYazi.ToYazi(enYazilar.number_ten_9));

                _dicSayi2Yazi.Add(100, klYazi.ToYazi(enYazilar.number_hundred_1));
                _dicSayi2Yazi.Add(200, klYazi.ToYazi(enYazilar.number_hundred_2));
                _dicSayi2Yazi.Add(300, klYazi.ToYazi(enYazilar.number_hundred_3));
                _dicSayi2Yazi.Add(400, klYazi.ToYazi(enYazilar.number_hundred_4));
                _dicSayi2Yazi.Add(500, klYazi.ToYazi(enYazilar.number_hundred_5));
                _dicSayi2Yazi.Add(600, klYazi.ToYazi(enYazilar.number_hundred_6));
                _dicSayi2Yazi.Add(700, klYazi.ToYazi(enYazilar.number_hundred_7));
                _dicSayi2Yazi.Add(800, klYazi.ToYazi(enYazilar.number_hundred_8));
                _dicSayi2Yazi.Add(900, klYazi.ToYazi(enYazilar.number_hundred_9));

                _dicSayi2Yazi.Add(1000, klYazi.ToYazi(enYazilar.number_thousand_1));
                _dicSayi2Yazi.Add(1000000, klYazi.ToYazi(enYazilar.number_million_1));
                _dicSayi2Yazi.Add(1000000000, klYazi.ToYazi(enYazilar.number_billion_1));
                _dicSayi2Yazi.Add(1000000000000, klYazi.ToYazi(enYazilar.number_trillion_1));
                _dicSayi2Yazi.Add(-1, klYazi.ToYazi(enYazilar.number_unknown));

                // Fills 21–999 in ascending order. For 100 and above the lookup of i % 100 depends
                // on 21–99 already being present, so the loop order matters; keys already set such
                // as 30 or 200 are skipped.
                for (int i = 21; i < 1000; i++)
                {
                    if (_dicSayi2Yazi.ContainsKey(i) == false)
                    {
                        String s = Obnero.Ortak.OrtElz.BOSH;
                        if (i < 100)
                        {
                            // This holds the units digit, e.g. 47 gives 7, so the lookup is 40
                            // and the result is "forty" + space + "seven".
                            var units = i % 10;
                            s = _dicSayi2Yazi[i - units];
                            if (units != 0)
                            {
                                s = klYazi.Anx_SPC(s) + _dicSayi2Yazi[units];
                            }
                        }
                        else
                        {
                            // For i >= 100 this is split into the hundreds entry and the two-digit
                            // entry, e.g. 347 gives 300 and 47.
                            var lastTwoDigits = i % 100;
                            s = _dicSayi2Yazi[i - lastTwoDigits];
                            if (lastTwoDigits != 0)
                            {
                                s = klYazi.Anx_SPC(s) + _dicSayi2Yazi[lastTwoDigits];
                            };
                        }
                        _dicSayi2Yazi.Add(i, s);
                    }
                }
            }

            // Default for out-of-range input: negatives and values above 999,999,999,999,999
            // return this unknown marker.
            result = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);

            if (sayi <= 999999999999999 && sayi >= 0)
            {
                // Exact table hits return directly, so 1000 or 1000000 yields the scale word
                // alone, without a leading "one" entry.
                if (_dicSayi2Yazi.ContainsKey(sayi))
                {
                    return _dicSayi2Yazi[sayi];
                }
                else
                {
                    // Splits sayi into three-digit groups. For 1234567: trillions 0, billions 0,
                    // millions 1234567 - 234567 = 1000000, thousands 1234567 - 1000000 - 567 =
                    // 234000, hundreds 567. After the divisions below these become 1, 234 and 567.
                    long trillions = sayi - sayi % _trillion;
                    long billions = sayi - trillions - sayi % _milyar;
                    long millions = sayi - trillions - billions - sayi % _milyon;
                    long thousands = sayi - trillions - billions - millions - sayi % _bin;
                    long hundreds = sayi % _bin;

                    trillions = trillions / _trillion;
                    billions = billions / _milyar;
                    millions = millions / _milyon;
                    thousands = thousands / _bin;

                    // Groups are appended from largest to smallest, and zero groups are skipped.
                    // BOSH is compared to know whether a separator is needed before the next
                    // group.
                    result = Obnero.Ortak.OrtElz.BOSH;
                    if (trillions > 0)
                    {
                        // The upper range limit keeps trillions at or below 999, so every group
                        // fits the 0–999 table.
                        result = klYazi.Anx_SPC(_cevir_1000eKadar(trillions)) + _dicSayi2Yazi[_trillion];//"trillion";
                    }
                    if (billions > 0)
                    {
                        var s = klYazi.Anx_SPC(_cevir_1000eKadar(billions)) + _dicSayi2Yazi[_milyar]; //"Billion";
                        if (result != Obnero.Ortak.OrtElz.BOSH)
                        {
                            result = klYazi.Anx_SPC(result) + s;
                        }
                        else
                        {
                            result = s;
                        }
                    }
                    if (millions > 0)
                    {
                        var s = klYazi.Anx_SPC(_cevir_1000eKadar(millions)) + _dicSayi2Yazi[_milyon]; //"million";
                        if (result != Obnero.Ortak.OrtElz.BOSH)
                        {
                            result = klYazi.Anx_SPC(result) + s;
                        }
                        else
                        {
                            result = s;
                        }
                    }
                    if (thousands > 0)
                    {
                        var s = klYazi.Anx_SPC(_cevir_1000eKadar(thousands)) + _dicSayi2Yazi[_bin];//"thousand";
                        if (result != Obnero.Ortak.OrtElz.BOSH)
                        {
                            result = klYazi.Anx_SPC(result) + s;
                        }
                        else
                        {
                            result = s;
                        }
                    }
                    if (hundreds > 0)
                    {
                        var s = _cevir_1000eKadar(hundreds);
                        if (result != Obnero.Ortak.OrtElz.BOSH)
                        {
                            result = klYazi.Anx_SPC(result) + s;
                        }
                        else
                        {
                            result = s;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Plain table lookup; it only works for 0–999 or the scale keys, which is why callers pass
        /// single three-digit groups.
        /// </summary>
        private static String _cevir_1000eKadar(long sayi)
        {
            return _dicSayi2Yazi[sayi];
        }

        /// <summary>
        /// Resolves the currency of ledger defter_id, falls back to the default currency id when
        /// the ledger has none, and reads the currency's name and subunit name from the cache
        /// before delegating.
        /// </summary>
        public static String CevirParaya(Decimal neyi, String defter_id)
        {
            var walyuta_id = Is3.Islemler.Isl_Hesap.ver_id_defterWalyutasinin(defter_id);
            if (walyuta_id.isNoId())
            {
                walyuta_id = Obnero.Ortak.OrtElz.IdSluj.Walyuta;
            }
            String paraAdi = Obnero.Ortak.Uzantilar_String.SafeString(Is3.Islemler.Kesh.Get.Tek<Is3.Islemler.Walyuta>(walyuta_id).Adi);
            String tenneAdi = Obnero.Ortak.Uzantilar_String.SafeString(Is3.Islemler.Kesh.Get.Tek<Is3.Islemler.Walyuta>(walyuta_id).TenneAdi);
            return CevirParaya(neyi, paraAdi, tenneAdi);
        }

        public static String CevirParaya(Decimal neyi, String paraAdi, String tenneAdi)
        {
            // Whole part by floor and subunit as two truncated fractional digits. For 12.345, 12
            // and 1234.5 % 100 = 34.5 give 34, and later digits are dropped.
            var ParastarsizKisim = (long)Math.Floor(neyi);
            var yalnizTenne = (long)(neyi * 100 % 100);

            var s = klYazi.Anx_SPC(_Cevir(ParastarsizKisim)) + paraAdi;

            String result = _Cevir(yalnizTenne);
            // The subunit words and name are added only for a positive subunit count, so 5.00
            // gives just the whole-number words and currency name.
            if (yalnizTenne > 0)
            {
                s = klYazi.Anx_SPC(s) + klYazi.Anx_SPC(result) + tenneAdi;
            }
            return s;
        }
    }
}
