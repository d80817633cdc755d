/*
 * Stores pole display settings with change notifications and sends the current product name and
 * total to the display. Calls to the public fnGonderPoleDisplaye only record the latest values in
 * static state. A shared 500 ms DispatcherTimer, created on the first call, sends whatever was
 * recorded last using the global _YrdPos.nfo_PoleDisplay settings, so bursts of updates collapse
 * into one send. The private overload formats for two kinds: a two-line text display written
 * through RawPrinterHelper, and a numeric display written over a serial port and framed by
 * configurable command strings.
 */
using Obnero.Ortak;

namespace Is3.POS
{
    public class Ayar_PoleDisplay : AyarPOS_Base
    {
        private string _nameOrSerialPort = OrtElz.BOSH;
        private int _inineHarpSany = 20;
        private int _baudRate = 9600;
        /// <summary>
        /// The command strings are comma-separated values that UzantilarOrtak.CevirOPOS_Stringa
        /// converts before sending; their setters store them as given, without SafeString.
        /// </summary>
        private string _cmdBeforePrint = "27,64";
        private string _cmdForPrint = "27,81,65";
        private string _cmdAfterPrint = "13";
        private long _EnjamynGornusi = YrdStrFormat.Degeri(enTip_PoleDisplay.NoneExists);

        /// <summary>
        /// Static and shared by every instance: lastData holds only the newest unsent values, and
        /// the timer is created once per process.
        /// </summary>
        private static Ikili<string, decimal> lastData;
        private static Avalonia.Threading.DispatcherTimer timerForSending;

        public override long EnjamynGornusi
        {
            get => this._EnjamynGornusi;
            set
            {
                _EnjamynGornusi = value;
                OnPropertyChanged(nameof(EnjamynGornusi));
                // Only raises PropertyChanged; the getter recomputes visibility from the new kind.
                IsBaudRateVisible = false;
            }
        }

        public string cmdBeforePrint
        {
            get => this._cmdBeforePrint;
            set
            {
                this._cmdBeforePrint = value;
                OnPropertyChanged(nameof(cmdBeforePrint));
            }
        }

        public string cmdForPrint
        {
            get => this._cmdForPrint;
            set
            {
                this._cmdForPrint = value;
                OnPropertyChanged(nameof(cmdForPrint));
            }
        }

        public string cmdAfterPrint
        {
            get => this._cmdAfterPrint;
            set
            {
                this._cmdAfterPrint = value;
                OnPropertyChanged(nameof(cmdAfterPrint));
            }
        }

        public bool IsBaudRateVisible
        {
            get
            {
                return this.EnjamynGornusi == YrdStrFormat.Degeri(enTip_PoleDisplay.GSanLed8NsingleLine);
            }
            set
            {
                OnPropertyChanged(nameof(IsBaudRateVisible));
            }
        }

        public static string DefaultFileName { get { return OrtElz.POS_Baska.fileName_poleDisplay; } }

        public int baudRate
        {
            get => this._baudRate;
            set
            {
                // Negative values are ignored without a notification; zero is accepted.
                if (value < 0) { return; }
                this._baudRate = value;
                OnPropertyChanged(nameof(baudRate));
            }
        }

        public string nameOrSerialPort
        {
            get => this._nameOrSerialPort;
            set
            {
                this._nameOrSerialPort = value.SafeString();
                OnPropertyChanged(nameof(nameOrSerialPort));
            }
        }

        public int inineHarpSany
        {
            get => this._inineHarpSany;
            set
            {
                // Values outside 1 to 99 are silently ignored, keeping the previous line length.
                if (value < 1 || value > 99) { return; }
                this._inineHarpSany = value;
                OnPropertyChanged(nameof(inineHarpSany));
            }
        }


        public static void fnGonderPoleDisplaye(string sonUrun, decimal faturaTutari)
        {
            // Overwrites any pending values, so only the last call before a tick is displayed.
            lastData = new Ikili<string, decimal>(sonUrun, faturaTutari);

            if (timerForSending == null)
            {
                timerForSending = new Avalonia.Threading.DispatcherTimer()
                {
                    Interval = System.TimeSpan.FromMilliseconds(500)
                };
                // Ticks run on the Avalonia dispatcher. Clearing lastData after a send stops the
                // same data being resent, while the timer keeps running with nothing to do.
                timerForSending.Tick += (s, e) =>
                {
                    if (lastData != null)
                    {
                        fnGonderPoleDisplaye(_YrdPos.nfo_PoleDisplay, lastData.Key, lastData.Value);
                        lastData = null;
                    }
                };
                timerForSending.Start();
            }
        }

        private static void fnGonderPoleDisplaye(Ayar_PoleDisplay ayr, string sonUrun, decimal faturaTutari)
        {
            // Mobile builds skip all output; Abs drops the sign, so negative totals show without a
            // minus.
            if (OrtElz.isMobileApp) { return; }
            faturaTutari = System.Math.Abs(faturaTutari);
            if (ayr.EnjamynGornusi == YrdStrFormat.Degeri(enTip_PoleDisplay.GenericText2Lines))
            {
                if (ayr.nameOrSerialPort.SafeString() == OrtElz.BOSH) { return; }
                try
                {
                    string stringToSend = OrtElz.BOSH;
                    string queueS_string = sonUrun.SafeString();
                    // Line one is the product name cut or padded to exactly inineHarpSany
                    // characters, e.g. 20 and "Coffee" give "Coffee" plus 14 spaces. Line two is
                    // only padded, so a long label and amount can exceed the width.
                    if (queueS_string.Length > ayr.inineHarpSany) { queueS_string = queueS_string.Substring(0, ayr.inineHarpSany); }
                    queueS_string = queueS_string.PadRight(ayr.inineHarpSany);
                    stringToSend = queueS_string;

                    queueS_string = Dil.klYazi.Anx_CLN(enYazilar.total_generally) + faturaTutari.ToString(OrtElz.Baska.decimalFormatN2);
                    queueS_string = queueS_string.PadRight(ayr.inineHarpSany);
                    stringToSend = stringToSend + queueS_string;

                    stringToSend = UzantilarOrtak.TmKarakterleriCevir(stringToSend, true, true);

                    // The serial port name is passed as the printer name; any failure is
                    // discarded.
                    RawPrinterHelper.SendStringToPrinter(ayr.nameOrSerialPort, stringToSend);
                }
                catch (System.Exception) { }
            }
            else if (ayr.EnjamynGornusi == YrdStrFormat.Degeri(enTip_PoleDisplay.GSanLed8NsingleLine))
            {
                if (ayr.nameOrSerialPort.SafeString() == OrtElz.BOSH) { return; }
                if (System.OperatingSystem.IsIOS()) { return; }
                var bytes_decimal = new System.Collections.Generic.List<int>();
                // Rounded, then formatted with the invariant culture. Example: -12.499 becomes
                // 12.499, then 12.50, then the ASCII codes 49, 50, 46, 53, 48, that is 48 plus
                // each digit and 46 for the point.
                faturaTutari = System.Math.Round(faturaTutari, 2);
                var faturaTutari_str = faturaTutari.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                for (int i = 0; i < faturaTutari_str.Length; i++)
                {
                    var ltr = faturaTutari_str[i];
                    var ltr_str = ltr.ToString().SafeString();
                    if (ltr_str == OrtElz.BOSH) { continue; }
                    if (ltr_str == OrtElz.NOKTA || ltr_str == OrtElz.VIRGUL.SafeString()) { bytes_decimal.Add(46); }
                    else
                    {
                        if (int.TryParse(ltr_str, out int num))
                        { bytes_decimal.Add(48 + num); }
                    }
                }

                // The message is the before-command, the print-command, the digits, then the
                // after-command; a print or after command that converts to empty is left out.
                string toSend = UzantilarOrtak.CevirOPOS_Stringa(ayr.cmdBeforePrint);
                string toSend2 = UzantilarOrtak.CevirOPOS_Stringa(ayr.cmdForPrint);
                if (toSend2 != OrtElz.BOSH) { toSend += toSend2; }
                foreach (var bir in bytes_decimal)
                {
                    toSend += (char)bir;
                }
                string toSendAfter = UzantilarOrtak.CevirOPOS_Stringa(ayr.cmdAfterPrint);
                if (toSendAfter != OrtElz.BOSH) { toSend += toSendAfter; }

                // A port is opened for each send at baudRate, 8 data bits, no parity and one stop
                // bit. On failure it is closed if open, and the error text is recorded through
                // HataBelirsiz.fnMesajEkle.
                System.IO.Ports.SerialPort port = new System.IO.Ports.SerialPort(ayr.nameOrSerialPort, ayr.baudRate, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
                try
                {
                    port.Open();
                    port.Write(toSend);
                    port.Close();
                }
                catch (System.Exception ex)
                {
                    if (port.IsOpen) { port.Close(); }
                    Islemler.HataBelirsiz.fnMesajEkle(ex.Message);
                }
            }
        }


    }
}
