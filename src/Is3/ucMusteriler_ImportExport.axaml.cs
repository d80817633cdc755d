/*
 * Code-behind for a customer import/export screen: it creates one view model, sets it as the
 * DataContext, and forwards each button click to an awaited method on that model. The delete
 * handler removes the clicked row's Kontragent from the model's collection, then rebinds the
 * grid's row-number column so its cells are recomputed.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using AvaCommon;

namespace Is3
{ 
    public partial class ucMusteriler_ImportExport : UserControl
    {
        /// <summary>
        /// Created once in the constructor; every handler below acts on this same instance.
        /// </summary>
        private vmImpExp_KAg buModel;
        public ucMusteriler_ImportExport()
        {
            InitializeComponent();

            buModel = new vmImpExp_KAg();
            this.DataContext = buModel;
        }

        private async void btn_FromFile_Click(object? sender, RoutedEventArgs e)
        {
            await buModel.fnDo_ReadFromFile();
        }

        private async void btnUrunKodlariniOtomatikOlustur_Click(object? sender, RoutedEventArgs e)
        {
            await buModel.fnDo_YeniOtoKodVerKAglara();
        }
        private async void btn_Ekle_Click(object? sender, RoutedEventArgs e)
        {
            await buModel.fnDo_AddToDatabase();
        }

        private void Tiklandi_Sil_TekKalemi(object? sender, RoutedEventArgs e)
        {
            // The clicked control's Tag must hold the Kontragent; if it doesn't, nothing is
            // removed, but the column refresh below still runs.
            sender.FromTag<Kontragent>().DoIfNotNull(u => buModel._oc_Mustler.Remove(u));

            if (sender is Control startControl)
            {
                var grid = 
                    startControl.FindParentOfType<DataGrid>();

                if (grid is not null)
                {
                    // The column is found by comparing its header text with the localized
                    // row-number string, so a differing header leaves col null and skips the
                    // refresh.
                    var col = grid.Columns
                        .Where(uno => uno.Header != null && uno.Header.ToString() == klYazi.ToYazi(enYazilar.common_rowNumber_generally,false))
                        .FirstOrDefault() as DataGridBoundColumn;
                    if (col != null)
                    {
                        var b = col.Binding;
                        // Clearing the binding and then restoring it makes the column rebind its
                        // cells, so the row numbers are recalculated after the removal.
                        col.Binding = null;
                        col.Binding = b;
                    }
                }
            }
        }        
    }
}
