using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Is3;
using Obnero.Ortak;
using Is3.VMler;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// Invoices and cash transactions through their parts, as the main menu opens them (see Programda for
/// where the tests begin).
/// </summary>
public class InvoiceCashTests : YerliOrtam
{
    [AvaloniaFact]
    public async Task Each_invoice_and_cash_part_opens_from_the_main_menu_with_its_view_model()
    {
        await Programda.GirisYap(this);
        await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        await Programda.MenudenAc<vmFatura_Dummy_Dokunmatik>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Dokunmatik);
        await Programda.MenudenAc<vmPutevoyList>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_PutevoyList);
        await Programda.MenudenAc<vmKasa>(enAppPart.M02_KassaHereketi__CONTAINER, enAppPart.KassaHereketi_Normal);
        await Programda.MenudenAc<vmKasa_Topar>(enAppPart.M02_KassaHereketi__CONTAINER, enAppPart.KassaHereketi_Topar);
    }
}
