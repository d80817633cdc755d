/*
 * Edits local device settings on working copies and writes them back only when the change command
 * runs. The constructor copies the cash drawer, pole display and receipt printer objects from
 * _YrdPos, and loads fonSuraty from YerliAyar. Edits land on these copies. fnDegistir checks a
 * network printer address first and stops there if it is invalid. Otherwise it saves fonSuraty,
 * puts the three objects back on _YrdPos, refreshes the background and reports success.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.POS;
using Is3.Tipler;
using Obnero.Ortak;
using System.Threading.Tasks;

namespace Is3.VMler
{
    public class vmAyarlar_Yerel : vmBase
    {
        #region Yerel

        public Ayar_CashDrawer bilgiCashDrawer { get; private set; }

        public Ayar_PoleDisplay bilgiPoleDisplay { get; private set; }

        public Ayar_ReceiptPrinter bilgiReceiptPrinter { get; private set; }

        /// <summary>
        /// Byte content of fonSuraty. It stays in memory until fnDegistir persists it through
        /// set_AyarBaska.
        /// </summary>
        private byte[] _fonSuraty;
        public byte[] fonSuraty
        {
            get
            {
                return _fonSuraty;
            }
            set
            {
                _fonSuraty = value;
                this.OnPropertyChanged("fonSuraty");
            }
        }

        #endregion Yerel

        #region Constructors
        public vmAyarlar_Yerel()
        {
            // Each device object comes from xmlDerinKopya, so edits go to these instances rather
            // than the objects assigned to _YrdPos.
            bilgiCashDrawer = _YrdPos.nfo_CashDrawer.xmlDerinKopya();
            bilgiPoleDisplay = _YrdPos.nfo_PoleDisplay.xmlDerinKopya();
            bilgiReceiptPrinter = _YrdPos.nfo_ReceiptPrinter.xmlDerinKopya();
            _fonSuraty = YerliAyar.AyarlarBaska.get_AyarBaska().fonSuraty;
        }
        #endregion


        #region Other Methods
        private async Task fnDegistir()
        {
            if (bilgiReceiptPrinter.EnjamynGornusi == enTip_ReceiptPrinter.Network.Degeri()) //network
            {
                // Only network printers need an IPv4 address in printerNameOrIp. Other printer
                // types skip this check.
                if (!UzantilarOrtak.fnIsIPv4address(bilgiReceiptPrinter.printerNameOrIp))
                {
                    await _IslemSonucu.fnCiktiHata(enYazilar.common_error_shouldBeValidIPv4Format, new string[] { }).isHaltProcessingNeeded(true);
                    // Returning here leaves fonSuraty and all three device settings unsaved.
                    return;
                }
            }

            YerliAyar.AyarlarBaska.set_AyarBaska(ayr => ayr.fonSuraty = fonSuraty);

            _YrdPos.nfo_CashDrawer = bilgiCashDrawer;
            _YrdPos.nfo_PoleDisplay = bilgiPoleDisplay;
            _YrdPos.nfo_ReceiptPrinter = bilgiReceiptPrinter;

            await OrtElz.OnZalsafenPlatform.fnSetBackground();

            HataBelirsiz.JenerikDmlResul(enDbIslemi.Degistir, true, klYazi.ToYazi(enYazilar.UI_EnUst_Ayarlar, false), klYazi.ToYazi(enYazilar.UI_EnUst_Ayarlar_Yerel, false));
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            // Only EKD_Degistir is handled. Any other command does nothing.
            switch (hangiKomut)
            {
                case enKomutIslet.EKD_Degistir: await fnDegistir(); break;
            }
        }
        #endregion
    }
}
