/*
 * Shows and edits the line items of an invoice bound to a vmFatura in a DataGrid. The constructor
 * picks up columns by position and drops two action columns in draft mode; on first load it adds
 * an edit gate and a column-layout behavior. Every edit path, whether typing in a cell, a touch
 * calculator, a total-price dialog, a unit picker or a calendar, first checks preview mode and
 * then `_isThisFieldEditable`, which turns a column into a field key and the key into a permission
 * from `OrtElz.izFat`. Row actions such as delete, duplicate, the item menu and opening the
 * product card go to the view model or to helper windows.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Is3.Filtre;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AvaCommon;

namespace Is3
{
    public partial class ucFatura_DataGridNormal : UserControl
    {
        #region Properties
        private bool _wasUcInitalized = false;
        public vmFatura buModel => DataContext as vmFatura;

        public DataGridColumn cl_mnu;
        public DataGridColumn cl_SiraNo;
        public DataGridColumn cl_Birini_Sil;
        public DataGridColumn cl_BarkodlarUrunun;
        public DataGridColumn cl_UrunAdi;
        public DataGridColumn cl_Iskonto;
        public DataGridColumn cl_ekOlc_Sayisi;
        public DataGridColumn cl_EkOlcu;
        public DataGridColumn cl_ekOlcu_FiyatBiri;
        public DataGridColumn cl_ekOlc_TemeleOrani;
        public DataGridColumn cl_esasOlc_FiyatBiri;
        public DataGridColumn cl_FiyatToplam;
        public DataGridColumn cl_SonKT;
        public DataGridColumn cl_Bellik;
        public DataGridColumn cl_KartiniAcUrunun;
        public DataGridColumn cl_Birini_Duplicate;

        /// <summary>
        /// Behavior that stores and restores column widths and visibility under the "fatura" key;
        /// it exists only after the first Loaded event.
        /// </summary>
        Behaviors.BehaviorDataGridColumnsShowHide _behSutunEnleri;
        #endregion

        #region ctor
        public ucFatura_DataGridNormal()
        {
            InitializeComponent();

            // Columns are taken by position, so this list must follow the column order in the
            // XAML. Positions 3 and 4 are the product-card and duplicate columns, not the field
            // declaration order; reordering the XAML without changing this would point every
            // reference at the wrong column.
            cl_mnu = grdBu.Columns[0];
            cl_SiraNo = grdBu.Columns[1];
            cl_Birini_Sil = grdBu.Columns[2];
            cl_KartiniAcUrunun = grdBu.Columns[3];
            cl_Birini_Duplicate = grdBu.Columns[4];
            cl_BarkodlarUrunun = grdBu.Columns[5];
            cl_UrunAdi = grdBu.Columns[6];
            cl_Iskonto = grdBu.Columns[7];
            cl_ekOlc_Sayisi = grdBu.Columns[8];
            cl_EkOlcu = grdBu.Columns[9];
            cl_ekOlcu_FiyatBiri = grdBu.Columns[10];
            cl_ekOlc_TemeleOrani = grdBu.Columns[11];
            cl_esasOlc_FiyatBiri = grdBu.Columns[12];
            cl_FiyatToplam = grdBu.Columns[13];
            cl_SonKT = grdBu.Columns[14];
            cl_Bellik = grdBu.Columns[15];

            // In draft mode these two columns leave the grid and their fields become null, so any
            // later use of them has to check for null.
            if (OrtElz.IsAppMode_Draft)
            {
                grdBu.Columns.Remove(cl_KartiniAcUrunun);
                cl_KartiniAcUrunun = null;

                grdBu.Columns.Remove(cl_Birini_Duplicate);
                cl_Birini_Duplicate = null;
            }

            this.Loaded += (s, e) =>
            {
                // Loaded can fire more than once for the same control, and this flag stops the
                // BeginningEdit handler and the behavior from being attached twice.
                if (_wasUcInitalized) { return; }
                _wasUcInitalized = true;

                grdBu.BeginningEdit += (d_s, d_e) => 
                {
                    // A row with no FaturaKalemi context gives null here, which is passed on to
                    // the permission check.
                    var bu = d_e.Row?.DataContext as FaturaKalemi;
                    if (!_isThisFieldEditable(bu, d_e.Column))
                    {
                        d_e.Cancel = true;
                    }
                };

                _behSutunEnleri = new(grdBu, "fatura");
                // Both columns are made visible once, right after the layout behavior is created.
                cl_ekOlc_TemeleOrani.IsVisible = true;
                cl_esasOlc_FiyatBiri.IsVisible = true;
            };
        }
        #endregion

        #region Olaylar
        /// <summary>
        /// Turns the grid column being edited into a field key by reference comparison, so a
        /// draft-mode null field never matches a real column. Columns not listed, such as row
        /// number, product name or total, keep OrtElz.BOSH as the key and go to the string overload
        /// with it. Preview mode refuses every edit.
        /// </summary>
        private bool _isThisFieldEditable(FaturaKalemi bu, DataGridColumn stn)
        {
            if (buModel.isPreviewMode) { return false; }

            string degisenNe = OrtElz.BOSH;
            if (ReferenceEquals(stn, cl_Bellik))
            {
                degisenNe = "Bellik";
            }
            else if (ReferenceEquals(stn, cl_ekOlc_Sayisi))
            {
                degisenNe = "ekOlcu_Sayisi";
            }
            else if (ReferenceEquals(stn, cl_ekOlc_TemeleOrani))
            {
                degisenNe = "ekOlcu_TemeleOrani";
            }
            else if (ReferenceEquals(stn, cl_EkOlcu))
            {
                degisenNe = "Id_ekOlcu";
            }
            else if (ReferenceEquals(stn, cl_ekOlcu_FiyatBiri))
            {
                degisenNe = "ekOlcu_FiyatBiri_Iskosuz";
            }
            else if (ReferenceEquals(stn, cl_esasOlc_FiyatBiri))
            {
                degisenNe = "esasOlc_FiyatBiri_Iskosuz";
            }
            else if (ReferenceEquals(stn, cl_Iskonto))
            {
                degisenNe = "iskonto";
            }
            else if (ReferenceEquals(stn, cl_SonKT))
            {
                degisenNe = "yaramlylykMohleti";
            }

            return _isThisFieldEditable(bu, degisenNe);
        }
        /// <summary>
        /// Shared permission check for grid edits, calculator popups and the total dialog. An
        /// unknown key returns false. Bellik and sluj_AlinanPara are always editable. kalemBu is
        /// read only in the ekOlcu_TemeleOrani and yaramlylykMohleti branches.
        /// </summary>
        private bool _isThisFieldEditable(FaturaKalemi kalemBu, string degisenNe)
        {
            bool retVal = false;
            if (degisenNe == "Bellik" || degisenNe == "Bellik")
            {
                retVal = true;
            }
            else if (degisenNe == "ekOlcu_Sayisi")
            {
                retVal = OrtElz.izFat.izin_Degistirebilir_UrunSayisini;
            }
            else if (degisenNe == "ekOlcu_TemeleOrani")
            {
                // The conversion ratio needs both the unit permission and the ratio permission.
                // Even with both, it is locked when the extra unit is the base unit. For example,
                // if Id_ekOlcu and Id_EsasOlcu are both 5, the result is false.
                retVal = OrtElz.izFat.izin_Degistirebilir_EkOlcuyu && OrtElz.izFat.izin_Degistirebilir_EkOlcununTemeleOranini;
                if (kalemBu.Id_ekOlcu == kalemBu.Id_EsasOlcu)
                {
                    retVal = false;
                }
            }
            else if (degisenNe == "Id_ekOlcu")
            {
                retVal = OrtElz.izFat.izin_Degistirebilir_EkOlcuyu;
            }
            else if (degisenNe == "ekOlcu_FiyatBiri_Iskosuz" || degisenNe == "esasOlc_FiyatBiri_Iskosuz" || degisenNe == "Fiyat_Toplam_Iskosuz")
            {
                retVal = OrtElz.izFat.izin_Degistirebilir_UrunFiyatini;
            }
            else if (degisenNe == "iskonto" || degisenNe == "iskonto")
            {
                retVal = OrtElz.izFat.izin_Degistirebilir_Iskontolari;
            }
            else if (degisenNe == "yaramlylykMohleti")
            {
                // The expiry date can be edited only if the cached product record has
                // isYaramlylykBar set.
                retVal = Kesh.Get.Tek<Urun>(kalemBu.Id_Urun).isYaramlylykBar;
            }
            else if (degisenNe == "sluj_AlinanPara")
            {
                retVal = true;
            }
            else if (degisenNe == "dowletTutumy")
            {
                retVal = OrtElz.izFat.izin_Degistirebilir_KDVyi;
            }
            return retVal;
        }
        /// <summary>
        /// The first call turns on layout saving and restores the stored widths. Later calls skip
        /// that because the flag is already true. Each call then pins the action columns to fixed
        /// display positions, skipping any column removed in draft mode.
        /// </summary>
        public void _afterDegisinceFaturaTipi()
        {
            if (!AttachedOzellikler.GetAllowSaveLayout(grdBu))
            {
                AttachedOzellikler.SetAllowSaveLayout(grdBu, true);
                _behSutunEnleri?.fn_restoreColumnWidths();
            }

            if (cl_Birini_Sil is not null) { cl_Birini_Sil.DisplayIndex = 0; }
            if (cl_mnu is not null) { cl_mnu.DisplayIndex = 2; }
            if (cl_KartiniAcUrunun is not null) { cl_KartiniAcUrunun.DisplayIndex = 3; }
            if (cl_Birini_Duplicate is not null) { cl_Birini_Duplicate.DisplayIndex = 4; }

            grdBu.InvalidateVisual();
        }
        /// <summary>
        /// Lets the user switch the line's extra unit. It needs the unit permission, no preview
        /// mode, and at least two units on the product, since with one unit there is nothing to
        /// pick. A null result from the search dialog leaves Id_ekOlcu unchanged.
        /// </summary>
        private async void tiklandiEkOlcuSec_MouseUp(object sender, PointerPressedEventArgs e)
        {
            if (!OrtElz.izFat.izin_Degistirebilir_EkOlcuyu) { return; }
            if (buModel.isPreviewMode) { return; }

            var kalemBu = sender.FromTag<FaturaKalemi>();

            List<EkOlcu> olcuID = kalemBu.slujUrunBu.lstOlculerHepsi;
            if (olcuID.isYokElemanBunda() || olcuID.Count < 2) { return; }

            (await Helper_Arama.fnBasitArama_ValsGeneric<EkOlcu>(olcuID, (bir) => bir.I_sluj_Adi)).DoIfNotNull((gelen) =>
            {
                kalemBu.Id_ekOlcu = gelen.I_sluj_Id;
            });
        }
        private async void OnUrunClick(object sender, RoutedEventArgs e)
        {
            var bu = sender.FromTag<FaturaKalemi>();
            await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), bu.Id_Urun, false);
        }
        /// <summary>
        /// Focuses the discount editor as soon as it loads, so the user can type at once.
        /// </summary>
        private void NumberEditor_Iskonto_Loaded(object sender, RoutedEventArgs e)
        {
            _fnSetFocus_Ortak(sender as TextBox);
            e.Handled = true;
        }
        private void NumberEditor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox)
            {
                // Enter commits the cell edit. The key stays unhandled, so other handlers still
                // receive it.
                if (e.Key == Key.Return || e.Key == Key.Enter)
                {
                    grdBu.CommitEdit();
                    e.Handled = false;
                }
            }
        }
        /// <summary>
        /// Does nothing for a null or hidden element. Otherwise, on the main thread, it ends grid
        /// initialization, focuses the element and selects all text in a TextBox, so the next
        /// keystroke replaces the value.
        /// </summary>
        public void _fnSetFocus_Ortak(InputElement eleman)
        {
            if (eleman is null) { return; }
            if (!eleman.IsVisible) { return; }

            OrtElz.OnAishPlatform.InvokeOnMainThread(() =>
            {
                try
                {
                    // Any exception from EndInit is ignored, so focusing still happens.
                    grdBu.EndInit();
                }
                catch (Exception ex)
                {
                }

                eleman.Focus();
                eleman.Focus();
                if (eleman is TextBox tbx) { tbx.SelectAll(); }
            }).ConfigureAwait(false);
        }
        #endregion


        #region Tiklandi
        private void tiklandi_birini_duplicate(object sender, RoutedEventArgs e)
        {
            var bu = sender.FromTag<FaturaKalemi>();
            buModel.Tiklandi_DuplicateBirini(bu);
        }
        private async void Tiklandi_Open_UrunKartini(object sender, RoutedEventArgs e)
        {
            if (buModel.isPreviewMode) { return; }

            var kalemBu = sender.FromTag<FaturaKalemi>();
            if (kalemBu is null) { return; }

            await Helper_Wpf.fnOpenUrunKartini(kalemBu.Id_Urun);
        }

        /// <summary>
        /// Builds a context menu of every column marked as hideable, each entry showing its current
        /// visibility. In full mode the product-card and duplicate columns take localized names
        /// instead of their headers. Entries whose name is empty or a minus are dropped, and no
        /// popup appears when nothing is left.
        /// </summary>
        private async void Tiklandi_ShowHideColumns(object sender, RoutedEventArgs e)
        {
            if (buModel.isPreviewMode) { return; }

            var lstItemler = new List<Obnero.Helper_AnaMenu.ItemTek>();
            foreach (var buSutun in grdBu.Columns)
            {
                if (!AttachedOzellikler.GetAllowHideShow(buSutun)) { continue; }

                string sutunAdi = buSutun.Header.SafeString();
                if (OrtElz.IsAppMode_Full)
                {
                    if (ReferenceEquals(buSutun, cl_KartiniAcUrunun))
                    {
                        sutunAdi = Dil.klYazi.ToYazi(enYazilar.UI_Frm_Fat_kalemIshlemi_achUrunKartini, false);
                    }
                    else if (ReferenceEquals(buSutun, cl_Birini_Duplicate))
                    {
                        sutunAdi = Dil.klYazi.ToYazi(enYazilar.UI_Frm_Fat_duplicateTheItem, false);
                    }
                }
                if (sutunAdi.isBoshOrMinus()) { continue; }

                var item = Obnero.Helper_AnaMenu.ItemTek.fromShowHide(sutunAdi, buSutun.IsVisible, (bool grk) =>
                {
                    // Flips the column's current visibility and ignores the bool passed in.
                    buSutun.IsVisible = !buSutun.IsVisible;
                });
                lstItemler.Add(item);
            }
            if (lstItemler.isYokElemanBunda()) { return; }

            await Obnero.Helper_AnaMenu.fnPopup_ContextMenu(lstItemler);
        }
        /// <summary>
        /// Opens the note dialog with the line's current note and product name. A null NETIJE
        /// leaves the note as it was, and preview mode is checked again after the dialog closes.
        /// </summary>
        private async void Tiklandi_ButtonTekKalemBelligi(object sender, RoutedEventArgs e)
        {
            if (buModel.isPreviewMode) { return; }

            var kalemBu = sender.FromTag<FaturaKalemi>();
            var _pnc = new bskWnd_Fatura_Kalem_Belligi(kalemBu.Bellik.SafeString(), kalemBu.urun_Adi);
            await _pnc.ShowDialog();
            if (_pnc.NETIJE != null && !buModel.isPreviewMode)
            {
                kalemBu.Bellik = _pnc.NETIJE;
            }
        }
        private async void Tiklandi_Kalem_Menusu(object sender, RoutedEventArgs e)
        {
            var kalemBu = sender.FromTag<FaturaKalemi>();
            await buModel.Tiklandi_TekKalemMenusu(kalemBu);
        }
        private void Tiklandi_Sil_TekKalemi(object sender, RoutedEventArgs e)
        {
            buModel.Tiklandi_SilTeKalemi(sender.FromTag<FaturaKalemi>());
        }
        #endregion

        #region Tiklandi
        /// <summary>
        /// Each pointer handler passes a null invoice and the field key it edits to fnGoster_Calc.
        /// </summary>
        private async void MouseDown_Iskonto(object sender, PointerPressedEventArgs e)
        {
            await fnGoster_Calc(null, sender.FromTag<FaturaKalemi>(), "iskonto");
        }
        private async void MouseDown_EkOlcuSayisi(object sender, PointerPressedEventArgs e)
        {
            await fnGoster_Calc(null, sender.FromTag<FaturaKalemi>(), "ekOlcu_Sayisi");
        }
        private async void MouseDown_FiyatBiriEkOlc(object sender, PointerPressedEventArgs e)
        {
            await fnGoster_Calc(null, sender.FromTag<FaturaKalemi>(), "ekOlcu_FiyatBiri_Iskosuz");
        }
        private async void MouseDown_FiyatBiriEsasOlc(object sender, PointerPressedEventArgs e)
        {
            await fnGoster_Calc(null, sender.FromTag<FaturaKalemi>(), "esasOlc_FiyatBiri_Iskosuz");
        }
        private async void MouseDown_FiyatToplam(object sender, PointerPressedEventArgs e)
        {
            await fnGoster_Calc(null, sender.FromTag<FaturaKalemi>(), "Fiyat_Toplam_Iskosuz");
        }
        private async void MouseDown_TemeleOrani(object sender, PointerPressedEventArgs e)
        {
            await fnGoster_Calc(null, sender.FromTag<FaturaKalemi>(), "ekOlcu_TemeleOrani");
        }
        private void MouseDown_SonKT(object sender, PointerPressedEventArgs e)
        {
            fnGoster_Calendar(sender.FromTag<FaturaKalemi>());
        }
        /// <summary>
        /// Refuses in preview mode or when the key is not editable. In touch mode every key except
        /// the total opens the calculator popup. Outside touch mode only Fiyat_Toplam_Iskosuz opens
        /// a dialog here, and other keys do nothing.
        /// </summary>
        private async Task fnGoster_Calc(Fatura fatBu, FaturaKalemi kalemBu, string degisenNe)
        {
            if (buModel.isPreviewMode) { return; }
            if (!_isThisFieldEditable(kalemBu, degisenNe)) { return; }

            if (buModel.IsDokunmatikMod && (degisenNe != "Fiyat_Toplam_Iskosuz"))
            {
                await Obnero.Helper_AnaMenu.fnPopup_Calculator(fatBu, kalemBu, degisenNe);
                return;
            }

            if (degisenNe == "Fiyat_Toplam_Iskosuz" && kalemBu != null)
            {
                var _pnc = new bskWnd_Calc((bir) =>
                {
                    if (bir.HasValue)
                    {
                        // The entered total is turned back into a base-unit price. For example, a
                        // total of 100 for an esasOlc_SayisiToplam of 3 gives 33.3333 after
                        // rounding to four decimals.
                        var neLazim = bir.Value / kalemBu.esasOlc_SayisiToplam;
                        var sonuc = YrdStrFormat.fnRoundTheNumber(neLazim, 4);
                        kalemBu.esasOlc_FiyatBiri_Iskosuz = sonuc;
                    }
                });
                _pnc.Title = kalemBu?.slujUrunBu.Adi.SafeString();
                await _pnc.ShowDialog();
            }
        }
        private void fnGoster_Calendar(FaturaKalemi bu)
        {
            if (buModel.isPreviewMode) { return; }

            fnPopup_Calendar(bu);
        }
        /// <summary>
        /// Opens the calendar only for a line whose product has isYaramlylykBar. A date that
        /// isMaxOrMinDateTime reports as min or max is not written to yaramlylykMohleti.
        /// </summary>
        private async void fnPopup_Calendar(FaturaKalemi bu)
        {
            if (bu is null || !bu.slujUrunBu.isYaramlylykBar) { return; }

            await Obnero.Helper_AnaMenu.fnPopup_Calendar((DateTime bir) =>
            {
                if (bu is null) { return; }

                if (!UzantilarOrtak.isMaxOrMinDateTime(bir))
                {
                    bu.yaramlylykMohleti = bir;
                }
            });
        }
        #endregion
    }
}
