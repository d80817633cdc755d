using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.LogicalTree;
using Is3;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using Evletec;
using velleza;
using velleza.Visual_Content;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// The price tags' label designer as the program opens it (Raporlar > products > price list > Osen):
/// a template of a text and an EAN-13 barcode saved, reopened, exported and printed.
/// </summary>
public class PriceTagTests : YerliOrtam
{
    /// <summary>
    /// The four parts open in this order, each container leading to the next.
    /// </summary>
    internal static async Task<vmKimlik> Osen() => await Programda.MenudenAc<vmKimlik>(enAppPart.M04_Hasabat__CONTAINER,
        enAppPart.Hasabat_Haryt__CONTAINER, enAppPart.Hasabat_Haryt_PraysList__CONTAINER, enAppPart.Hasabat_Haryt_PraysListTsennik_Osen);

    /// <summary>A text and an EAN-13 barcode put on the label, their data as the element's menu sets it.</summary>
    static vmLabel Tasarla(vmKimlik sablon, enFieldDataSource kaynak, string yazi, string barkod)
    {
        // The designer's DataContext is the label's view model.
        var label = (vmLabel)sablon.InnerDesigner().DataContext;
        // The element just added is read back as seciliTekIcerik, so each data call must follow
        // its own add.
        label._Cocuk_Ekle_Bosunu(Content_Text.canonic_content_id);
        vmLabel.fnSetData_TekIcerikIcin(label.seciliTekIcerik.ContainerBox, kaynak, yazi);
        label._Cocuk_Ekle_Bosunu("barcode_ean_8_13");
        vmLabel.fnSetData_TekIcerikIcin(label.seciliTekIcerik.ContainerBox, kaynak, barkod);
        return label;
    }

    [AvaloniaFact]
    public async Task A_label_of_a_text_and_an_EAN13_barcode_is_saved_as_a_template_changed_twice_and_reopened_with_both_and_the_last_change()
    {
        await Programda.GirisYap(this);
        var sablon = await Osen();
        var label = Tasarla(sablon, enFieldDataSource.manual, "Fresh today", "4894220019272");
        sablon.AdiProjenin = "Shelf tag";

        // Saves the template as a new record; the Id read below comes from this save.
        await sablon.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle);
        // F7 right after F6, then again after an edit.
        Assert.Null(await Programda.Mesaji(() => sablon.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir)));
        vmLabel.fnSetData_TekIcerikIcin(label.srvc_leaf_contents[0].ContainerBox, enFieldDataSource.manual, "Fresh at noon");
        Assert.Null(await Programda.Mesaji(() => sablon.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir)));
        // Keeps the Id, clears the form, and reopens the template by that Id, so the check reads
        // saved data and not the form.
        var id = sablon.gecerliObje.Id;
        await sablon.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
        Assert.Null(await Programda.Mesaji(() => sablon.onIdSecilince(id)));

        label = (vmLabel)sablon.InnerDesigner().DataContext;
        Assert.Equal("Shelf tag", sablon.AdiProjenin);
        // The elements come back in the order they were added: the text first, then the barcode.
        Assert.Equal(new[] { "Fresh at noon", "4894220019272" }, label.srvc_leaf_contents.Select(c => c.Data_LiteralOrAddress));
    }

    [AvaloniaFact]
    public async Task The_template_exported_to_a_file_is_imported_back_with_both_elements()
    {
        await Programda.GirisYap(this);
        var sablon = await Osen();
        var designer = sablon.InnerDesigner();
        Tasarla(sablon, enFieldDataSource.manual, "Fresh today", "4894220019272");
        // A new GUID in the name keeps each run's file apart from the others in the temp folder.
        var dosya = Path.Combine(Path.GetTempPath(), "osen_" + Guid.NewGuid().ToString("N") + ".json");
        // Export and import both run inside Secilende with the same path, so the import reads back
        // the file the export wrote.
        await DosyaSecilen.Secilende(dosya, async () =>
        {
            // The designer's export and import buttons.
            designer.fnLabel_Export();
            // Waits for a non-empty file, since the export may finish after the call returns.
            Assert.True(await Programda.Bekle(() => File.Exists(dosya) && new FileInfo(dosya).Length > 0));
            // The clear comes before the import, so both elements counted below come from the
            // file.
            await sablon.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
            designer.fnLabel_Import();
            // The import puts a new label into the designer.
            Assert.True(await Programda.Bekle(() => ((vmLabel)designer.DataContext).srvc_leaf_contents.Count == 2));
            var label = (vmLabel)designer.DataContext;
            Assert.Equal(new[] { "Fresh today", "4894220019272" }, label.srvc_leaf_contents.Select(c => c.Data_LiteralOrAddress));
        });
    }

    /// <summary>The PDF's drawing: its content streams, inflated.</summary>
    static string Sayfasi(byte[] pdf) => string.Concat(Regex.Matches(Encoding.Latin1.GetString(pdf), @"/Length (\d+)>> stream\r?\n").Select(m =>
    { try { return new StreamReader(new ZLibStream(new MemoryStream(pdf, m.Index + m.Length, int.Parse(m.Groups[1].Value)), CompressionMode.Decompress), Encoding.Latin1).ReadToEnd(); } catch (InvalidDataException) { return ""; } }));

    [AvaloniaFact]
    public async Task Two_products_are_printed_to_a_PDF_file_one_tag_each_the_name_centred_and_the_save_is_reported_done()
    {
        await Programda.GirisYap(this);
        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m, lst_Barkodlar = ["4894220019272"] };
        var cay = new Urun { Adi = "Çaý 100g", KoduTxt = "C2", temelSatisFiyati = 30m, lst_Barkodlar = ["5901234123457"] };
        await Kaydet(suyt); await Kaydet(cay);
        var sablon = await Osen();
        // With the row source, the data is an enSkuField name, and each product's value is filled
        // in per tag.
        var label = Tasarla(sablon, enFieldDataSource.row, nameof(enSkuField.m03_name), nameof(enSkuField.m20_barcode_single));
        var ad = label.srvc_leaf_contents[0];
        // The text editor's alignment.
        _ = new vmConfigContent_Text(ad, ad.ContainerBox) { text_align = (long)Avalonia.Media.TextAlignment.Center };
        label._Cocuk_Ekle_Bosunu(Content_Text.canonic_content_id);
        vmLabel.fnSetData_TekIcerikIcin(label.seciliTekIcerik.ContainerBox, enFieldDataSource.row, nameof(enSkuField.m05_priceBase_sale));
        // Two products are chosen, so the PDF holds two tags.
        sablon.tapylanHarytlar = new Bulunanlar<AraPar_Urun>().fnSetCokluSecim([suyt.Id, cay.Id]);
        var dosya = Path.Combine(Path.GetTempPath(), "osen_" + Guid.NewGuid().ToString("N") + ".pdf");
        await DosyaSecilen.Secilende(dosya, async () =>
        {
            // A null message means the export ended without an error.
            Assert.Null(await Programda.Mesaji(() => sablon.I_KomutIslet_Islet(enKomutIslet.Baska_ExceleExport)));
            Assert.StartsWith("%PDF", File.ReadAllText(dosya));
            // The first tag's name: its box (x, width) and where its text starts, in points.
            var pdf = File.ReadAllBytes(dosya);
            var sayfa = Sayfasi(pdf);
            // Matches the clip rectangle (x, y, w, h re W* n) and then the text's matrix (.75 0 0
            // .75 tx ty cm). The groups read are x, the width and tx. The .75 turns 96-per-inch
            // units into 72-per-inch points.
            var yer = Regex.Match(sayfa, @"([\d.]+) [\d.]+ ([\d.]+) [\d.]+ re\s+W\* n\s+q\s+\.75 0 0 \.75 ([\d.]+) [\d.]+ cm\s+\S+ gs\s+BT").Groups.Values.Skip(1).Select(g => double.Parse(g.Value, CultureInfo.InvariantCulture)).ToList();
            // Centred: as far from the box's left as from its right.
            var yazi = (Avalonia.Controls.TextBlock)ad.ContainerBox.ContentAsAvaControl;
            // The name's width, measured with the element's own font family and size, turned into
            // points.
            var en = new Avalonia.Media.TextFormatting.TextLayout(suyt.Adi, new Avalonia.Media.Typeface(yazi.FontFamily), yazi.FontSize, null).Width * .75;
            // Centred means the text starts at x + (width − text) / 2. For example, a box at 10
            // that is 100 wide, with text 40 wide, gives a start of 40. The check is to one
            // decimal place.
            Assert.Equal(yer[0] + (yer[1] - en) / 2, yer[2], 1);
            // Waits for the saved-to-downloads text among the program's messages.
            Assert.True(await Programda.Bekle(() => HataBelirsiz.mesajlar.Any(m => m.Contains(PriroTo.clWritingTorrizo.ToYazi(enTorrizoWriting.FileWasSavedToDownloadFolderOf_X, Is3.Dil.klYazi.CurrentLang)))));
        });
    }

    /// <summary>The element's box on the label and a point of it in its window.</summary>
    static async Task<(Avalonia.Controls.TopLevel, Point)> Kutusu(vmSingleContent icerik)
    {
        // Waits until the element is in a window and can be placed in it, that is, until it has
        // been laid out.
        Assert.True(await Programda.Bekle(() => Avalonia.Controls.TopLevel.GetTopLevel(icerik.ContainerBox) is { } p && icerik.ContainerBox.TranslatePoint(default, p) != null));
        // The chosen element is drawn above the others.
        icerik.Baba.seciliTekIcerik = icerik;
        var pencere = Avalonia.Controls.TopLevel.GetTopLevel(icerik.ContainerBox);
        // A point 10 units inside the box's top-left corner, given in the window's coordinates.
        return (pencere, icerik.ContainerBox.TranslatePoint(new Point(10, 10), pencere).Value);
    }

    [AvaloniaFact]
    public async Task An_element_dragged_on_the_label_moves_there_goes_back_with_undo_and_forward_again_with_redo()
    {
        await Programda.GirisYap(this);
        var label = Tasarla(await Osen(), enFieldDataSource.manual, "Fresh today", "4894220019272");
        var yazi = label.srvc_leaf_contents[0];
        var (pencere, nokta) = await Kutusu(yazi);
        var once = (yazi.coordinate_left_mm, yazi.coordinate_top_mm);

        // A press, two moves and a release, 40 × 20 units in all. At 96 units per 25.4 mm that is
        // about 10.6 mm across and 5.3 mm down, more than the checks below ask for.
        pencere.MouseDown(nokta, Avalonia.Input.MouseButton.Left);
        pencere.MouseMove(nokta + new Avalonia.Point(20, 10));
        pencere.MouseMove(nokta + new Avalonia.Point(40, 20));
        pencere.MouseUp(nokta + new Avalonia.Point(40, 20), Avalonia.Input.MouseButton.Left);

        // The message gives both coordinates if the check fails.
        Assert.True(yazi.coordinate_left_mm > 5 && yazi.coordinate_top_mm > 2, yazi.coordinate_left_mm + " " + yazi.coordinate_top_mm);
        var sonra = (yazi.coordinate_left_mm, yazi.coordinate_top_mm);

        // The designer's undo and redo buttons.
        label.UndoCommand.Execute(null);
        // A single undo brings back the position from before the drag, so the whole drag is one
        // undo step.
        Assert.Equal(once, (yazi.coordinate_left_mm, yazi.coordinate_top_mm));
        label.RedoCommand.Execute(null);
        Assert.Equal(sonra, (yazi.coordinate_left_mm, yazi.coordinate_top_mm));
    }

    /// <summary>The element's menu, opened by a double tap on it.</summary>
    static async Task<cyrivio.vmContextMenu> Menusu(vmSingleContent icerik)
    {
        var (pencere, nokta) = await Kutusu(icerik);
        // Two press-and-release pairs at the same point make the double tap.
        for (int i = 0; i < 2; i++)
        {
            pencere.MouseDown(nokta, Avalonia.Input.MouseButton.Left);
            pencere.MouseUp(nokta, Avalonia.Input.MouseButton.Left);
        }
        Assert.True(await Programda.Bekle(() => LANTAFEN.UiUtils.TopmostDlg?.DataContext is cyrivio.vmContextMenu));
        return (cyrivio.vmContextMenu)LANTAFEN.UiUtils.TopmostDlg.DataContext;
    }

    /// <summary>Chooses the menu's entry of that text.</summary>
    static void Sec(cyrivio.vmContextMenu menu, enTorrizoWriting yazi) =>
        menu.OnItemClick(menu.gecerliListe.Single(m => m.HeaderText == PriroTo.clWritingTorrizo.ToYazi(yazi, Is3.Dil.klYazi.CurrentLang)));

    [AvaloniaFact]
    public async Task A_double_tap_on_a_text_opens_its_menu_whose_properties_open_the_text_editor_that_restyles_it()
    {
        await Programda.GirisYap(this);
        var label = Tasarla(await Osen(), enFieldDataSource.manual, "Fresh today", "4894220019272");
        var yazi = label.srvc_leaf_contents[0];
        Sec(await Menusu(yazi), enTorrizoWriting.common_arbitrary_props);

        // Waits until the editor window is up and its DataContext is set.
        Assert.True(await Programda.Bekle(() => LANTAFEN.UiUtils.TopmostDlg is wndConfigContent_Text { DataContext: not null }));
        var editor = (wndConfigContent_Text)LANTAFEN.UiUtils.TopmostDlg;
        // On this editor the first stepper is the font size.
        Avalonia.VisualTree.VisualExtensions.GetVisualDescendants(editor).OfType<ucNumberStepper>().First().Value = 14;
        editor.Close();
        // The font size is kept as the string "14" once the editor closes.
        Assert.Equal("14", yazi.arbitrary_props[LabelConstants.field_text_font_size]);
    }

    [AvaloniaFact]
    public async Task A_double_tap_on_an_element_offers_its_bounding_box_that_places_turns_flips_and_fades_it_on_the_label_and_in_print()
    {
        await Programda.GirisYap(this);
        var label = Tasarla(await Osen(), enFieldDataSource.manual, "Fresh today", "4894220019272");
        foreach (var icerik in label.srvc_leaf_contents)
        {
            Sec(await Menusu(icerik), enTorrizoWriting.BoundingBox);
            Assert.True(await Programda.Bekle(() => LANTAFEN.UiUtils.TopmostDlg is wndConfigContent_BoundingBox { DataContext: not null }));
            var kutu = (wndConfigContent_BoundingBox)LANTAFEN.UiUtils.TopmostDlg;
            // Its steppers (X, Y, width, height, rotation, opacity, margins) and its toggles (vertical and horizontal flip).
            var sanlar = Avalonia.VisualTree.VisualExtensions.GetVisualDescendants(kutu).OfType<ucNumberStepper>().ToList();
            (sanlar[0].Value, sanlar[1].Value, sanlar[2].Value, sanlar[4].Value, sanlar[5].Value) = (10, 5, 30, 90, 50);
            // The second toggle is the horizontal flip, which shows as a ScaleX of −1.
            Avalonia.VisualTree.VisualExtensions.GetVisualDescendants(kutu).OfType<Avalonia.Controls.Primitives.ToggleButton>().ElementAt(1).IsChecked = true;
            kutu.Close();

            var yer = icerik.ContainerBox;
            var ici = (Avalonia.Controls.Control)yer.ContentAsAvaControl;
            // The millimetres set in the box are compared through mm2dip with the element's Canvas
            // position and width.
            Assert.Equal(((double)LabelUnits.mm2dip(10m), (double)LabelUnits.mm2dip(5m), (double)LabelUnits.mm2dip(30m)), (Avalonia.Controls.Canvas.GetLeft(yer), Avalonia.Controls.Canvas.GetTop(yer), yer.Width));
            Assert.Equal((90d, .5, -1d), (((Avalonia.Media.RotateTransform)yer.RenderTransform).Angle, ici.Opacity, ((Avalonia.Media.ScaleTransform)ici.RenderTransform).ScaleX));
        }
        var pdf = new MemoryStream();
        // A single empty row renders one tag.
        Assert.True((await vmLabel.fnRender(pdf, label, [new()])).IsSuccess);
        // In print both are drawn turned a quarter and mirrored (0 -1 -1 0, scaled to points) at half opacity.
        Assert.Equal(2, Regex.Matches(Sayfasi(pdf.ToArray()), @"\S+ -\.75 -\.75 \S+ [\d.]+ [\d.]+ cm\s+/\w+ gs").Count);
        // The 50 % opacity is written as the fill alpha .498, that is 127/255 once it is stored in
        // 8 bits.
        Assert.Contains("<</ca .498", Encoding.Latin1.GetString(pdf.ToArray()));
    }

    [AvaloniaFact]
    public async Task Paper_settings_show_the_sheet_and_keep_landscape_roll_paper_margins_skipped_labels_copies_and_rotation()
    {
        await Programda.GirisYap(this);
        var label = (vmLabel)(await Osen()).InnerDesigner().DataContext;
        // The designer's paper settings button.
        var ayar = new wndPaperSettings(label);
        // The dialog is not awaited, so the test can work on the window while it is open.
        _ = ayar.ShowDialog();
        Assert.True(await Programda.Bekle(() => ayar.GetLogicalDescendants().OfType<RalleLio.WPF.Controls.NumberEditor>().Any()));
        var sanlar = ayar.GetLogicalDescendants().OfType<RalleLio.WPF.Controls.NumberEditor>().ToList();
        // Width, height, the four margins, the two gaps, labels in a row (52 mm ones), skipped ones, copies.
        Assert.Equal(new[] { 210m, 297m, 2, 2, 2, 2, 2, 2, 3, 0, 1 }, sanlar.Select(s => s.Value));

        // Landscape, roll paper, rotation.
        foreach (var tik in ayar.GetLogicalDescendants().OfType<Avalonia.Controls.CheckBox>().Take(3)) tik.IsChecked = true;
        // Steppers 2 to 5 are the four margins.
        for (int i = 2; i < 6; i++) sanlar[i].Value = 5;
        sanlar[9].Value = 2;
        sanlar[10].Value = 3;
        // The last button applies the settings and closes the dialog.
        ayar.GetLogicalDescendants().OfType<Avalonia.Controls.Button>().Last()
            .RaiseEvent(new Avalonia.Interactivity.RoutedEventArgs(Avalonia.Controls.Button.ClickEvent));

        Assert.True(await Programda.Bekle(() => LANTAFEN.UiUtils.TopmostDlg == null));
        var kagyz = label.Kagyz;
        Assert.Equal((true, 5m, 5m, 5m, 5m, 2), (kagyz.is_landscapePrinting, kagyz.mm_margin_left, kagyz.mm_margin_top, kagyz.mm_margin_right, kagyz.mm_margin_bottom, kagyz.bastanBosBirakilsinKacTanesi));
        Assert.Equal((true, true, 3), (kagyz.is_rollpaper, kagyz.is_rotateObjectsBy90Degrees, kagyz.nusgaSany));

        // Reopened and roll paper unticked, the sheet is as high as before.
        ayar = new wndPaperSettings(label);
        _ = ayar.ShowDialog();
        Assert.True(await Programda.Bekle(() => ayar.GetLogicalDescendants().OfType<Avalonia.Controls.CheckBox>().Any()));
        // The second checkbox is roll paper.
        ayar.GetLogicalDescendants().OfType<Avalonia.Controls.CheckBox>().ElementAt(1).IsChecked = false;
        ayar.GetLogicalDescendants().OfType<Avalonia.Controls.Button>().Last()
            .RaiseEvent(new Avalonia.Interactivity.RoutedEventArgs(Avalonia.Controls.Button.ClickEvent));
        Assert.True(await Programda.Bekle(() => LANTAFEN.UiUtils.TopmostDlg == null));
        // Width and height are still 210 and 297 although landscape is ticked, so the sizes stay
        // as portrait.
        Assert.Equal((false, 210m, 297m), (label.Kagyz.is_rollpaper, label.Kagyz.mm_en, label.Kagyz.mm_boy));
    }

    [AvaloniaFact]
    public async Task Select_standard_size_offers_the_paper_sizes_and_A5_sets_148_by_210()
    {
        await Programda.GirisYap(this);
        var ayar = new wndPaperSettings((vmLabel)(await Osen()).InnerDesigner().DataContext);
        _ = ayar.ShowDialog();
        Assert.True(await Programda.Bekle(() => ayar.GetLogicalDescendants().OfType<Avalonia.Controls.Button>().Any()));
        var kagyz = (vmPaper)ayar.DataContext;
        // The first button opens the standard sizes menu.
        ayar.GetLogicalDescendants().OfType<Avalonia.Controls.Button>().First()
            .RaiseEvent(new Avalonia.Interactivity.RoutedEventArgs(Avalonia.Controls.Button.ClickEvent));
        Assert.True(await Programda.Bekle(() => LANTAFEN.UiUtils.TopmostDlg?.DataContext is Obnero.Helper_AnaMenu.vmContextMenu));
        var menu = (Obnero.Helper_AnaMenu.vmContextMenu)LANTAFEN.UiUtils.TopmostDlg.DataContext;
        // Only A0 to A9 are offered, in that order.
        Assert.Equal(new[] { "A0", "A1", "A2", "A3", "A4", "A5", "A6", "A7", "A8", "A9" }, menu.gecerliListe.Select(i => i.hat));
        menu.fnTiklandiItem(menu.gecerliListe.Single(i => i.hat == "A5"));
        Assert.True(await Programda.Bekle(() => (kagyz.mm_en, kagyz.mm_boy) == (148m, 210m)));
    }

    [AvaloniaFact]
    public async Task A_text_file_read_for_an_SVG_element_is_refused_with_a_message_and_the_element_stays_as_it_was()
    {
        await Programda.GirisYap(this);
        var label = (vmLabel)(await Osen()).InnerDesigner().DataContext;
        label._Cocuk_Ekle_Bosunu("image_svg_simple");
        var svg = label.seciliTekIcerik;
        var once = svg.Data_LiteralOrAddress;
        var dosya = Path.Combine(Path.GetTempPath(), "svg_" + Guid.NewGuid().ToString("N") + ".svg");
        // The file has an .svg name but holds plain text.
        File.WriteAllText(dosya, "not a picture");
        await DosyaSecilen.Secilende(dosya, async () =>
        {
            var menu = await Menusu(svg);
            // Mesaji returns the text of the message the read ends in.
            Assert.Contains(PriroTo.clWritingTorrizo.ToYazi(enTorrizoWriting.parse_couldnt_read_file, Is3.Dil.klYazi.CurrentLang),
                await Programda.Mesaji(async () => { Sec(menu, enTorrizoWriting.action_do_readFromFile); await Programda.Bekle(() => LANTAFEN.UiUtils.TopmostDlg is cyrivio.MessageBox); }));
        });
        // The refused read leaves the element's data unchanged.
        Assert.Equal(once, svg.Data_LiteralOrAddress);
    }

    [AvaloniaFact]
    public async Task A_round_line_cap_chosen_in_the_shape_editor_is_kept_in_the_shape()
    {
        await Programda.GirisYap(this);
        var label = (vmLabel)(await Osen()).InnerDesigner().DataContext;
        label._Cocuk_Ekle_Bosunu("shape_rectangle");
        var sekil = label.seciliTekIcerik;
        Sec(await Menusu(sekil), enTorrizoWriting.common_arbitrary_props);
        Assert.True(await Programda.Bekle(() => LANTAFEN.UiUtils.TopmostDlg is wndConfigContent_Shape { DataContext: not null }));
        var editor = (wndConfigContent_Shape)LANTAFEN.UiUtils.TopmostDlg;

        // The line cap's first option is Round.
        var uclar = Avalonia.VisualTree.VisualExtensions.GetVisualDescendants(editor).OfType<ucSegmentedControl>().First();
        // The segmented control's choice is made through its inner ListBox.
        Avalonia.VisualTree.VisualExtensions.GetVisualDescendants(uclar).OfType<Avalonia.Controls.ListBox>().Single().SelectedIndex = 0;
        editor.Close();

        // The cap is kept as the string "round", and the drawn shape's StrokeLineCap is set to
        // match.
        Assert.Equal("round", sekil.arbitrary_props[LabelConstants.field_shape_stroke_line_cap]);
        Assert.Equal(Avalonia.Media.PenLineCap.Round, ((Avalonia.Controls.Shapes.Shape)sekil.ContainerBox.ContentAsAvaControl).StrokeLineCap);
    }

    [AvaloniaFact]
    public async Task The_templates_size_button_shows_the_tags_size()
    {
        await Programda.GirisYap(this);
        var label = (vmLabel)(await Osen()).InnerDesigner().DataContext;
        var kimlik = label.MainDesigner.FindLogicalAncestorOfType<ucKimlik>();

        // The size button is outside the designer: it has no ucLabelDesigner ancestor.
        Assert.Contains(kimlik.GetLogicalDescendants().OfType<Avalonia.Controls.Button>(),
            b => b.FindLogicalAncestorOfType<ucLabelDesigner>() == null && (b.Content as string) == label.srvc_canvas_size_summary);
    }

    [AvaloniaFact]
    public async Task A_picture_element_shows_a_picture_chosen_from_a_file_stretched_as_chosen_and_prints_it()
    {
        await Programda.GirisYap(this);
        var label = (vmLabel)(await Osen()).InnerDesigner().DataContext;
        label._Cocuk_Ekle_Bosunu("image_binary");
        var resim = label.seciliTekIcerik;
        var dosya = Path.Combine(Path.GetTempPath(), "resim_" + Guid.NewGuid().ToString("N") + ".png");
        // A blank 40 × 20 image written to the file.
        File.WriteAllBytes(dosya, ResimIsle.fnVerBoshResimBytes(40, 20));
        await DosyaSecilen.Secilende(dosya, async () =>
        {
            Sec(await Menusu(resim), enTorrizoWriting.action_do_readFromFile);
            // A pixel width of 40 shows that the picture was loaded from this file.
            Assert.True(await Programda.Bekle(() => (resim.ContainerBox.ContentAsAvaControl as Avalonia.Controls.Image)?.Source is Avalonia.Media.Imaging.Bitmap { PixelSize.Width: 40 }));
        });

        var menu = await Menusu(resim);
        Sec(menu, enTorrizoWriting.labelDesigner_stretch_titleItself);
        Sec(menu, enTorrizoWriting.Str_Fill);
        Assert.Equal(Avalonia.Media.Stretch.Fill, ((Avalonia.Controls.Image)resim.ContainerBox.ContentAsAvaControl).Stretch);

        var pdf = new MemoryStream();
        Assert.True((await vmLabel.fnRender(pdf, label, [new()])).IsSuccess);
        // An image object in the PDF shows the picture was printed.
        Assert.Contains("/Subtype /Image", System.Text.Encoding.ASCII.GetString(pdf.ToArray()));
    }
}
