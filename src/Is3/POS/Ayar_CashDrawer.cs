/*
 * Holds cash drawer settings that raise property-change notifications for bound views, and opens
 * the drawer according to the selected kind. The kind is stored as a long from YrdStrFormat.Degeri
 * of an enTip_CashDrawer value, and the visibility getters derive from it. fnOpenTheDrawer either
 * sends a command through the configured receipt printer or launches an external program.
 */
using Obnero.Ortak;

namespace Is3.POS
{
    public class Ayar_CashDrawer : AyarPOS_Base
    {
        private string _nameOfDrawer = OrtElz.BOSH;
        private string _pathToOtherProgram = OrtElz.BOSH;
        private string _cmdToOpenThroughReceiptPrinter = OrtElz.BOSH;
        private long _EnjamynGornusi = YrdStrFormat.Degeri(enTip_CashDrawer.NoneExists);

        public override long EnjamynGornusi
        {
            get => this._EnjamynGornusi;
            set
            {
                _EnjamynGornusi = value;
                OnPropertyChanged(nameof(EnjamynGornusi));
                // These assignments discard their value; each setter only raises PropertyChanged,
                // so views re-read getters that recompute from the new kind.
                IsNameVisible = false;
                IsPathToOtherProgramVisible = false;
                IsCmdToOpenThroughReceiptPrinterVisible = false;
            }
        }

        /// <summary>
        /// True for every kind.
        /// </summary>
        public bool IsNameVisible
        {
            get
            {
                return true;
            }
            set { OnPropertyChanged(nameof(IsNameVisible)); }
        }

        public bool IsPathToOtherProgramVisible
        {
            get { return this.EnjamynGornusi == YrdStrFormat.Degeri(enTip_CashDrawer.OtherProgramOpensIt); }
            set { OnPropertyChanged(nameof(IsPathToOtherProgramVisible)); }
        }

        public bool IsCmdToOpenThroughReceiptPrinterVisible
        {
            get { return this.EnjamynGornusi == YrdStrFormat.Degeri(enTip_CashDrawer.ConnectedThroughReceiptPrinter); }
            set { OnPropertyChanged(nameof(IsCmdToOpenThroughReceiptPrinterVisible)); }
        }

        public static string DefaultFileName { get { return OrtElz.POS_Baska.fileName_cashDrawer; } }

        public string nameOfDrawer
        {
            get => this._nameOfDrawer;
            set
            {
                this._nameOfDrawer = value.SafeString();
                OnPropertyChanged(nameof(nameOfDrawer));
            }
        }

        public string pathToOtherProgram
        {
            get => this._pathToOtherProgram;
            set
            {
                this._pathToOtherProgram = value.SafeString();
                OnPropertyChanged(nameof(pathToOtherProgram));
            }
        }

        public string cmdToOpenThroughReceiptPrinter
        {
            get => this._cmdToOpenThroughReceiptPrinter;
            set
            {
                this._cmdToOpenThroughReceiptPrinter = value.SafeString();
                OnPropertyChanged(nameof(cmdToOpenThroughReceiptPrinter));
            }
        }




        /// <summary>
        /// Uses the shared settings in _YrdPos.nfo_CashDrawer rather than a chosen instance.
        /// </summary>
        public static async System.Threading.Tasks.Task fnOpenTheDrawer()
        {
            await fnOpenTheDrawer(_YrdPos.nfo_CashDrawer);
        }

        public static async System.Threading.Tasks.Task fnOpenTheDrawer(Ayar_CashDrawer ayr)
        {
            // Through-printer mode also needs a receipt printer whose kind is not NoneExists and
            // whose printerNameOrIp is non-empty; otherwise nothing happens.
            if (ayr.EnjamynGornusi == YrdStrFormat.Degeri(enTip_CashDrawer.ConnectedThroughReceiptPrinter))
            {
                Ayar_ReceiptPrinter prnAyr = _YrdPos.nfo_ReceiptPrinter;
                if (prnAyr.EnjamynGornusi != YrdStrFormat.Degeri(enTip_ReceiptPrinter.NoneExists) && prnAyr.printerNameOrIp.notBosh())
                {
                    // CevirOPOS_Bytelara converts the command text to bytes; if the result is
                    // empty, nothing is sent.
                    var buKomut = UzantilarOrtak.CevirOPOS_Bytelara(ayr.cmdToOpenThroughReceiptPrinter).ToArray();
                    if (buKomut.isVarElemanBunda())
                    {
                        // The same bytes go to the generic receipt printer path first, then to the
                        // network printer path. An exception from either ends the attempt
                        // silently, and if the first throws, the second is not tried.
                        try
                        {
                            await OrtElz.GlobalFns.SendToGenericReceiptPrinter(prnAyr, buKomut.fnTekObjeListeHalinde());
                            await Ayar_ReceiptPrinter._GonderTo_NetworkPrinter(prnAyr, buKomut.fnTekObjeListeHalinde());
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
            else if (ayr.EnjamynGornusi == YrdStrFormat.Degeri(enTip_CashDrawer.OtherProgramOpensIt) && ayr.pathToOtherProgram.SafeString() != OrtElz.BOSH)
            {
                // Any other kind, or an empty path, leaves the drawer untouched.
                await OrtElz.OnZalsafenPlatform.fnRunExternalApp(ayr.pathToOtherProgram.SafeString());
            }
        }


    }
}
