/*
 * Shows a dialog for editing the promotional line items of an invoice, held in a collection owned
 * by the caller. fnManualPromo builds the dialog, stores the invoice and the collection, binds the
 * grid through a view whose total-change callback runs fnToplamDegisti, then awaits the dialog.
 * Promo products are added through a search that opens from a title-bar button or F1. Rows can be
 * removed, and some rows can take a date. The status bar compares the catalogue value of the
 * listed items with the invoice's normal line total.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Dialogs;
using Avalonia.Layout;
using Is3.Behaviors;
using Is3.Converters;
using Is3.Dil;
using Is3.Input;
using Is3.Islemler;
using Is3.Tipler;
using Obnero;
using Obnero.Ortak;
using System;
using System.Linq;
using System.Threading.Tasks;
using LANTAFEN;
using cyrivio;

namespace Is3
{
    public partial class bskWnd_FaturaTopar_ManualPromo : MyDialogPresenter
    {

        /// <summary>
        /// The caller's own collection: removals and promo additions change it directly, not a
        /// copy.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<FaturaKalemi> oc_ozi;
        Fatura buFat;
        DataGridColumn cl_SonKT;

        public bskWnd_FaturaTopar_ManualPromo()
        {
            InitializeComponent();

            DoCloseOnEscape = true;
            IsLightDismissEnabled = true;

            // Relies on the date column being the last column declared in the grid.
            cl_SonKT = grdBu.Columns.Last();

            // Width and height are each capped at 480 only when the topmost grid is larger than
            // that; otherwise the dialog keeps its default size.
            if (UiUtils.fnGet_TopmostGrid().Width > 480)
            {
                Width = 480;
            }

            if (UiUtils.fnGet_TopmostGrid().Height > 480)
            {
                Height = 480;
            }


            TemplateApplied += delegate (object x, TemplateAppliedEventArgs y)
            {
                // Title-bar magnifier button that opens the same promo search as F1.
                Button xBtn = MyDialogPresenter.fnMakeDownloadButtonForDlgTitle(IkonFont.ep_magnifying_glass, null);

                xBtn.Click += Tiklandi_PromoAksiya;

                gridRightCommandButtons.Children.Add(xBtn);
            };

            OnKeyboardPreview = delegate (KeyEventArgs olay)
            {
                if (olay.Key == Key.F1)
                {
                    // F1 is marked handled before the search opens, so no other handler receives
                    // the key.
                    olay.SetWasHandled(true);
                    Tiklandi_PromoAksiya(null, null);
                }
            };
            
        }


        public static async Task fnManualPromo(bool isGirisFaturasi, Fatura fatBu, System.Collections.ObjectModel.ObservableCollection<FaturaKalemi> liste)
        {
            bskWnd_FaturaTopar_ManualPromo pnc = new bskWnd_FaturaTopar_ManualPromo();
            pnc.buFat = fatBu;
            pnc.oc_ozi = liste;

            
            new BehaviorDlgPresenterSize_HyperlinkTiklandi("previewofmanualpromofat", pnc);


            if (!isGirisFaturasi)
            {
                // The date column is only shown for incoming invoices.
                pnc.cl_SonKT.IsVisible = false;
            }

            
            bnmLCV_Temel<FaturaKalemi> cvUrunler = new bnmLCV_Temel<FaturaKalemi>(liste, "Fiyat_Toplam", delegate (FaturaKalemi bir) { return bir.Fiyat_Toplam; })
            {
                ToplamDegisti = delegate () { pnc.fnToplamDegisti(); }
            };

        
            pnc.grdBu.ItemsSource = cvUrunler.kaynak;
            // Called once here so the status bar is filled before any change fires the callback.
            pnc.fnToplamDegisti();


            cyrivio.MyDialogPresenter.LastPointerReleasedCoordinates = null;
            await pnc.ShowDialog();
        }

        /// <summary>
        /// Adds up each promo item's card sale price times its quantity, falling back to the base
        /// price in the main currency when the card price is zero or negative. The sum is converted
        /// when the invoice rate differs from one. The normal lines' quantity times unit price
        /// forms the denominator.
        /// </summary>
        void fnToplamDegisti()
        {
            decimal N_ToplamFiyat = 0;
            decimal N_ToplamTutar = this.buFat.sluj_kalems_normal.Sum(bir => bir.esasOlc_SayisiToplam * bir.esasOlc_FiyatBiri);

            foreach (FaturaKalemi bir in this.oc_ozi)
            {
                decimal N_Fiyat = bir.kart_urun_satish_fiyati;

                if (N_Fiyat <= 0)
                {
                    N_Fiyat = Isl_Urunler.verTemelFiyati_anaDovuzde(
                                            enFatTipi.CIKAN_SATILAN,
                                            bir.Id_Urun);
                }

                N_ToplamFiyat = N_ToplamFiyat + (N_Fiyat * bir.esasOlc_SayisiToplam);
            }

            if (this.buFat.conversionRateWalyuta != decimal.One)
            {
                N_ToplamFiyat = Uzantilar_Biznes.fromDovuzAna(N_ToplamFiyat, this.buFat.conversionRateWalyuta);
            }



            string sDurumOzet = $"{N_ToplamFiyat.ParayiFormatla(this.buFat.id_defter)}{OrtElz.SLASH}{N_ToplamTutar.ParayiFormatla(this.buFat.id_defter)}";

            // The percentage is added only for a positive normal total, which avoids dividing by
            // zero. For example, a promo value of 50 against a normal total of 200 gives 100 / 200
            // * 50 = 25, shown after the two amounts.
            if (N_ToplamTutar > 0)
            {
                decimal y = 100 / N_ToplamTutar * N_ToplamFiyat;
                decimal yd = YrdStrFormat.fnRoundTheNumber(y, 2);

                sDurumOzet += $"{OrtElz.EQUAL}{yd}{OrtElz.YUZDE}";
            }



            this.myStatusBar.Text = $"{klYazi.Anx_CLN(enYazilar.total_generally)}{sDurumOzet}";
        }

        private void TiklandiSilBirini(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            FaturaKalemi kalem = OrtElz.FromTag<FaturaKalemi>(sender);
            // Removes the row from the caller's collection itself.
            oc_ozi.Remove(kalem);
        }

        private async void OnUrunClick(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            FaturaKalemi kalem = OrtElz.FromTag<FaturaKalemi>(sender);
            await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), kalem.Id_Urun);
        }



        private async void Tiklandi_PromoAksiya(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {

            neAraniyor whereIsSearched = neAraniyor.Urun;
            bool denemeYanilma = true;
            

            // Restricts the product search to promotional products only.
            System.Action<object> xPar_Where = delegate (object objPar)
            {
                (objPar as AraPar_Urun).sadecePromoUrunleriniGoster = true;
            };


            await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(
                                                whereIsSearched,
                                                                    denemeYanilma,
                                                fnModifyParams: xPar_Where),


                                 delegate (I_Bulunanlar gzl)
                                 {
                                     foreach (string sId in gzl.GenelSonucListesi)
                                     {
                                         // Each id returned by the search is added to the shared
                                         // collection as a promo line.
                                         Isl_Fatura.UrunEkle_PromoUrunu(sId, oc_ozi, 0);
                                     }
                                 });

        }


        private async void MouseDown_SonKT(object sender, Avalonia.Input.PointerReleasedEventArgs e)
        {
            FaturaKalemi bu = OrtElz.FromTag<FaturaKalemi>(sender);
            // Only rows whose product carries the isYaramlylykBar flag open the calendar.
            if (bu == null || !bu.slujUrunBu.isYaramlylykBar)
            {
                return;
            }

            void xAct(DateTime bir)
            {
                if (bu == null)
                {
                    return;
                }

                // A min or max DateTime coming back from the calendar is treated as no selection,
                // and the stored date is left unchanged.
                if (!bir.isMaxOrMinDateTime())
                {
                    bu.yaramlylykMohleti = bir;
                }
            }

            await Helper_AnaMenu.fnPopup_Calendar(xAct);
        }
    }
}
