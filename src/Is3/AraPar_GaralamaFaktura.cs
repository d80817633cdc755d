/*
 * Holds the filters for a search chosen by a tipGaralama code. The filters are an account id, a
 * customer id, a flag for this terminal's sent items, a date range with an isTariheBagimsiz flag,
 * and source and target terminal lists. Properties are serialized with Newtonsoft.Json and raise
 * OnPropertyChanged on each accepted change. The date setters reject out-of-range years and
 * normalize accepted dates through UzantilarOrtak helpers. The parameterless constructor fills the
 * defaults, and the enum constructor chains to it before replacing only the type.
 */
using System;
using Obnero.Ortak;
using Is3.Tipler;

namespace Is3
{
    public class AraPar_GaralamaFaktura : AraPar_Temel
    {
        private long _tipGaralama;
        private string _idHesabin;
        private string _idMust_1;
        private bool _isBuTerminalinGonderdikleriAransin;
        private DateTime _tarihBas;
        private DateTime _tarihSon;
        private Bulunanlar<AraPar_Terminal> _parSource;
        private Bulunanlar<AraPar_Terminal> _parTarget;
        private bool _isTariheBagimsiz;

        [Newtonsoft.Json.JsonPropertyAttribute()]
        public long tipGaralama
        {
            get { return _tipGaralama; }
            set
            {
                _tipGaralama = value;
                this.OnPropertyChanged("tipGaralama");
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute()]
        public string idHesabin
        {
            get { return _idHesabin; }
            set
            {
                // Values pass through Uzantilar_String.SafeString before they are stored, while
                // idMust_1 below keeps what it is given.
                _idHesabin = Obnero.Ortak.Uzantilar_String.SafeString(value);
                this.OnPropertyChanged("idHesabin");
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute()]
        public string idMust_1
        {
            get { return _idMust_1; }
            set
            {
                _idMust_1 = value;
                this.OnPropertyChanged("idMust_1");
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute()]
        public bool isBuTerminalinGonderdikleriAransin
        {
            get { return _isBuTerminalinGonderdikleriAransin; }
            set
            {
                _isBuTerminalinGonderdikleriAransin = value;
                this.OnPropertyChanged("isBuTerminalinGonderdikleriAransin");
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute()]
        public DateTime tarihBas
        {
            get { return _tarihBas; }
            set
            {
                // Years before 2000 or after 8000 are dropped silently, and the old value stays
                // with no event fired; for example, assigning default(DateTime), which is year 1,
                // leaves tarihBas unchanged.
                if (value.Year < 2000 || value.Year > 8000) return;
                // Accepted values are normalized with toTarihBas before storage; tarihSon uses
                // toTarihSon instead, under the same year check.
                _tarihBas = Obnero.Ortak.UzantilarOrtak.toTarihBas(value);
                this.OnPropertyChanged("tarihBas");
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute()]
        public DateTime tarihSon
        {
            get { return _tarihSon; }
            set
            {
                if (value.Year < 2000 || value.Year > 8000) return;
                _tarihSon = Obnero.Ortak.UzantilarOrtak.toTarihSon(value);
                this.OnPropertyChanged("tarihSon");
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute()]
        public Bulunanlar<AraPar_Terminal> parSource
        {
            get { return _parSource; }
            set
            {
                _parSource = value;
                this.OnPropertyChanged("parSource");
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute()]
        public Bulunanlar<AraPar_Terminal> parTarget
        {
            get { return _parTarget; }
            set
            {
                _parTarget = value;
                this.OnPropertyChanged("parTarget");
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute()]
        public bool isTariheBagimsiz
        {
            get { return _isTariheBagimsiz; }
            set
            {
                _isTariheBagimsiz = value;
                this.OnPropertyChanged("isTariheBagimsiz");
            }
        }


        public AraPar_GaralamaFaktura()
            : base()
        {
            // gostYanl comes from AraPar_Temel; its default is the numeric value of
            // enYanlisDogruSoftDelete.aktifler.
            this.gostYanl = YrdStrFormat.Degeri(Is3.Tipler.enYanlisDogruSoftDelete.aktifler);
            this.tipGaralama = YrdStrFormat.Degeri(Is3.Tipler.enTipGaralamanyn.Faktura_Garalama);
            // These go through the setters, so change events fire during construction and
            // idHesabin is passed through SafeString.
            this.idHesabin = OrtElz.CouchNoId;
            this.idMust_1 = OrtElz.CouchNoId;
            this.isBuTerminalinGonderdikleriAransin = false;
            // The dates are written straight to the fields, bypassing the setters, so
            // DateTime.Today is stored without the year check, without toTarihBas/toTarihSon
            // normalization and without events.
            this._tarihBas = DateTime.Today;
            this._tarihSon = DateTime.Today;
            _isTariheBagimsiz = true;
            this.parSource = null;
            this.parTarget = null;
        }
        /// <summary>
        /// Runs the parameterless constructor first, so every default holds and only tipGaralama is
        /// replaced; tipGaralama is set twice, first to the Faktura_Garalama code and then to
        /// buTip's code, and each assignment raises an event.
        /// </summary>
        public AraPar_GaralamaFaktura(enTipGaralamanyn buTip)
            : this()
        {
            this.tipGaralama = YrdStrFormat.Degeri(buTip);
        }

    }
}
