/*
 * Parameters for a pivot report of the top sales. By default it lists the top 10 by customer, over
 * the current calendar year, split into year, quarter and month, for outgoing sale invoices.
 * Choices are stored as long values converted from enums through YrdStrFormat.Degeri. The
 * Ara_Musteri command fills the customer selection. fnIsHesaplanabilir accepts any state, so
 * calculation can run with no book or customer chosen.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace Is3.VMler
{
    /// <summary>
    /// Party of customer or supplier for most buyings
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Must_Top10satishlar : vmRapor_BaseForPivot
    {        
        private bool _fSenaGaramazdan;        

        #region const Consts

        /// <summary>
        /// Defaults for the numeric settings exposed below: the count, the grouping by customer,
        /// the date division and the invoice type.
        /// </summary>
        private long _topHowMany = 10;
        private long _byBookOrCustomer = YrdStrFormat.Degeri(neAraniyor.Musteri);
        private long _datePeriodForDivision = YrdStrFormat.Degeri(_enDatePeriodDivision.yearQuarterMonth);
        private long _whichInvoiceType = YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN);

        #endregion const Consts

        /// <summary>
        /// Default consturctor for <see cref="vmRapor_TEK_Par_Must_Top10satishlar"/>. 
        /// </summary>
        /// <remarks>
        /// Ustunden gelen degerleri bul ve ata            
        /// </remarks>
        public vmRapor_TEK_Par_Must_Top10satishlar()
        {
            // Covers 1 January to 31 December of the year of DateTime.Today. Both bounds are at
            // midnight.
            TarihBas = new DateTime(DateTime.Today.Year, 1, 1);
            TarihSon = new DateTime(DateTime.Today.Year, 12, 31);
        }


        /// <summary>
        /// The date bounds have no change notification, unlike the other properties here.
        /// </summary>
        [JsonProperty]
        public DateTime TarihBas { get; set; }

        [JsonProperty]
        public DateTime TarihSon { get; set; }

        [JsonProperty]
        public bool fSenaGaramazdan
        {
            get { return this._fSenaGaramazdan; }
            set { this._fSenaGaramazdan = value; OnPropertyChanged(nameof(fSenaGaramazdan)); }
        }


        /// <summary>
        /// The book selection stays null until set from outside this class.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public Bulunanlar<AraPar_Depder> parDefter
        {
            get { return _parDefter; }
            set { _parDefter = value; OnPropertyChanged("parDefter"); }
        }
        private Bulunanlar<AraPar_Depder> _parDefter;


        [Newtonsoft.Json.JsonProperty]
        public Bulunanlar<AraPar_KAgent> parMust
        {
            get { return _parMust; }
            set { _parMust = value; OnPropertyChanged("parMust"); }
        }
        private Bulunanlar<AraPar_KAgent> _parMust;



        /// <summary>
        /// Accepts any long, including zero or negative values, because this class does not check
        /// it.
        /// </summary>
        [JsonProperty]
        public long topHowMany { get { return this._topHowMany; } set { this._topHowMany = value; this.OnPropertyChanged(nameof(topHowMany)); } }


        [JsonProperty]
        public long byBookOrCustomer { get { return this._byBookOrCustomer; } set { this._byBookOrCustomer = value; this.OnPropertyChanged(nameof(byBookOrCustomer)); } }

        [JsonProperty]
        public long datePeriodForDivision { get { return this._datePeriodForDivision; } set { this._datePeriodForDivision = value; this.OnPropertyChanged(nameof(datePeriodForDivision)); } }


        [JsonProperty]
        public long whichInvoiceType { get { return this._whichInvoiceType; } set { this._whichInvoiceType = value; this.OnPropertyChanged(nameof(whichInvoiceType)); } }


        /// <summary>
        /// Keeps the whole search result, as the multi-customer view does. The cast throws
        /// InvalidCastException if a different Bulunanlar type comes back.
        /// </summary>
        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.Ara_Musteri)
            {
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri, true), gzl =>
                {
                    this.parMust = (Bulunanlar<AraPar_KAgent>)gzl;
                });
            }
        }  // I_KomutIslet_Islet

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            // Returns success without checking dates, counts or selections.
            return _IslemSonucu.verOlumluCevap();
        }


    }
}
