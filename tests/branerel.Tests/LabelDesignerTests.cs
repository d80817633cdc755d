using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using AvaCommon;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Headless.XUnit;
using velleza;
using velleza.Visual_Content;
using Xunit;
using ZXing;

namespace branerel.Tests;

/// <summary>
/// These tests set the static language hook and initialise shared writing state, so they share an
/// xUnit collection and never run in parallel with each other.
/// </summary>
[Collection("Languages")]
public class LabelDesignerTests
{
    [AvaloniaFact]
    public async Task Label_with_text_barcode_and_shape_is_saved_loaded_back_and_printed()
    {
        PriroTo.clWritingTorrizo.Init();
        cyrivio.Helpers.DlgUtils.fnGetCurrentLang = () => "EN";
        var designer = new ucLabelDesigner();
        var label = (vmLabel)designer.DataContext;
        var code128 = Content_Barcode.BarcodeMeta.AllOptions.First(m => m.Format == BarcodeFormat.CODE_128);

        // Each add makes the new element the selected one, and the following lines configure it
        // through seciliTekIcerik.
        label._Cocuk_Ekle_Bosunu(Content_Text.canonic_content_id);
        label.seciliTekIcerik.Data_SourceType = enFieldDataSource.manual;
        label.seciliTekIcerik.Data_LiteralOrAddress = "Milk 1L";
        label._Cocuk_Ekle_Bosunu(code128.Id);
        // A row source makes the printed value the entry under the key "barcode" in each data row
        // passed to fnRender.
        label.seciliTekIcerik.Data_SourceType = enFieldDataSource.row;
        label.seciliTekIcerik.Data_LiteralOrAddress = "barcode";
        label._Cocuk_Ekle_Bosunu("shape_rectangle");

        // A GUID in the name keeps concurrent runs from overwriting each other's file.
        var file = Path.Combine(Path.GetTempPath(), "label_" + System.Guid.NewGuid() + ".json");
        File.WriteAllText(file, vmLabel.fn_Serialize(label));

        var loadedDesigner = new ucLabelDesigner();
        Assert.True(vmLabel.fn_DeSerialize_Buraya(loadedDesigner, File.ReadAllText(file)).IsSuccess);
        File.Delete(file);
        var loaded = (vmLabel)loadedDesigner.DataContext;
        // The round trip must keep the elements in the order they were added.
        Assert.Equal(new[] { Content_Text.canonic_content_id, code128.Id, "shape_rectangle" }, loaded.srvc_leaf_contents.Select(c => c.IcerikTipi));
        Assert.Equal("Milk 1L", loaded.srvc_leaf_contents[0].Data_LiteralOrAddress);

        var pdf = new MemoryStream();
        // One row gives one label; its key matches the address given to the barcode element.
        var rows = new List<Dictionary<string, object>> { new() { ["barcode"] = "4894220019276" } };
        var printed = await vmLabel.fnRender(pdf, loaded, rows);
        Assert.True(printed.IsSuccess, printed.ErrorMessage);
        // Every PDF file begins with the four bytes "%PDF".
        Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf.ToArray(), 0, 4));
    }

    [AvaloniaFact]
    public async Task Printing_stops_when_an_element_has_no_data_source()
    {
        PriroTo.clWritingTorrizo.Init();
        cyrivio.Helpers.DlgUtils.fnGetCurrentLang = () => "EN";
        var label = (vmLabel)new ucLabelDesigner().DataContext;
        label._Cocuk_Ekle_Bosunu(Content_Text.canonic_content_id);

        // The text element was never given a source or literal, so even with one empty row the
        // render must fail rather than print.
        var printed = await vmLabel.fnRender(new MemoryStream(), label, new List<Dictionary<string, object>> { new() });

        Assert.False(printed.IsSuccess);
    }

    [AvaloniaFact]
    public async Task The_PDF_page_is_the_sheet_in_points_an_A4_one_595_by_842_and_the_label_is_drawn_in_points()
    {
        PriroTo.clWritingTorrizo.Init();
        cyrivio.Helpers.DlgUtils.fnGetCurrentLang = () => "EN";
        var label = (vmLabel)new ucLabelDesigner().DataContext;
        label._Cocuk_Ekle_Bosunu("shape_rectangle");

        var pdf = new MemoryStream();
        Assert.True((await vmLabel.fnRender(pdf, label, [new()])).IsSuccess);
        var yazi = Encoding.ASCII.GetString(pdf.ToArray());
        // A4 is 210 × 297 mm, and 210 / 25.4 × 72 ≈ 595.3 and 297 / 25.4 × 72 ≈ 841.9, which round
        // to 595 and 842 points.
        Assert.Contains("/MediaBox [0 0 595 842]", yazi);
        // The label, laid out in screen units (96 an inch), is drawn scaled to points (72 an inch).
        Assert.Contains(".75 0 0 .75 ", yazi);
    }

    [AvaloniaFact]
    public void A_margin_set_while_chained_stays_on_every_side_once_unchained()
    {
        PriroTo.clWritingTorrizo.Init();
        cyrivio.Helpers.DlgUtils.fnGetCurrentLang = () => "EN";
        var label = (vmLabel)new ucLabelDesigner().DataContext;
        label._Cocuk_Ekle_Bosunu("shape_rectangle");
        var element = label.seciliTekIcerik;
        var config = new vmConfigContent_Base(element, element.ContainerBox) { are_margins_chained = true };

        // While chained, setting the universal margin writes every side; the check reads the sides
        // back after unchaining.
        config.margin_universal = 2;
        config.are_margins_chained = false;

        Assert.True(element.arbitrary_props.tryTorrizoParse(LabelConstants.field_margin_left, out decimal left));
        Assert.True(element.arbitrary_props.tryTorrizoParse(LabelConstants.field_margin_bottom, out decimal bottom));
        Assert.Equal((2m, 2m), (left, bottom));
    }

    [Fact]
    public void Sheet_fits_whole_labels_between_margins_and_landscape_turns_the_sheet()
    {
        PriroTo.clWritingTorrizo.Init();
        cyrivio.Helpers.DlgUtils.fnGetCurrentLang = () => "EN";
        var label = new vmLabel { razmer_mm_en = 50, razmer_mm_boy = 30 };

        var portrait = label.Kagyz.verGercekAyari(label);
        label.Kagyz.is_landscapePrinting = true;
        var landscape = label.Kagyz.verGercekAyari(label);

        // Only whole labels count. On an A4 sheet, 210 / 50 = 4.2 gives 4 across in portrait. In
        // landscape, 210 mm down would fit exactly 7 labels of 30 mm with no margins, so the
        // margins bring it to 6.
        Assert.Equal((4, 9), (portrait._sluj_sigiyor_enine, portrait._sluj_sigiyor_boyuna));
        Assert.Equal((5, 6), (landscape._sluj_sigiyor_enine, landscape._sluj_sigiyor_boyuna));
    }
}

public class LabelDesignerInTheProgramTests : YerliOrtam
{
    [AvaloniaFact]
    public async Task The_price_tag_part_of_the_menu_opens_the_label_designer_that_its_template_drives()
    {
        await Programda.GirisYap(this);

        var sablon = await Programda.MenudenAc<Is3.VMler.vmKimlik>(Obnero.Ortak.enAppPart.M04_Hasabat__CONTAINER,
            Obnero.Ortak.enAppPart.Hasabat_Haryt__CONTAINER, Obnero.Ortak.enAppPart.Hasabat_Haryt_PraysList__CONTAINER,
            Obnero.Ortak.enAppPart.Hasabat_Haryt_PraysListTsennik_Osen);

        Assert.IsType<vmLabel>(sablon.InnerDesigner().DataContext);
    }

    [AvaloniaFact]
    public async Task The_dots_beside_a_toolbar_kind_list_its_group_each_with_its_name_and_sample_and_UPC_A_there_adds_a_UPC_A()
    {
        await Programda.GirisYap(this);
        var designer = (await PriceTagTests.Osen()).InnerDesigner();
        Button noktalar = null;
        // The "..." beside the toolbar's 1D barcode, once the toolbar is laid out.
        Assert.True(await Programda.Bekle(() => (noktalar = designer.GetLogicalDescendants().OfType<Button>().FirstOrDefault(b => Equals(b.Content, "...")
            && b.Tag is _ContentCommon_Base { ContentId: "barcode_ean_8_13" })) != null));
        noktalar.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.True(await Programda.Bekle(() => LANTAFEN.UiUtils.TopmostDlg is wndContentGroup g && g.GetLogicalDescendants().OfType<Button>().Any()));
        var grup = (wndContentGroup)LANTAFEN.UiUtils.TopmostDlg;
        // The group dialog uses the shared dialog brush, not its own background.
        Assert.Same(cyrivio.Helpers.DlgBrushes.Instance.DialogBackground, grup.Background);

        var secenekler = grup.GetLogicalDescendants().OfType<Button>().ToList();
        foreach (var secenek in secenekler)
        {
            // Each option shows exactly one caption, its kind's short description, and one sample
            // control.
            Assert.Equal(((_ContentCommon_Base)secenek.Tag).ContentDescription_Short, secenek.GetLogicalDescendants().OfType<TextBlock>().Single().Text);
            Assert.IsAssignableFrom<Control>(secenek.GetLogicalDescendants().OfType<ContentControl>().Single().Content);
        }
        secenekler.Single(s => ((_ContentCommon_Base)s.Tag).ContentId == "barcode_upc_a").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        // Exactly one element, of the clicked kind, ends up on the label.
        Assert.Equal("barcode_upc_a", Assert.Single(((vmLabel)designer.DataContext).srvc_leaf_contents).IcerikTipi);
    }
}
