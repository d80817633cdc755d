/*
 * Holds the filters for a local search chosen by a tipLocalSlujFatKasa code, with isFaturaAraniyor
 * and isSilinenlerAraniyor flags. Each setter raises OnPropertyChanged, and the values are
 * serialized with Newtonsoft.Json.
 */
using System.Security.Cryptography.X509Certificates;
using Is3.Tipler;

namespace Is3
{
    public class AraPar_LocalSlujFatKasa : AraPar_Temel
    {
        private long _tipLocalSlujFatKasa;
        private bool _isFaturaAraniyor;
        private bool _isSilinenlerAraniyor;

        [Newtonsoft.Json.JsonPropertyAttribute]
        public long tipLocalSlujFatKasa
        {
            get { return _tipLocalSlujFatKasa; }
            set
            {
                _tipLocalSlujFatKasa = value;
                this.OnPropertyChanged("tipLocalSlujFatKasa");
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute]
        public bool isFaturaAraniyor
        {
            get { return _isFaturaAraniyor; }
            set
            {
                _isFaturaAraniyor = value;
                this.OnPropertyChanged("isFaturaAraniyor");
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute]
        public bool isSilinenlerAraniyor
        {
            get { return _isSilinenlerAraniyor; }
            set
            {
                _isSilinenlerAraniyor = value;
                this.OnPropertyChanged("isSilinenlerAraniyor");
            }
        }

        public AraPar_LocalSlujFatKasa()
            : base()
        {
            // The defaults are the numeric code of enLocalFatKasaTipi.yatdaky, with
            // isFaturaAraniyor true and isSilinenlerAraniyor false, all set through the setters.
            this.tipLocalSlujFatKasa = YrdStrFormat.Degeri(enLocalFatKasaTipi.yatdaky);
            this.isFaturaAraniyor = true;
            this.isSilinenlerAraniyor = false;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so isSilinenlerAraniyor is not assigned
        /// here and stays at the bool default, false.
        /// </summary>
        public AraPar_LocalSlujFatKasa(bool _isFatAraniyor, enLocalFatKasaTipi tip)
            : base()
        {
            this.tipLocalSlujFatKasa = YrdStrFormat.Degeri(tip);
            this.isFaturaAraniyor = _isFatAraniyor;
        }
    }
}
