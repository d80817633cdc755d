/*
 * A DataGrid cell editor for an invoice line's extra unit. A button lets the user pick another
 * unit from the product's unit list, and pressing Enter in the count box commits the grid edit.
 * The conversion ratio is locked unless the terminal grants both permissions. When the control
 * loads, focus goes to the count box with its text selected.
 */
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Is3.Converters;
using Is3.Islemler;
using Obnero.Ortak;
using System;
using AvaCommon;

namespace Is3
{
    public partial class bskUc_PutLis_Cell_EditIcin : UserControl
    {
        public bskUc_PutLis_Cell_EditIcin()
        {
            this.InitializeComponent();

            this.Loaded += nesneyeGeneliBuUserControlKullanilirkenCalisacaklar;

            // Missing either permission makes the ratio read-only, so editing it needs both.
            if (!OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_EkOlcuyu ||
                !OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_EkOlcununTemeleOranini)
            {
                this.num_temeleOrani.IsReadOnly = true;
            }
        }
        private async void Tiklandi_OlcuyuDegistir(object sender, RoutedEventArgs e)
        {
            if (!OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_EkOlcuyu)
            {
                return;
            }
            // The clicked control's Tag carries the invoice line being edited.
            var bu = sender.FromTag<FaturaKalemi>();
            var olculer = bu.slujUrunBu.lstOlculerHepsi;
            // A product with no units opens no picker.
            if (olculer.isYokElemanBunda()) return;

            OrtElz.DoIfNotNull(await Helper_Arama.fnBasitArama_ValsGeneric<EkOlcu>(
                olculer,
                bir => bir.I_sluj_Adi,
                null,
                null),
                netije =>
                {
                    // Picking the unit that is already set leaves the line unchanged.
                    if (netije.olcuId != bu.Id_ekOlcu)
                    {
                        // Cascading changes are suppressed only while the unit id is set, and the
                        // ratio is then taken from the chosen unit.
                        bu.sluj_fSuppressCascadingChanges = true;
                        bu.Id_ekOlcu = netije.olcuId;
                        bu.sluj_fSuppressCascadingChanges = false;
                        bu.ekOlcu_TemeleOrani = netije.temeleOrani;
                    }
                });
        }
        private void num_EkOlcuSayisi_PreviewKeyDown(object? sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Enter)
            {
                try
                {
                    // Without an enclosing DataGrid, Enter does nothing here, and any exception
                    // from the commit is ignored.
                    var o = this.FindParentOfType<DataGrid>();
                    if (o != null)
                    {

                        o.CommitEdit();
                        // Handled stays false, so the key press still reaches later handlers after
                        // the commit.
                        e.Handled = false; ;
                    }
                }
                catch (Exception)
                {
                }
            }
        }


        void nesneyeGeneliBuUserControlKullanilirkenCalisacaklar(object? s, RoutedEventArgs e)
        {
            this.num_EkOlcuSayisi.Focus();
            this.num_EkOlcuSayisi.SelectAll();
        }
    }
}
