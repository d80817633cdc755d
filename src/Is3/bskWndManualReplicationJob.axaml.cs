/*
 * Runs a replication job inside a modal dialog. The static fnDoReplicate checks the settings,
 * creates the window and sets ayarBu, then shows it. The Loaded handler starts
 * YerliServer.fnVerReplicationTask with a Progress callback and a cancellation token. Each report
 * is stored and either updates the status text or, on failure, goes through isHaltProcessingNeeded
 * and closes the window. Cancel signals the token and closes.
 */
using Avalonia.Controls;
using cyrivio;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Is3;
using Is3.Islemler;
using Obnero.Ortak;
using YerliServer;
using static Obnero.Ortak.UzantilarOrtak;

namespace Is3;

public partial class bskWndManualReplicationJob : MyDialogPresenter
{
    bool _wasUcInitalized;

    CancellationTokenSource tokenSource;
    CancellationToken token;

    List<_IslemSonucu> listeHaberlerGelen;
    YerliServer.Ayar.tbl_ayarRplk ayarBu;

    public bskWndManualReplicationJob()
    {
        InitializeComponent();

        Loaded += async (s, e) =>
        {
            // Loaded can fire again if the window is re-attached, so this guard starts the job
            // only once.
            if (_wasUcInitalized) return;
            _wasUcInitalized = true;

            this.tokenSource = new CancellationTokenSource();
            this.token = this.tokenSource.Token;

            this.listeHaberlerGelen = new List<_IslemSonucu>();
            // Progress<T> captures the synchronization context current at construction, here the
            // UI thread during Loaded, so fnYeniHaberGeldi can update tb_workIsBeingDone directly.
            var progress = new Progress<_IslemSonucu>(async (gelen) => await fnYeniHaberGeldi(gelen));

            // The completion message appears only when the final result does not call for halting;
            // the window closes in both cases.
            if (!await isHaltProcessingNeeded(await YerliServer.YerliServer.fnVerReplicationTask(this.ayarBu, progress, this.token), true))
                await OrtElz.OnAishPlatform.MsgBox_Basit(Dil.klYazi.ToYazi(enYazilar.yerliServer_replicationCompleted));

            Close();
        };
    }

    private void TiklandiCancel(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        // The null check covers a Cancel click before Loaded has created the token source.
        this.tokenSource?.Cancel();
        Close();
    }

    private async Task fnYeniHaberGeldi(_IslemSonucu haber)
    {
        this.listeHaberlerGelen.Add(haber);

        // On success, the report's ErrorMessage text is appended to the in-progress label.
        if (haber.IsSuccess)
            this.tb_workIsBeingDone.Text = Dil.klYazi.Anx_NL(enYazilar.yerliServer_replicationIsInProgress) + haber.ErrorMessage.SafeString();
        else
        {
            await isHaltProcessingNeeded(haber, true);
            Close();
        }
    }

    public static async void fnDoReplicate(YerliServer.Ayar.tbl_ayarRplk ayar)
    {
        if (ayar == null)
        {
            await isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.yerliServer_noReplicatorSettingFoundForThisDatabase), true);
            return;
        }

        bskWndManualReplicationJob w = new bskWndManualReplicationJob();
        // This must be set before ShowDialog, because the Loaded handler passes ayarBu to the
        // replication task.
        w.ayarBu = ayar;

        LastPointerReleasedCoordinates = null;
        await w.ShowDialog();
    }

}
