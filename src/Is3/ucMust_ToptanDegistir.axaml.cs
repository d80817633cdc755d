/*
 * Lets the user edit many customer (Kontragent) records at once in a data grid, backed by a view
 * model that supplies the row collection, file import and mark-all operations. The constructor
 * makes that view model the DataContext, turns on single-click editing and attaches a column
 * show/hide behavior keyed to an app-part name. Cell handlers commit edits on Enter, open a linked
 * customer and delete rows. A copy/paste pair shares _copiedOzelKod: copy reads one of the five
 * OzelKod fields, chosen by the number in the button's tooltip, and paste writes that value into
 * the same-numbered field of another row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Interactivity;
using Is3.Behaviors;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using AvaCommon;

namespace Is3;
public partial class ucMust_ToptanDegistir : UserControl
{
    vmMust_ToptanDegistir buModel;
    BehaviorDataGridColumnsShowHide myBeh;
    public ucMust_ToptanDegistir()
    {
        _copiedOzelKod = OrtElz.BOSH;

        InitializeComponent();
        buModel = new();
        this.DataContext = buModel;

        OrtElz.fnSetSingleClickEdit(grdBu); //(InitializeComponent()'dan sonra olmalı)

        myBeh = new BehaviorDataGridColumnsShowHide(grdBu, enAppPart.Basga_MustleriBirbadaUytgetmek.ToString());
    }



    #region Beyb. Akış
    void txtBoxInDataGrid_Loaded(object sender, RoutedEventArgs e)
    {
        Islemler.Helper_Wpf.fnSetFocus(grdBu, sender as TextBox);
        e.Handled = true;
    }
    void txtBoxInDataGrid_PreviewKeyDown(object sender, Avalonia.Input.KeyEventArgs e)
    {
        if (sender is TextBox)
        {
            if (e.Key == Avalonia.Input.Key.Enter || e.Key == Avalonia.Input.Key.Return)
            {
                grdBu.CommitEdit();
                // Leaves the key unhandled, so after the commit the Enter press keeps routing to
                // the grid's own handling.
                e.Handled = false;
            }
        }
    }

    void OnAfterBarcodesEdit(object sender, EventArgs e)
    {
        Kontragent _curItm = grdBu.SelectedItem as Kontragent;
        if (_curItm != null)
        {
            // Clears the cached combined-barcode value of the selected row after its barcodes were
            // edited.
            _curItm.sluj_BarkodlarHepsiGostermelik = null;
        }
    }
    async void OnMust_Link(object sender, RoutedEventArgs e)
    {
        // The row object comes from the sender's Tag and is opened by its type and Id.
        Kontragent _curItm = sender.FromTag<Kontragent>();

        await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), _curItm.Id, false);
    }

    async void btn_FromFile_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        await buModel.fnDo_ReadFromFile();
    }
    #endregion


    #region Genel
    /// <summary>
    /// Returns the tooltip of the sender as text, or null when the sender is not a control or has
    /// no tooltip. The copy and paste buttons keep their OzelKod field number (1 to 5) in this
    /// tooltip.
    /// </summary>
    string? _getToolTip(object sender)
    {
        string? _yaziSon = null;

        if (sender is Avalonia.Controls.Control c)
        {
            var tip = ToolTip.GetTip(c);
            if (tip != null) _yaziSon = tip.SafeString();
        }
        return _yaziSon;
    }

    string _copiedOzelKod;
    void Tiklandi_CopyPaste_Copy(object sender, RoutedEventArgs e)
    {
        Kontragent _curItm = sender.FromTag<Kontragent>();
        if (_curItm == null) return;

        string? _yaziSon = _getToolTip(sender);

        // A tooltip of "3", for example, copies OzelKod3. Any other text, or no tooltip, resets
        // the copied value to OrtElz.BOSH.
        if (_yaziSon == 1.ToString())
        {
            _copiedOzelKod = _curItm.OzelKod1.SafeString();
        }
        else if (_yaziSon == 2.ToString())
        {
            _copiedOzelKod = _curItm.OzelKod2.SafeString();
        }
        else if (_yaziSon == 3.ToString())
        {
            _copiedOzelKod = _curItm.OzelKod3.SafeString();
        }
        else if (_yaziSon == 4.ToString())
        {
            _copiedOzelKod = _curItm.OzelKod4.ToString();
        }
        else if (_yaziSon == 5.ToString())
        {
            _copiedOzelKod = _curItm.OzelKod5.ToString();
        }
        else
        {
            _copiedOzelKod = OrtElz.BOSH;
        }
    }
    void Tiklandi_CopyPaste_Paste(object sender, RoutedEventArgs e)
    {
        if (!(sender is Avalonia.Controls.Control)) return;
        // Nothing is pasted until a copy has stored a value that isBosh does not treat as empty.
        if (_copiedOzelKod.isBosh(true)) return;

        Kontragent _curItm = sender.FromTag<Kontragent>();
        if (_curItm == null) return;

        // The tooltip is parsed as a number and passed to slujFn_setOz along with the copied text.
        // A tooltip that does not parse skips the paste.
        if (long.TryParse(_getToolTip(sender).SafeString(), out long _yaziSon))
        {
            Isl_KAgent.slujFn_setOz(_curItm, _yaziSon, _copiedOzelKod);
        }
    }
    void Tiklandi_Sil_TekKalemi(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        Kontragent _curItm = sender.FromTag<Kontragent>();
        _curItm.DoIfNotNull(urn =>
        {
            buModel.oc_Mustler.Remove(urn);
        });

        Control? zFE = sender as Control;
        if (zFE == null) return;

        DataGrid? zDG = OrtElz.FindParentOfType<DataGrid>(zFE);
        if (zDG == null) return;

        // Finds the row-number column by matching its header against the localized row-number
        // text.
        var bCol = zDG.Columns.Where(uno => uno.Header != null && uno.Header.ToString() == klYazi.ToYazi(enYazilar.common_rowNumber_generally, false))
            .FirstOrDefault() as DataGridBoundColumn;


        if (bCol != null)
        {
            // Clearing the binding and setting it back makes the column re-evaluate its cells, so
            // the row numbers are refreshed after a removal.
            IBinding? oldBinding = bCol.Binding;
            bCol.Binding = null;
            bCol.Binding = oldBinding;
        }
    }
    async void TiklandiMarkAll_isGenelHesabiEtkiliyor(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        // DoMarkAll takes a getter and a setter for the flag, so one view-model method serves both
        // mark-all columns.
        await buModel.DoMarkAll(urn => urn.isGenelHesabiEtkiliyor, (urn, deger) => urn.isGenelHesabiEtkiliyor = deger);
    }
    async void TiklandiMarkAll_isSadeceNakitSatinAlabilir(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        await buModel.DoMarkAll(urn => urn.isSadeceNakitSatinAlabilir, (urn, deger) => urn.isSadeceNakitSatinAlabilir = deger);
    }

    void TiklandiShowHideColumns(object sender, RoutedEventArgs e)
    {
        if (btn_showHide.IsVisible && OrtElzNonStatic.Instance.IsAppBusy) { }
    }
    void TiklandiShowHideParams(object sender, RoutedEventArgs e)
    {
        // Shows or hides the parameters pane.
        mySplitView.IsPaneOpen = !mySplitView.IsPaneOpen;
    }
    #endregion
}
