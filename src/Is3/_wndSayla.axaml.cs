/*
 * Shows a dialog where the user edits a list of ids for one kind of searched object, chosen by
 * arananShey. The constructors take the starting ids, pass them through Kesh._Sirala, and add each
 * one once, with a display name from the matching description. A search button appends result ids
 * through the same path. OK copies the chosen ids into NETIJE and closes. Clear and per-row delete
 * edit the list.
 */
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Is3.Dil;
using Is3.Islemler;
using Is3.Converters;
using System.Collections.ObjectModel;
using System.Collections;
using cyrivio;

namespace Is3
{
    using UtilsTorrizo;
    public partial class _wndSayla : MyDialogPresenter
    {
        /// <summary>
        /// Holds what lbUrunler shows; every add, remove and clear also updates dicIdler so the two
        /// stay matched.
        /// </summary>
        ObservableCollection<IdToString<string>> ocSimdikiListe = new ObservableCollection<IdToString<string>>();
        /// <summary>
        /// Keyed by id string, so each id appears only once in the list.
        /// </summary>
        Dictionary<string, IdToString<string>> dicIdler = new Dictionary<string, IdToString<string>>();

        Islemler.neAraniyor arananShey = Islemler.neAraniyor.Musteri;

        public _wndSayla()
        {
            InitializeComponent();
            DoCloseOnEscape = true;
        }

        /// <summary>
        /// Looked up again on each access, so it follows the value that ctor assigns to arananShey.
        /// </summary>
        Islemler.BazDbInfo.neAraniyorDesc _desc => Islemler.BazDbInfo.verDescNeAraniyor(arananShey);

        /// <summary>
        /// Stays null unless OK is pressed, so a caller can tell an Escape close from a confirmed
        /// list.
        /// </summary>
        public List<string> NETIJE { get; private set; } = null;
        public _wndSayla(IEnumerable<object> simdikiler, Islemler.neAraniyor gozlenyanZat) : this()
        {
            ctor(simdikiler, gozlenyanZat);
        }
        public _wndSayla(IEnumerable<long> simdikiler, Islemler.neAraniyor gozlenyanZat) : this()
        {
            if (simdikiler.isVarElemanBunda())
            {
                ctor(simdikiler.Cast<object>(), gozlenyanZat);
            }
            else
            {
                ctor(null, gozlenyanZat);
            }
        }
        void ctor(IEnumerable<object> simdikiler, Islemler.neAraniyor gozlenyanZat)
        {
            this.arananShey = gozlenyanZat;

            // A null start list becomes empty, and each item's ToString() becomes its id.
            fnEkle_IdListesini(Islemler.Kesh._Sirala((simdikiler ?? Enumerable.Empty<object>()).Select(bir => bir.ToString()), gozlenyanZat));
            lbUrunler.ItemsSource = ocSimdikiListe;
        }

        void fnEkle_IdListesini(IEnumerable<string> liste)
        {
            if (liste.isYokElemanBunda())
            {
                return;
            }

            foreach (var itm in liste)
            {
                fnEkle_TekId(itm);
            }
        }
        void fnEkle_TekId(object buId)
        {
            var lid = buId.ToString();

            // Duplicates are skipped: adding "5" twice leaves one row.
            if (dicIdler.ContainsKey(lid))
            {
                return;
            }

            var nm = _desc.fn_arama_adi_from_id(lid);

            // A prohibited id keeps its id but shows only the masking text.
            if (OrtElz.terminalCur.sluj_isYasak(lid, arananShey))
            {
                nm = Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
            }

            var yeni = new IdToString<string>(lid, nm);
            dicIdler.Add(lid, yeni);
            ocSimdikiListe.Add(yeni);
        }

        async void Tiklandi_AramaYap(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
           
            await OrtElz.NetijeyleDo(Islemler.Helper_Arama.fnBasitAramaYap(arananShey, true), gzl => fnEkle_IdListesini(gzl.GenelSonucListesi));
        }
        void Tiklandi_OK(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // Dictionary key order is not guaranteed to match the on-screen order.
            this.NETIJE = dicIdler.Keys.ToList();
            Close();
        }
        void Tiklandi_Clear(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            dicIdler.Clear();
            ocSimdikiListe.Clear();
        }

        void Tiklandi_Sil_Birini(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // Each row's Tag carries its own item.
            var itm = OrtElz.FromTag<IdToString<string>>(sender);
            ocSimdikiListe.Remove(itm);
            dicIdler.Remove(itm.Id);
        }
    }
}
