/*
 * A dialog for a replication settings record that binds a view model built from that record, saves
 * or deletes it through the view model, and closes only after a success message.
 */
using cyrivio;
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using static YerliServer.Ayar;
using Is3.Dil;
using Is3.VMler;

namespace Is3
{
    public partial class bskWnd_Replicator_Sqlite : MyDialogPresenter
    {
        vmSqliteReplicator modelBu;

        public bskWnd_Replicator_Sqlite()
        {
            InitializeComponent();
            this.DoCloseOnEscape = true;
            new Behaviors.BehaviorDlgPresenterSize_HyperlinkTiklandi("bskWnd_Replicator_Sqlite", this);
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the layout is built before the view model is
        /// set as the DataContext.
        /// </summary>
        public bskWnd_Replicator_Sqlite(tbl_ayarRplk ayarBu):this()
        {
            this.modelBu = new vmSqliteReplicator(ayarBu);
            this.DataContext = this.modelBu;
        } //ctor

        private async void Tiklandi_Save(object sender, RoutedEventArgs e)
        {
            // When the check returns true, the method returns early, so the dialog stays open and
            // no success message is shown.
            if (await modelBu.fnKaydet().isHaltProcessingNeeded(true))
                return;
            await Obnero.Ortak.OrtElz.OnZalsafenPlatform.MsgBox_Basit(Dil.klYazi.ToYazi(enYazilar.action_msg_savedSuccessfully));
            Close();
        }

        private async void Tiklandi_Delete(object sender, RoutedEventArgs e)
        {
            // Uses the same early return as saving, so a delete that needs halting leaves the
            // dialog open.
            if (await modelBu.fnSil().isHaltProcessingNeeded(true))
                return;
            await Obnero.Ortak.OrtElz.OnZalsafenPlatform.MsgBox_Basit(Dil.klYazi.ToYazi(enYazilar.action_msg_deletedSuccessfully));
            Close();
        }
     }
}
