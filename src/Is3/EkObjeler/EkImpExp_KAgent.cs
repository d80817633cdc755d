/*
 * Stores an import item's error message, last status text and an is-being-added-from-import flag.
 * Each setter saves the value and raises a change notification under the property's name, and all
 * three properties are marked for JSON serialization.
 */
using Obnero.Ortak;

namespace Is3.EkObjeler
{
    public class EkImpExp_KAgent : _TemelObje
    {
        private string _HataMesaji = OrtElz.BOSH;
        private string _SonDurumu = OrtElz.inSqBrackets(OrtElz.BOSH);
        private bool _IsImportdanEkleniyor;

        [Newtonsoft.Json.JsonProperty]
        public string HataMesaji
        {
            get { return _HataMesaji; }
            set { _HataMesaji = value; OnPropertyChanged("HataMesaji"); }
        }
        [Newtonsoft.Json.JsonProperty]
        public string SonDurumu
        {
            get { return _SonDurumu; }
            set { _SonDurumu = value; OnPropertyChanged("SonDurumu"); }
        }
        [Newtonsoft.Json.JsonProperty]
        public bool IsImportdanEkleniyor
        {
            get { return _IsImportdanEkleniyor; }
            set { _IsImportdanEkleniyor = value; OnPropertyChanged("IsImportdanEkleniyor"); }
        }
    }
}
