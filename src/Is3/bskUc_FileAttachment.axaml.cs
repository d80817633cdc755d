/*
 * An Avalonia user control that attaches a file to a cash transaction (Kasa) or invoice (Fatura)
 * record and shows which attachment is set. Three one-way direct properties carry state:
 * AttachmentFor picks the record kind, Tapylan holds the attachment reference, and GuiLabel holds
 * the caption. Both upload handlers first check fnCanUploadAttachment, then call
 * Helper_File.fnDoUploadAttachment and store the result's string tag in Tapylan. Each Tapylan
 * change redraws the link text through fnSetYazi, so the display and the clear button stay in
 * step.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;

namespace Is3
{
    public partial class bskUc_FileAttachment : UserControl
    {
        private object _Tapylan;
        private string _GuiLabel;
        private neAraniyor _AttachmentFor;

        /// <summary>
        /// The direct-property setters go through the CLR setters, so a bound value also updates
        /// the caption or link text.
        /// </summary>
        public static readonly DirectProperty<bskUc_FileAttachment, neAraniyor> AttachmentForProperty =
            AvaloniaProperty.RegisterDirect<bskUc_FileAttachment, neAraniyor>(nameof(AttachmentFor),
            o => o.AttachmentFor, (o, v) =>
            {
                o.AttachmentFor = v;
            }, neAraniyor.Belirsiz, Avalonia.Data.BindingMode.OneWay);

        public static readonly DirectProperty<bskUc_FileAttachment, object> TapylanProperty =
              AvaloniaProperty.RegisterDirect<bskUc_FileAttachment, object>(nameof(Tapylan),
              o => o.Tapylan, (o, v) =>
              {
                  o.Tapylan = v;
              }, null, Avalonia.Data.BindingMode.OneWay);

        public static readonly DirectProperty<bskUc_FileAttachment, string> GuiLabelProperty =
      AvaloniaProperty.RegisterDirect<bskUc_FileAttachment, string>(nameof(GuiLabel),
      o => o.GuiLabel, (o, v) =>
      {
          o.GuiLabel = v;
      }, null, Avalonia.Data.BindingMode.OneWay);

        public object Tapylan
        {
            get
            {
                return _Tapylan;
            }
            set
            {
                SetAndRaise(TapylanProperty, ref _Tapylan, value);
                // This runs even when SetAndRaise finds the value unchanged, so the link text is
                // rebuilt on every assignment.
                fnSetYazi();
            }
        }

        public string GuiLabel
        {
            get
            {
                return _GuiLabel;
            }
            set
            {
                SetAndRaise(GuiLabelProperty, ref _GuiLabel, value);
                var zt = value.SafeString();
                tb_label.Text = zt;
                // The label is hidden whenever the caption, after SafeString, equals OrtElz.BOSH.
                tb_label.IsVisible = zt != OrtElz.BOSH;
            }
        }

        public neAraniyor AttachmentFor
        {
            get
            {
                return _AttachmentFor;
            }
            set
            {
                SetAndRaise(AttachmentForProperty, ref _AttachmentFor, value);
            }
        }

        public bskUc_FileAttachment()
        {
            InitializeComponent();
            // The parca_btn_pickPhoto button is shown only when OrtElz.isMobileApp is true.
            parca_btn_pickPhoto.IsVisible = OrtElz.isMobileApp;
        }

        private async void Tiklandi_TakePhoto(object sender, RoutedEventArgs e)
        {
            _IslemSonucu barlag;

            barlag = fnCanUploadAttachment(AttachmentFor);
            // A check that fails stops the handler here, so the upload helper is never called.
            if (await barlag.isHaltProcessingNeeded())
            {
                return;
            }

            // The result of fnTakePhoto is passed straight to the upload helper.
            barlag = await Helper_File.fnDoUploadAttachment(await OrtElz.GlobalFns.fnTakePhoto());
            if (await barlag.isHaltProcessingNeeded())
            {
                return;
            }

            //bitti
            Tapylan = barlag.fnGetTag<string>().SafeString();
        }


        private async void Tiklandi_Gozle(object sender, RoutedEventArgs e)
        {
            _IslemSonucu barlag;

            barlag = fnCanUploadAttachment(AttachmentFor);
            if (await barlag.isHaltProcessingNeeded())
            {
                return;
            }

            await OrtElz.OnAishPlatform.fnBeklePenceresi_Start();
            // Unlike the photo path, this passes null to the upload helper, after
            // fnBeklePenceresi_Start has been awaited.
            barlag = await Helper_File.fnDoUploadAttachment(null);
            if (await barlag.isHaltProcessingNeeded())
            {
                return;
            }

            //bitti
            Tapylan = barlag.fnGetTag<string>().SafeString();
        }

        private async void Tiklandi_DisplayAttachment(object sender, RoutedEventArgs e)
        {
            await Helper_File.fnDisplayAttachment(Tapylan.SafeString());
        }

        private void Tiklandi_Clear(object sender, RoutedEventArgs e)
        {
            // Assigning through the property also resets the link text via fnSetYazi.
            Tapylan = OrtElz.BOSH;
        }

        private void fnSetYazi()
        {
            var zt = Tapylan.SafeString();

            // An empty reference shows the localized other_category_qstMarksUnknown text instead
            // of a link.
            if (zt.isBosh())
            {
                tb_link_kendisi.Content = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                return;
            }

            var zu = zt;

            const int zv = 10;
            const int zw = 23;
            // References longer than 23 characters keep their first 10 and last 11 (23 − 10 − 2)
            // characters, with three OrtElz.NOKTA values between them. A 30-character reference
            // keeps indices 0–9 and 19–29.
            if (zu.Length > zw)
            {
                zu = $"{zu[..zv]}{OrtElz.NOKTA}{OrtElz.NOKTA}{OrtElz.NOKTA}{zu[^(zw - zv - 2)..]}";
            }

            tb_link_kendisi.Content = zu;
        }

        /// <summary>
        /// The check uses the AttachmentFor property and does not read the aranan argument.
        /// </summary>
        public _IslemSonucu fnCanUploadAttachment(neAraniyor aranan)
        {
            if (AttachmentFor == neAraniyor.Kasa || AttachmentFor == neAraniyor.Fatura)
            {
                ;
            }
            else
            {
                // Any kind other than Kasa or Fatura is rejected before any permission is read.
                return _IslemSonucu.fnCiktiHata(klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown));
            }

            // Each kind needs the izin_canAttachFile permission of the current terminal's matching
            // permission set, otherwise a no-permission error is returned.
            if (AttachmentFor == neAraniyor.Kasa && !OrtElz.terminalCur.izinler_Kasa.izin_canAttachFile)
            {
                return _IslemSonucu.fnCiktiHata(klYazi.izinTermYok(klYazi.Anx(klYazi.Anx_CLN(enYazilar.common_cashtxSingular_generally), enYazilar.generic_fileattachment)));
            }
            if (AttachmentFor == neAraniyor.Fatura && !OrtElz.terminalCur.izinler_Fatura.izin_canAttachFile)
            {
                return _IslemSonucu.fnCiktiHata(klYazi.izinTermYok(klYazi.Anx(klYazi.Anx_CLN(enYazilar.common_invoiceSingular_generally), klYazi.ToYazi(enYazilar.generic_fileattachment))));
            }

            return _IslemSonucu.verOlumluCevap();
        }
    }
}
