/*
 * Holds the settings of a pivot report: a date range defaulting to the whole current year, a flag,
 * Defter and Must selections, a top-N count starting at 10, a grouping choice, a date-division
 * choice and a type filter. isVisibleTipKasanin is derived from the grouping choice, so that
 * setter raises change notices for both. The command handler fills parMust from a
 * neAraniyor.Musteri search. fnIsHesaplanabilir accepts every parameter set without checking it.
 */
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Para_Top10akishlar : vmRapor_BaseForPivot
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

        Bulunanlar<AraPar_KAgent> _parMust;
        [JsonProperty]
        public Bulunanlar<AraPar_KAgent> parMust { get => _parMust; set { _parMust = value; OnPropertyChanged(nameof(parMust)); } }

        long _topHowMany = 10;
        [JsonProperty]
        public long topHowMany { get => _topHowMany; set { _topHowMany = value; OnPropertyChanged(nameof(topHowMany)); } }

        /// <summary>
        /// The grouping choice is stored as the long from Degeri(). It starts at
        /// neAraniyor.xSLuj_kasaTipleri, so isVisibleTipKasanin starts false.
        /// </summary>
        long _byBookOrTypeOfTxOrCustomer = neAraniyor.xSLuj_kasaTipleri.Degeri();
        [JsonProperty]
        public long byBookOrTypeOfTxOrCustomer
        {
            get => _byBookOrTypeOfTxOrCustomer;
            set
            {
                _byBookOrTypeOfTxOrCustomer = value;
                OnPropertyChanged(nameof(byBookOrTypeOfTxOrCustomer));
                // isVisibleTipKasanin is computed from this value and has no setter of its own, so
                // this extra notice is what makes bound views re-read it.
                OnPropertyChanged(nameof(isVisibleTipKasanin));
            }
        }

        long _datePeriodForDivision = _enDatePeriodDivision.yearQuarterMonth.Degeri();
        [JsonProperty]
        public long datePeriodForDivision { get => _datePeriodForDivision; set { _datePeriodForDivision = value; OnPropertyChanged(nameof(datePeriodForDivision)); } }

        Bulunanlar<AraPar_Temel_OnlyName> _parKasaTipleri;
        [JsonProperty]
        public Bulunanlar<AraPar_Temel_OnlyName> parKasaTipleri { get => _parKasaTipleri; set { _parKasaTipleri = value; OnPropertyChanged(nameof(parKasaTipleri)); } }

        /// <summary>
        /// Stored as the long from Degeri(), with enKasIslTipi.giren_Tolegden as the default.
        /// </summary>
        long _tipKasaninForCustomerGrouping = enKasIslTipi.giren_Tolegden.Degeri();
        [JsonProperty]
        public long tipKasaninForCustomerGrouping { get => _tipKasaninForCustomerGrouping; set { _tipKasaninForCustomerGrouping = value; OnPropertyChanged(nameof(tipKasaninForCustomerGrouping)); } }

        public vmRapor_TEK_Par_Para_Top10akishlar()
        {
            // For year Y the range runs from 1 January to 31 December of Y; the two
            // auto-properties raise no change notice when reassigned.
            TarihBas = new DateTime(DateTime.Today.Year, 1, 1);
            TarihSon = new DateTime(DateTime.Today.Year, 12, 31);
        }

        /// <summary>
        /// True only when byBookOrTypeOfTxOrCustomer equals neAraniyor.Musteri.Degeri(); for the
        /// default grouping it is false.
        /// </summary>
        public bool isVisibleTipKasanin => byBookOrTypeOfTxOrCustomer == neAraniyor.Musteri.Degeri();

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.Ara_Musteri)
            {
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri), gzl => parMust = (Bulunanlar<AraPar_KAgent>)gzl);
            }
        }
        /// <summary>
        /// No permission or selection check: calculation is always allowed, even when parDefter and
        /// parMust are null.
        /// </summary>
        public override _IslemSonucu fnIsHesaplanabilir()
        {
            return _IslemSonucu.verOlumluCevap();
        }
    }
}
