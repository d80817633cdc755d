/*
 * Code-behind for a view whose data context is a freshly created vmKasa_Topar. The handlers edit
 * that model's rows, run searches and show dialogs. On first load it wires a column show/hide
 * behavior to grdKasa and may restore saved column widths. Row buttons find their KassaHerekedi
 * through the sender's Tag and then remove, duplicate, open or delete that row's data. The invoice
 * search replaces every row with entries built from the found invoice envelope.
 */
using Is3.Behaviors;
using Is3.Converters;
using Is3.Filtre;
using Is3.Islemler;
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.VisualTree;
using Avalonia.Input;
using Obnero.Ortak;
using Is3.VMler;

namespace Is3
{
    using UtilsTorrizo;
    public partial class ucKasa_Topar : UserControl
    {
        /// <summary>
        /// Makes the Loaded setup run only once, even if Loaded fires again after the control is
        /// re-attached.
        /// </summary>
        private bool _wasUcInitalized = false;

        private vmKasa_Topar buModel; 
        public ucKasa_Topar()
        {
            InitializeComponent();
            // The same instance serves as the binding source and as buModel, so handlers and
            // bindings share one state.
            DataContext = buModel = new VMler.vmKasa_Topar();
            OrtElz.fnSetSingleClickEdit(grdKasa);

            Loaded += (s, e) =>
            {
                if (_wasUcInitalized) return;
                _wasUcInitalized = true;
                // The behavior is keyed by "kasa_grup" and created on the first load only.
                BehaviorDataGridColumnsShowHide? behavioSE = new BehaviorDataGridColumnsShowHide(grdKasa, "kasa_grup");
                // Widths are restored only while saving layout is still off for the grid; the flag
                // is then set, so a later pass skips the restore.
                if (!AttachedOzellikler.GetAllowSaveLayout(this.grdKasa))
                {
                    AttachedOzellikler.SetAllowSaveLayout(this.grdKasa, true);
                    behavioSE?.fn_restoreColumnWidths();
                }
            };

            // Only one handler is attached: desktop apps get Click and return here, other
            // platforms fall through to Tapped.
            if (OrtElz.isDesktopApp)
            {
                this.btnNetijeSetiri.Click += async (x, e) =>
                {
                    if (buModel.GUI_ToplamPara.isBosh(true)) return;
                    string ciktiHazirlayici = buModel.GUI_ToplamPara.SafeString();
                    // Shows an error only when the model's total text is non-empty but SafeString
                    // turns it into empty.
                    if (ciktiHazirlayici.isBosh(true))
                    {
                        await OrtElz.OnZalsafenPlatform.MsgBox_Hata(enYazilar.common_error_nothingToShow);
                        return;
                    };
                    // Each newline is doubled so lines appear spaced apart in the message box.
                    await OrtElz.OnZalsafenPlatform.MsgBox_Basit(ciktiHazirlayici.Replace(OrtElz.NEWLINE, OrtElz.NEWLINE_DOUBLE));
                };
                return;
            };
            this.btnNetijeSetiri.Tapped += async (x, e) =>
            {
                if (buModel.GUI_ToplamPara.isBosh(true)) return;
                string ciktiHazirlayici = buModel.GUI_ToplamPara.SafeString();
                if (ciktiHazirlayici.isBosh(true))
                {
                    await OrtElz.OnZalsafenPlatform.MsgBox_Hata(enYazilar.common_error_nothingToShow);
                    return;
                };
                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(ciktiHazirlayici.Replace(OrtElz.NEWLINE, OrtElz.NEWLINE_DOUBLE));
            };
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            buModel.Tarihi = System.DateTime.Now;
        }

        private async void OnMusteri_Link(object sender, RoutedEventArgs e)
        {
            // Opens the linked record as a Kontragent, using the row's id_must1.
            KassaHerekedi krk = OrtElz.FromTag<KassaHerekedi>(sender);
            await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), krk.id_must1);
        }

        private void NumberEditor_Loaded(object sender, RoutedEventArgs e)
        {
            RalleLio.WPF.Controls.NumberEditor? aim = sender as RalleLio.WPF.Controls.NumberEditor;
            if (aim != null)
            {
                // Focus plus select-all lets typing replace the whole value at once.
                aim.Focus();
                aim.SelectAll();
            }
        }

        private void NumberEditor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is RalleLio.WPF.Controls.NumberEditor)
            {
                if (e.Key == Key.Return || e.Key == Key.Enter)
                {
                    // Enter commits the grid edit; Handled stays false so the key keeps routing to
                    // other handlers.
                    this.grdKasa.CommitEdit();
                    e.Handled = false;
                };
            }

        }


        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            OrtElz.fnTextBoxSetFocus(sender as TextBox, true);
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox)
            {
                if (e.Key == Key.Return || e.Key == Key.Enter)
                {
                    this.grdKasa.CommitEdit();
                    e.Handled = false;
                };
            };
         
        }

        private void Tiklandi_Sil_TekMust(object sender, RoutedEventArgs e)
        {
            // Removes the row that the sender's Tag refers to from the model collection.
            this.buModel._ocIslemler.Remove(OrtElz.FromTag<KassaHerekedi>(sender));
        }

        private void tiklandi_birini_duplicate(object sender, RoutedEventArgs e)
        {
            // Nothing happens when the Tag yields null; otherwise a new row is added for the same
            // id_must1 with the source row passed in.
            OrtElz.DoIfNotNull(OrtElz.FromTag<KassaHerekedi>(sender), (grk) =>
            {
                buModel.fnMustEkle(grk.id_must1, null, grk);
            });

        }

        private async void bskUc_SelectSingleId_tiklandiCustomSearch(object sender, EventArgs e)
        {
            // Does nothing when no account is selected, so the wait window is never opened.
            if(buModel.IdHesap.isNoId()) { return; }
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            // Runs an invoice search, filtered through lstHesap_DAN to the current account as a
            // one-item list.
            I_Bulunanlar? bulunanlar = await Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura_Topar,false, null, (objPar) =>
            {
                (objPar as AraPar_Fatura).lstHesap_DAN = buModel.IdHesap.fnTekObjeListeHalinde();
            });
            if (bulunanlar != null)
            {
               // Loads the envelope for the single chosen result id.
               y_Zarf? grgf =await Islemler.YerliDb.GetBy.FaturaId_Zarfi(bulunanlar.TekSonuc_Yen);
                if (grgf == null)
                {
                    // Reports that the invoice was not found; the returned flag is discarded.
                    _ = await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_KasaTopar_toparFakturanyOkapBolmady));
                       
                }
                else if (grgf.lst_fatura.isVarElemanBunda())
                {
                    // All existing rows are cleared, then one row is added per invoice, its total
                    // formatted for that invoice's id_defter.
                    buModel._ocIslemler.Clear();
                    foreach (var item in grgf.lst_fatura)
                    {
                        var sorulanKasa=    buModel.fnMustEkle(item.id_must1,YrdStrFormat.ParayiFormatla(item.ToplamPara, item.id_defter));
                        // Invoice link fields are filled only when the invoice has a closing date;
                        // zalsafenTag mirrors the invoice id.
                        if (item.lastDateToCloseThisTransaction.HasValue)
                        {
                            sorulanKasa.sluj_IdHangiFaturayaAit =Uzantilar_String.SafeString(item.specialCode);
                            sorulanKasa.zalsafenTag = sorulanKasa.sluj_IdHangiFaturayaAit;
                            sorulanKasa.sluj_AitOlduguFaturaKoduTxt = Uzantilar_String.SafeString(item.KoduTxt);
                        };
                    };
                };
            };
            // Closes the wait window at the end, whether or not a result was found.
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }

        private async void GaralamaKasalar_Click(object sender, RoutedEventArgs e)
        {
            await buModel.fnYasaFromGaralamalar();
        }

        private async void Tiklandi_SubType(object sender, RoutedEventArgs e)
        {
            // A null result means no choice was made, so subType stays as it was.
            string? s = await vmKasa.fnGozleSubType(buModel.Tipi);
            if (s != null) { buModel.subType = s.SafeString(); };
        }

        private async void Tiklandi_GozleFatura(object sender, RoutedEventArgs e)
        {
            KassaHerekedi grw = OrtElz.FromTag<KassaHerekedi>(sender);
            if (grw != null)
            {
                // The open result is checked through isHaltProcessingNeeded, and its flag is
                // discarded.
                _= await UzantilarOrtak.isHaltProcessingNeeded(await vmKasa.fnGozleFaktura_FakturaTolegiUcin(grw));
            };
        }

        private void Tiklandi_DeleteFatura(object sender, RoutedEventArgs e)
        {
            KassaHerekedi grw = OrtElz.FromTag<KassaHerekedi>(sender);
            if (grw != null)
            {
                vmKasa.fnDeleteFaktura_FakturaTolegiUcin(grw);
            };
        }

        private async void Tiklandi_Search_TypeOfTransaction(object sender, Avalonia.Input.PointerPressedEventArgs e)
        {
            // The transaction type cannot be changed in preview mode.
            if (buModel.isPreviewMode) return;
            // Lists the transaction types by their Yazi text; the chosen entry's Id becomes Tipi.
            IdToString<long>? grk = await Helper_Arama.fnBasitArama_ValsGeneric<IdToString<long>>(TiplerCols.oc_KasaIslemi_Tipleri_ToparUcin,(uno)=> uno.Yazi);
            if (grk != null) { buModel.Tipi = grk.Id; };
        }

        private void TiklandiShowHideColumns(object sender, RoutedEventArgs e)
        {
            if (btn_showHide.IsVisible)
            {
                var aim = OrtElzNonStatic.Instance;
            };
        }
        private void TiklandiShowHideParams(object sender, RoutedEventArgs e)
        {
            // Toggles the parameters pane between open and closed.
            mySplitView.IsPaneOpen = !mySplitView.IsPaneOpen;
        }
    }

   
}
