/*
 * Drives a drill-down picker over the five product special codes of the bound AraPar_Urun search
 * model. _neredeyiz holds the chosen path, one value per level. Clicking a value extends the path,
 * clicking the up entry shortens it, and the first load starts it empty. OnTiklandiOzelKod writes
 * the path into the model's codes 1–5, then _verOzleriBundan searches products filtered by that
 * path and offers the distinct codes of the next level. The list always begins with the up entry,
 * and selecting any entry feeds back into OnTiklandiOzelKod.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Converters;
using Is3.Islemler;
using Obnero.Ortak;
using System.Collections.Generic;
using System.Linq;
using static Is3.AramaIslemleri.Aramalar;
using static Is3.Islemler.Kesh.Get;

namespace Is3
{
    public partial class wndArama_par_UrunSadeceOzler : UserControl
    {
        /// <summary>
        /// Lets the Loaded handler run the initial reset once, even if the control is loaded again.
        /// </summary>
        private bool _wasUcInitialized;
        List<string> _neredeyiz;
        private AraPar_Urun modelBu => DataContext as AraPar_Urun;

        public wndArama_par_UrunSadeceOzler()
        {
            InitializeComponent();

            _neredeyiz = new List<string>();

            this.Loaded += (_, _) =>
            {
                if (!_wasUcInitialized)
                {
                    _wasUcInitialized = true;
                    OnTiklandiOzelKod(null);
                }
            };
        }

        public void OnTiklandiOzelKod(Ikili<bool, string> bunaTiklandi)
        {
            // Works on a deep copy, so _neredeyiz keeps the old path until the new one is stored
            // at the end.
            var hierarchy = HelperJson.DerinKopyaJson(_neredeyiz);

            if (bunaTiklandi != null && !bunaTiklandi.Key)
                hierarchy.Add(bunaTiklandi.Value);
            else
            {
                // Key true marks the up entry. The first load passes null, which resets the path
                // to an empty list.
                if (bunaTiklandi != null)
                {
                    if (hierarchy.Count > 0)
                        hierarchy.RemoveAt(hierarchy.Count - 1);
                }
                else
                    hierarchy = null;
                if (hierarchy.isYokElemanBunda())
                    hierarchy = new List<string>();
            }

            // Levels beyond the path length are blanked: path ["A"] sets code 1 to A and codes 2–5
            // to BOSH.
            for (int i = 1; i <= 5; i++)
            {
                string value = OrtElz.BOSH;
                if (hierarchy.isVarElemanBunda() && hierarchy.Count >= i)
                    value = hierarchy[i - 1];
                modelBu._fnSetOzelKodunu(i, value);
            }

            var valuesToShow = _verOzleriBundan(hierarchy);

            var listeDon = new List<Ikili<bool, string>>();

            listeDon.Add(new Ikili<bool, string>(true, OrtElz.SIMGE_YUKARI));
            // A value with no deeper codes is not entered. Path ["A","B"] with no OzelKod3 values
            // reverts to ["A"] and shows the OzelKod2 values again. A full five-level path also
            // yields nothing and steps back one level.
            if (valuesToShow.isYokElemanBunda() && hierarchy.Count > 0)
            {
                hierarchy.RemoveAt(hierarchy.Count - 1);
                valuesToShow = _verOzleriBundan(hierarchy);
            }

            listeDon.AddRange(valuesToShow.Select(bir => new Ikili<bool, string>(false, bir)));

            _neredeyiz = hierarchy;

            lb_ozler.ItemsSource = listeDon;

        }

        private List<string> _verOzleriBundan(List<string> hierarchy)
        {
            // Filters on a copy, so the lookup does not change the bound model.
            var clone = HelperJson.DerinKopyaJson(modelBu);

            clone.OzelKod1 = OrtElz.BOSH;
            clone.OzelKod2 = OrtElz.BOSH;
            clone.OzelKod3 = OrtElz.BOSH;
            clone.OzelKod4 = OrtElz.BOSH;
            clone.OzelKod5 = OrtElz.BOSH;

            if (hierarchy.isVarElemanBunda())
            {
                for (int i = 0; i < hierarchy.Count; i++)
                {
                    clone._fnSetOzelKodunu(i + 1, hierarchy[i]);
                }
            }

            var urunler = fnSrg_searchUrun(clone);

            var valuesToShow = new HashSet<string>();
            foreach (var bir in urunler)
            {
                // The path length picks which level to collect; with five or more entries nothing
                // is added.
                if (hierarchy.isYokElemanBunda())
                    valuesToShow.Add(Tek<Urun>(bir).OzelKod1);
                else if (hierarchy.Count == 1)
                    valuesToShow.Add(Tek<Urun>(bir).OzelKod2);
                else if (hierarchy.Count == 2)
                    valuesToShow.Add(Tek<Urun>(bir).OzelKod3);
                else if (hierarchy.Count == 3)
                    valuesToShow.Add(Tek<Urun>(bir).OzelKod4);
                else if (hierarchy.Count == 4)
                    valuesToShow.Add(Tek<Urun>(bir).OzelKod5);
            }

            // The set drops duplicates; blank codes are then removed and the rest sorted.
            return valuesToShow
                .Where(bir => bir != OrtElz.BOSH)
                .OrderBy(bir => bir)
                .ToList();
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selected = lb_ozler.SelectedItem as Ikili<bool, string>;
            if (selected != null)
            {
                OnTiklandiOzelKod(selected);
            }
        }
    }
}
