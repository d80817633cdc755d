/*
 * Search filter with a single serialized Adi text that defaults to BOSH and raises
 * OnPropertyChanged when set; the constructor adds nothing to AraPar_Temel's setup.
 */
namespace Is3
{
    public class AraPar_Promo : AraPar_Temel
    {
        private string _Adi = Obnero.Ortak.OrtElz.BOSH;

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

        public AraPar_Promo() : base()
        {

        }
    }
}
