/*
 * Code-behind for an Avalonia user control that builds its own product import/export view model
 * and uses it as the DataContext. Its buttons forward to that model's async file-read,
 * database-add and auto-code methods, and its delete handler removes one product from the model's
 * collection.
 */
using System;
using System.Linq;
using Avalonia.Controls;

namespace Is3
{
    public partial class ucUrunler_ImpExp : UserControl
    {
        /// <summary>
        /// Created once in the constructor and used by every handler, so all actions work on the
        /// same collections the view is bound to.
        /// </summary>
        private Is3.VMler.vmImpExp_Urun buModel;

        public ucUrunler_ImpExp()
        {
            InitializeComponent();

            // ViewModel'i oluştur ve ata
            buModel = new Is3.VMler.vmImpExp_Urun();
            this.DataContext = buModel;
        }

        // --- Event Handlers ---
        private async void btn_FromFile_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.fnDo_ReadFromFile();
        }

        private async void btn_Ekle_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.fnDo_AddToDatabase();
        }

        private async void btnUrunKodlariniOtomatikOlustur_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.fnDo_YeniOtoKodVerUrunlere();
        }

        private void Tiklandi_Sil_TekKalemi(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // The row's product comes from the Tag set in the delete button's template;
            // when there is none, nothing is removed.
            Obnero.Ortak.OrtElz.DoIfNotNull<Is3.Islemler.Urun>(Obnero.Ortak.OrtElz.FromTag<Is3.Islemler.Urun>(sender), (urn) =>
            {
                // Removing the product from the bound collection is what drops its row from the
                // grid.
                buModel._oc_Urunler.Remove(urn);
            });

            var sndr = sender as Control;
            if (sndr != null)
            {
                var dtgrd = Obnero.Ortak.OrtElz.FindParentOfType<DataGrid>(sndr);
                if (dtgrd != null)
                {
                    // Satır numarasını yenilemek için Binding'i resetle
                    var dtgCol = dtgrd.Columns.Where((uno) => uno.Header != null && uno.Header.ToString() == Is3.Dil.klYazi.ToYazi(enYazilar.common_rowNumber_generally, false)).FirstOrDefault() as DataGridBoundColumn;
                    if (dtgCol != null)
                    {
                        var bnd = dtgCol.Binding;
                        // The binding is held in bnd and reassigned unchanged.
                        dtgCol.Binding = null;
                        dtgCol.Binding = bnd;
                    }
                }
            }
        }
    }
}
