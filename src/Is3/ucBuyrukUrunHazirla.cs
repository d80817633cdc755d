/*
 * Hosts the command grid for product preparation with its own view model, and lets no row stay
 * selected. A 30-second timer polls in the background. It skips a tick when a global halt error is
 * set, when the app is busy, or when a vmBuyrukUrunHazirla is the active view model. Otherwise it
 * refreshes the cache if needed, reloads the commands, and may play a bell. Clicking OK hands the
 * clicked row's record to the view model.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Is3.Behaviors;
using Is3.VMler;
using System;

namespace Is3;

public partial class ucBuyrukUrunHazirla : UserControl
{
    vmBuyrukUrunHazirla modelBu;

    public ucBuyrukUrunHazirla()
    {
        InitializeComponent();

        modelBu = new();
        this.DataContext = modelBu;

        new BehaviorDataGridColumnsShowHide(
            grdBu,
            kod: "urun_hazirla_komutu");

        // Grid'de yapılan seçim değişikliğini yok say
        grdBu.SelectionChanged += (s, e) =>
        {
            // Clearing the selection on every change keeps rows from staying selected.
            grdBu.SelectedItem = null;
        };

        var timer = new DispatcherTimer
        {
            Interval = TimeSpan.FromSeconds(30)
        };
        timer.Tick += async (s, e) =>
        {
            if (Obnero.Ortak.OrtElz.GlobalHaltProgramError != null)
            {
                // Durdur.
                return;
            }
            if (Is3.Islemler.OrtElzNonStatic.Instance.IsAppBusy)
            {
                // Meşgul. Tikler.
                return;
            }
            if (LANTAFEN.UiUtils.AktifVm is vmBuyrukUrunHazirla)
            {
                // Biz başkalarına tik yaparız ama siz bize tik yapmayın.
                return;
            }

            // Math.Abs counts a timestamp in the future as stale too. For example, a read 25
            // seconds ago triggers a refresh, while one 10 seconds ago does not.
            if (Is3.Islemler.Kesh.OkunanSonTarih == null
                || Math.Abs(
                       (DateTime.Now - Is3.Islemler.Kesh.OkunanSonTarih.Value).TotalSeconds) >= 20)
            {
                await Is3.Islemler.Kesh.doRefreshCache(true, null);
            }
            // The bell plays only when this call returns true and the notify setting is on.
            var durum = modelBu.fnYenileBuyruklari();
            if (durum
                && Is3.Islemler.OrtElzNonStatic.Instance.HaberVer_UrunHazirlaHakkinda)
            {
                await Obnero.Ortak.OrtElz.OnAishPlatform.fnOynatSesShipBell();
            }

        };
        timer.Start();
    }

    private async void Tiklandi_Ok(object? sender, RoutedEventArgs e)
    {
        // A null record ends the handler without calling the view model.
        var sender_Kayit = Obnero.Ortak.OrtElz.FromTag<Is3.Islemler.YerliDb.KayitliBuyrukUrunHazirla>(sender);
        if (sender_Kayit == null) { return; }

        ///
        /// 🍎 TAMAM 
        ///
        await modelBu.fnTiklandiBuyruk(sender_Kayit);
    }
}
