/*
 * Holds settings for a pivot report over sales and expenses: a date range defaulting to the
 * current year, a flag, a Defter selection, a date-division choice and two column switches that
 * start on, plus the titles shown for those switches. The nested UnoSaleOrExpense wraps one source
 * row, which is a Fatura, a KassaHerekedi or a _rprKarZarar_CikisTek. Its fnPrecalcVals copies the
 * book id, amount, date and conversion rate into flat sluj_ properties and looks up the book name.
 * fnIsHesaplanabilir always allows calculation.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;


namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_SalesAndExpenses : vmRapor_BaseForPivot
    {
        [JsonProperty]
        public DateTime TarihBas { get; set; }
        [JsonProperty]
        public DateTime TarihSon { get; set; }

        bool _fSenaGaramazdan;
        [JsonProperty]
        public bool fSenaGaramazdan { get => _fSenaGaramazdan; set { _fSenaGaramazdan = value; OnPropertyChanged(nameof(fSenaGaramazdan)); } }

        Bulunanlar<AraPar_Depder> _parDefter;
        [JsonProperty]
        public Bulunanlar<AraPar_Depder> parDefter { get => _parDefter; set { _parDefter = value; OnPropertyChanged(nameof(parDefter)); } }

        long _datePeriodForDivision = _enDatePeriodDivision.yearQuarterMonth.Degeri();

        [JsonProperty]
        public long datePeriodForDivision { get => _datePeriodForDivision; set { _datePeriodForDivision = value; OnPropertyChanged(nameof(datePeriodForDivision)); } }

        [JsonProperty]
        public bool isDiffColumnIncluded { get; set; }

        [JsonProperty]
        public bool isProfitLossColumnIncluded { get; set; }

        public vmRapor_TEK_Par_SalesAndExpenses()
        {
            TarihBas = new DateTime(DateTime.Today.Year, 1, 1);
            TarihSon = new DateTime(DateTime.Today.Year, 12, 31);
            isDiffColumnIncluded = true;
            isProfitLossColumnIncluded = true;
        }

        public string sluj_title_showProfitLossColumn => enYazilar.UI_RprOrtak_column_isVisible.Anx_CLN().Anx(enYazilar.UI_EnUst_Raporlar_GelirGider_UrunBazinda);
        /// <summary>
        /// Built by joining enYazilar texts with OrtElz separators and brackets, so the wording
        /// follows the current language texts.
        /// </summary>
        public string sluj_title_showDiffColumn => enYazilar.UI_RprOrtak_column_isVisible.Anx_CLN().Anx(enYazilar.difference_generally).Anx(OrtElz.EQUAL)
            + Is3.Dil.klYazi.Anx(OrtElz.inSqBrackets(enYazilar.profitloss_profit.inProbel()), OrtElz.MINUS.inProbel())
            + OrtElz.inSqBrackets( enYazilar.common_cashtxSingular_generally.Anx_SPC().Anx(enYazilar.tipkasa_cikan_masraf.inBrackets()).inProbel());

        public class UnoSaleOrExpense
        {
            public DateTime sluj_tarihi { get; set; } = OrtElz.yaramlylykTarihYok;

            public Is3.Islemler.Fatura Fat { get; set; }
            public Is3.Islemler.KassaHerekedi Kasa { get; set; }
            public _rprKarZarar_CikisTek GelirGider { get; set; }

            public string sluj_id_defter { get; set; } = OrtElz.CouchNoId;
            public string sluj_adi_defter { get; set; } = OrtElz.BOSH;
            public decimal sluj_miktar_sale { get; set; }
            public decimal sluj_miktar_expense { get; set; }
            public decimal sluj_miktar_gelirgider { get; set; }
            /// <summary>
            /// Defaults to 1, so a row with no source or a problem row keeps a neutral rate.
            /// </summary>
            public decimal sluj_conversionrate { get; set; } = 1;
            public string sluj_problem { get; set; } = OrtElz.BOSH;

            /// <summary>
            /// Set before any work in fnPrecalcVals, so later calls return at once, even after a
            /// call that threw part-way.
            /// </summary>
            bool _wasPrecalculated = false;
            public void fnPrecalcVals()
            {
                if (_wasPrecalculated)
                    return;

                _wasPrecalculated = true;

                // Default book id. It is kept when no source is set, and when the
                // _rprKarZarar_CikisTek row is a problem row.
                sluj_id_defter = OrtElz.IdSluj.Defter;

                // Only the first non-null source is used, in the order Fat, Kasa, GelirGider. Its
                // amount goes to sluj_miktar_sale, sluj_miktar_expense or sluj_miktar_gelirgider
                // respectively, and the other two stay 0.
                if (Fat != null)
                {
                    sluj_id_defter = Fat.id_defter;
                    sluj_miktar_sale = Fat.ToplamPara;
                    // The invoice rate is stored inverted, while Kasa.Conversion_Rate below is
                    // stored as is. Example: conversionRateWalyuta 4 gives 0.25.
                    sluj_conversionrate = 1 / Fat.conversionRateWalyuta;
                    sluj_tarihi = Fat.Tarihi;
                }
                else if (Kasa != null)
                {
                    sluj_id_defter = Kasa.id_defter1;
                    sluj_miktar_expense = Kasa.Miktari;
                    sluj_conversionrate = Kasa.Conversion_Rate;
                    sluj_tarihi = Kasa.Tarihi;

                }
                else if (GelirGider != null)
                {
                    // Problem rows only record the product name in sluj_problem. Amount and rate
                    // keep their defaults, and sluj_tarihi stays OrtElz.yaramlylykTarihYok.
                    if (GelirGider.IsUrunSayisiEkside || GelirGider.IsCikisiOlmayip0olarakEklenen)
                    {
                        sluj_problem = GelirGider.sluj_UrunAdi;
                    }
                    else
                    {
                        sluj_id_defter = GelirGider.MalAkisi_Cikis.hesapId;

                        decimal igilenenTapawut = GelirGider.sluj_TapawutDecimal;

                        // A rate of exactly 1 skips the multiplication and rounding. Example:
                        // difference 100 at rate 2 becomes 200 passed through fnRoundTheNumber(4),
                        // and sluj_conversionrate becomes 1/2 = 0.5.
                        if (GelirGider.MalAkisi_Cikis.orj_conversion_rate != 1)
                            igilenenTapawut = (igilenenTapawut * GelirGider.MalAkisi_Cikis.orj_conversion_rate).fnRoundTheNumber(4);

                        sluj_miktar_gelirgider = igilenenTapawut;

                        sluj_conversionrate = 1 / GelirGider.MalAkisi_Cikis.orj_conversion_rate;
                        sluj_tarihi = GelirGider.MalAkisi_Cikis.FaturaTarihi;
                    }
                }

                // Runs on every path, including problem rows and rows with no source, so the name
                // always matches the final sluj_id_defter.
                sluj_adi_defter = Kesh.Get._iSlujAdi<Hesap>(sluj_id_defter);
            }
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            return _IslemSonucu.verOlumluCevap();
        }
    }
}
