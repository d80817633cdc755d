/*
 * Search filter with two serialized strings: IdBuUruneAitSkidka, which defaults to CouchNoId, and
 * Adi, which defaults to BOSH. Each setter raises OnPropertyChanged.
 */
namespace Is3
{
    public class AraPar_UmumySkidka : AraPar_Temel
    {
        /// <summary>
        /// The backing field is spelled differently from its property; change events and JSON both
        /// use the property name IdBuUruneAitSkidka.
        /// </summary>
        private string _IdBuUruneAitSkikda = Obnero.Ortak.OrtElz.CouchNoId;
        private string _Adi = Obnero.Ortak.OrtElz.BOSH;

        [Newtonsoft.Json.JsonPropertyAttribute()]
        public string IdBuUruneAitSkidka
        {
            get { return _IdBuUruneAitSkikda; }
            set
            {
                _IdBuUruneAitSkikda = value;
                this.OnPropertyChanged("IdBuUruneAitSkidka");
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute()]
        public string Adi
        {
            get { return _Adi; }
            set
            {
                _Adi = value;
                this.OnPropertyChanged("Adi");
            }
        }

        public AraPar_UmumySkidka() : base()
        {

        }
    }
}
