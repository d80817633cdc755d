using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Input;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;

namespace Is3
{
    /// <summary>
    /// The invoice screen: builds the view from ucFatura.axaml and hands the model's ui_fn* hooks
    /// to the view methods in the other pieces of this class.
    /// </summary>
    public partial class ucFatura : BaseUserControl
    {
        vmFatura buModel;

        TextBox autoBoxUrun_Inner;

        public ucFatura() : this(new vmFatura_Dummy_Normal())
        {
        }

        public ucFatura(vmFatura model)
        {
            InitializeComponent();
            buModel = model;
            DataContext = buModel;
            autoBox_Urun.ItemTemplate = SearchResultTemplate1;

            buModel.ui_fnRebindInvoiceItems = _fatUrunSayisiChange_BeforeEveryCalcedToDataView;
            buModel.ui_fnBuSatiriCurrentYapmayaCalis = _fatUrunSayisiChange_AfterNotUnEqException;
            buModel.ui_fnPut_UI_intoEditMode = _fatUrunSayisiChange_AfterAllCalced;
            buModel.ui_fnNotifyFaturaTipiDegisti = _fatUrunSayisiChange_AfterEveryCalcedToDataView;
            buModel.ui_fnSetFocusToBarkodInput = _alAnket_AfterCalculatedAnket;
            buModel.ui_fnSetFocusToUrunAramaInput = _alAnket_BeforeCalculatedAnket;
            buModel.ui_onBeforeDetachingFromUI = backupCurrentItemInfo;
            buModel.ui_onAfterAttachingToUI = rebindCurrentItemInfo;
            // The model made its invoice before this view gave it the hook, so its lines are bound here.
            buModel.ui_fnRebindInvoiceItems();
            buModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(vmBase.isPreviewMode) || e.PropertyName == nameof(vmFatura.IsDokunmatikMod))
                    _isPreviewModeChanged(s, e);
            };

            // Enter in the barcode box hands the typed or scanned code to fnBarkodGirildi, the barcode
            // reader's prefix and suffix (general settings) taken off as the product card's box does.
            _txtBoxBarkod.KeyDown += async (s, e) =>
            {
                if (e.Key != Key.Enter) return;
                e.Handled = true;
                var okunan = BarkodOkuyucuAyari.ParseBarkod(_txtBoxBarkod.Text, true);
                await fnBarkodGirildi(okunan.IsSuccess ? okunan.ErrorMessage : _txtBoxBarkod.Text);
            };
        }

        /// <summary>
        /// Shows or hides the invoice info panel above the rows.
        /// </summary>
        public void fnInfoPanelleriGorunsun(bool gorunsun)
        {
            buModel.isVisibleFatInfo = gorunsun;
        }

        /// <summary>
        /// Plays the not-found sound and replays the red flash of the sb_BarkodTapylmady style.
        /// </summary>
        private async Task fnBarkodTapylmady()
        {
            await OrtElz.OnZalsafenPlatform.fnOynatSesBarkodTapylmady();
            Classes.Remove("sb_BarkodTapylmady");
            Classes.Add("sb_BarkodTapylmady");
        }

        /// <summary>
        /// Names the products that share the scanned code, one a line.
        /// </summary>
        private async Task fnBarkodDuplicateHatasi(List<string> urunIdler)
        {
            string adlar = string.Join(OrtElz.NEWLINE, urunIdler.Select(bir => Kesh.Get._iSlujAdi_IzinBazli<Urun>(bir)));
            await OrtElz.OnZalsafenPlatform.MsgBox_Hata(adlar, klYazi.ToYazi(enYazilar.UI_Frm_Urun_ayniBarkodaSahipBaskaUrunVar));
        }

        void _afterDegisinceFaturaTipi()
        {
            grdSetirlerNormal?._afterDegisinceFaturaTipi();
        }
    }
}
