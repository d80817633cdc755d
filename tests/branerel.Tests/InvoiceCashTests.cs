using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Is3;
using Obnero.Ortak;
using Is3.Islemler;
using Is3.VMler;
using LANTAFEN;
using Avalonia.LogicalTree;
using System.Linq;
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

    [AvaloniaFact]
    public async Task Tapping_a_product_on_the_touch_screen_adds_it_to_the_invoice_and_a_second_tap_one_more_of_it()
    {
        await Programda.GirisYap(this);
        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        await Kaydet(suyt);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Dokunmatik>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Dokunmatik);
        // The touch screen's product tiles, as the invoice view holds them.
        var urunler = UiUtils.fnGet_TopmostAppPartHolder().GetLogicalDescendants().OfType<bskUc_AraDokunmatikUrun>().Single()
            .GetLogicalDescendants().OfType<Avalonia.Controls.Control>().Select(c => c.DataContext).OfType<vmDokunmatikUrunler>().First();

        await urunler.OnTiklandi_Urun(suyt.Id);
        await urunler.OnTiklandi_Urun(suyt.Id);

        Assert.True(await Programda.Bekle(() => fatura.gecerliObje.sluj_kalems_normal.Any(k => k.ekOlcu_Sayisi == 2)));
        var kalem = Assert.Single(fatura.gecerliObje.sluj_kalems_normal);
        Assert.Equal(suyt.Id, kalem.Id_Urun);
    }
}
