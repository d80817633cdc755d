/*
 * Lets the user pick a saved connection or terminal and log in. The constructor creates the view
 * model and gives it callbacks for the password box and for closing the screen after login. It
 * then starts GUI initialization without waiting for it and stores the model in a static field.
 * Connection buttons carry their connection in Tag. Starting a connection calls
 * fn_02_tiklandiStart, sometimes after an online/offline popup, while a per-connection menu maps
 * numeric keys to maintenance actions.
 */
using cyrivio;
using Avalonia.Controls;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Avalonia.Interactivity;
using Avalonia.Input;
using AvaCommon;

namespace Is3
{
    public partial class ucBagSec : UserControl
    {
        /// <summary>
        /// The DataContext is read with "as", so this is null if DataContext is ever replaced with
        /// another type, and every handler below dereferences it.
        /// </summary>
        public VMler.vmBagSec modelBu => (this.DataContext as VMler.vmBagSec);
        /// <summary>
        /// The parameterless constructor forwards doChangeTerminal as false.
        /// </summary>
        public ucBagSec() : this(false)
        {
        }

        /// <summary>
        /// DataContext must be assigned before the callback wiring, because modelBu reads it;
        /// InitializeComponent runs first so txtSifre exists when the callbacks fire.
        /// </summary>
        public ucBagSec(bool doChangeTerminal)
        {
            InitializeComponent();
            this.DataContext = new VMler.vmBagSec(doChangeTerminal);
            // Focusing is sent through InvokeOnMainThread, so the model may call it from any
            // thread; the select-all callback below touches the box directly on the caller's
            // thread.
            modelBu.fnPasswordBox_Focus = async () => { await Obnero.Ortak.OrtElz.OnZalsafenPlatform.InvokeOnMainThread(() => txtSifre.Focus()); };
            modelBu.fnPasswordBox_FocusAndSelectAll = () =>
            {
                txtSifre.SelectAll();
                txtSifre.Focus();
            };
            modelBu.fnPasswordBox_GetContent = () => txtSifre.Text.SafeString();
            modelBu.fnAfterSuccessfulLogin = async () =>
            {
                // Copies the per-invoice and grouped print copy counts from the current terminal's
                // invoice permissions into the shared instance before the screen closes.
                OrtElzNonStatic.Instance.ToparFaktura_SayisiPrint_Ayri = OrtElz.terminalCur.izinler_Fatura.baska_PrintIcinKopyaSayisi;
                OrtElzNonStatic.Instance.ToparFaktura_SayisiPrint_Grup = OrtElz.terminalCur.izinler_Fatura.baska_PrintIcinKopyaSayisiTopar;

                await LANTAFEN.AppParts.fnWithThisVM_Close<VMler.vmBagSec>();
            };

            // The returned task is discarded, so the constructor finishes, and enSonModel is set,
            // while initialization may still be running.
            _ = modelBu.fn_00_initializeGUI();
            VMler.vmBagSec.enSonModel = modelBu;
        }

        /// <summary>
        /// Being async void, the button's caller does not wait for the login attempt.
        /// </summary>
        async void Button_SifreGirildi_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await modelBu.fn_04_tryToLogIn();
        }

        void txtSifre_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter reuses the click handler with null arguments, which it ignores; Handled is
                // set as soon as the login starts, not after it ends.
                this.Button_SifreGirildi_Click(null, null);
                e.Handled = true;
            }
        }

        async void btnTerminalSec_Click(object sender, RoutedEventArgs e)
        {
            // Refreshes the cache before the terminal list is read, so the list shows current
            // data.
            await Kesh.doRefreshCache(true);

            // Terminals allowed for login on Windows are shown by Adi in a simple search; the
            // chosen terminal goes to the model through DoIfNotNull.
            OrtElz.DoIfNotNull(await Helper_Arama.fnBasitArama_ValsGeneric(await Kesh.Basga.getTerminalListForLogin(Tipler._enAcilabilenYerler.Windows, true), (Terminal tek) => tek.Adi, null, null), (Terminal gelen) =>
            {
                modelBu.fnSechBuTerminali(gelen);
            });
        }

        async void Tiklandi_Basla(object sender, RoutedEventArgs e)
        {
            // The connection comes from the sender's Tag and may be null, hence the ?. on its
            // fingerprint.
            var buBag = sender.FromTag<Is3.Islemler.YerliAyar.kayitli_CouchBag>();

            // Resets to online first, so an offline flag left by an earlier start does not carry
            // over.
            OrtElz.isAppRun_Offline = false;

            // The online/offline choice is offered only when canAppStartOffline accepts this
            // connection's fingerprint; otherwise the start runs online at once.
            if (Obnero.MainView.canAppStartOffline(buBag?.DbFingerPrint?.SafeString()))
            {
                List<Obnero.Helper_AnaMenu.ItemTek> secenekler = new List<Obnero.Helper_AnaMenu.ItemTek>();
                secenekler.Add(new Obnero.Helper_AnaMenu.ItemTek()
                {
                    hat = Is3.Dil.klYazi.ToYazi(enYazilar.UI_Frm_BagSec_mode_online),
                    FontIkonAilesi = IkonFont.FONT_MATERIAL,
                    FontIkonValue = IkonFont.mdi_lan_connect,
                    FontIkonSize = 72,
                    OnClick = async (gelen) =>
                    {
                        OrtElz.isAppRun_Offline = false;
                        var sonuc = await modelBu.fn_02_tiklandiStart(buBag);
                        // The screen is closed only when processing halted and the result is the
                        // force-restart command; any other halt leaves it open.
                        if (await sonuc.isHaltProcessingNeeded() && sonuc.Result == Obnero.Ortak.enIslemSonucu.Ortak_OzelKomut_ForceRestart)
                        {
                            await LANTAFEN.AppParts.fnWithThisVM_Close<VMler.vmBagSec>();
                        }
                    }
                });
                secenekler.Add(new Obnero.Helper_AnaMenu.ItemTek()
                {
                    hat = Is3.Dil.klYazi.ToYazi(enYazilar.UI_Frm_BagSec_mode_offline),
                    FontIkonAilesi = IkonFont.FONT_MATERIAL,
                    FontIkonValue = IkonFont.mdi_lan_disconnect,
                    FontIkonSize = 72,
                    OnClick = async (gelen) =>
                    {
                        // The flag is set before the start call so fn_02_tiklandiStart sees
                        // offline mode.
                        OrtElz.isAppRun_Offline = true;
                        var sonuc = await modelBu.fn_02_tiklandiStart(buBag);
                        if (await sonuc.isHaltProcessingNeeded() && sonuc.Result == Obnero.Ortak.enIslemSonucu.Ortak_OzelKomut_ForceRestart)
                        {
                            await LANTAFEN.AppParts.fnWithThisVM_Close<VMler.vmBagSec>();
                        }
                    }
                });

                // Nothing starts until the user picks one of the two entries.
                await Obnero.Helper_AnaMenu.fnPopup_ContextMenu(secenekler);
            }
            else
            {
                var sonuc = await modelBu.fn_02_tiklandiStart(buBag);
                if (await sonuc.isHaltProcessingNeeded() && sonuc.Result == Obnero.Ortak.enIslemSonucu.Ortak_OzelKomut_ForceRestart)
                {
                    await LANTAFEN.AppParts.fnWithThisVM_Close<VMler.vmBagSec>();
                }
            }
        }

        async void Tiklandi_TekBagIslemleri(object sender, RoutedEventArgs e)
        {
            var buBag = sender.FromTag<Is3.Islemler.YerliAyar.kayitli_CouchBag>();

            // Fixed actions use keys 1 to 6, and replicator jobs use their negated Id, so a job
            // with Id 7 gets key -7 and reaches the default branch, where Math.Abs turns it back
            // into 7.
            List<Ikili<long, string>> liste = new List<Ikili<long, string>>();
            liste.Add(new (1, Is3.Dil.klYazi.ToYazi(enYazilar.tekBag_delete)));
            liste.Add(new (2, Is3.Dil.klYazi.ToYazi(enYazilar.tekBag_modify)));
            if (OrtElz.IsAppMode_Full)
            {
                liste.Add(new (3, Is3.Dil.klYazi.ToYazi(enYazilar.tekBag_importFromBackup)));
                // Replication jobs are listed only in full app mode and for connections flagged as
                // a SQLite server.
                if (buBag.sluj_isSqliteServer)
                {                    
                    var eklenecek = YerliServer.Ayar.fnGet_ReplicatorDocs(buBag.DbName);
                    if (eklenecek.isVarElemanBunda())
                    {
                        eklenecek.DoForEach((uno) =>
                        {
                            string yazi = Is3.Dil.klYazi.Anx_NL(enYazilar.yerliServer_doStartReplicatorJob) + uno.fnGetSlujRemoteAddress();
                            if (OrtElz.isMobileApp)
                            {
                                // On mobile the label is built with Anx_CLN instead of Anx_NL
                                // before the remote address.
                                yazi = Is3.Dil.klYazi.Anx_CLN(enYazilar.yerliServer_doStartReplicatorJob) + uno.fnGetSlujRemoteAddress();
                            }
                            liste.Add(new Ikili<long, string>(-1L * uno.Id, yazi));
                        });
                    }
                }
            }
            liste.Add(new (4, Is3.Dil.klYazi.ToYazi(enYazilar.tekBag_LocalDb_Clear)));
            // The running program version is appended to the label.
            if (OrtElz.IsAppMode_Full) { liste.Add(new (5, Is3.Dil.klYazi.ToYazi(enYazilar.tekBag_ForceMakeV114Db) + OrtElz._ProgramVersionNo)); }
            liste.Add(new (6, Is3.Dil.klYazi.ToYazi(enYazilar.tekBag_dbInfo)));

            OrtElz.DoIfNotNull(await Helper_Arama.fnBasitArama_ValsGeneric(liste, (uno) => uno.Value, null, null), async (gzl) =>
            {
                switch (gzl.Key)
                {
                    case 1:
                        // The callback reloads the connection list once the delete is done.
                        await YerliAyar.normalBag.delete_single(buBag, () =>
                        {
                            this.modelBu.fn_01_degistiBaglarListesi();
                        });
                        break;
                    case 2:
                        {
                            bskWnd_BagMaglumat penjere = new bskWnd_BagMaglumat(buBag);
                            // Clears the stored pointer position before the dialog is shown.
                            MyDialogPresenter.LastPointerReleasedCoordinates = null;
                            object cevap = await penjere.ShowDialog();
                            // A null Netije means no result came back, so nothing is saved and the
                            // list stays as it is.
                            if (penjere.Netije != null)
                            {
                                await YerliAyar.normalBag.set_single(penjere.Netije).isHaltProcessingNeeded();
                                this.modelBu.fn_01_degistiBaglarListesi();
                            }
                            penjere = null;
                        }
                        break;
                    case 3:
                        {
                            if (await (await _BackupRestore.doRestore(buBag)).isHaltProcessingNeeded() == false)
                            {
                                await Obnero.Ortak.OrtElz.OnZalsafenPlatform.MsgBox_Basit(Is3.Dil.klYazi.ToYazi(enYazilar.tekBag_importFromBackup_Complete));
                            }
                        }
                        break;
                    case 4:
                        {
                            // The local database is deleted on a worker thread; only on success is
                            // the fingerprint cleared to BOSH, saved and the list reloaded.
                            if (await (await Task.Run(() => { return Is3.Islemler.YerliDb.Misc.deleteTheLocalDatabase(buBag.DbFingerPrint); })).isHaltProcessingNeeded() == false)
                            {
                                buBag.DbFingerPrint = OrtElz.BOSH;
                                YerliAyar.normalBag.set_single(buBag);
                                this.modelBu.fn_01_degistiBaglarListesi();

                                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(Is3.Dil.klYazi.ToYazi(enYazilar.tekBag_LocalDb_Clear_Complete));

                            }

                        }
                        break;
                    case 5:
                        {
                            if (await (await Isl_Ortak._fnForceMakeExistingDbV114(buBag)).isHaltProcessingNeeded() == false)
                            {
                                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(Is3.Dil.klYazi.ToYazi(enYazilar.tekBag_ForceMakeV114DbComplete));
                            }
                        }
                        break;
                    case 6:
                        {
                            await Helper_Baglar.fnTekBag_DbInfo(buBag);
                        }
                        break;
                    default:
                        {
                            // Negative keys come only from replicator entries; no other unknown
                            // key does anything.
                            if (gzl.Key < 0)
                            {
                                bskWndManualReplicationJob.fnDoReplicate(YerliServer.Ayar.fnGet_ReplicatorDocSingle(Math.Abs(gzl.Key)));
                            }
                        }
                        break;
                }
            });

        }
    }
}
