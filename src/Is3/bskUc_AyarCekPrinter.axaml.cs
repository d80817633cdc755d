/*
 * A settings panel for a receipt printer that works on whatever receipt-printer settings object is
 * its DataContext. The device search button opens a popup menu with Bluetooth and USB entries.
 * Each entry scans for devices behind a wait window, lets the user pick one from a simple search
 * list, and writes the picked Id into the printer name-or-IP field. Import reads a JSON file,
 * deserializes it and copies its values onto the current model. Export serializes the model to a
 * chosen JSON file and reports success or failure as a message.
 */
using Obnero.Ortak;
using AvaCommon;
using static Obnero.Ortak.OrtElz;
using System;
using System.Collections.Generic;

using System.Xml.Serialization;


using Avalonia.Controls;

using Avalonia.Interactivity;



namespace Is3
{
    public partial class bskUc_AyarCekPrinter : UserControl
    {
        /// <summary>
        /// Read again on every access, so it follows DataContext changes; it is null whenever
        /// DataContext is not a POS.Ayar_ReceiptPrinter.
        /// </summary>
        private POS.Ayar_ReceiptPrinter? modelBu => DataContext as POS.Ayar_ReceiptPrinter;
        public bskUc_AyarCekPrinter()
        {
            this.InitializeComponent();
        }

        void TiklandiUsefulTips(object sender, RoutedEventArgs e)
        {
            OrtElz.fnTiklandiReceiptPrinterUsefulTips();
        }

        async private void TiklandiSearchForBluetoothPrinters(object sender, RoutedEventArgs e)
        {
            try
            {
                List<Obnero.Helper_AnaMenu.ItemTek> lstFirstMenu = new List<Obnero.Helper_AnaMenu.ItemTek>();
               

                Obnero.Helper_AnaMenu.ItemTek itBluetooth = new Obnero.Helper_AnaMenu.ItemTek()
                {
                    hat = "Bluetooth"
                    ,
                    FontIkonAilesi = IkonFont.FONT_MATERIAL
                    ,
                    FontIkonValue = IkonFont.mdi_bluetooth
                };
                // Runs only when this menu entry is clicked. Exceptions here are added as a plain
                // message rather than reported through the outer catch.
                itBluetooth.OnClick = async (y) =>
                {
                    try
                    {
                        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
                        List<UtilsTorrizo.IdToString<string>> liste = await GlobalFns.fnFindBluetoothDevices();
                        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                        // An empty scan result shows a halting "no device found" error and
                        // returns, leaving the model unchanged.
                        if (liste.isYokElemanBunda())
                        {
                            await _IslemSonucu.fnCiktiHata(enYazilar.receiptPrinter_scanResultNoDeviceFound).isHaltProcessingNeeded(true);
                            return;
                        }

                        // Each device is listed by its Yazi text. A null result means nothing was
                        // picked, so the printer field keeps its old value.
                        UtilsTorrizo.IdToString<string>? sec = await Islemler.Helper_Arama.fnBasitArama_ValsGeneric<UtilsTorrizo.IdToString<string>>(liste, (tek) => { return tek.Yazi; }, null, null);
                        if (sec != null)
                            modelBu.printerNameOrIp = sec.Id;

                    }
                    catch (Exception ex)
                    {
                        Islemler.HataBelirsiz.fnMesajEkle(ex.Message);
                    }

                };
                lstFirstMenu.Add(itBluetooth);

                Obnero.Helper_AnaMenu.ItemTek itUsb = new Obnero.Helper_AnaMenu.ItemTek()
                {
                    hat = "USB"
                    ,
                    FontIkonAilesi = IkonFont.FONT_MATERIAL
                    ,
                    FontIkonValue = IkonFont.mdi_usb
                };
                // Same flow as the Bluetooth entry, but the device list comes from the USB scan.
                itUsb.OnClick = async (y) =>
                {
                    try
                    {
                        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
                        List<UtilsTorrizo.IdToString<string>> liste = await GlobalFns.fnFindUsbDevices();
                        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                        if (liste.isYokElemanBunda())
                        {
                            await _IslemSonucu.fnCiktiHata(enYazilar.receiptPrinter_scanResultNoDeviceFound).isHaltProcessingNeeded(true);
                            return;
                        }
                        UtilsTorrizo.IdToString<string>? sec = await Islemler.Helper_Arama.fnBasitArama_ValsGeneric<UtilsTorrizo.IdToString<string>>(liste, (tek) => { return tek.Yazi; }, null, null);
                        if (sec != null)
                            modelBu.printerNameOrIp = sec.Id;

                    }
                    catch (Exception ex)
                    {
                        Islemler.HataBelirsiz.fnMesajEkle(ex.Message);
                    }

                };
                lstFirstMenu.Add(itUsb);

                // Both entries are shown together as a context menu. An error while building or
                // showing it is reported as a halting error.
                await Obnero.Helper_AnaMenu.fnPopup_ContextMenu(lstFirstMenu);
            }
            catch (Exception ex)
            {
                await _IslemSonucu.fnCiktiHata(ex).isHaltProcessingNeeded(true);
            }
        }

        async private void Tiklandi_Import(object sender, RoutedEventArgs e)
        {
            // A null result means the open dialog produced no file, and import stops without a
            // message.
            lantafenStorageItem? file = await Islemler.Helper_Excel.VerDosyaAdini_OpenIcin_JSON();
            if (file == null) return;
            string s = await Islemler.Helper_File.fnReadAllText(file);
            // Content equal to OrtElz.BOSH is reported as unreadable rather than passed to the
            // deserializer.
            if (s == OrtElz.BOSH)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_ImpExp_BilgilerOkunamadi).isHaltProcessingNeeded(true);
                return;
            }
            POS.Ayar_ReceiptPrinter? en = HelperJson.Deserialize<POS.Ayar_ReceiptPrinter>(s);
            // A null deserialization result ends the import silently.
            if (en == null) return;
            // Values are copied into the existing model instead of replacing DataContext, so the
            // control keeps the same bound object.
            OrtElz.fnCopyFrom_HavingJsonPropertyAttrib(en, modelBu);

        }

        async private void Tiklandi_Export(object sender, RoutedEventArgs e)
        {
            lantafenStorageItem? file = await Islemler.Helper_Excel.VerDosyaAdini_SaveIcin_JSON();
            if (file == null) return;
            // The current model is written as-is; this is the text that Import reads back.
            string s = HelperJson.JsonSerialize(modelBu);
            // The returned flag chooses between the saved and failed-to-save messages.
            bool sonuc = await Islemler.Helper_File.fnWriteAllText(file, s);
            if (sonuc)
                Islemler.HataBelirsiz.fnMesajEkle(enYazilar.common_msg_successfullySavedToFile);
            else
                Islemler.HataBelirsiz.fnMesajEkle(enYazilar.common_error_failedToSaveToFile);
        }
    }
}
