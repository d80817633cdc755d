/*
 * Declares four long-backed selector enums for display, receipt printer, cash drawer and text
 * encoding. Each of the three device enums has a NoneExists member with value 3.
 */
using System.Timers;

using Is3.Tipler;




namespace Is3.POS
{
    public enum enTip_PoleDisplay : long { GenericText2Lines = 1, GSanLed8NsingleLine = 2, NoneExists = 3, Screen = 4 }
    public enum enTip_ReceiptPrinter : long { GenericText = 1, Network = 2, NoneExists = 3 }
    public enum enTip_CashDrawer : long { OtherProgramOpensIt = 1, ConnectedThroughReceiptPrinter = 2, NoneExists = 3 }
    /// <summary>
    /// Except English_ASCII (1) and _AsIs (-1), each member's value equals the number in its name,
    /// e.g. Turkish_857 = 857.
    /// </summary>
    public enum enTip_TextEncoding : long { English_ASCII = 1, Turkmen_852 = 852, Turkish_857 = 857, Russian_866 = 866, _AsIs = -1 }
}
