/*
 * Edits a list of barcode strings that arrives as the DataContext. Entries are added from a text
 * box when the typed text already parses, when Enter is pressed, or when the add button is
 * clicked. An 8- or 13-character entry that ends with the marker and is otherwise all digits gets
 * its checksum completed. Row buttons remove or copy a barcode, and afterEdit is raised after each
 * add or remove.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Obnero.Ortak;
using System;
using System.Collections.ObjectModel;

namespace Is3;

public partial class bskUcBarkodlar : UserControl
{



    /// <summary>
    /// This is null when the DataContext is not an ObservableCollection&lt;string&gt;, and then
    /// adding and removing do nothing.
    /// </summary>
    private ObservableCollection<string>? oc_Barkodlar { get { return DataContext as ObservableCollection<string>; } }



    public event EventHandler? afterEdit;

    public bskUcBarkodlar()
    {
        InitializeComponent();
    }

    private void txtBarkodYeni_TextChanged(object? sender, TextChangedEventArgs e)
    {
        // The text is parsed with the second argument false on every change, so text that parses
        // is added without pressing Enter.
        if (BarkodOkuyucuAyari.ParseBarkod(txtBarkodYeni.Text.SafeString(), false).IsSuccess)
        {
            btnBarkod_Ekle_Click(null, null);
        }
    }

    private void btnBarkod_Ekle_Click(object? sender, RoutedEventArgs? e)
    {
        var xres = BarkodOkuyucuAyari.ParseBarkod(txtBarkodYeni.Text.SafeString(), true);
        if (xres.IsFailure) return;
        string pBarkod = xres.ErrorMessage!;

        // The length includes the trailing marker, which is dropped. For example, 13 characters
        // leave 12 digits for the checksum helper, and its result is used only when Item1 is true.
        if (pBarkod.Length == 8 || pBarkod.Length == 13)
        {
            if (pBarkod.EndsWith(OrtElz.YILDIZ))
            {
                string davranis = pBarkod.Substring(0, pBarkod.Length - 1);
                if (davranis.fnAreNumbersOnly())
                {
                    var tamamlanan = UzantilarOrtak.fnBarkodWithChecksum_EAN_8_13(davranis);
                    if (tamamlanan.Item1)
                    {
                        pBarkod = tamamlanan.Item2;
                    }
                }
            }
        }
        // If the collection is null, a non-empty barcode still enters this branch, but nothing is
        // added and the text is not selected.
        if (pBarkod != OrtElz.BOSH && oc_Barkodlar?.Contains(pBarkod) != true)
        {
            if (oc_Barkodlar != null)
            {
                oc_Barkodlar.Add(pBarkod);
                txtBarkodYeni.Text = OrtElz.BOSH;
                afterEdit?.Invoke(this, EventArgs.Empty);
            }
        }
        else
        {
            // Empty or duplicate input is selected so the next entry overwrites it.
            txtBarkodYeni.SelectAll();
        }
        return;
    }

    private void txtBarkodYeni_PreviewKeyDown(object? sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            btnBarkod_Ekle_Click(null, null);
            // Marking the key handled stops Enter from going any further.
            e.Handled = true;
        }
    }

    private void Tiklandi_Ayir(object? sender, RoutedEventArgs e)
    {
        // The item's barcode comes from the button's Tag bound to the row.
        string xsAdet = OrtElz.FromTag<string>(sender).SafeString();

        if (oc_Barkodlar != null && xsAdet != OrtElz.BOSH)
        {
            if (oc_Barkodlar.Contains(xsAdet))
            {
                oc_Barkodlar.Remove(xsAdet);
                afterEdit?.Invoke(this, EventArgs.Empty);
            }
        }
    }
    private async void Tiklandi_Copy(object? sender, RoutedEventArgs e)
    {
        string xsAdet = OrtElz.FromTag<string>(sender).SafeString();
         
        if (xsAdet.notBosh())
        {
            await OrtElz.OnZalsafenPlatform.Clipboard_SetText(xsAdet);
        }
    }

    private async void ButtonInfo_Click(object? sender, RoutedEventArgs e)
    {
        await OrtElz.OnZalsafenPlatform.MsgBox_Basit(Dil.klYazi.ToYazi(enYazilar.barcode_ean8_13_autoCompleteExplanation));
    }

}
