/*
 * Keeps the line grid, focus and scroll position of this control in step with calculations and
 * mode changes in buModel. Around an anket calculation, focus goes to the product auto-complete
 * box before it and to the barcode box after it, each gated by a nullable setting. Before every
 * data-view refresh the grid is rebound to buModel.lcv_FaturaUrunleri. After all calculations the
 * selected row is scrolled into view and opened for editing. backupCurrentItemInfo and
 * rebindCurrentItemInfo work as a pair: the first saves the selection and scroll offset into the
 * model, and the second restores them and clears them.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Is3.Converters;
using Is3.Islemler;
using Is3.VMler;
using static Obnero.Ortak.OrtElz;
using Avalonia.Controls.Primitives;

namespace Is3
{
    /// <summary>
    /// ucFatura.axaml etkileşim mantığı
    /// </summary>
    public partial class ucFatura : BaseUserControl
    {
        private void _alAnket_AfterCalculatedAnket()
        {
            // A null setting counts as visible, so focus moves to the barcode box unless
            // isVisible_FatBarkodGirdisi is explicitly false.
            if (buModel.bskAyar.isVisible_FatBarkodGirdisi == null ||
                (buModel.bskAyar.isVisible_FatBarkodGirdisi != null &&
                 buModel.bskAyar.isVisible_FatBarkodGirdisi == true))
            {
                this._fnSetFocus_Ortak(this._txtBoxBarkod);
                this._fnSetFocus_Ortak(this._txtBoxBarkod);
            }
        }

        private void _alAnket_BeforeCalculatedAnket()
        {
            // Same rule as the barcode setting: only an explicit false for isVisible_AutoBoxUrun
            // keeps focus off the product box.
            if (buModel.bskAyar.isVisible_AutoBoxUrun == null ||
                (buModel.bskAyar.isVisible_AutoBoxUrun != null &&
                 buModel.bskAyar.isVisible_AutoBoxUrun == true))
            {
                this._fnSetFocus_Ortak(this.autoBox_Urun);
                this._fnSetFocus_Ortak(this.autoBox_Urun);
            }
        }

        private async void _fatUrunSayisiChange_AfterAllCalced()
        {
            // Grid work is wrapped in InvokeOnMainThread because it touches UI controls. Nothing
            // is done when there is no selected row, since the scroll and edit steps need one.
            await OnZalsafenPlatform.InvokeOnMainThread(() =>
            {
                if (this.grdSetirlerNormal != null && this.grdSetirlerNormal.grdBu.SelectedItem != null)
                {
                    // This has its own catch, so a failing EndInit does not stop the scroll, focus
                    // and edit steps below.
                    try
                    {
                        ((System.ComponentModel.ISupportInitialize)this.grdSetirlerNormal.grdBu).EndInit();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        this.grdSetirlerNormal.grdBu.TryScrollToTopLeftOfView(this.grdSetirlerNormal.grdBu.SelectedItem);
                        this.grdSetirlerNormal.grdBu.Focus();
                        // The cell cursor is put on the cl_ekOlc_Sayisi column, so the edit that
                        // follows opens on that column.
                        this.grdSetirlerNormal.grdBu.CurrentColumn = grdSetirlerNormal.cl_ekOlc_Sayisi;

                        // In touch mode the row is only focused and is not opened for editing.
                        if (this.buModel.IsDokunmatikMod == false)
                        {
                            this.grdSetirlerNormal.grdBu.BeginEdit();
                        }
                    }
                    catch (Exception exce)
                    {
                    }
                }
            });
        }

        private void _fatUrunSayisiChange_AfterEveryCalcedToDataView()
        {
            _afterDegisinceFaturaTipi();
        }

        private void _fatUrunSayisiChange_AfterNotUnEqException(FaturaKalemi klm)
        {
            try
            {
                if (this.grdSetirlerNormal != null)
                {
                    // Selecting the item before scrolling means the row that klm points to is both
                    // highlighted and visible.
                    this.grdSetirlerNormal.grdBu.SelectedItem = klm;
                    this.grdSetirlerNormal.grdBu.ScrollIntoView(klm, null);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private async void _fatUrunSayisiChange_BeforeEveryCalcedToDataView()
        {
            await OnZalsafenPlatform.InvokeOnMainThread(() =>
            {
                if (this.grdSetirlerNormal != null)
                {
                    // ItemsSource is set to null first, so the grid drops its current rows before
                    // it is bound again.
                    this.grdSetirlerNormal.grdBu.ItemsSource = null;

                    // The binding reads the kaynak property of the object held in
                    // lcv_FaturaUrunleri at this moment. A later replacement of lcv_FaturaUrunleri
                    // itself is not followed.
                    var buBind = new Avalonia.Data.Binding()
                    {
                        Source = this.buModel.lcv_FaturaUrunleri,
                        Path = "kaynak"
                    };
                    
                    this.grdSetirlerNormal.grdBu.Bind(DataGrid.ItemsSourceProperty,buBind);
                }
            });

        }
        
        private void _isPreviewModeChanged(object s, PropertyChangedEventArgs e)
        {
            // Either preview mode or touch mode makes the grid read-only. This handler never sets
            // IsReadOnly back to false.
            if (this.buModel.isPreviewMode || this.buModel.IsDokunmatikMod)
            {
                if (this.grdSetirlerNormal != null)
                {
                    this.grdSetirlerNormal.grdBu.IsReadOnly = true;
                }
            }
        }
        
        void backupCurrentItemInfo()
        {
            var itemSource = this.grdSetirlerNormal.Content as DataGrid;
            if (itemSource != null)
            {
                this.buModel.CurrentItemMine=itemSource.SelectedItem;
                // The scroll offset is nullable. When myScrForRows is null, a null is stored and
                // the rebind step skips the scroll.
                this.buModel.CurrentVertScrollMine = myScrForRows?.Value;
            }
        }

        void rebindCurrentItemInfo()
        {

            // Background priority runs the restore after pending higher-priority dispatcher work,
            // such as rebinding the rows, has been handled.
            Avalonia.Threading.Dispatcher.UIThread.Post(() =>
            {
                var itemsource = this.grdSetirlerNormal.Content as DataGrid;
                if (itemsource != null)
                {
                    if (this.buModel.CurrentItemMine != null)
                    {
                        itemsource.SelectedItem = this.buModel.CurrentItemMine;
                        // Saved values are cleared once they are applied, so a later call does not
                        // restore a stale selection or offset.
                        this.buModel.CurrentItemMine = null;
                    }

                    if (this.buModel.CurrentVertScrollMine.HasValue && myScrForRows != null)
                    {
                        myScrForRows.SetCurrentValue(RangeBase.ValueProperty, this.buModel.CurrentVertScrollMine.Value);
                        this.buModel.CurrentVertScrollMine = null;

                        // A direct DragDelta event is raised on the scrollbar so that handlers
                        // listening for thumb drags react to the restored value.
                        myScrForRows.RaiseEvent(
                            new Avalonia.Input.VectorEventArgs
                            {
                                RoutedEvent = Avalonia.Controls.Primitives.Thumb.DragDeltaEvent,
                                Route = Avalonia.Interactivity.RoutingStrategies.Direct
                            });
                    }
                }
            }, DispatcherPriority.Background);
        }
    }
}
