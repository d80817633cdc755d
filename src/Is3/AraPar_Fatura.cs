/*
 * Carries the filter values for a search that builds on the shared fields of _AraPar_OrtakFatKasa.
 * It adds a depot pair, a code text, a kalemBelligi text, product and second-customer lists, a
 * payment-type code and a close-date flag. Each public value is marked for Newtonsoft.Json
 * serialization, and most setters raise OnPropertyChanged with the property's own name so bound
 * views refresh. The constructor fills most defaults by writing backing fields directly, so no
 * change events fire for them during construction. The two sluj_ properties read the current
 * terminal's permissions and the localized text table rather than stored filter state.
 */
using Obnero.Ortak;

namespace Is3
{
    public class AraPar_Fatura : _AraPar_OrtakFatKasa
    {
        /// <summary>
        /// Field initializers give both depot ids the CouchNoId value; the constructor sets _depoId
        /// again but leaves _depoYA to this initializer.
        /// </summary>
        private string _depoId = Obnero.Ortak.OrtElz.CouchNoId;
        private string _depoYA = Obnero.Ortak.OrtElz.CouchNoId;
        private string _koduTxt_FatIcin;
        private string _kalemBelligi;
        private Bulunanlar<Is3.AraPar_Urun> _buUrunlerinFatlari;
        private Bulunanlar<Is3.AraPar_KAgent> _ikinjiMustler;
        private long _fatTipi_Odemenin;
        private bool _sadeceKapatilacakTarihiBelirtilenler;

        [Newtonsoft.Json.JsonPropertyAttribute()]
        public Bulunanlar<Is3.AraPar_Urun> buUrunlerinFatlari
        {
            get { return _buUrunlerinFatlari; }
            set
            {
                _buUrunlerinFatlari = value;
                this.OnPropertyChanged("buUrunlerinFatlari");
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute()]
        public Bulunanlar<Is3.AraPar_KAgent> ikinjiMustler
        {
            get { return _ikinjiMustler; }
            set
            {
                _ikinjiMustler = value;
                this.OnPropertyChanged("ikinjiMustler");
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute()]
        public long fatTipi_Odemenin
        {
            get { return _fatTipi_Odemenin; }
            set
            {
                _fatTipi_Odemenin = value;
                this.OnPropertyChanged("fatTipi_Odemenin");
            }
        }

        /// <summary>
        /// Unlike the other properties, this auto-property raises no change notification when it is
        /// set.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute()]
        public bool isGrupFaturaAraniyor
        {
            get;
            set;
        }

        [Newtonsoft.Json.JsonPropertyAttribute()]
        public string depoYA
        {
            get { return _depoYA; }
            set
            {
                _depoYA = value;
                this.OnPropertyChanged("depoYA");
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute()]
        public string koduTxt_FatIcin
        {
            get { return _koduTxt_FatIcin; }
            set
            {
                _koduTxt_FatIcin = value;
                this.OnPropertyChanged("koduTxt_FatIcin");
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute()]
        public string depoId
        {
            get { return _depoId; }
            set
            {
                _depoId = value;
                this.OnPropertyChanged("depoId");
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute()]
        public string kalemBelligi
        {
            get { return _kalemBelligi; }
            set
            {
                _kalemBelligi = value;
                this.OnPropertyChanged("kalemBelligi");
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute()]
        public bool sadeceKapatilacakTarihiBelirtilenler
        {
            get { return _sadeceKapatilacakTarihiBelirtilenler; }
            set
            {
                _sadeceKapatilacakTarihiBelirtilenler = value;
                this.OnPropertyChanged("sadeceKapatilacakTarihiBelirtilenler");
            }
        }


        public AraPar_Fatura() : base()
        {
            // fatKasaTipi belongs to the base class and is set through its property, not a field;
            // it stores the numeric value of the enum member, so the default is the CIKAN_SATILAN
            // code.
            fatKasaTipi = YrdStrFormat.Degeri(Is3.Tipler.enFatTipi.CIKAN_SATILAN);
            _fatTipi_Odemenin = YrdStrFormat.Degeri(Is3.Tipler.enFatTipi_Odemenin.Hepsi);
            // The list starts null rather than empty, so readers of ikinjiMustler must allow for a
            // missing list.
            _ikinjiMustler = null;
            _depoId = Obnero.Ortak.OrtElz.CouchNoId;
            _koduTxt_FatIcin = Obnero.Ortak.OrtElz.BOSH;
            this.isGrupFaturaAraniyor = false;
            _kalemBelligi = Obnero.Ortak.OrtElz.BOSH;
            _sadeceKapatilacakTarihiBelirtilenler = false;
        }

        /// <summary>
        /// True unless the izin_SadeceKendineAitFaturalariAratabilir flag in the current terminal's
        /// izinler_Fatura is set; OrtElz.terminalCur is read on every call, so the answer follows
        /// whichever terminal is current at that moment.
        /// </summary>
        public bool sluj_isSecebilirTerminali
        {
            get
            {
                return !Obnero.Ortak.OrtElz.terminalCur.izinler_Fatura.izin_SadeceKendineAitFaturalariAratabilir;
            }
        }
        /// <summary>
        /// Returns the same localized text whatever the filter values are, unlike the Kasa version,
        /// which describes them.
        /// </summary>
        public string sluj_DescSeciliParlarin
        {
            get
            {
                return Is3.Dil.klYazi.ToYazi(Is3.enYazilar.other_category_qstMarksUnknown, false);
            }
        }
    }
}
