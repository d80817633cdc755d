/*
 * Shows lock controls backed by a vmKilit view model, which every click handler here shares. The
 * unlock and lock clicks await the model call, pass its result to isHaltProcessingNeeded(true),
 * and show a confirmation only when that returns false. The search click offers two localized
 * choices: the global database lock refreshes the cache and selects OrtElz.CouchNoId, while the
 * counteragent lock runs a neAraniyor.Musteri search and selects its result.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Is3.Converters;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using AvaCommon;
using System;
using System.Collections.Generic;

namespace Is3
{
    public partial class ucKilitler : UserControl
    {
        vmKilit modelBu;
        public ucKilitler()
        {
            InitializeComponent();
            modelBu = new vmKilit();
            // The model is created after InitializeComponent and then set as DataContext, so the
            // markup bindings resolve against this instance.
            this.DataContext = modelBu;
        }
        private async void Tiklandi_Kilit_AC(object sender, RoutedEventArgs e)
        {
            // The unlock button in the active-lock template carries its item in
            // Tag, so the lock to lift is read back from the sender's tag.
            YekeGulp anaGocus = sender.FromTag<YekeGulp>();
            if (!await (await modelBu.fnKiliti_Ac(anaGocus)).isHaltProcessingNeeded(true))
                await (OrtElz.OnZalsafenPlatform.MsgBox_Basit(klYazi.ToYazi(enYazilar.reviseLock_wasUnlocked, false)));
        }
        private async void Tiklandi_Kilit_KAPAT(object sender, RoutedEventArgs e)
        {
            if (!await (await modelBu.fnKilit_Kapat()).isHaltProcessingNeeded(true))
                await (OrtElz.OnZalsafenPlatform.MsgBox_Basit(klYazi.ToYazi(enYazilar.reviseLock_wasLocked, false)));
        }
        private async void Tiklandi_AramaYapKilit(object sender, RoutedEventArgs e)
        {
            // In preview mode the search is skipped, so no lock scope can be chosen.
            if (modelBu.isPreviewMode) return;
            await OrtElz.NetijeyleDo
            (
                Helper_Arama.fnBasitArama_ValsString(new List<string>()
                {
                klYazi.ToYazi(enYazilar.reviseLock_globalLockOfTheDb,false)
                ,klYazi.ToYazi(enYazilar.reviseLock_ofTheCounteragent,false)
                })
                ,async gzl =>
                {
                    // The choice is recognized by comparing text, so these ToYazi calls must
                    // produce the same strings as the list entries above.
                    if (gzl.TekSonuc_Yen == klYazi.ToYazi(enYazilar.reviseLock_globalLockOfTheDb, false))
                    {
                        // The cache refresh is awaited first, so the selection runs only after the
                        // refresh finishes.
                        await Kesh.doRefreshCache(true);
                        await modelBu.fnSecildiSwerka(OrtElz.CouchNoId);
                    }
                    else if (gzl.TekSonuc_Yen == klYazi.ToYazi(enYazilar.reviseLock_ofTheCounteragent, false))
                    {
                        await OrtElz.NetijeyleDo
                        (
                            Is3.Islemler.Helper_Arama.fnBasitAramaYap
                            (
                            neAraniyor.Musteri
                            )
                            ,async must =>
                        {
                            await modelBu.fnSecildiSwerka(must.TekSonuc_Yen);
                            return;
                        }
                        );
                    }
                    // If the returned text matches neither entry, nothing happens.
                    return;
                }
            );
        }
    }
}
