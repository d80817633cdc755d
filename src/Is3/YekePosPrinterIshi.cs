/*
 * A plain holder that pairs a printer setting with text lines and a byte list, which the
 * two-argument constructor leaves null.
 */
using Is3.POS;

namespace Is3;

public class YekePosPrinterIshi
{
    
    public Ayar_ReceiptPrinter printer { get; set; }
    public List<string> lstSatirlar { get; set; }
    public List<byte> lstBytes_printBeforeAll { get; set; }

    public YekePosPrinterIshi() { }
    public YekePosPrinterIshi(Ayar_ReceiptPrinter ayr, List<string> satirlar) {
        printer = ayr;
        lstSatirlar=satirlar;
    }
}
