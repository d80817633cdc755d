/*
 * Backs a dialog for managing databases on the local server: creating one from a typed name,
 * changing the server password, and opening an action menu for one database. The window builds a
 * vmYerliServer as its data context. The create, delete and compact actions go through that model,
 * and each shows a confirmation only when its result does not call for halting. The per-database
 * menu mixes fixed action keys with entries built from stored replicator records, and the chosen
 * key decides whether to show info, delete, compact or open a replicator window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obnero.Ortak;
using cyrivio;
using YerliServer;
using static YerliServer.Ayar;

namespace Is3
{
    public  partial class wndYerliServer : MyDialogPresenter
    {
        /// <summary>
        /// Shared view model, bound as DataContext in the constructor and used by the handlers for
        /// database operations.
        /// </summary>
        private vmYerliServer modelBu;

        public wndYerliServer()
        {
            InitializeComponent();
            this.DoCloseOnEscape = true;
            modelBu = new vmYerliServer();
            DataContext = modelBu;
            new Behaviors.BehaviorDlgPresenterSize_HyperlinkTiklandi(nameof(wndYerliServer), this);
        }

        async void Tiklandi_NewDatabase(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            string dbName = await OrtElz.OnZalsafenPlatform.fn_PromptInput(Dil.klYazi.ToYazi(enYazilar.common_label_name));
            // A null name ends the handler without creating anything.
            if (dbName == null)
                return;
            var jogap = await modelBu.fnEkleDb(dbName);
            if (!await UzantilarOrtak.isHaltProcessingNeeded(jogap))
                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(Dil.klYazi.ToYazi(enYazilar.yerliServer_dbOkCreated), null);
        }

        async void Tiklandi_ChangePassword(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await YerliServer.Utils.fnChangeSQLiteServerPassword();
        }

        
        async void TiklandiTekBagIslemleri(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            var birBag = OrtElz.FromTag<BagVirtual>(sender);
            List<tbl_ayarRplk> lstRpl = new List<tbl_ayarRplk>();
            // Fixed actions use keys 1, 2 and 3, while replicator entries added below use zero or
            // negated record Ids, which is how the selection callback tells them apart.
            var lstGzlyjy = new List<Ikili<long, string>>()
            {
                new Ikili<long, string>(1, Dil.klYazi.ToYazi(enYazilar.tekBag_dbInfo)),
                new Ikili<long, string>(2, Dil.klYazi.ToYazi(enYazilar.yerliServer_db_delete)),
                new Ikili<long, string>(3, Dil.klYazi.ToYazi(enYazilar.yerliServer_db_compact))
            };
            string hakykyDbTaryhy = birBag.dbAdi.SafeString();
            // With an empty database name, only an error message is queued, and the menu offers
            // just the three fixed actions.
            if (hakykyDbTaryhy == OrtElz.BOSH)
                Islemler.HataBelirsiz.fnMesajEkle(enYazilar.yerliServer_replicator_dbNameIsEmpty);
            else
            {
                lstRpl = fnGet_ReplicatorDocs(hakykyDbTaryhy);
                // With no stored replicator records, a key 0 entry and a matching record with Id 0
                // and this database as db_local are added, so choosing that entry opens a
                // replicator window for it.
                if (lstRpl.isYokElemanBunda())
                {
                    lstGzlyjy.Add(new Ikili<long, string>(0, ForCouchDb.dbAdi__replicator));
                    lstRpl.Add(new tbl_ayarRplk() { Id = 0, db_local = hakykyDbTaryhy });
                }
                else
                {
                    // When exactly one record exists, another record for this database is
                    // appended, so it also gets a menu entry.
                    if (lstRpl.Count == 1)
                        lstRpl.Add(new tbl_ayarRplk() { db_local = hakykyDbTaryhy });
                    if (OrtElz.isDesktopApp)
                        lstRpl.ForEach(uno =>
                        {
                            // The key is the negated Id: Id 7 gives key -7, which the selection
                            // callback turns back into 7 with Math.Abs.
                            lstGzlyjy.Add(new Ikili<long, string>(-1L * uno.Id, Dil.klYazi.Anx_NL(ForCouchDb.dbAdi__replicator) + uno.fnGetSlujRemoteAddress()));
                        });
                    else
                        lstRpl.ForEach(uno =>
                        {
                            lstGzlyjy.Add(new Ikili<long, string>(-1L * uno.Id, Dil.klYazi.Anx_CLN(ForCouchDb.dbAdi__replicator) + uno.fnGetSlujRemoteAddress()));
                        });
                }
            }
            var gzlyjyWndw = await Islemler.Helper_Arama.fnBasitArama_ValsGeneric(lstGzlyjy, uno => uno.Value);
            OrtElz.DoIfNotNull(gzlyjyWndw, async gzl =>
            {
                if (gzl.Key == 1)
                {
                    var jogapDbInfo = await Read.tryGetDbInfo(birBag.dbAdi);
                    if (!await UzantilarOrtak.isHaltProcessingNeeded(jogapDbInfo))
                        await Islemler.Helper_Baglar.fnMsgBox_forDbInfo(jogapDbInfo.fnGetTag<LorvoZo.DbInfo>());
                }
                else if (gzl.Key == 2)
                {
                    var jogap = await modelBu.fnSilDb(birBag);
                    if (!await UzantilarOrtak.isHaltProcessingNeeded(jogap))
                    {
                        await OrtElz.OnZalsafenPlatform.MsgBox_Basit(Dil.klYazi.ToYazi(enYazilar.yerliServer_dbOkDeleted), null);
                        // Replicator rows whose db_local matches the deleted database are removed
                        // only after the deletion succeeded.
                        using (var bag = verBag_Replicator())
                            bag.Table<tbl_ayarRplk>().Delete(bir => bir.db_local == birBag.dbAdi);
                    }
                }
                else if (gzl.Key == 3)
                {
                    var jogap = await modelBu.fnCompactDb(birBag);
                    if (!await UzantilarOrtak.isHaltProcessingNeeded(jogap))
                        await OrtElz.OnZalsafenPlatform.MsgBox_Basit(Dil.klYazi.ToYazi(enYazilar.yerliServer_dbOkCompacted), null);
                }
                else if (gzl.Key <= 0)
                {
                    var id_repl = Math.Abs(gzl.Key);
                    // Searches the same list that built the menu, so the Id 0 record added above
                    // is found for key 0.
                    var hwisi = lstRpl.FirstOrDefault(uno => uno.Id == id_repl);
                    if (hwisi != null)
                    {
                        var win = new bskWnd_Replicator_Sqlite(hwisi);
                        MyDialogPresenter.LastPointerReleasedCoordinates = null;
                        await win.ShowDialog();
                    }
                }
            });
        }
    }
}
