using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Is3;
using Obnero.Ortak;
using Is3.Dil;
using Is3.Islemler;
using Is3.POS;
using Is3.VMler;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// Cards, settings and the other tools through their parts, as the main menu opens them (see
/// Programda for where the tests begin).
/// </summary>
public class CardsSettingsTests : YerliOrtam
{
    [AvaloniaFact]
    public async Task A_unit_card_saved_without_a_name_gets_the_programs_message()
    {
        await Programda.GirisYap(this);
        var kart = await Programda.MenudenAc<vmOlcuGenel>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_OlcuGenel);
        kart.gecerliObje.Adi = "  ";

        var mesaj = await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle));

        Assert.Contains(klYazi.bosOlmamali(enYazilar.common_label_name), mesaj);
    }

    [AvaloniaFact]
    public async Task Local_settings_are_saved_and_read_back_and_a_network_printer_needs_an_IPv4_address()
    {
        await Programda.GirisYap(this);
        var ayar = await Programda.MenudenAc<vmAyarlar_Yerel>(enAppPart.M05_Sazlayys__CONTAINER, enAppPart.Sazlayys_Local);
        ayar.bilgiReceiptPrinter.EnjamynGornusi = (long)enTip_ReceiptPrinter.Network;
        ayar.bilgiReceiptPrinter.printerNameOrIp = "receipt-printer";

        var mesaj = await Programda.Mesaji(() => ayar.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir));
        Assert.Contains(klYazi.ToYazi(enYazilar.common_error_shouldBeValidIPv4Format), mesaj);
        Assert.NotEqual("receipt-printer", new vmAyarlar_Yerel().bilgiReceiptPrinter.printerNameOrIp);

        ayar.bilgiReceiptPrinter.printerNameOrIp = "127.0.0.1";
        ayar.bilgiReceiptPrinter.port = 9107;
        await ayar.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir);

        // A new settings part reads them from the settings file, as after a restart.
        var okunan = new vmAyarlar_Yerel().bilgiReceiptPrinter;
        Assert.Equal(("127.0.0.1", 9107, (long)enTip_ReceiptPrinter.Network), (okunan.printerNameOrIp, okunan.port, okunan.EnjamynGornusi));
    }

    [AvaloniaFact]
    public async Task The_http_server_part_answers_on_loopback_with_its_user_and_password_and_refuses_licence_guarded_calls()
    {
        await Programda.GirisYap(this);
        OrtElz.terminalCur.izinler_Genel.Baska_HttpServer = true;
        var server = await Programda.MenudenAc<vmHttpServer>(enAppPart.M06_Basga__CONTAINER, enAppPart.Basga_HttpServer);
        var dinle = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        dinle.Start();
        Kesh.AyarBu.httpserver_port = ((IPEndPoint)dinle.LocalEndpoint).Port;
        dinle.Stop();
        (Kesh.AyarBu.httpserver_basicauth_user, Kesh.AyarBu.httpserver_basicauth_password) = ("api", "s3cret");

        server.StarOrStopSever();
        try
        {
            using var http = new HttpClient();
            var api = $"http://127.0.0.1:{Kesh.AyarBu.httpserver_port}{vmHttpServer.url_postfix}";
            // Given the general settings' user and password, it refuses a request without them.
            Assert.Equal(HttpStatusCode.Unauthorized, (await http.GetAsync(api + "/about")).StatusCode);
            http.DefaultRequestHeaders.Authorization = new("Basic", System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("api:s3cret")));

            Assert.Equal(vmHttpServer.about_api, Newtonsoft.Json.JsonConvert.DeserializeObject<string>(await http.GetStringAsync(api + "/about")));
            // The licence check stays in force: unlicensed, the balances are refused (fail-closed).
            Assert.Equal(HttpStatusCode.Forbidden, (await http.GetAsync(api + "/balancesofbooks")).StatusCode);
        }
        finally
        {
            server.StarOrStopSever();
        }
    }

    [AvaloniaFact]
    public async Task The_http_server_started_on_a_port_in_use_says_so_and_offers_to_start_again()
    {
        await Programda.GirisYap(this);
        OrtElz.terminalCur.izinler_Genel.Baska_HttpServer = true;
        var server = await Programda.MenudenAc<vmHttpServer>(enAppPart.M06_Basga__CONTAINER, enAppPart.Basga_HttpServer);
        var dolu = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        dolu.Start();
        try
        {
            Kesh.AyarBu.httpserver_port = ((IPEndPoint)dolu.LocalEndpoint).Port;
            server.StarOrStopSever();
            Assert.True(await Programda.Bekle(() => LANTAFEN.UiUtils.TopmostDlg is cyrivio.MessageBox));
            ((cyrivio.MessageBox)LANTAFEN.UiUtils.TopmostDlg).Close();
            Assert.Equal(enYazilar.httpserver_do_start.ToYazi(), server.TextOfButton);
        }
        finally
        {
            dolu.Stop();
        }
    }

    [AvaloniaFact]
    public async Task The_http_form_of_a_group_invoice_envelope_without_cash_keeps_its_order_of_customers()
    {
        await Programda.GirisYap(this);
        var zarf = new y_Zarf { toparFat_sira_must = { OrtElz.IdSluj.Kontragent } };

        var http = new Obnero.toHTTPendpoint.httpZarf(zarf, new());

        Assert.Equal(new[] { OrtElz.IdSluj.Kontragent }, http.lst_orderofcustomers_ingroupinvoice);
    }

    /// <summary>The barcodes listed by the view's barcodes panel; with yeni, first typed there and added with its + button.</summary>
    static string[] Barkodlari(Control gorunus, string yeni = null)
    {
        var panel = gorunus.GetLogicalDescendants().OfType<bskUcBarkodlar>().Single();
        if (yeni != null)
        {
            panel.FindControl<TextBox>("txtBarkodYeni").Text = yeni;
            panel.FindControl<Button>("btnBarkod_Ekle").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }
        return panel.GetLogicalDescendants().OfType<ListBox>().Single().Items.Cast<string>().ToArray();
    }

    [AvaloniaFact]
    public async Task A_barcode_added_in_the_bulk_product_changes_panel_for_the_selected_product_is_saved_and_on_its_card()
    {
        await Programda.GirisYap(this);
        var suyt = new Urun { Adi = "Suyt", KoduTxt = "S1", lst_Barkodlar = ["4894220019272"] };
        await Kaydet(suyt); await Kaydet(new Urun { Adi = "Cay", KoduTxt = "C2" });
        var toptan = await Programda.MenudenAc<vmUrun_ToptanDegistir>(enAppPart.M06_Basga__CONTAINER, enAppPart.Basga_HarytlaryBirbadaUytgetmek);
        await InvoiceCashFlowTests.Aramada(toptan.I_KomutIslet_Islet(enKomutIslet.Ara_Urun), (arama, _, _) => arama.onTiklandiResult_All());

        var uc = Programda.Gorunusi<ucUrun_ToptanDegistir>();
        uc.grdBu.SelectedItem = toptan.oc_Urunler.Single(u => u.Id == suyt.Id);
        Assert.Equal(["4894220019272"], Barkodlari(uc));
        Assert.Equal(["4894220019272", "5901234123457"], Barkodlari(uc, "5901234123457"));
        await Programda.Mesaji(() => toptan.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir));

        var kart = await Programda.MenudenAc<vmUrun>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Haryt);
        await kart.onIdSecilince(suyt.Id);
        Assert.Equal(["4894220019272", "5901234123457"], Barkodlari(Programda.Gorunusi<ucUrun>()));
    }

    [AvaloniaFact]
    public async Task A_barcode_added_in_the_bulk_customer_changes_panel_for_the_selected_customer_is_saved_and_on_its_card()
    {
        await Programda.GirisYap(this);
        var aman = new Kontragent { Adi = "Aman", KoduTxt = "M1", lst_Barkodlar = ["4894220019272"] };
        await Kaydet(aman);
        var toptan = await Programda.MenudenAc<vmMust_ToptanDegistir>(enAppPart.M06_Basga__CONTAINER, enAppPart.Basga_MustleriBirbadaUytgetmek);
        await InvoiceCashFlowTests.Aramada(toptan.I_KomutIslet_Islet(enKomutIslet.Ara_Musteri), (_, satirlar, tablo) => tablo.SelectedItem = satirlar.Single(s => s.Id == aman.Id));

        var uc = Programda.Gorunusi<ucMust_ToptanDegistir>();
        uc.grdBu.SelectedItem = toptan.oc_Mustler.Single();
        Assert.Equal(["4894220019272"], Barkodlari(uc));
        Assert.Equal(["4894220019272", "5901234123457"], Barkodlari(uc, "5901234123457"));
        await Programda.Mesaji(() => toptan.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir));

        var kart = await Programda.MenudenAc<vmKAgent>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Musderi);
        await kart.onIdSecilince(aman.Id);
        Assert.Equal(["4894220019272", "5901234123457"], Barkodlari(Programda.Gorunusi<ucKAgent>()));
    }
}
