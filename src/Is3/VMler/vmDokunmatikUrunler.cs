/*
 * Drives a touch product browser that walks a path of up to five special-code levels (ozelKod1 to
 * ozelKod5). Clicking a code button goes down one level, and the up button goes back one. Each
 * click refreshes the local cache, then rebuilds three things from the new path: the code buttons,
 * the product list and a breadcrumb string. The path is kept in _neredeyiz. It is changed on a
 * copy and stored only at the end of a click. Clicking a product hands its id to the invoice view
 * model returned by modelKalemEkleGetter, but only when the user may pick products manually.
 */
using Is3.Islemler;
using static Is3.Islemler.Kesh;
using static Is3.Islemler.YerliDb;
using Is3.Tipler;
using Obnero.Ortak;
using SQLite;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Is3.VMler
{
    public class vmDokunmatikUrunler : vmBase
    {

        #region Diğer

        /// <summary>
        /// Button list shown to the user. Key true marks the single "up" entry at the front. Key
        /// false entries carry a special code in Value.
        /// </summary>
        private List<Ikili<bool, string>> _lst_ozelkodlar_gecerli;

        #endregion Digər

        #region Getters and Setters

        /// <summary>
        /// Current path of selected special codes. The first entry filters ozelKod1, the second
        /// ozelKod2, and so on.
        /// </summary>
        private List<string> _neredeyiz;

        /// <summary>
        /// Supplies the invoice view model that receives clicked products. If it is null, product
        /// clicks are ignored.
        /// </summary>
        public System.Func<vmFatura> modelKalemEkleGetter { get; set; }

        public List<Ikili<bool, string>> lst_ozelkodlar_gecerli
        {
            get
            {
                return _lst_ozelkodlar_gecerli;
            }
            set
            {
                _lst_ozelkodlar_gecerli = value;
                this.OnPropertyChanged("lst_ozelkodlar_gecerli");
            }
        }

        private IList _lstNetije;

        public IList lstNetije
        {
            get
            {
                return _lstNetije;
            }
            set
            {
                _lstNetije = value;
                this.OnPropertyChanged("lstNetije");
            }
        }

        #endregion Getters and Setters

        public string CurrentLocation { get { return _CurrentLocation; } set { _CurrentLocation = value; OnPropertyChanged(nameof(CurrentLocation)); } }
        private string _CurrentLocation = OrtElz.BOSH;

        #region Constructors

        public vmDokunmatikUrunler()
        {
            _lst_ozelkodlar_gecerli = new List<Ikili<bool, string>>();
            _neredeyiz = new List<string>();
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Builds a query for active, permitted products, narrowed by one ozelKod filter for each
        /// path entry, up to five. An empty path returns every active product.
        /// </summary>
        private static TableQuery<ForArama_Tbl_Urun> _bunaGoreUrunleriVer(List<string> hierarchy)
        {
            long aktifler = YrdStrFormat.Degeri(enObjeStatusu.Aktif);
            TableQuery<ForArama_Tbl_Urun> urunler = MyLiteDbCache.verUrunsIzinli_Sqlite().Where(bir => bir.statusAktifmi == aktifler);

            if (hierarchy.isVarElemanBunda())
            {
                // The codes are read into locals before the Where calls, so each filter compares
                // against a fixed value.
                string oz1 = hierarchy.tryGetAt(1);
                string oz2 = hierarchy.tryGetAt(2);
                string oz3 = hierarchy.tryGetAt(3);
                string oz4 = hierarchy.tryGetAt(4);
                string oz5 = hierarchy.tryGetAt(5);
                urunler = urunler.Where(bir => bir.ozelKod1 == oz1);
                if (hierarchy.Count > 1)
                {
                    urunler = urunler.Where(bir => bir.ozelKod2 == oz2);
                    if (hierarchy.Count > 2)
                    {
                        urunler = urunler.Where(bir => bir.ozelKod3 == oz3);
                        if (hierarchy.Count > 3)
                        {
                            urunler = urunler.Where(bir => bir.ozelKod4 == oz4);
                            if (hierarchy.Count > 4)
                            {
                                urunler = urunler.Where(bir => bir.ozelKod5 == oz5);
                            }
                        }
                    }
                }
            }

            return urunler;
        }

        /// <summary>
        /// Returns the distinct, sorted, non-empty codes one level below the path. For an empty
        /// path these are the ozelKod1 values, and for a one-entry path the ozelKod2 values. A path
        /// of five or more entries returns an empty list. Callers can pass urunler when they
        /// already hold the products, which avoids a second query.
        /// </summary>
        private static List<string> _verOzleriBundan(List<string> hierarchy, List<ForArama_Tbl_Urun> urunler = null)
        {
            if (urunler == null)
            {
                urunler = _bunaGoreUrunleriVer(hierarchy).ToList();
            }

            HashSet<string> hs = new HashSet<string>();

            if (hierarchy.isYokElemanBunda())
            {
                hs = new HashSet<string>(urunler.Select(bir => bir.ozelKod1));
            }
            else if (hierarchy.Count == 1)
            {
                hs = new HashSet<string>(urunler.Select(bir => bir.ozelKod2));
            }
            else if (hierarchy.Count == 2)
            {
                hs = new HashSet<string>(urunler.Select(bir => bir.ozelKod3));
            }
            else if (hierarchy.Count == 3)
            {
                hs = new HashSet<string>(urunler.Select(bir => bir.ozelKod4));
            }
            else if (hierarchy.Count == 4)
            {
                hs = new HashSet<string>(urunler.Select(bir => bir.ozelKod5));
            }

            return hs.Where(bir => bir != OrtElz.BOSH).OrderBy(bir => bir).ToList();
        }

        #endregion Private Methods

        #region Hacking

        public async Task OnTiklandi_OzelKod(Ikili<bool, string> bunaTiklandi)
        {
            // The cache is refreshed before querying, so the buttons and products reflect current
            // data.
            if (OrtElz.isStandaloneVersion)
            {
                await MyLiteDbCache.doRefreshCache(true);
            }
            else if (OrtElz.isClientServerVersion)
            {
                await MyLiteDbCache.doLazyRefreshCache(true);
            }

            // The copy lets the new path be built and adjusted without touching _neredeyiz until
            // the end of the method.
            List<string> neredeyizYeni = _neredeyiz.DerinKopyaJson();
            // A null argument resets the path to the root. An up click (Key true) drops the last
            // level and does nothing at the root. A code click appends its value.
            if (bunaTiklandi == null || bunaTiklandi.Key)//YUKARI
            {
                if (bunaTiklandi == null)
                {
                    neredeyizYeni = null;
                }
                else if (neredeyizYeni.Count > 0)
                {
                    neredeyizYeni.RemoveAt(neredeyizYeni.Count - 1);
                }

                if (neredeyizYeni.isYokElemanBunda())
                {
                    neredeyizYeni = new List<string>();
                }
            }
            else
            {
                neredeyizYeni.Add(bunaTiklandi.Value);
            }

            List<ForArama_Tbl_Urun> urunler = _bunaGoreUrunleriVer(neredeyizYeni).ToList();
            // The child codes come from the unpadded path, even if the product list below is
            // narrowed further.
            List<string> ozelkodlarYeni = _verOzleriBundan(neredeyizYeni, urunler);
            // When more than 11 products match, the path is padded to five entries with
            // OrtElz.BOSH and the products are queried again, so the deeper code filters compare
            // against BOSH. For example, the path ["A"] becomes ["A", BOSH, BOSH, BOSH, BOSH].
            if (urunler.Count > 11)
            {
                List<string> neredeyizYeni2 = neredeyizYeni.DerinKopyaJson();
                while (neredeyizYeni2.Count < 5)
                {
                    neredeyizYeni2.Add(OrtElz.BOSH);
                }
                urunler = _bunaGoreUrunleriVer(neredeyizYeni2).ToList();
            }

            string loc = OrtElz.BOSH;
            if (neredeyizYeni.isVarElemanBunda())
            {
                // Builds the breadcrumb by joining the segments with spaced SIMGE_SAGA, with one
                // SIMGE_SAGA also at the front. A segment longer than 13 characters keeps its
                // first 10 characters plus three NOKTA. A 15-character code therefore shows as 10
                // characters followed by the dots.
                loc = OrtElz.inProbel(OrtElz.SIMGE_SAGA) + neredeyizYeni.Select(bir => (bir.Length <= 13) ? bir : (bir.Substring(0, 10) + OrtElz.NOKTA.fnRepeat(3))).BirlestirToString(OrtElz.inProbel(OrtElz.SIMGE_SAGA));
            }

            CurrentLocation = loc;

            #region LST_OZELKODLAR_GECERLI
            List<Ikili<bool, string>> lst_ozelkodlar_gecerli_yeni = new List<Ikili<bool, string>>();
            //YUKARI
            lst_ozelkodlar_gecerli_yeni.Add(new Ikili<bool, string>(true, OrtElz.SIMGE_YUKARI));
            // When the new level has no child codes, the path steps back one level so the buttons
            // list the sibling codes. CurrentLocation and the product list have already been built
            // from the deeper path.
            if (ozelkodlarYeni.isYokElemanBunda() && neredeyizYeni.Count > 0)
            {
                neredeyizYeni.RemoveAt(neredeyizYeni.Count - 1);
                ozelkodlarYeni = _verOzleriBundan(neredeyizYeni);
            }
            lst_ozelkodlar_gecerli_yeni.AddRange(ozelkodlarYeni.Select(bir => new Ikili<bool, string>(false, bir)));
            #endregion

            // The possibly shortened path is stored here and becomes the base for the next click.
            _neredeyiz = neredeyizYeni;
            this.lst_ozelkodlar_gecerli = lst_ozelkodlar_gecerli_yeni;

            // Products are shown by siraNo, with ties broken by adi.
            this.lstNetije = urunler.OrderBy(bir => bir.siraNo).ThenBy(bir => bir.adi).ToList();
        }
        #endregion Hacking

        #region Spot Methods

        public async Task OnTiklandi_Urun(string urunId)
        {
            // Without the izinUrunuManualSecebilir permission the click is dropped silently,
            // before any cache refresh.
            if (!OrtElz.izFat.izinUrunuManualSecebilir)
            {
                return;
            }

            if (OrtElz.isStandaloneVersion)
            {
                await MyLiteDbCache.doRefreshCache(true);
            }
            else if (OrtElz.isClientServerVersion)
            {
                await MyLiteDbCache.doLazyRefreshCache(true);
            }

            if (modelKalemEkleGetter != null)
            {
                // The product is added with silinenleriGelsinmi false and del360Check true.
                modelKalemEkleGetter().UrunEkle_Aramadan(urunId, silinenleriGelsinmi: false, del360Check: true);
            }
        }

        #endregion Spot Methods
    }
}
