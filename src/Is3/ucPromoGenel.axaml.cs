/*
 * Editor view for a promotion's formula: the constructor creates one vmUrun_Promo and binds it as
 * DataContext, and most click handlers read the item in the clicked control's Tag through FromTag
 * and then edit the model's Formulasy. Condition handlers select, remove or insert a
 * _PromoHarytSherti, or change its operand to the next condition. Product handlers remove one
 * entry from, clear, or search into the urns list of either the selected condition
 * (slujShartGecerli) or VerBunlari.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;

using Is3.EkObjeler;
using Is3.Islemler;
using Obnero.Ortak;
using Is3.VMler;

using System;
using System.Collections.Generic;
using AvaCommon;

namespace Is3;

public partial class ucPromoGenel : UserControl
{
    vmUrun_Promo buModel;
    public ucPromoGenel()
    {
        InitializeComponent();

        // Several handlers dereference buModel without a null check, so it must be created here
        // before any click.
        buModel = new();
        DataContext = buModel;
    }

    private void TiklandiShert(object? sender, RoutedEventArgs e)
    {
        buModel.kendisi.Formulasy.slujShartGecerli = sender.FromTag<_PromoHarytSherti>();
    }

    private void TiklandiShert_Ayir(object? sender, RoutedEventArgs e)
    {
        buModel.kendisi.Formulasy.Remove_Shart(sender.FromTag<_PromoHarytSherti>());
    }

    private void TiklandiShert_EkleBundanSonraya(object? sender, RoutedEventArgs e)
    {
        buModel.kendisi.Formulasy.Add_YeniShart(sender.FromTag<_PromoHarytSherti>());
    }

    private void TiklandiShert_LogicalOperandSuffix(object? sender, RoutedEventArgs e)
    {
        var sozlesme = sender.FromTag<_PromoHarytSherti>();

        // Replaces the operand linking this condition to the following one with the result of
        // fnNegate.
        sozlesme.LogicalOperandSonrakiyle = _LogicalOperand.fnNegate(sozlesme.LogicalOperandSonrakiyle);
    }

    private void Tiklandi_Sil_UrunBirini_Sherti(object? sender, RoutedEventArgs e)
    {
        var secili = sender.FromTag<Ikili<string, decimal>>();

        if (secili is not null)
        {
            // Removal needs a selected condition; with none, the click does nothing.
            if (buModel?.kendisi?.Formulasy?.slujShartGecerli is not null)
            {
                buModel.kendisi.Formulasy.slujShartGecerli.urns.Remove(secili);
            }
        }
    }

    private void Tiklandi_Sil_UrunBirini_Berilyani(object? sender, RoutedEventArgs e)
    {
        var secili = sender.FromTag<Ikili<string, decimal>>();
        if (secili is not null)
        {
            if (buModel?.kendisi?.Formulasy?.VerBunlari is not null)
            {
                buModel.kendisi.Formulasy.VerBunlari.urns.Remove(secili);
            }
        }
    }

    private async void Tiklandi_Ara_Urun_Shert(object? sender, RoutedEventArgs e)
    {
        // The second argument is true for the selected condition and false for VerBunlari.
        await buModel.fnUrunAra(buModel?.kendisi?.Formulasy?.slujShartGecerli, true);
    }

    private async void Tiklandi_Ara_Urun_Promo(object? sender, RoutedEventArgs e)
    {
        await buModel.fnUrunAra(buModel?.kendisi?.Formulasy?.VerBunlari, false);
    }

    private void Tiklandi_Temizle_Shertleri(object? sender, RoutedEventArgs e)
    {
        buModel?.kendisi?.Formulasy?.slujShartGecerli?.urns?.Clear();
    }

    private void Tiklandi_Temizle_Verilenleri(object? sender, RoutedEventArgs e)
    {
        buModel?.kendisi?.Formulasy?.VerBunlari?.urns?.Clear();
    }

    private static Action<object?> hgg;

    private async void Tiklandi_GozlePromo(object? sender, RoutedEventArgs e)
    {
        // Choosing another promotion is skipped in preview mode.
        if (buModel.isPreviewMode) return;

        var neticeSiray = await Helper_Arama.fnBasitAramaYap(neAraniyor.PromoAksiya);
        // A null search result leaves the model unchanged; otherwise its TekSonuc_Yen value is
        // passed to onIdSecilince.
        if (neticeSiray is not null)
        {
            await buModel.onIdSecilince(neticeSiray.TekSonuc_Yen);
        }
    }
}
