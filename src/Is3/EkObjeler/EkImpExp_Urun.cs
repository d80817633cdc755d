/*
 * Holds a product's extra measures and extenders in a form that can go into a spreadsheet, with
 * each measure id turned into its cached unit name next to its ratio. The two text properties are
 * rebuilt from their lists on every read, one item per line. Their setters only raise change
 * notifications. Replacing EkOlculer also triggers the notification for EkOlculerString.
 */
using System.Collections.Generic;

using System.Linq;



using Obnero.Ortak;

using Is3.Islemler;


namespace Is3.EkObjeler
{
    /// <summary>
    /// Ek olçüleri ve extenders'lari ekstra bir formatta kendinde barındırır.
    /// Yani excel'de dalları lazım oluyor.
    /// </summary>
    public class EkImpExp_Urun: _TemelObje
    {

        public EkImpExp_Urun()
        {

        }

        public EkImpExp_Urun(Urun bu) {
            // An empty list is assigned when the product has no extra measures, so EkOlculer is
            // never null after this constructor. The parameterless constructor leaves it null.
            if(bu.lst_EkOlculer.Count > 0)
            {
                _EkOlculer = bu.lst_EkOlculer.Select(bir => new _ImpExp_GosmacaOlceg() {
                     Measure = Kesh.Get._name<Olcu_Birimi>( bir.olcuId ),
                      RatioToTheMainMeasure = bir.temeleOrani
                }).ToList();
            }
            else
            {
                _EkOlculer = new List<_ImpExp_GosmacaOlceg>();
            }

        }


        string _HataMesaji = OrtElz.BOSH;
        public string HataMesaji {
            get { return _HataMesaji; }
            set{
                _HataMesaji=value;
                OnPropertyChanged(nameof(HataMesaji));
            }
        }


        bool _IsHataVar;
        public bool IsHataVar {
            get { return _IsHataVar; }
            set{
                _IsHataVar=value;
                OnPropertyChanged(nameof(IsHataVar));
            }
        }


        bool _HasChanged;
        public bool HasChanged {
            get { return _HasChanged; }
            set{
                _HasChanged=value;
                OnPropertyChanged(nameof(HasChanged));
            }
        }


        List<_ImpExp_GosmacaOlceg>? _EkOlculer;
        public List<_ImpExp_GosmacaOlceg>? EkOlculer {
            get { return _EkOlculer; }
            set{
                _EkOlculer=value;
                OnPropertyChanged(nameof(EkOlculer));
                // The null is discarded by the setter; assigning it only raises the notification
                // so bound views re-read the derived text.
                EkOlculerString = null;
            }
        }


        /// <summary>
        /// Unlike the other properties this raises no notification, so replacing the list does not
        /// announce a change to ExtendersString.
        /// </summary>
        public List<SkuExtender>? lstExtenders { get; set; }


        /// <summary>
        /// Her satırda bir adet _ImpExp_GosmacaOlceg olacak ve ikisi arasında - olacak.
        /// </summary>
        public string? EkOlculerString{
            get{
                if(EkOlculer.isYokElemanBunda()) { return OrtElz.BOSH; }

                // For a measure named "Box" with ratio 12, the line is "Box", then the minus
                // constant as wrapped by inProbel, then "12".
                return string.Join( OrtElz.NEWLINE , EkOlculer.Select(bir => bir.Measure + OrtElz.inProbel(OrtElz.MINUS) + bir.RatioToTheMainMeasure.ToString() ).ToList() );
            }
            set{
                OnPropertyChanged( nameof(EkOlculerString) );
            }
        }

        /// <summary>
        /// Her satırda bir adet SkuExtender olacak şeklinde toplanıp getiriliyor.
        /// </summary>
        public string? ExtendersString{
            get {
                if(lstExtenders.isYokElemanBunda()) { return OrtElz.BOSH; }
                // Each extender contributes the text of fnAdiSluj(false) as its own line.
                return string.Join(OrtElz.NEWLINE, lstExtenders.Select(uno=>uno.fnAdiSluj(false)).ToList() );
            }
            set {
                OnPropertyChanged(nameof(ExtendersString));
                
            }
        }
    }
}
