/*
 * Groups small long-backed enums for print orientation and target, hints, session outcomes and
 * ordering.
 */
using Is3.Tipler;




namespace Is3.Islemler
{
    public enum _enPrintOrientation : long { AsIs, Vertical, Horizontal }
    public enum _enPrintTo : long { GetFromTerminalSettings, ReceiptPrinter, StandartWindowsPrinter }

    public enum enIpucu_Hint : long { _Belirsiz, Fatura_Must1 }
    
    /// <summary>
    /// Values are explicit and not contiguous (1, 5, 6, 7), so a stored or compared number must use
    /// these exact values; 0 matches no member.
    /// </summary>
    public enum enSessionNetije : long { AllCorrect = 1, ZatenAcilmis = 5, SifreYanlis = 6, BelirsizHata = 7 }
            
    public enum enDepderTertibi : long { AsIs, ByName, ByCurrency }


}
