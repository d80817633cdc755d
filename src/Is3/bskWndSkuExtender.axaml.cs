/*
 * A dialog edits an existing SkuExtender or creates one under a parent SKU, then saves it. Both
 * static entry points build the window, set the mode flag and the model, which is also the
 * DataContext so bindings edit it directly, attach a size behavior and await the dialog. Saving
 * refreshes the cache, adds or updates the model, and only when that result needs no halt does it
 * run the caller's callback and close.
 */
using cyrivio;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Behaviors;
using Is3.Converters;
using Is3.Islemler;
using Obnero.Ortak;
using System;
using System.Threading.Tasks;

namespace Is3;

public partial class bskWndSkuExtender : MyDialogPresenter
{
    /// <summary>
    /// Invoked after a successful save and before closing; when null, nothing runs.
    /// </summary>
    Action? DoAfterSuccessfulEkd = null;
    Islemler.SkuExtender? buModel = null;

    // when constructing
    bool isAddingNew = true;
    public bskWndSkuExtender()
    {
        InitializeComponent();
        DoCloseOnEscape = true;
    }
    public static async Task fnEkd_Edit(Islemler.SkuExtender model, Action? afterSuccesfulEkd)
    {
        bskWndSkuExtender wnd = new bskWndSkuExtender();
        // False routes the save to Degistir instead of Ekle.
        wnd.isAddingNew = false;

        wnd.buModel = model;
        wnd.DataContext = wnd.buModel;
        wnd.DoAfterSuccessfulEkd = afterSuccesfulEkd;

        _ = new BehaviorDlgPresenterSize_HyperlinkTiklandi("wndSkuExtender", wnd); ;
        await wnd.ShowDialog();
    }
    public static async Task fnEkd_Add(string urun_id, Action? afterSuccesfulEkd)
    {
        bskWndSkuExtender wnd = new bskWndSkuExtender();

        wnd.isAddingNew = true;

        wnd.buModel = new Islemler.SkuExtender();
        wnd.buModel.parentSku = urun_id;

        wnd.DataContext = wnd.buModel;
        wnd.DoAfterSuccessfulEkd = afterSuccesfulEkd;

        _ = new BehaviorDlgPresenterSize_HyperlinkTiklandi("wndSkuExtender", wnd); ;
        await wnd.ShowDialog();
    }
    private async void Tiklandi_Save(object? sender, RoutedEventArgs e)
    {
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

        // If this refresh fails, nothing is written and the dialog stays open.
        _IslemSonucu barlag = await Kesh.doRefreshCache();
        if (barlag.IsFailure)
        {
            _ = await barlag.isHaltProcessingNeeded();
            return;
        }

        if (isAddingNew)
        {
            barlag = await Isl_Ortak.Ekle<SkuExtender>(enAppPart.Kart_Haryt, buModel); 
        }
        else
        {
            barlag = await Isl_Ortak.Degistir<SkuExtender>(enAppPart.Kart_Haryt, buModel); 
        }

        // The standalone build refreshes again after the write, even a failed one; this refresh's
        // result is discarded.
        if (OrtElz.isStandaloneVersion)
        {
            _ = await Kesh.doRefreshCache();
        }

        if (await barlag.isHaltProcessingNeeded())
        {
            return;
        }

        DoAfterSuccessfulEkd?.Invoke();

        this.Close();
    }
}
