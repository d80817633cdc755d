using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.LogicalTree;
using Avalonia.VisualTree;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using LANTAFEN;
using Obnero;
using Obnero.Ortak;
using RalleLio.WPF.Controls;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// The search window (wndArama) at its default size, as a user meets it: its results laid out with
/// room beside the parameter pane and its OK inside the window, a row chosen by a click on it and
/// OK clicked, from the parts that choose through it (the cards as the main menu opens them, the
/// invoice). The cards' saves (Isl_Ortak.Ekle) meet no licence check.
/// </summary>
public class SearchWindowTests : YerliOrtam
{
    // The default size is what these tests see: no size kept by another test's window of the same search
    // (the window stores its size when it closes).
    public SearchWindowTests() { using var bag = YerliAyar.verBag(); bag.DeleteAll<YerliAyar.kayitli_sizesWndArama>(); }

    static void Tikla(Control c, Point yer)
    {
        var top = TopLevel.GetTopLevel(c);
        var p = c.TranslatePoint(yer, top).Value;
        top.MouseDown(p, MouseButton.Left);
        top.MouseUp(p, MouseButton.Left);
    }

    static Rect Yeri(Control c, Visual neresinde) => new Rect(c.TranslatePoint(new Point(), neresinde).Value, c.Bounds.Size);

    /// <summary>
    /// In the window the job opens: the default size (the description's minimum height at most), the
    /// result grid a third of the width at least and OK inside the window, inside the main window;
    /// then the row of the id clicked (right of the name's link when the name column is one, else its
    /// second cell) and OK clicked.
    /// </summary>
    static async Task Sec(Task is_, string id, bool adininYaninda = false)
    {
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is wndArama || is_.IsCompleted), "the search window did not open");
        var pencere = (wndArama)UiUtils.TopmostDlg;
        DataGridRow Satir() => pencere.GetVisualDescendants().OfType<DataGridRow>().FirstOrDefault(r => (r.DataContext as Obnero.Ortak.Arama.AramaNetije_TekSatir)?.Id == id);
        // Laid out at the size its behaviour gives it when loaded.
        Assert.True(await Programda.Bekle(() => pencere.IsLoaded && pencere.Bounds.Width == pencere.Width && Satir()?.Bounds.Width > 0), "not listed: " + id);

        var izgara = pencere.FindControl<DataGrid>("grdNetije");
        var ok = pencere.GetVisualDescendants().OfType<Button>().Single(b => "OK".Equals(b.Content));
        Assert.Equal(OrtElzNonStatic.Instance.GenericColumnMinWidth * 1.8, pencere.Bounds.Width);
        Assert.True(izgara.Bounds.Width >= pencere.Bounds.Width / 3, "the result grid is " + izgara.Bounds.Width + " wide");
        Assert.True(new Rect(pencere.Bounds.Size).Contains(Yeri(ok, pencere)), "OK at " + Yeri(ok, pencere) + " in " + pencere.Bounds.Size);
        Assert.True(TopLevel.GetTopLevel(pencere).Bounds.Contains(Yeri(pencere, TopLevel.GetTopLevel(pencere))));

        var hucreler = Satir().GetVisualDescendants().OfType<DataGridCell>().Where(h => h.Content is not CheckBox).ToList();  // not by its tick
        var hucre = adininYaninda || hucreler.Count == 1 ? hucreler[0] : hucreler[1];
        var baglanti = hucre.GetVisualDescendants().OfType<Button>().FirstOrDefault();
        double x = baglanti == null ? hucre.Bounds.Width / 2 : (Yeri(baglanti, hucre).Right + hucre.Bounds.Width) / 2;
        Tikla(hucre, new Point(x, hucre.Bounds.Height / 2));
        Assert.Same(UiUtils.TopmostDlg, pencere);  // no preview opened over it
        Assert.Equal(id, (izgara.SelectedItem as Obnero.Ortak.Arama.AramaNetije_TekSatir)?.Id);
        Tikla(ok, new Point(ok.Bounds.Width / 2, ok.Bounds.Height / 2));
        await is_;
    }

    /// <summary>
    /// In the several-choice window the job opens: the ids ticked when it opens, then the check boxes of the ids
    /// given clicked (a tick toggles) and OK clicked.
    /// </summary>
    static async Task<string[]> Isaretle(Task is_, params string[] idler)
    {
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is wndArama || is_.IsCompleted), "the search window did not open");
        var pencere = (wndArama)UiUtils.TopmostDlg;
        var kutular = new System.Collections.Generic.Dictionary<string, CheckBox>();
        Assert.True(await Programda.Bekle(() =>
        {
            foreach (var r in pencere.GetVisualDescendants().OfType<DataGridRow>().Where(r => r.DataContext is Obnero.Ortak.Arama.AramaNetije_TekSatir))
                kutular[((Obnero.Ortak.Arama.AramaNetije_TekSatir)r.DataContext).Id] = r.GetVisualDescendants().OfType<CheckBox>().Single();
            return pencere.IsLoaded && kutular.Count == 3 && kutular.Values.All(k => k.IsEffectivelyVisible && k.Bounds.Width > 0);
        }), "no tick column");
        var isaretliler = kutular.Where(k => k.Value.IsChecked == true).Select(k => k.Key).OrderBy(id => id).ToArray();
        foreach (var id in idler) Tikla(kutular[id], new Point(kutular[id].Bounds.Width / 2, kutular[id].Bounds.Height / 2));
        var ok = pencere.GetVisualDescendants().OfType<Button>().Single(b => "OK".Equals(b.Content));
        Tikla(ok, new Point(ok.Bounds.Width / 2, ok.Bounds.Height / 2));
        await is_;
        return isaretliler;
    }

    [AvaloniaFact]
    public async Task The_discount_cards_product_chooser_takes_the_rows_ticked_and_shows_them_ticked_when_reopened()
    {
        await Programda.GirisYap(this);
        var urunler = new[] { "Suyt 1L", "Çaý 250g", "Nan" }.Select((ad, i) => new Urun { Adi = ad, KoduTxt = "K" + i }).ToArray();
        foreach (var urun in urunler) await Kaydet(urun);
        var kart = await Programda.MenudenAc<vmUrun_IskolarGenel>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_IskoGenel);
        var ikisi = new[] { urunler[0].Id, urunler[2].Id }.OrderBy(id => id).ToArray();

        Assert.Empty(await Isaretle(kart.fnSearch_Urun_Izinli(), ikisi));
        Assert.Equal(ikisi, kart.buObj.izinli_Urun.GenelSonucListesi.OrderBy(id => id));
        Assert.Equal(ikisi, await Isaretle(kart.fnSearch_Urun_Izinli(), urunler[0].Id));  // reopened: both ticked; one unticked
        Assert.Equal(urunler[2].Id, kart.buObj.izinli_Urun.GenelSonucListesi.Single());
    }

    [AvaloniaFact]
    public async Task The_product_cards_F1_lists_the_saved_products_and_the_one_chosen_loads_into_the_card()
    {
        await Programda.GirisYap(this);
        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        await Kaydet(suyt); await Kaydet(new Urun { Adi = "Çaý 250g", KoduTxt = "C2", temelSatisFiyati = 30m });
        var kart = await Programda.MenudenAc<vmUrun>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Haryt);

        var is_ = kart.I_KomutIslet_Islet(enKomutIslet.Ara_Urun);
        Assert.True(await Programda.Bekle(() => (UiUtils.TopmostDlg?.DataContext as vmArama)?.lstNetijeSetirler?.Count == 2));
        var izgara = ((wndArama)UiUtils.TopmostDlg).FindControl<DataGrid>("grdNetije");
        Assert.True(await Programda.Bekle(() => izgara.GetVisualDescendants().OfType<DataGridRow>().Any(r => r.Bounds.Width > 0)));
        Assert.DoesNotContain(izgara.GetVisualDescendants().OfType<CheckBox>(), k => k.IsEffectivelyVisible);  // a single choice: no ticks
        await Sec(is_, suyt.Id, adininYaninda: true);  // the shorter name: its cell has room right of the link
        Assert.Equal((suyt.Id, 12.5m), (kart.gecerliObje.Id, kart.gecerliObje.temelSatisFiyati));
    }

    [AvaloniaFact]
    public async Task A_discount_card_with_a_product_chosen_in_the_search_window_is_saved_and_found_again()
    {
        await Programda.GirisYap(this);
        var urun = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        var musderi = new Kontragent { Adi = "Aman", KoduTxt = "M1" };
        await Kaydet(urun); await Kaydet(musderi);
        var kart = await Programda.MenudenAc<vmUrun_IskolarGenel>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_IskoGenel);
        (kart.buObj.Adi, kart.buObj.Priority, kart.buObj.yuzde) = ("Isko 5", 1, 5m);
        // The card's lists of customers and users as their choosers search them.
        var must = Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri, true);
        await Sec(must, musderi.Id);
        var terminal = Helper_Arama.fnBasitAramaYap(neAraniyor.Terminal, true);
        await Sec(terminal, OrtElz.IdSluj.Terminal);
        (kart.buObj.izinli_Must, kart.buObj.izinli_Terminal) = ((Bulunanlar<AraPar_KAgent>)must.Result, (Bulunanlar<AraPar_Terminal>)terminal.Result);
        await Sec(kart.fnSearch_Urun_Izinli(), urun.Id);  // the allowed products' chooser
        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));

        var isko = Assert.Single(Kesh.Core.ver_LST_yi<UmumySkidka>());
        await kart.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
        await Sec(kart.I_KomutIslet_Islet(enKomutIslet._Ara_Generic), isko.Id);
        Assert.Equal(("Isko 5", urun.Id), (kart.buObj.Adi, kart.buObj.izinli_Urun.GenelSonucListesi.Single()));
    }

    [AvaloniaFact]
    public async Task A_promotion_card_with_products_chosen_in_the_search_window_is_saved_and_found_again()
    {
        await Programda.GirisYap(this);
        var urun = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        var sowgat = new Urun { Adi = "Suyt 0.5L", KoduTxt = "S2", IsPromo = true };
        await Kaydet(urun); await Kaydet(sowgat);
        var kart = await Programda.MenudenAc<vmUrun_Promo>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_PromoGenel);
        kart.buPromo.Adi = "2+1";
        var (shert, ber) = (kart.kendisi.Formulasy.slujShartGecerli, kart.kendisi.Formulasy.VerBunlari);
        foreach (var (yazi, sany) in new[] { (enYazilar.UI_Frm_Promo_bolsa_naceSatysa, 2m), (enYazilar.UI_Frm_Promo_bolsun_nacePromo, 1m) })
            Programda.Yazili<NumberEditor>(Programda.Gorunusi<ucPromoGenel>(), n => n.Watermark, yazi).Value = sany;
        await Sec(kart.fnUrunAra(shert, true), urun.Id);   // the condition's products
        await Sec(kart.fnUrunAra(ber, false), sowgat.Id);  // the promotion products given
        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));

        var promo = Assert.Single(Kesh.Core.ver_LST_yi<PromoUrunun>());
        kart.fnTemizle();
        await Sec(kart.I_KomutIslet_Islet(enKomutIslet._Ara_Generic), promo.Id);
        var (shertAcylan, berAcylan) = (kart.kendisi.Formulasy.lstShertler.Single(), kart.kendisi.Formulasy.VerBunlari);
        Assert.Equal(("2+1", urun.Id, sowgat.Id, 2m, 1m), (kart.buPromo.Adi, shertAcylan.urns.Single().Key, berAcylan.urns.Single().Key, shertAcylan.toplamSayiTemelOlcude, berAcylan.toplamSayiTemelOlcude));
    }

    [AvaloniaFact]
    public async Task The_invoice_takes_the_products_chosen_in_its_product_search()
    {
        await Programda.GirisYap(this);
        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        var cay = new Urun { Adi = "Çaý 250g", KoduTxt = "C2", temelSatisFiyati = 30m };
        await Kaydet(suyt); await Kaydet(cay);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);

        foreach (var urun in new[] { suyt, cay })
            await Sec(fatura.I_KomutIslet_Islet(enKomutIslet.Ara_Urun), urun.Id);
        Assert.Equal(new[] { suyt.Id, cay.Id }, fatura.gecerliObje.sluj_kalems_normal.Select(k => k.Id_Urun));
    }
}
