/*
 * Builds this control's whole visual tree in code: a horizontal panel of square icon buttons, each
 * wrapped in a Badged and, for most of them, in a Grid cell. BuildLayout drives the work, and the
 * factory helpers below create, style and bind each piece. Visibility comes from two places:
 * one-way bindings to "Gorunurlik.<name>" on the DataContext, and the static OrtElz flags, which
 * are read once when the layout is built. Font sizes, badge counts and badge sizes bind to
 * OrtElzNonStatic.Instance, and tooltips come from TranslateExtension. Fonts are looked up in
 * application resources only when each element is created.
 */
using AvaCommon;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Notifications;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Styling;
using Is3.Controls;
using Is3.Converters;
using Is3.Islemler;
using Obnero.Ortak;
using System;

namespace Is3;

public partial class ucFatura_CircularButtons : UserControl
{
    /// <summary>
    /// Path mini-language data that Geometry.Parse turns into the icon for the normal-case QR
    /// button. Bad data makes Parse throw while the layout is being built.
    /// </summary>
    private const string QrCodeNormalGeometry = "M 2,2 H 8 V 8 H 2 Z         M 3.5,3.5 H 6.5 V 6.5 H 3.5 Z         M 4.5,4.5 H 5.5 V 5.5 H 4.5 Z         M 14,2 H 20 V 8 H 14 Z         M 15.5,3.5 H 18.5 V 6.5 H 15.5 Z         M 16.5,4.5 H 17.5 V 5.5 H 16.5 Z         M 2,14 H 8 V 20 H 2 Z         M 3.5,15.5 H 6.5 V 18.5 H 3.5 Z         M 4.5,16.5 H 5.5 V 17.5 H 4.5 Z         M 10,2 H 12 V 4 H 10 Z         M 10,6 H 12 V 8 H 10 Z           M 2,10 H 4 V 12 H 2 Z         M 6,10 H 8 V 12 H 6 Z         M 16,10.5 A 5.5,5.5 0 1 1 15.99,10.5 Z         M 15,12 H 17 V 15 H 20 V 17 H 17 V 20 H 15 V 17 H 12 V 15 H 15 Z";

    /// <summary>
    /// Path data for the preview QR button. It shares its leading figures with QrCodeNormalGeometry
    /// and differs only in its last figures.
    /// </summary>
    private const string QrCodePreviewGeometry = "M 2,2 H 8 V 8 H 2 Z         M 3.5,3.5 H 6.5 V 6.5 H 3.5 Z         M 4.5,4.5 H 5.5 V 5.5 H 4.5 Z         M 14,2 H 20 V 8 H 14 Z         M 15.5,3.5 H 18.5 V 6.5 H 15.5 Z         M 16.5,4.5 H 17.5 V 5.5 H 16.5 Z         M 2,14 H 8 V 20 H 2 Z         M 3.5,15.5 H 6.5 V 18.5 H 3.5 Z         M 4.5,16.5 H 5.5 V 17.5 H 4.5 Z         M 10,2 H 12 V 4 H 10 Z         M 10,6 H 12 V 8 H 10 Z         M 2,10 H 4 V 12 H 2 Z         M 6,10 H 8 V 12 H 6 Z         M 15,11 A 4.5,4.5 0 1 1 14.99,11 Z         M 15,13 A 2.5,2.5 0 1 1 14.99,13 Z         M 18,18 L 22,22 L 20.5,23.5 L 16.5,19.5 Z";

    /// <summary>
    /// Buttons appear in the order they are added to the panel. Its Content is replaced outright,
    /// so calling this again discards the earlier tree and all its bindings.
    /// </summary>
    private void BuildLayout()
    {
        // ClipToBounds hides the parts of the buttons that their negative margins push past the
        // panel's edge.
        var panel = new TorrizoHorizontalGrid { ClipToBounds = true };
        // Both styles sit on the panel, so they reach every Button and Badged below it. Values set
        // locally on a control, such as the FontSize binding in CreateIconButton, take precedence
        // over these setters.
        panel.Styles.Add(CreateButtonStyle());
        panel.Styles.Add(CreateBadgedStyle());

        var addButton = CreateIconButton(btn_Ekle_Click, enYazilar.action_do_saveNewItem, "FontEntypo", IkonFont.ep_plus, "FontSize_BigButtons");
        addButton.HorizontalContentAlignment = HorizontalAlignment.Center;
        addButton.VerticalContentAlignment = VerticalAlignment.Center;
        // GetResourceObservable follows the resource through the button's tree. The accent brush
        // therefore resolves once the button is attached and changes whenever that resource
        // changes.
        addButton.Bind(TemplatedControl.ForegroundProperty, addButton.GetResourceObservable("MahApps.Brushes.Accent"));
        // The add button carries no badge text. Its only visibility rule is the "Gorunurlik.Ekle"
        // binding on its cell.
        panel.Children.Add(CreateBoundCell(new Badged { Content = addButton }, "Ekle"));

        // A Full-mode cell shows only when OrtElz.IsAppMode_Full was true at build time. Its
        // Badged must also be visible through its Gorunurlik binding, so both conditions have to
        // hold.
        panel.Children.Add(CreateFullModeCell(CreateBoundBadged(CreateCommandColorButton(), "BuyrukRenki")));

        var printBadged = CreateBoundBadged(CreateIconButton(btn_PrintKopyaSayisi_Click, enYazilar.UI_Frm_Fat_printCekNumberOfCopies, "FontEntypo", IkonFont.ep_print), "PrintKopyaSayisi");
        // The badge shows "PrintKopyaSayisi" from the DataContext, while visibility still comes
        // from "Gorunurlik.PrintKopyaSayisi".
        printBadged.Bind(Badged.BadgeProperty, new Binding("PrintKopyaSayisi") { Mode = BindingMode.OneWay });
        panel.Children.Add(CreateFullModeCell(printBadged));

        panel.Children.Add(CreateFullModeCell(CreateBoundBadged(CreateSummaryPrintButton(), "JemlapCapEt")));

        panel.Children.Add(CreateFullModeCell(CreateBoundBadged(
            CreateIconButton(Tiklandi_BekleyenFatura_Upload, enYazilar.UI_Frm_Fat_yygnalanFaktura_upload, "FontAwesome", IkonFont.fas_upload), "BekleyenFatura_Upload")));

        var pendingDownloadBadged = CreateBoundBadged(
            CreateIconButton(Tiklandi_BekleyenFatura_Download, enYazilar.UI_Frm_Fat_yygnalanFaktura_search, "FontAwesome", IkonFont.fas_download), "BekleyenFatura_Download");
        // This badge count comes from the shared instance, not from the DataContext, so it doesn't
        // change when the DataContext does.
        pendingDownloadBadged.Bind(Badged.BadgeProperty, CreateInstanceBinding("Count_Fat_Bekleyen"));
        panel.Children.Add(CreateFullModeCell(pendingDownloadBadged));

        var diffButton = CreateIconButton(Tiklandi_DiffFaturayi, enYazilar.UI_Frm_Fat_diffEtTapylanBilenShuwagtkyny, "FontAwesome", IkonFont.fas_file_invoice);
        // The orange brush is a fixed local value, so it overrides any Foreground the theme or
        // style would give.
        diffButton.Foreground = Brushes.Orange;
        panel.Children.Add(CreateFullModeCell(CreateBoundBadged(diffButton, "DiffFaturayi")));

        var draftUploadButton = CreateIconButton(btnGaralama_Upload_Click, enYazilar.UI_Frm_Fat_garalamaFaktura_upload, "FontEntypo", IkonFont.ep_upload);
        draftUploadButton.Foreground = Brushes.Orange;
        // Here the visibility binding sits on the Grid cell, not on the Badged, and the cell shows
        // regardless of app mode.
        panel.Children.Add(CreateBoundCell(new Badged { Content = draftUploadButton }, "Garalama_Upload"));

        var draftDownloadButton = CreateIconButton(btnGaralama_Download_Click, enYazilar.UI_Frm_Fat_garalamaFaktura_search, "FontEntypo", IkonFont.ep_download);
        BindBrush(draftDownloadButton, TemplatedControl.ForegroundProperty, RenkCevirici.BrGreen);
        var draftDownloadBadged = new Badged { Content = draftDownloadButton };
        // As with the pending download badge, the draft count is read from
        // OrtElzNonStatic.Instance.
        draftDownloadBadged.Bind(Badged.BadgeProperty, CreateInstanceBinding("Count_Fat_Garalama"));
        panel.Children.Add(CreateBoundCell(draftDownloadBadged, "Garalama_Download"));

        var shortcutsButton = CreateIconButton(Tiklandi_UrunKisayollar, enYazilar.UI_Frm_Fat_kopUlanylyanHarytlaryGozle, "FontEntypo", IkonFont.ep_forward);
        BindBrush(shortcutsButton, TemplatedControl.ForegroundProperty, RenkCevirici.BrBlue);
        // CreateIconBadged puts a second FontAwesome glyph in the badge slot, drawn beside the
        // main icon.
        panel.Children.Add(CreateBoundCell(CreateIconBadged(shortcutsButton, IkonFont.fas_angle_double_up), "UrunKisayollar"));

        var searchInInvoiceButton = CreateIconButton(Tiklandi_FaturaUrunleriIcindeAramaYap, enYazilar.UI_Frm_Fat_gozleShuFakturanynHarytlarynda, "FontAwesome", IkonFont.fas_search_location);
        BindBrush(searchInInvoiceButton, TemplatedControl.ForegroundProperty, RenkCevirici.BrBlue);
        panel.Children.Add(CreateBoundCell(CreateIconBadged(searchInInvoiceButton, IkonFont.fas_receipt), "FaturaUrunleriIcindeArama"));

        var recipeDraftsButton = CreateIconButton(Tiklandi_ResepteGoreGaralamalar, enYazilar.UI_Frm_Fat_harydynDuzumineGoraGaralamalarEmeleGetir, "FontAwesome", IkonFont.fas_list);
        BindBrush(recipeDraftsButton, TemplatedControl.ForegroundProperty, RenkCevirici.BrGreen);
        panel.Children.Add(CreateFullModeCell(CreateBoundBadged(recipeDraftsButton, "ResepteGoreGaralamalar")));

        var productLookupButton = CreateIconButton(tiklandi_gozle_haryt, enYazilar.UI_Frm_Fat_gozleHaryt, "FontEntypo", IkonFont.ep_dropbox);
        BindBrush(productLookupButton, TemplatedControl.ForegroundProperty, RenkCevirici.BrBlue);
        panel.Children.Add(CreateBoundCell(CreateIconBadged(productLookupButton, IkonFont.fas_search), "GozleHaryt"));

        var customerLookupButton = CreateIconButton(tiklandi_gozle_musderi, enYazilar.UI_Frm_Fat_gozleMusderi, "FontAwesome", IkonFont.fas_user);
        BindBrush(customerLookupButton, TemplatedControl.ForegroundProperty, RenkCevirici.BrBlue);
        panel.Children.Add(CreateBoundCell(CreateIconBadged(customerLookupButton, IkonFont.fas_search), "GozleMusderi"));

        var ledgerLookupButton = CreateIconButton(tiklandi_gozle_depder, enYazilar.UI_Frm_Fat_gozleDepder, "FontAwesome", IkonFont.fas_book);
        BindBrush(ledgerLookupButton, TemplatedControl.ForegroundProperty, RenkCevirici.BrBlue);
        panel.Children.Add(CreateBoundCell(CreateIconBadged(ledgerLookupButton, IkonFont.fas_search), "GozleDepder"));

        var invoiceTypeLookupButton = CreateIconButton(tiklandi_gozle_gornushFaktura, enYazilar.UI_Frm_Fat_gozleGornushFaktura, "FontAwesome", IkonFont.fas_cog);
        BindBrush(invoiceTypeLookupButton, TemplatedControl.ForegroundProperty, RenkCevirici.BrBlue);
        var invoiceTypeBadged = CreateIconBadged(invoiceTypeLookupButton, IkonFont.fas_search);
        // The visibility binding is added after CreateIconBadged because that helper binds
        // nothing. Inside a Full-mode cell this works like CreateBoundBadged.
        invoiceTypeBadged.Bind(IsVisibleProperty, CreateVisibilityBinding("GozleGornushFaktura"));
        panel.Children.Add(CreateFullModeCell(invoiceTypeBadged));

        var paymentTypeLookupButton = CreateIconButton(tiklandi_gozle_tolegGornushini, enYazilar.UI_Frm_Fat_gozleTolegGornushFat, "FontAwesome", IkonFont.fas_money_bill);
        BindBrush(paymentTypeLookupButton, TemplatedControl.ForegroundProperty, RenkCevirici.BrBlue);
        var paymentTypeBadged = CreateIconBadged(paymentTypeLookupButton, IkonFont.fas_search);
        paymentTypeBadged.Bind(IsVisibleProperty, CreateVisibilityBinding("GozleTolegGornushini"));
        panel.Children.Add(CreateFullModeCell(paymentTypeBadged));

        var smsButton = CreateIconButton(tiklandi_sendSmsToThese, enYazilar.transaction_option_sendSmsToThese, "FontAwesome", IkonFont.fas_sms);
        BindBrush(smsButton, TemplatedControl.ForegroundProperty, RenkCevirici.BrBlue);
        // Visibility is the fixed OrtElz.isMobileApp value inside a Full-mode cell, so the SMS
        // button shows only when both flags were true at build time.
        panel.Children.Add(CreateFullModeCell(new Badged { IsVisible = OrtElz.isMobileApp, Content = smsButton }));

        // The QR buttons use Shape paths instead of font glyphs, so the style's FontSize and
        // FontFamily setters have no effect on them.
        panel.Children.Add(CreateBoundCell(new Badged
        {
            Content = CreateQrCodeButton(clicked_fromQrCode_useForNormalCase, enYazilar.common_barcode_generally, QrCodeNormalGeometry)
        }, "FromQrCode_NormalCase"));

        panel.Children.Add(CreateBoundCell(new Badged
        {
            Content = CreateQrCodeButton(clicked_fromQrCode_useForPreview, enYazilar.UI_Frm_Fat_kalemIshlemi_gosterOzlerini, QrCodePreviewGeometry)
        }, "FromQrCode_Preview"));

        Content = panel;
    }

    /// <summary>
    /// The style's FontSize binding only matters for buttons without their own FontSize binding.
    /// Those are the command color, summary print and QR buttons.
    /// </summary>
    private static Style CreateButtonStyle()
    {
        var style = new Style(x => x.OfType<Button>());
        style.Setters.Add(new Setter(TemplatedControl.BackgroundProperty, Brushes.FloralWhite));
        style.Setters.Add(new Setter(WidthProperty, 60d));
        style.Setters.Add(new Setter(HeightProperty, 60d));
        // A margin of -3 lets each 60x60 button spread 3 units past its slot on every side.
        style.Setters.Add(new Setter(MarginProperty, new Thickness(-3)));
        style.Setters.Add(new Setter(VerticalAlignmentProperty, VerticalAlignment.Center));
        style.Setters.Add(new Setter(HorizontalAlignmentProperty, HorizontalAlignment.Center));
        style.Setters.Add(new Setter(ContentControl.VerticalContentAlignmentProperty, VerticalAlignment.Center));
        style.Setters.Add(new Setter(ContentControl.HorizontalContentAlignmentProperty, HorizontalAlignment.Center));
        style.Setters.Add(new Setter(TemplatedControl.FontSizeProperty, CreateInstanceBinding("FontSize_Buttons")));
        // The font is looked up once, when the style is created. If the resource is missing, the
        // setter holds null.
        style.Setters.Add(new Setter(TemplatedControl.FontFamilyProperty, FindStaticResource("FontEntypo")));
        return style;
    }

    /// <summary>
    /// Badge size binds to FaturaButton_EnBoy on the shared instance and is capped at 80 by
    /// MaxWidth and MaxHeight. A bound value of 100, for example, still draws at 80.
    /// </summary>
    private static Style CreateBadgedStyle()
    {
        var style = new Style(x => x.OfType<Badged>());
        // The extra right margin is on the same side as the badge, which BadgePosition.Right
        // places on the right.
        style.Setters.Add(new Setter(MarginProperty, new Thickness(3, 3, 9, 3)));
        style.Setters.Add(new Setter(MaxWidthProperty, 80d));
        style.Setters.Add(new Setter(MaxHeightProperty, 80d));
        style.Setters.Add(new Setter(Badged.BadgePositionProperty, BadgePosition.Right));
        style.Setters.Add(new Setter(WidthProperty, new Binding("FaturaButton_EnBoy") { Source = OrtElzNonStatic.Instance }));
        style.Setters.Add(new Setter(HeightProperty, new Binding("FaturaButton_EnBoy") { Source = OrtElzNonStatic.Instance }));
        return style;
    }

    /// <summary>
    /// The button's face is a Grid filled with the color of the current item's "sluj_buyruk_rengi"
    /// value. The stretch alignments make that Grid fill the button apart from its 3-unit margin.
    /// </summary>
    private Button CreateCommandColorButton()
    {
        var button = new Button
        {
            HorizontalContentAlignment = HorizontalAlignment.Stretch,
            VerticalContentAlignment = VerticalAlignment.Stretch
        };
        button.Click += Tiklandi_BuyrukRenki;
        SetTranslated(button, ToolTip.TipProperty, enYazilar.UI_Frm_Fat_buyrukRenkiHarytTayynlamakUcin);

        var colorGrid = new Grid
        {
            Margin = new Thickness(3),
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalAlignment = VerticalAlignment.Stretch
        };
        // The path starts at "gecerliObje" on the DataContext. The converter is whatever the
        // markup extension's ProvideValue returns, cast to IValueConverter, and the cast throws if
        // the result is anything else.
        colorGrid.Bind(Panel.BackgroundProperty, new Binding("gecerliObje.sluj_buyruk_rengi")
        {
            Mode = BindingMode.OneWay,
            Converter = (IValueConverter)new UrunHazirlaBuyrugu_RenkCevirici().ProvideValue(null)
        });
        button.Content = colorGrid;
        return button;
    }

    /// <summary>
    /// Draws a stacked icon: two orange printers, a down arrow, then a green printer. A Viewbox
    /// scales the stack to fit inside the 60x60 button.
    /// </summary>
    private Button CreateSummaryPrintButton()
    {
        var button = new Button { Padding = new Thickness(3) };
        button.Click += Tiklandi_JemlapCapEt;

        // The tooltip is a vertical stack of four TextBlocks: the translated total text, ".", " ",
        // and the translated print text.
        var toolTip = new TorrizoVerticalGrid();
        var totalText = new TextBlock();
        SetTranslated(totalText, TextBlock.TextProperty, enYazilar.totalMoney_generallyTotalMoney);
        toolTip.Children.Add(totalText);
        toolTip.Children.Add(new TextBlock { Text = "." });
        toolTip.Children.Add(new TextBlock { Text = " " });
        var printText = new TextBlock();
        SetTranslated(printText, TextBlock.TextProperty, enYazilar.action_do_print);
        toolTip.Children.Add(printText);
        ToolTip.SetTip(button, toolTip);

        var icons = new TorrizoVerticalGrid();
        // TextElement.FontFamily is inherited by the TextBlocks in the stack. If the resource is
        // missing or isn't a FontFamily, they keep whatever font they inherit.
        if (FindStaticResource("FontEntypo") is FontFamily entypo)
        {
            TextElement.SetFontFamily(icons, entypo);
        }

        var printerRow = new TorrizoHorizontalGrid();
        // The orange foreground is set as an attached inherited value on the row, so both printer
        // glyphs pick it up.
        TextElement.SetForeground(printerRow, Brushes.Orange);
        printerRow.Children.Add(new TextBlock { Text = IkonFont.ep_print });
        printerRow.Children.Add(new TextBlock { Text = " " });
        printerRow.Children.Add(new TextBlock { Text = IkonFont.ep_print });
        icons.Children.Add(printerRow);

        icons.Children.Add(new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, Text = IkonFont.ep_arrow_down });

        var resultIcon = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, Text = IkonFont.ep_print };
        BindBrush(resultIcon, TextBlock.ForegroundProperty, RenkCevirici.BrGreen);
        icons.Children.Add(resultIcon);

        button.Content = new Viewbox
        {
            StretchDirection = StretchDirection.DownOnly,
            Child = icons
        };
        return button;
    }

    /// <summary>
    /// Uniform stretch scales the parsed geometry to fill the space left inside the 10-unit
    /// padding, keeping its aspect ratio.
    /// </summary>
    private static Button CreateQrCodeButton(EventHandler<RoutedEventArgs> onClick, enYazilar toolTip, string geometry)
    {
        var button = new Button();
        button.Click += onClick;
        SetTranslated(button, ToolTip.TipProperty, toolTip);
        button.Padding = new Thickness(10);
        button.Content = new Avalonia.Controls.Shapes.Path
        {
            Data = Geometry.Parse(geometry),
            Fill = Brushes.Black,
            Stretch = Stretch.Uniform
        };
        return button;
    }

    /// <summary>
    /// Content is the icon string, so the glyph depends on the font found under fontKey. FontSize
    /// binds to a property of the shared instance, "FontSize_Buttons" unless fontSizePath gives
    /// another, as the add button does.
    /// </summary>
    private static Button CreateIconButton(EventHandler<RoutedEventArgs> onClick, enYazilar toolTip, string fontKey, string icon, string fontSizePath = "FontSize_Buttons")
    {
        var button = new Button();
        button.Click += onClick;
        SetTranslated(button, ToolTip.TipProperty, toolTip);
        button.Bind(TemplatedControl.FontSizeProperty, CreateInstanceBinding(fontSizePath));
        SetFontFamily(button, fontKey);
        button.Content = icon;
        return button;
    }

    /// <summary>
    /// Visibility follows "Gorunurlik.&lt;visibilityName&gt;", so for example "DiffFaturayi" binds
    /// to "Gorunurlik.DiffFaturayi".
    /// </summary>
    private static Badged CreateBoundBadged(Control content, string visibilityName)
    {
        var badged = new Badged();
        badged.Bind(IsVisibleProperty, CreateVisibilityBinding(visibilityName));
        badged.Content = content;
        return badged;
    }

    /// <summary>
    /// The badge glyph always uses FontAwesome, set on the Badged itself, while the content button
    /// keeps its own font.
    /// </summary>
    private static Badged CreateIconBadged(Control content, string badgeIcon)
    {
        var badged = new Badged();
        SetFontFamily(badged, "FontAwesome");
        badged.Badge = badgeIcon;
        badged.Content = content;
        return badged;
    }

    /// <summary>
    /// Unlike CreateBoundBadged, the visibility binding goes on the outer Grid, so the Badged can
    /// keep its own IsVisible value or binding.
    /// </summary>
    private static Grid CreateBoundCell(Badged badged, string visibilityName)
    {
        var grid = new Grid();
        grid.Bind(IsVisibleProperty, CreateVisibilityBinding(visibilityName));
        grid.Children.Add(badged);
        return grid;
    }

    /// <summary>
    /// The mode flag is copied once at construction. If OrtElz.IsAppMode_Full changes later, these
    /// cells don't follow it.
    /// </summary>
    private static Grid CreateFullModeCell(Badged badged)
    {
        var grid = new Grid { IsVisible = OrtElz.IsAppMode_Full };
        grid.Children.Add(badged);
        return grid;
    }

    private static Binding CreateVisibilityBinding(string name)
    {
        // The path is relative to the DataContext, so these cells depend on a DataContext that
        // exposes a Gorunurlik object.
        return new Binding("Gorunurlik." + name) { Mode = BindingMode.OneWay };
    }

    private static Binding CreateInstanceBinding(string path)
    {
        // A fixed Source makes the binding ignore the DataContext and always read from
        // OrtElzNonStatic.Instance.
        return new Binding(path) { Source = OrtElzNonStatic.Instance, Mode = BindingMode.OneWay };
    }

    private static void BindBrush(Control control, AvaloniaProperty property, object brush)
    {
        // A Binding with a Source but no path resolves to the source object itself, so the
        // property receives the brush as its value.
        control.Bind(property, new Binding { Source = brush });
    }

    private static void SetTranslated(Control control, AvaloniaProperty property, enYazilar key)
    {
        // ProvideValue is called without a service provider. The result is bound when it is a
        // binding and set directly otherwise, so both kinds of return value work.
        object value = new TranslateExtension(key).ProvideValue(null);
        if (value is BindingBase binding)
        {
            control.Bind(property, binding);
        }
        else
        {
            control.SetValue(property, value);
        }
    }

    private static void SetFontFamily(TemplatedControl control, string key)
    {
        // When the lookup fails or returns something other than a FontFamily, the control keeps
        // the font it already gets from styles or inheritance.
        if (FindStaticResource(key) is FontFamily font)
        {
            control.FontFamily = font;
        }
    }

    /// <summary>
    /// Returns null when there is no current Application or when no resource has the given key.
    /// Callers check the type before using the result, except the style's FontFamily setter.
    /// </summary>
    private static object FindStaticResource(string key)
    {
        object value = null;
        Application.Current?.TryFindResource(key, out value);
        return value;
    }
}
