/*
 * Code-behind for a user control that edits a grid of product records in bulk. The constructor
 * creates the view model, sets it as the data context, turns on single-click editing for grdBu and
 * attaches a column show/hide behavior keyed by an app-part name. Price changes, file import and
 * mark-all toggles are handed to the view model. Copy and paste of a special code share one stored
 * value, and the clicked control's tooltip picks which of the five code slots is read or written.
 * Deleting a row removes it from the view model's collection and then refreshes the row-number
 * column.
 */
using Is3.Behaviors;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Interactivity;
using Avalonia.Media.Imaging;
using System.Data;

using System.Data.Common;
using Avalonia.Layout;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Media;
using AvaCommon;

namespace Is3
{
    /// <summary>
    /// Interaction logic for ucUrun_ToptanDegistir.xaml
    /// </summary>
    public partial class ucUrun_ToptanDegistir : UserControl
    {
        /// <summary>
        /// View model created in the constructor; the async handlers delegate to it and row
        /// deletion edits its oc_Urunler collection.
        /// </summary>
        VMler.vmUrun_ToptanDegistir buModel = null!;


        BehaviorDataGridColumnsShowHide myBeh = null!;

        /// <summary>
        /// Last copied special code, shared by the copy and paste handlers; paste does nothing
        /// while it is empty, and a copy from a control whose tooltip is not one to five resets it
        /// to empty.
        /// </summary>
        String _copiedOzelKod = OrtElz.BOSH;
        public ucUrun_ToptanDegistir()
        {
            // Must run first, because grdBu is used by the calls below and exists only after the
            // markup is loaded.
            this.InitializeComponent();
            buModel = new VMler.vmUrun_ToptanDegistir(); ;
            this.DataContext = buModel;

            OrtElz.fnSetSingleClickEdit(this.grdBu);

            myBeh = new(this.grdBu, enAppPart.Basga_HarytlaryBirbadaUytgetmek.ToString());
        }

        private void txtBoxInDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            Helper_Wpf.fnSetFocus(this.grdBu, sender as TextBox);
            // Marked handled so the load event stops here once focus has been set.
            e.Handled = true;
        }

        private void txtBoxInDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox)
            {
                // Enter or Return commits the cell edit, and Handled stays false so the key is
                // still passed on to later handlers.
                if (e.Key == Avalonia.Input.Key.Enter || e.Key == Avalonia.Input.Key.Return)
                {
                    grdBu.CommitEdit();
                    e.Handled = false;
                }
            }
        }


        async void OnUrun_Link(object sender, RoutedEventArgs e)
        {
            // The row's record comes from the sender's Tag, and its Id is passed to the generic
            // link handler.
            Islemler.Urun kalem = sender.FromTag<Islemler.Urun>();
            await _HyperlinkTiklandi.JenerikTiklama(typeof(Islemler.Urun), kalem.Id, false);


        }

        async void Tiklandi_DegistirFiyatlari(object sender, RoutedEventArgs e)
        {
            await buModel.TiklandiDegistirFiyatlari();
        }


        private async void btn_FromFile_Click(object sender, RoutedEventArgs e)
        {
            await buModel.fnDo_ReadFromFile();
        }








        /// <summary>
        /// Returns the tooltip text of the control, or null when the sender is not a Control or has
        /// no tooltip; the copy and paste handlers use this text as the slot selector.
        /// </summary>
        private String? _getToolTip(Object sender)
        {
            String? toolTip = null!;

            if (sender is Control ctl)
            {
                Object? obj = ToolTip.GetTip(ctl);
                if (obj != null)
                {
                    toolTip = obj.SafeString();
                }
            }
            return toolTip;

        }
        void Tiklandi_CopyPaste_Copy(Object sender, RoutedEventArgs e)
        {

            Islemler.Urun kodlar = sender.FromTag<Islemler.Urun>();

            // With no record in the Tag, the previously copied value is kept unchanged.
            if (kodlar != null)
            {
                string? hangiOzelKod = _getToolTip(sender);
                // For example, a button whose tooltip is "3" copies OzelKod3 of its row.
                if (hangiOzelKod == 1.ToString())
                {
                    _copiedOzelKod = kodlar.OzelKod1.SafeString();
                }
                else if (hangiOzelKod == 2.ToString())
                {
                    _copiedOzelKod = kodlar.OzelKod2.SafeString();
                }
                else if (hangiOzelKod == 3.ToString())
                {
                    _copiedOzelKod = kodlar.OzelKod3.SafeString();
                }
                else if (hangiOzelKod == 4.ToString())
                {
                    _copiedOzelKod = kodlar.OzelKod4.ToString();
                }
                else if (hangiOzelKod == 5.ToString())
                {
                    _copiedOzelKod = kodlar.OzelKod5.ToString();
                }
                else
                {
                    _copiedOzelKod = OrtElz.BOSH;
                }
            }
        }
        
        void Tiklandi_CopyPaste_Paste(Object sender, RoutedEventArgs e)
        {
            if ((sender is Control senderCtl))
            {
                if (Uzantilar_String.isBosh(_copiedOzelKod, true)) return;

                var kalem = sender.FromTag<Islemler.Urun>();

                if (kalem == null) return;

                string? hangiOzelKod = _getToolTip(sender);
                // Writes the stored value into the slot named by the paste control's tooltip, so
                // copying with tooltip "2" and pasting with tooltip "4" moves a code between
                // slots.
                Isl_Urun.slujFn_setOz(kalem, hangiOzelKod, _copiedOzelKod);
            }
        }




        void Tiklandi_Sil_TekKalemi(Object sender, RoutedEventArgs e)
        {
            // Removes the record only when the sender's Tag holds one.
            OrtElz.DoIfNotNull<Islemler.Urun>(sender.FromTag<Islemler.Urun>(), (urn) => { buModel.oc_Urunler.Remove(urn); });

            if (sender is Control ctl)
            {
                var datagridParent = OrtElz.FindParentOfType<DataGrid>(ctl);
                if (datagridParent != null)
                {
                    // The row-number column is found by comparing each header's text with the
                    // localized row-number caption.
                    DataGridColumn rowNumberCol =
                        datagridParent.Columns.Where(uno => uno.Header != null && uno.Header.ToString() == Is3.Dil.klYazi.ToYazi(enYazilar.common_rowNumber_generally, false))
                        .FirstOrDefault(); //bulunamadiginda null donuyor.

                    if (rowNumberCol is DataGridBoundColumn gridBoundColumn)
                    {
                        // Clearing and restoring the same binding makes the column bind its cells
                        // again, so the row numbers are shown afresh after the removal.
                        var myBinding_now = gridBoundColumn.Binding;
                        gridBoundColumn.Binding = null;
                        gridBoundColumn.Binding = myBinding_now;
                    }
                }
            }
        }








        void OnAfterBarcodesEdit(Object sender, EventArgs e)
        {
            // Does nothing when no row is selected or the selection is not an Urun.
            Urun urn = grdBu.SelectedItem as Urun;
            if (urn != null)
            {
                urn.sluj_BarkodlarHepsiGostermelik = null;
            }
        }





        async void TiklandiMarkAll_isEksiyeGidebilir(object sender, Avalonia.Input.PointerPressedEventArgs e)
        {
            // DoMarkAll receives a getter and a setter for one flag, so the same view-model
            // routine serves every mark-all column.
            await buModel.DoMarkAll(urn => urn.isEksiyeGidebilir, (urn, deger) => { urn.isEksiyeGidebilir = deger; });
        }

        async void TiklandiMarkAll_isGiristenUcuzSatilabilir(object sender, Avalonia.Input.PointerPressedEventArgs e)
        {
            await buModel.DoMarkAll(urn => urn.isGiristenUcuzSatilabilir, (urn, deger) => { urn.isGiristenUcuzSatilabilir = deger; });
        }

        async void TiklandiMarkAll_isSonKTVar(object sender, Avalonia.Input.PointerPressedEventArgs e)
        {
            // This handler sets isYaramlylykBar, not a property with the handler's own name.
            await buModel.DoMarkAll(urn => urn.isYaramlylykBar, (urn, deger) => { urn.isYaramlylykBar = deger; });
        }



        #region IZ GUD LAR AND DETAIL BUTTONS AND SPLIT REST

        void TiklandiShowHideColumns(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            if (btn_showHide.IsVisible)
            {
                var ortnonStatics = Islemler.OrtElzNonStatic.Instance;
                var isAppBusy = ortnonStatics.IsAppBusy;
            }
        }

        void TiklandiShowHideParams(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // Opens the parameters pane if it is closed and closes it if it is open.
            mySplitView.IsPaneOpen = !mySplitView.IsPaneOpen;
        }

        #endregion IZ GUD LAR AND DETAIL BUTTONS AND SPLIT REST
    }


}
