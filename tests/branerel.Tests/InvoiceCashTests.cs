using System.Collections.Generic;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Is3;
using Is3.Desc;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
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

        // The taps are handled asynchronously. The wait ends when one line reaches a count of 2,
        // and Single then shows the second tap added no second line.
        Assert.True(await Programda.Bekle(() => fatura.gecerliObje.sluj_kalems_normal.Any(k => k.ekOlcu_Sayisi == 2)));
        var kalem = Assert.Single(fatura.gecerliObje.sluj_kalems_normal);
        Assert.Equal(suyt.Id, kalem.Id_Urun);
    }

    /// <summary>The invoice screen's chooser named y (its GuiLabel).</summary>
    static bskUc_SelectSingleId Secici(enYazilar y) => Programda.Yazili<bskUc_SelectSingleId>(Programda.Gorunusi<ucFatura>(), c => c.GuiLabel, y);

    [AvaloniaFact]
    public async Task A_transfer_of_two_products_to_the_warehouse_chosen_on_the_invoice_screen_moves_their_stock_there()
    {
        await Programda.GirisYap(this);
        Depo ambar1 = new Depo { Adi = "Ambar 1" }, ambar2 = new Depo { Adi = "Ambar 2" };
        Urun suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1" }, cay = new Urun { Adi = "Cay 100g", KoduTxt = "C2" };
        await Kaydet(ambar1); await Kaydet(ambar2); await Kaydet(suyt); await Kaydet(cay);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        // Tipi is a long, so the enum's value is taken with Degeri().
        fatura.gecerliObje.Tipi = enFatTipi.DEPOLARARASI.Degeri();

        // A transfer uses no book; the two warehouses are chosen in the choosers named for them.
        Assert.True(await Programda.Bekle(() => !Secici(enYazilar.common_bookSingular).IsVisible && Secici(enYazilar.common_warehouse_2).IsVisible));
        Secici(enYazilar.common_warehouse_1).Tapylan = ambar1.Id;
        Secici(enYazilar.common_warehouse_2).Tapylan = ambar2.Id;
        await fatura.UrunEkle_Aramadan(suyt.Id);
        await fatura.UrunEkle_Aramadan(cay.Id);
        // The rate box shows the invoice's rate.
        Assert.Equal(fatura.gecerliObje.conversionRateWalyuta, Programda.Gorunusi<ucFatura>().num_kursWalyuta.Value);

        // Saving from the screen stops at the licence. Lisansta checks that the message is the
        // licence one.
        InvoiceCashFlowTests.Lisansta(await Programda.Mesaji(() => fatura.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));
        // Behind the licence stop, the envelope vmFatura.fnEkle makes of the invoice, saved as Isl_Zrf.Ekle goes on.
        var zarf = await clsPreCheckZarf.fnConstructEnvelope(new List<Fatura> { clsCalcZarf.fnMake_invoiceForInsert(fatura.gecerliObje) }, true, false, new List<string>());
        Assert.True(zarf.IsSuccess, zarf.ErrorMessage);
        await InvoiceCashFlowTests.LisansinArkasinda(zarf.fnGetTag<y_Zarf>());

        // Each line carries one unit, so the move leaves -1 in the first warehouse and +1 in the
        // second, for both products.
        var stok = YerliDbEnSon.fnHesapla_UrunOstatok(new List<string> { suyt.Id, cay.Id });
        foreach (var urun in new[] { suyt, cay })
            Assert.Equal((-1m, 1m), (stok[urun.Id].sluj_fnVerStokDurumunu(ambar1.Id), stok[urun.Id].sluj_fnVerStokDurumunu(ambar2.Id)));
    }

    [AvaloniaFact]
    public async Task The_second_customer_chosen_on_the_invoice_screen_is_printed_on_its_receipt()
    {
        await Programda.GirisYap(this);
        var bahar = new Kontragent { Adi = "Bahar", KoduTxt = "M2" };
        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        await Kaydet(bahar); await Kaydet(suyt);
        using var yazici = new LocalDataTests.AgYazici();
        LocalDataTests.Ayari(yazici);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        await fatura.UrunEkle_Aramadan(suyt.Id);

        Secici(enYazilar.common_customerSecondSingular).Tapylan = bahar.Id;
        // The receipt template prints the second customer when the settings ask for it.
        Kesh.AyarBu.mustSablonCekIcin.isAktif_fatura_ikinjiMusderi = true;
        await fatura.I_KomutIslet_Islet(enKomutIslet.Baska_Print);

        // Isler(1) waits for one print job, and Single checks that no more than one was sent.
        Assert.Contains(klYazi.Anx_CLN(enYazilar.common_customerSecondSingular) + "[M2] Bahar", Assert.Single(await yazici.Isler(1)));
    }

    [AvaloniaFact]
    public async Task The_cash_form_shows_the_books_and_customers_each_type_uses_under_their_names_and_the_rate_between_two_currencies_its_title()
    {
        await Programda.GirisYap(this);
        var usd = new Walyuta { Adi = "USD" };
        await Kaydet(usd);
        var dollar = new Hesap { Adi = "Dollar kassa", IdWalyuta = usd.Id };
        await Kaydet(dollar);
        var kasa = await Programda.MenudenAc<vmKasa>(enAppPart.M02_KassaHereketi__CONTAINER, enAppPart.KassaHereketi_Normal);
        // Labels come from ToYazi, so the expected names follow the program's current language.
        string defter = enYazilar.common_bookSingular.ToYazi(), musderi = enYazilar.common_customerSingular.ToYazi();

        // Where a type uses two of a kind, their labels get " 1" and " 2". SequenceEqual also
        // checks their order on the form.
        foreach (var (tip, adlar) in new (enKasIslTipi, string[])[] {
            (enKasIslTipi.giren_Tolegden, new[] { defter, musderi }),
            (enKasIslTipi.cikan_Cykdajy, new[] { defter, musderi }),
            (enKasIslTipi.hesaplarArasi, new[] { defter + " 1", defter + " 2" }),
            (enKasIslTipi.musterilerArasi, new[] { defter + " 1", defter + " 2", musderi + " 1", musderi + " 2" }) })
        {
            kasa.gecerliObje.Tipi = tip.Degeri();
            // Hidden choosers stay in the logical tree, so only the effectively visible ones are
            // compared.
            Assert.True(await Programda.Bekle(() => adlar.SequenceEqual(Programda.Gorunusi<ucKasa>().GetLogicalDescendants().OfType<bskUc_SelectSingleId>()
                .Where(s => s.IsEffectivelyVisible).Select(s => s.GuiLabel))), tip.ToString());
        }

        // The second book is in USD, so the title's from/to currencies must name USD.
        kasa.gecerliObje.id_defter2 = dollar.Id;
        var baslik = klYazi.Anx_CLN(enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate) + kasa.gecerliObje.sluj_walyuta_from_to;
        Assert.Contains("USD", baslik);
        Assert.True(await Programda.Bekle(() => Programda.Gorunusi<ucKasa>().GetLogicalDescendants().OfType<TextBlock>().Any(t => t.IsEffectivelyVisible && t.Text == baslik)));
    }

    [Fact]
    public void Every_invoice_and_cash_type_offered_has_its_own_name()
    {
        // A count equal to its distinct count means no two offered types share a name.
        Assert.Equal(TiplerCols.oc_Fatura_Tipleri_Olusturulabilen.Count, TiplerCols.oc_Fatura_Tipleri_Olusturulabilen.Select(t => t.Yazi).Distinct().Count());
        Assert.Equal(descKasaIslemi.tipler_Olusturulabilen.Count, descKasaIslemi.tipler_Olusturulabilen.Select(t => t.KasaIslTipi()).Distinct().Count());
    }
}
