using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using LANTAFEN;
using Obnero.Ortak;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// The terminal card's password, switching terminal, Exit app, the bulk product change and the
/// revise locks, each opened from the main menu as a user opens it.
/// </summary>
public class TerminalLocksTests : YerliOrtam
{
    /// <summary>Chooses a part of the main menu's top level (the menu built afresh) and reads the message it ends in.</summary>
    static Task<string> MenudeSec(enAppPart parca) => Programda.Mesaji(() =>
    {
        ((Control)UiUtils.TopMostView).GetVisualDescendants().OfType<Obnero.MainView>().First().fnAnaMenuyuOlustur();
        var menu = Programda.Menu();
        menu.fnTiklandiItem(menu.gecerliListe.Single(i => Programda.Parca(i) == parca));
        return Programda.Bekle(() => UiUtils.TopmostDlg is cyrivio.MessageBox);
    });

    [AvaloniaFact]
    public async Task A_terminal_made_on_the_card_with_a_password_signs_in_with_it_and_not_with_another()
    {
        await Programda.GirisYap(this);
        var kart = await Programda.MenudenAc<vmTerminal>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Terminal);
        (kart.gecerliObje.Adi, kart.gecerliObje.FaturaIcinOnEk, kart.sluj_Sifre) = ("Kassa 1", "K1", "gizli12");
        await kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle);

        var kassa = Kesh.Core.ver_LST_yi<Terminal>().Single(t => t.Adi == "Kassa 1");
        Assert.Equal(enSessionNetije.SifreYanlis, await clSessionControl.fnSessionOpen(kassa, "yanlis", false));
        Assert.Equal(enSessionNetije.AllCorrect, await clSessionControl.fnSessionOpen(kassa, "gizli12", false));
    }

    [AvaloniaFact]
    public async Task Switching_terminal_with_a_part_open_stops_at_its_message()
    {
        await Programda.GirisYap(this);
        await Kaydet(new Terminal { Adi = "Kassa 1", FaturaIcinOnEk = "K1" });
        await Programda.MenudenAc<vmOlcuGenel>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_OlcuGenel);

        Assert.Contains(enYazilar.UI_EnUst_ilkiBilenPrograminHemmeParcalariniKapatin.ToYazi(), await MenudeSec(enAppPart.TerminalBasgaGec));
        await Task.Delay(200);
        Assert.NotNull(OrtElz.sessionCur);
        Assert.DoesNotContain(UiUtils.TabsOfTheApp, t => (t as Control)?.DataContext is vmBagSec);
    }

    [AvaloniaFact]
    public async Task Exit_app_asks_the_main_windows_close_question()
    {
        await Programda.GirisYap(this);
        // Answered no (the message closed): the program stays, signed in.
        Assert.Contains(enYazilar.wpf_doCloseTheAppQuestion.ToYazi(), await MenudeSec(enAppPart.CikProgramdan));
        Assert.NotNull(OrtElz.sessionCur);
    }

    [AvaloniaFact]
    public async Task A_second_revise_lock_on_a_date_that_has_one_is_refused()
    {
        await Programda.GirisYap(this);
        var kilit = await Programda.MenudenAc<vmKilit>(enAppPart.M06_Basga__CONTAINER, enAppPart.Basga_Gulplar);
        await kilit.fnSecildiSwerka(OrtElz.CouchNoId);
        var gun = System.DateTime.Today.AddDays(-3);

        (kilit.sluj_kilit_kapat_tarih, kilit.sluj_kilit_kapat_bellik) = (gun, "bir");
        Assert.True((await kilit.fnKilit_Kapat()).IsSuccess);
        (kilit.sluj_kilit_kapat_tarih, kilit.sluj_kilit_kapat_bellik) = (gun, "iki");
        Assert.Equal(enYazilar.UI_Frm_ReviseLock_thisDateAlreadyHasAnActiveLock.ToYazi(), (await kilit.fnKilit_Kapat()).fnVerHataMesajini());
        Assert.Single(kilit.gecerliObje.lstGulplar_Yapyk);
    }

    [AvaloniaFact]
    public async Task The_bulk_product_change_opens_and_raises_the_prices_of_the_two_products_chosen_in_the_search()
    {
        await Programda.GirisYap(this);
        var suyt = new Urun { Adi = "Suyt", KoduTxt = "S1", temelSatisFiyati = 10m };
        var cay = new Urun { Adi = "Cay", KoduTxt = "C2", temelSatisFiyati = 20m };
        await Kaydet(suyt); await Kaydet(cay);
        var toptan = await Programda.MenudenAc<vmUrun_ToptanDegistir>(enAppPart.M06_Basga__CONTAINER, enAppPart.Basga_HarytlaryBirbadaUytgetmek);

        await InvoiceCashFlowTests.Aramada(toptan.I_KomutIslet_Islet(enKomutIslet.Ara_Urun), (arama, _, _) => arama.onTiklandiResult_All());
        Assert.Equal(2, toptan.oc_Urunler.Count);
        // The grid shows its columns (none chosen yet: all of them).
        var uc = UiUtils.fnGet_TopmostAppPartHolder().Children.OfType<ucUrun_ToptanDegistir>().Single();
        Assert.All(uc.grdBu.Columns, c => Assert.True(c.IsVisible));

        // The right pane's "subtract this many" percent, its Do the Job, then F7 saves both.
        toptan.fiyatdanAyirEkle.yuzde = 10;
        await toptan.TiklandiDegistirFiyatlari();
        await Programda.Mesaji(() => toptan.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir));
        Assert.Equal((9m, 18m), (Kesh.Get.Tek<Urun>(suyt.Id).temelSatisFiyati, Kesh.Get.Tek<Urun>(cay.Id).temelSatisFiyati));
    }
}
