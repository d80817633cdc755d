using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Is3;
using Obnero.Ortak;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// Reports through their parts, as the main menu opens them (see Programda for where the tests begin).
/// </summary>
public class ReportsTests : YerliOrtam
{
    [AvaloniaFact]
    public async Task The_stock_report_exports_nothing_before_it_is_calculated_and_is_not_calculated_without_its_products_chosen()
    {
        await Programda.GirisYap(this);
        var rapor = await Programda.MenudenAc<vmRapor_TEK>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_Haryt__CONTAINER, enAppPart.Hasabat_Haryt_Ostatok);

        Assert.Contains(klYazi.ToYazi(enYazilar.rpr_Excele_KayitEdilecekBilgiYok),
            await Programda.Mesaji(() => rapor.I_KomutIslet_Islet(enKomutIslet.Baska_ExceleExport)));
        Assert.Contains(klYazi.ilkBilenSaylan(neAraniyor.Urun), await Programda.Mesaji(rapor.fnHesapla));

        Assert.Null(rapor.NETIJE);
    }
}
