/*
 * Holds the parameters of a top-sales pivot report: a date range; book, customer and product
 * selections; how many entries to list; and three option codes stored as longs. The date range
 * defaults to the current calendar year, Ara_Urun and Ara_Musteri fill the product and customer
 * sets, and fnIsHesaplanabilir always allows the report.
 */
using System;
using System.Threading.Tasks;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Urun_Top10satishlar : vmRapor_BaseForPivot
    {
        [JsonProperty] public DateTime TarihBas { get; set; }
        [JsonProperty] public DateTime TarihSon { get; set; }

        bool _fSenaGaramazdan;
        [JsonProperty]
        public bool fSenaGaramazdan
        {
            get => _fSenaGaramazdan;
            set { _fSenaGaramazdan = value; OnPropertyChanged(); }
        }

        Bulunanlar<AraPar_Depder> _parDefter;
        [JsonProperty]
        public Bulunanlar<AraPar_Depder> parDefter
        {
            get => _parDefter;
            set { _parDefter = value; OnPropertyChanged(); }
        }

        Bulunanlar<AraPar_KAgent> _parMust;
        [JsonProperty]
        public Bulunanlar<AraPar_KAgent> parMust
        {
            get => _parMust;
            set { _parMust = value; OnPropertyChanged(); }
        }

        Bulunanlar<AraPar_Urun> _parUrun;
        [JsonProperty]
        public Bulunanlar<AraPar_Urun> parUrun
        {
            get => _parUrun;
            set { _parUrun = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// This defaults to 10, but any long can be set, because no range is enforced here.
        /// </summary>
        private long _topHowMany = 10;
        [JsonProperty]
        public long topHowMany
        {
            get => _topHowMany;
            set { _topHowMany = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The option codes hold the numbers that YrdStrFormat.Degeri gives for enum members. This
        /// one starts from neAraniyor.Walyuta, and the others start from yearQuarterMonth and
        /// CIKAN_SATILAN.
        /// </summary>
        private long _bySumOrCount = YrdStrFormat.Degeri(neAraniyor.Walyuta);
        [JsonProperty]
        public long bySumOrCount
        {
            get => _bySumOrCount;
            set { _bySumOrCount = value; OnPropertyChanged(); }
        }

        private long _datePeriodForDivision = YrdStrFormat.Degeri(_enDatePeriodDivision.yearQuarterMonth);
        [JsonProperty]
        public long datePeriodForDivision
        {
            get => _datePeriodForDivision;
            set { _datePeriodForDivision = value; OnPropertyChanged(); }
        }

        private long _whichInvoiceType = YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN);
        [JsonProperty]
        public long whichInvoiceType
        {
            get => _whichInvoiceType;
            set { _whichInvoiceType = value; OnPropertyChanged(); }
        }

        public vmRapor_TEK_Par_Urun_Top10satishlar()
        {
            // For an object built in year Y, the range is 1 January to 31 December of Y, fixed at
            // construction; deserialized values replace both.
            TarihBas = new DateTime(DateTime.Today.Year, 1, 1);
            TarihSon = new DateTime(DateTime.Today.Year, 12, 31);
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            // Only product and customer searches are handled here. parDefter is not filled by any
            // command in this class, and other commands fall through without effect.
            switch (hangiKomut)
            {
                case enKomutIslet.Ara_Urun:
                    await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Urun), gzl => parUrun = (Bulunanlar<AraPar_Urun>)gzl);
                    break;
                case enKomutIslet.Ara_Musteri:
                    await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri), gzl => parMust = (Bulunanlar<AraPar_KAgent>)gzl);
                    break;
            }
        }

        /// <summary>
        /// Any parameter values are accepted, including empty selections.
        /// </summary>
        public override _IslemSonucu fnIsHesaplanabilir()
        {
            return _IslemSonucu.verOlumluCevap();
        }
    }
}
