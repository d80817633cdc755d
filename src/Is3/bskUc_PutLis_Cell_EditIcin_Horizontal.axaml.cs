/*
 * Cell editor that lets a DataGrid row's FaturaKalemi switch to a different EkOlcu and edit its
 * count and ratio fields. When the control loads, the count box takes focus with its text
 * selected. The ratio box becomes read-only unless both terminal permissions allow changes. A
 * click handler swaps the row's EkOlcu through a search dialog, and Enter in the count box commits
 * the enclosing grid's edit.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Is3.Converters;
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using RalleLio.WPF.Controls;
using YAXLib;

namespace Is3
{
    public partial class bskUc_PutLis_Cell_EditIcin_Horizontal : UserControl
    {
        public bskUc_PutLis_Cell_EditIcin_Horizontal()
        {
            InitializeComponent();
            Loaded += (s, e) =>
            {
                num_EkOlcuSayisi.Focus(); num_EkOlcuSayisi.SelectAll();
            };
            // Both permissions are required, and lacking either one locks only the ratio box.
            if (!OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_EkOlcuyu || !OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_EkOlcununTemeleOranini)
            {
                num_temeleOrani.IsReadOnly = true;
            }

        }

        private async void Tiklandi_OlcuyuDegistir(object sender, RoutedEventArgs e)
        {
            if (!OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_EkOlcuyu)
            {
                return;
            }

            FaturaKalemi bu = OrtElz.FromTag<FaturaKalemi>(sender);



            List<EkOlcu> lx = bu.slujUrunBu.lstOlculerHepsi;
            if (lx.isYokElemanBunda())
            {
                return;
            }
            // The candidate list is shown by each item's I_sluj_Adi.
            EkOlcu sec = await Helper_Arama.fnBasitArama_ValsGeneric(lx, bir => bir.I_sluj_Adi);
            sec.DoIfNotNull(netije =>
            {
                if (netije.olcuId != bu.Id_ekOlcu)
                {
                    // The flag is set only around the Id change, so the ratio assignment
                    // afterwards runs with it cleared.
                    bu.sluj_fSuppressCascadingChanges = true;
                    bu.Id_ekOlcu = netije.olcuId;
                    bu.sluj_fSuppressCascadingChanges = false;
                    bu.ekOlcu_TemeleOrani = netije.temeleOrani;
                }
            });

        }

        private void num_EkOlcuSayisi_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Avalonia.Input.Key.Return || e.Key == Avalonia.Input.Key.Enter)
            {

                var dataGrid = OrtElz.FindParentOfType<DataGrid>(this);
                if (dataGrid != null)
                {
                    dataGrid.CommitEdit();
                    // Handled stays false, so other handlers still see the Enter key after the
                    // commit.
                    e.Handled = false;

                    return;
                }
            }
        }

    }

}
