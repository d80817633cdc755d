/*
 * Builds the whole cash-transaction view in code: a bordered root grid with a horizontal toolbar
 * row on top and a vertically scrolling list of field sections below. Bindings without an explicit
 * source resolve against the control's DataContext (`IsSelectionMode`, `IsEditable`,
 * `CurrentItem`). `SharedBinding` bindings read from the `OrtElzNonStatic.Instance` singleton
 * instead. Each section builder returns a detached `Border` or `ScrollViewer` that `BuildLayout`
 * or `BuildDetails` adds in display order. Small static helpers create the repeated currency
 * labels, number editors and bordered boxes, and apply translated values that may be either
 * bindings or plain objects.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Is3.Controls;
using Is3.Converters;
using Is3.Islemler;
using Obnero.Ortak;
using RalleLio.WPF.Controls;

namespace Is3;

public partial class ucKasa : UserControl
{
  /// <summary>
  /// Must run before the view is shown, since it replaces `Content` and creates every child control
  /// and binding from scratch.
  /// </summary>
  private void BuildLayout()
  {
    VerticalContentAlignment = VerticalAlignment.Center;
    HorizontalContentAlignment = HorizontalAlignment.Center;

    var frame = new Border
    {
      Margin = new Thickness(3),
      VerticalAlignment = VerticalAlignment.Stretch,
      HorizontalAlignment = HorizontalAlignment.Stretch
    };
    frame.Classes.Add("yokGuzelBorder");
    Content = frame;

    var rootGrid = new Grid();
    frame.Child = rootGrid;
    // The minimum and maximum widths follow the shared singleton one-way, so a change to the
    // generic column width there resizes the whole view.
    rootGrid.Bind(Layoutable.MinWidthProperty, SharedBinding("GenericColumnMinWidth", BindingMode.OneWay));
    var maxWidth = SharedBinding("GenericColumnFullWidth", BindingMode.OneWay);
    // The converter comes from a markup extension's `ProvideValue`, so it is cast to
    // `IValueConverter`. It receives the string "60" as its parameter.
    maxWidth.Converter = (IValueConverter)new UssuneGoshCevirici().ProvideValue(null!);
    maxWidth.ConverterParameter = "60";
    rootGrid.Bind(Layoutable.MaxWidthProperty, maxWidth);
    // Row 0 is `Auto`, so it collapses to zero height whenever the toolbar is hidden. Row 1 (`*`)
    // gives the details scroller all remaining height.
    rootGrid.RowDefinitions = new RowDefinitions("Auto,*");

    rootGrid.Children.Add(BuildToolbar());
    rootGrid.Children.Add(BuildDetails());
  }

  private ScrollViewer BuildToolbar()
  {
    var toolbar = new ScrollViewer
    {
      VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
      HorizontalScrollBarVisibility = ScrollBarVisibility.Auto
    };
    Grid.SetRow(toolbar, 0);
    // The toolbar is visible only while `IsSelectionMode` is false; `BoolConverters.Not` inverts
    // the flag.
    toolbar.Bind(IsVisibleProperty, new Binding("IsSelectionMode") { Converter = BoolConverters.Not });
    toolbar.Margin = new Thickness(3);

    var buttons = new TorrizoHorizontalGrid();
    toolbar.Content = buttons;

    // This style matches every `Button` in the toolbar grid's subtree, including those wrapped in
    // `Badged`. A value set locally on a button, such as the font family or foreground below,
    // takes priority over these setters.
    var buttonStyle = new Style(x => x.OfType<Button>());
    buttonStyle.Setters.Add(new Setter(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(0xFFFFFAF0)));
    buttonStyle.Setters.Add(new Setter(Layoutable.WidthProperty, 60.0));
    buttonStyle.Setters.Add(new Setter(Layoutable.HeightProperty, 60.0));
    buttonStyle.Setters.Add(new Setter(Layoutable.MarginProperty, new Thickness(-3)));
    buttonStyle.Setters.Add(new Setter(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center));
    buttonStyle.Setters.Add(new Setter(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center));
    buttonStyle.Setters.Add(new Setter(ContentControl.VerticalContentAlignmentProperty, VerticalAlignment.Center));
    buttonStyle.Setters.Add(new Setter(ContentControl.HorizontalContentAlignmentProperty, HorizontalAlignment.Center));
    // A setter whose value is a binding keeps the font size tied to the shared `ToolbarFontSize`
    // instead of copying it once.
    buttonStyle.Setters.Add(new Setter(TemplatedControl.FontSizeProperty, SharedBinding("ToolbarFontSize", BindingMode.OneWay)));
    buttonStyle.Setters.Add(new Setter(TemplatedControl.FontFamilyProperty, StaticResource("FontEntypo")));
    buttons.Styles.Add(buttonStyle);

    var badgeStyle = new Style(x => x.OfType<Badged>());
    badgeStyle.Setters.Add(new Setter(Layoutable.MarginProperty, new Thickness(3, 3, 9, 3)));
    badgeStyle.Setters.Add(new Setter(Layoutable.MaxWidthProperty, 80.0));
    badgeStyle.Setters.Add(new Setter(Layoutable.MaxHeightProperty, 80.0));
    // Badge width and height follow the shared `ToolbarButtonSize`, but the `MaxWidth` and
    // `MaxHeight` setters above cap both at 80.
    badgeStyle.Setters.Add(new Setter(Layoutable.WidthProperty, SharedBinding("ToolbarButtonSize")));
    badgeStyle.Setters.Add(new Setter(Layoutable.HeightProperty, SharedBinding("ToolbarButtonSize")));
    buttons.Styles.Add(badgeStyle);

    var addButton = new Button();
    addButton.Click += btn_Ekle_Click;
    SetTranslated(addButton, ToolTip.TipProperty, new TranslateExtension(enYazilar.action_do_saveNewItem).ProvideValue(null!));
    // This local binding overrides the style's `ToolbarFontSize`, so only the add button uses
    // `ToolbarAddFontSize`.
    addButton.Bind(TemplatedControl.FontSizeProperty, SharedBinding("ToolbarAddFontSize", BindingMode.OneWay));
    addButton.Content = IkonFont.ep_plus;
    addButton.HorizontalContentAlignment = HorizontalAlignment.Center;
    addButton.VerticalContentAlignment = VerticalAlignment.Center;
    // `GetResourceObservable` keeps the foreground following the resource, so a theme change
    // updates it.
    addButton.Bind(TemplatedControl.ForegroundProperty, addButton.GetResourceObservable("ZalsafenAccentBrush"));
    buttons.Children.Add(new Badged { Content = addButton });

    var pendingUploadButton = new Button();
    pendingUploadButton.Click += btn_BekleyenFaturaUpload_Click;
    // Setting this locally replaces the style's `FontEntypo` font, because the `fas_` glyph needs
    // the `FontAwesome` font.
    pendingUploadButton.FontFamily = (FontFamily)StaticResource("FontAwesome");
    pendingUploadButton.Content = IkonFont.fas_upload;
    SetTranslated(pendingUploadButton, ToolTip.TipProperty, new TranslateExtension(enYazilar.UI_Frm_Kasa_yygnalanUpload).ProvideValue(null!));
    buttons.Children.Add(new Badged { Content = pendingUploadButton });

    var pendingDownloadBadge = new Badged();
    // Only the two download buttons carry a counter. Each badge reads its count one-way from the
    // shared singleton.
    pendingDownloadBadge.Bind(Badged.BadgeProperty, SharedBinding("Count_Kasa_Bekleyen", BindingMode.OneWay));
    var pendingDownloadButton = new Button();
    pendingDownloadButton.Click += btn_BekleyenFaturaDownload_Click;
    pendingDownloadButton.FontFamily = (FontFamily)StaticResource("FontAwesome");
    pendingDownloadButton.Content = IkonFont.fas_download;
    SetTranslated(pendingDownloadButton, ToolTip.TipProperty, new TranslateExtension(enYazilar.UI_Frm_Kasa_yygnalanSearch).ProvideValue(null!));
    pendingDownloadBadge.Content = pendingDownloadButton;
    buttons.Children.Add(pendingDownloadBadge);

    var draftUploadButton = new Button();
    draftUploadButton.Click += btn_GaralamaFaturaUpload_Click;
    draftUploadButton.Content = IkonFont.ep_upload;
    draftUploadButton.Foreground = new ImmutableSolidColorBrush(0xFFFFA500);
    SetTranslated(draftUploadButton, ToolTip.TipProperty, new TranslateExtension(enYazilar.UI_Frm_Kasa_garalamaUpload).ProvideValue(null!));
    buttons.Children.Add(new Badged { Content = draftUploadButton });

    var draftDownloadBadge = new Badged();
    draftDownloadBadge.Bind(Badged.BadgeProperty, SharedBinding("Count_Kasa_Garalama", BindingMode.OneWay));
    var draftDownloadButton = new Button();
    draftDownloadButton.Click += btn_GaralamaFaturaDownload_Click;
    draftDownloadButton.Content = IkonFont.ep_download;
    draftDownloadButton.Bind(TemplatedControl.ForegroundProperty, BrushBinding(RenkCevirici.BrGreen));
    SetTranslated(draftDownloadButton, ToolTip.TipProperty, new TranslateExtension(enYazilar.UI_Frm_Kasa_garalamaSearch).ProvideValue(null!));
    draftDownloadBadge.Content = draftDownloadButton;
    buttons.Children.Add(draftDownloadBadge);

    // Both flags are read once, when the view is built, and are not bound. The SMS button
    // therefore shows only if both the holder and the badge flags were true at that moment.
    var smsHolder = new Grid { IsVisible = OrtElz.isMobileApp };
    var smsBadge = new Badged { IsVisible = OrtElz.IsAppMode_Full };
    var smsButton = new Button();
    smsButton.Click += tiklandi_sendSmsToThese;
    smsButton.FontFamily = (FontFamily)StaticResource("FontAwesome");
    smsButton.Content = IkonFont.fas_sms;
    smsButton.Bind(TemplatedControl.ForegroundProperty, BrushBinding(RenkCevirici.BrBlue));
    SetTranslated(smsButton, ToolTip.TipProperty, new TranslateExtension(enYazilar.transaction_option_sendSmsToThese).ProvideValue(null!));
    smsBadge.Content = smsButton;
    smsHolder.Children.Add(smsBadge);
    buttons.Children.Add(smsHolder);

    return toolbar;
  }

  private ScrollViewer BuildDetails()
  {
    var scroller = new ScrollViewer
    {
      VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
      HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled
    };
    Grid.SetRow(scroller, 1);

    // Fields stack vertically inside the scroller, which scrolls only vertically, so each section
    // is laid out at the available width.
    var fields = new TorrizoVerticalGrid { Margin = new Thickness(0, 3, 20, 0) };
    scroller.Content = fields;

    var statusSection = NewBorder("guzelBorder");
    var statusInfo = new bskUc_FatKasa_IsYanlisInfo();
    // The status control receives the whole `CurrentItem` object one-way, not a single property of
    // it.
    statusInfo.Bind(bskUc_FatKasa_IsYanlisInfo.buObjeProperty, new Binding("CurrentItem", BindingMode.OneWay));
    statusSection.Child = statusInfo;
    fields.Children.Add(statusSection);

    fields.Children.Add(BuildDateSection());
    fields.Children.Add(BuildTransactionTypeSection());
    fields.Children.Add(BuildSubTypeSection());
    // The same selector builder is used four times. Each call differs only in its visibility flag,
    // its search kind, its label path and the id path it writes back.
    fields.Children.Add(BuildSelector("CurrentItem.ShowAccountFrom", neAraniyor.Hesap, "CurrentItem.AccountFromLabel", "CurrentItem.id_defter1"));
    fields.Children.Add(BuildSelector("CurrentItem.ShowAccountTo", neAraniyor.Hesap, "CurrentItem.AccountToLabel", "CurrentItem.id_defter2"));
    fields.Children.Add(BuildSelector("CurrentItem.ShowCustomer", neAraniyor.Musteri, "CurrentItem.CustomerLabel", "CurrentItem.id_must1"));
    fields.Children.Add(BuildSelector("CurrentItem.ShowSecondCustomer", neAraniyor.Musteri, "CurrentItem.SecondCustomerLabel", "CurrentItem.id_must2"));

    var attachmentSection = NewBorder("altGuzelBorder");
    // Like the SMS button, the attachment section's visibility is set once from the app mode and
    // is not bound.
    attachmentSection.IsVisible = OrtElz.IsAppMode_Full;
    var attachments = new bskUc_FileAttachment { AttachmentFor = neAraniyor.Kasa };
    attachments.Bind(bskUc_FileAttachment.TapylanProperty, new Binding("CurrentItem.sluj_file_attachment", BindingMode.TwoWay));
    attachments.Margin = new Thickness(3, 0, 0, 0);
    attachmentSection.Child = attachments;
    fields.Children.Add(attachmentSection);

    fields.Children.Add(BuildAmountSection());
    fields.Children.Add(BuildConversionSection());
    fields.Children.Add(BuildInvoiceSection());
    // The two note sections share one builder and differ in their clear handler, their title and
    // their bound note path.
    fields.Children.Add(BuildNoteSection(Tiklandi_ClearNote, new TranslateExtension(enYazilar.common_noteSingular_generally).ProvideValue(null!), "CurrentItem.Bellik"));
    fields.Children.Add(BuildOperationalCostSection());
    fields.Children.Add(BuildNoteSection(Tiklandi_ClearNoteIfMarkedAsInvalid, new TranslateExtension(enYazilar.UI_Frm_FatKasa_BellikYanlisIse).ProvideValue(null!), "CurrentItem.ylnBellik"));

    // On Android and iOS, a 600-unit-high empty block at the end gives the list that much extra
    // scroll room. On other platforms its height is 0.
    var spacer = new TextBlock { Height = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? 600.0 : 0.0 };
    fields.Children.Add(spacer);

    return scroller;
  }

  private Border BuildDateSection()
  {
    var section = NewBorder("altGuzelBorder");
    // Three columns: the labels on the left, the date picker stretching in the middle, and the now
    // button on the right.
    var grid = new Grid
    {
      ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto"),
      Margin = new Thickness(3)
    };
    section.Child = grid;

    var labels = new Grid
    {
      RowDefinitions = new RowDefinitions("Auto,Auto"),
      VerticalAlignment = VerticalAlignment.Center,
      Margin = new Thickness(3, 0, 3, 0)
    };
    Grid.SetColumn(labels, 0);

    var title = new TextBlock
    {
      FontWeight = FontWeight.Bold,
      HorizontalAlignment = HorizontalAlignment.Center,
      VerticalAlignment = VerticalAlignment.Center
    };
    Grid.SetRow(title, 0);
    SetTranslated(title, TextBlock.TextProperty, new TranslateExtension(enYazilar.date_dateOfEvent_generally).ProvideValue(null!));
    labels.Children.Add(title);

    var hint = new TextBlock();
    // The time-zone hint and the now button both show only while `IsEditable` is true.
    hint.Bind(IsVisibleProperty, new Binding("IsEditable"));
    Grid.SetRow(hint, 1);
    hint.HorizontalAlignment = HorizontalAlignment.Center;
    hint.VerticalAlignment = VerticalAlignment.Center;
    hint.Margin = new Thickness(3, 0, 0, 0);
    hint.Bind(TextBlock.TextProperty, SharedBinding("TimeZoneText", BindingMode.OneWay));
    hint.FontWeight = FontWeight.Bold;
    hint.Bind(TextBlock.ForegroundProperty, BrushBinding(RenkCevirici.BrRed));
    labels.Children.Add(hint);
    grid.Children.Add(labels);

    var nowButton = new Button { Margin = new Thickness(3, 0, 3, 0) };
    Grid.SetColumn(nowButton, 2);
    nowButton.Bind(IsVisibleProperty, new Binding("IsEditable"));
    nowButton.Click += Tiklandi_Shimdi;
    SetTranslated(nowButton, ToolTip.TipProperty, new TranslateExtension(enYazilar.common_nowTime_generally).ProvideValue(null!));
    nowButton.Classes.Add("stilButtonNoBorder");
    nowButton.Padding = new Thickness(0);
    nowButton.FontFamily = (FontFamily)StaticResource("FontEntypo");
    grid.Children.Add(nowButton);

    var datePicker = new DateTimePicker();
    // The binding is two-way, so a date picked here is written back to `CurrentItem.Tarihi`.
    datePicker.Bind(DateTimePicker.SelectedDateTimeProperty, new Binding("CurrentItem.Tarihi", BindingMode.TwoWay));
    Grid.SetColumn(datePicker, 1);
    datePicker.HorizontalAlignment = HorizontalAlignment.Stretch;
    grid.Children.Add(datePicker);

    return section;
  }

  private Border BuildTransactionTypeSection()
  {
    var section = NewBorder("guzelBorder");

    // A plain `Border` with a `PointerPressed` handler acts as the tap target instead of a
    // `Button`. `MinHeight` keeps it at least 33 units tall even when the text is empty.
    var typeBox = new Border { MinHeight = 33 };
    typeBox.PointerPressed += Tiklandi_Search_TypeOfTransaction;
    // The box's background colour and its caption are both derived from `CurrentItem.Tipi`,
    // through separate converters.
    typeBox.Bind(Border.BackgroundProperty, new Binding("CurrentItem.Tipi")
    {
      Converter = (IValueConverter)new KasaIslemiTipi_ToColor_Cevirici().ProvideValue(null!)
    });
    section.Child = typeBox;

    var typeText = new TextBlock();
    typeText.Bind(TextBlock.TextProperty, new Binding("CurrentItem.Tipi")
    {
      Converter = (IValueConverter)new KasaIslemiTipi_ToTextWithLabel_Cevirici().ProvideValue(null!)
    });
    typeText.FontWeight = FontWeight.Bold;
    typeText.Bind(TextBlock.ForegroundProperty, BrushBinding(RenkCevirici.BrBlue));
    typeText.TextAlignment = TextAlignment.Center;
    typeText.VerticalAlignment = VerticalAlignment.Center;
    typeBox.Child = typeText;

    return section;
  }

  private Border BuildSubTypeSection()
  {
    var section = NewBorder("altGuzelBorder");
    // The text box sits in column 0 by default and takes the star width. The search button takes
    // column 1 at its own size.
    var grid = new Grid { ColumnDefinitions = new ColumnDefinitions("*,Auto") };
    section.Child = grid;

    var searchButton = new Button();
    Grid.SetColumn(searchButton, 1);
    searchButton.Classes.Add("stilButtonSearch");
    searchButton.Click += Tiklandi_SubType;
    grid.Children.Add(searchButton);

    var subTypeBox = new TextBox { Margin = new Thickness(3) };
    subTypeBox.Bind(TextBox.TextProperty, new Binding("CurrentItem.subType", BindingMode.TwoWay));
    SetTranslated(subTypeBox, TextBox.WatermarkProperty, new TranslateExtension(enYazilar.common_subtype).ProvideValue(null!));
    subTypeBox.UseFloatingWatermark = true;
    subTypeBox.Classes.Add("clearButton");
    grid.Children.Add(subTypeBox);

    return section;
  }

  /// <summary>
  /// `visiblePath` controls whether the whole section shows. `labelPath` supplies the selector's
  /// caption. `idPath` is bound two-way, so a choice made in the selector is written back to that
  /// property of the current item.
  /// </summary>
  private static Border BuildSelector(string visiblePath, neAraniyor searchFor, string labelPath, string idPath)
  {
    var section = NewBorder("altGuzelBorder");
    section.Bind(IsVisibleProperty, new Binding(visiblePath));

    var selector = new bskUc_SelectSingleId { ArananShey = searchFor };
    selector.Bind(bskUc_SelectSingleId.GuiLabelProperty, new Binding(labelPath));
    selector.Bind(bskUc_SelectSingleId.TapylanProperty, new Binding(idPath, BindingMode.TwoWay));
    selector.Margin = new Thickness(3, 0, 0, 0);
    section.Child = selector;

    return section;
  }

  private static Border BuildAmountSection()
  {
    var section = NewBorder("altGuzelBorder");
    var grid = new Grid
    {
      RowDefinitions = new RowDefinitions("Auto,Auto"),
      Margin = new Thickness(3)
    };
    section.Child = grid;

    var title = new TextBlock { FontWeight = FontWeight.Bold };
    SetTranslated(title, TextBlock.TextProperty, new TranslateExtension(enYazilar.generic_amount_amountCount).ProvideValue(null!));
    title.TextAlignment = TextAlignment.Center;
    grid.Children.Add(title);

    // The currency label is placed in column 1 by `NewCurrencyText`, and the number editor stays
    // in column 0, so the amount fills the row and the currency sits to its right.
    var valueRow = new Grid { ColumnDefinitions = new ColumnDefinitions("*,Auto") };
    Grid.SetRow(valueRow, 1);
    valueRow.Children.Add(NewCurrencyText("CurrentItem.sluj_adi_walyuta_defter1", new Thickness(3, 0, 3, 0)));
    valueRow.Children.Add(NewNumberEditor("CurrentItem.Miktari", 4));
    grid.Children.Add(valueRow);

    return section;
  }

  private Border BuildConversionSection()
  {
    var section = NewBorder("altGuzelBorder");
    // The conversion section appears only when `sluj_isFarkliWalyutalar` is true for the current
    // item.
    section.Bind(IsVisibleProperty, new Binding("CurrentItem.sluj_isFarkliWalyutalar"));

    var panel = new TorrizoVerticalGrid();
    section.Child = panel;

    var rateGrid = new Grid
    {
      RowDefinitions = new RowDefinitions("Auto,Auto"),
      Margin = new Thickness(3)
    };
    var rateTitle = new TextBlock();
    Grid.SetRow(rateTitle, 0);
    rateTitle.Bind(TextBlock.TextProperty, new Binding("CurrentItem.ConversionTitle"));
    rateTitle.TextAlignment = TextAlignment.Center;
    rateGrid.Children.Add(rateTitle);

    var rateRow = new Grid();
    Grid.SetRow(rateRow, 1);
    rateRow.ColumnDefinitions = new ColumnDefinitions("Auto,Auto,*");

    var autoRateButton = new Button();
    autoRateButton.FontFamily = (FontFamily)StaticResource("FontAwesome");
    autoRateButton.Content = IkonFont.fas_calculator;
    autoRateButton.Width = 35;
    autoRateButton.Height = 30;
    autoRateButton.Click += Tiklandi_AutoConversionRate;
    Grid.SetColumn(autoRateButton, 0);
    autoRateButton.Margin = new Thickness(3);
    rateRow.Children.Add(autoRateButton);

    var reverseRateButton = new Button();
    reverseRateButton.FontFamily = (FontFamily)StaticResource("FontAwesome");
    reverseRateButton.Content = IkonFont.fas_exchange_alt;
    reverseRateButton.Width = 35;
    reverseRateButton.Height = 30;
    reverseRateButton.Click += Tiklandi_KursTersine;
    Grid.SetColumn(reverseRateButton, 1);
    reverseRateButton.Margin = new Thickness(3);
    rateRow.Children.Add(reverseRateButton);

    var rateEditor = new NumberEditor();
    // The rate editor allows 12 decimal places, against 4 for the amounts, and has a floor of 0.
    rateEditor.Bind(NumberEditor.ValueProperty, new Binding("CurrentItem.Conversion_Rate", BindingMode.TwoWay));
    Grid.SetColumn(rateEditor, 2);
    rateEditor.Minimum = 0m;
    rateEditor.DecimalPlaces = 12;
    rateRow.Children.Add(rateEditor);

    rateGrid.Children.Add(rateRow);
    panel.Children.Add(rateGrid);

    var convertedGrid = new Grid
    {
      RowDefinitions = new RowDefinitions("Auto,Auto"),
      Margin = new Thickness(3)
    };
    var convertedTitle = new TextBlock();
    Grid.SetRow(convertedTitle, 0);
    convertedTitle.FontWeight = FontWeight.Bold;
    SetTranslated(convertedTitle, TextBlock.TextProperty, new TranslateExtension(enYazilar.UI_Frm_Kasa_baryanMukdar).ProvideValue(null!));
    convertedTitle.TextAlignment = TextAlignment.Center;
    convertedGrid.Children.Add(convertedTitle);

    var convertedRow = new Grid();
    Grid.SetRow(convertedRow, 1);
    convertedRow.ColumnDefinitions = new ColumnDefinitions("*,Auto");
    // The converted amount is shown in the currency of `defter2`, while the amount section uses
    // `defter1`.
    convertedRow.Children.Add(NewCurrencyText("CurrentItem.sluj_adi_walyuta_defter2", new Thickness(3, 0, 3, 0)));
    convertedRow.Children.Add(NewNumberEditor("CurrentItem.Miktar_VaranHesabA", 4));
    convertedGrid.Children.Add(convertedRow);
    panel.Children.Add(convertedGrid);

    return section;
  }

  private Border BuildInvoiceSection()
  {
    var section = NewBorder("altGuzelBorder");
    // The invoice section's visibility is computed from the transaction type by a converter, not
    // from a boolean flag.
    section.Bind(IsVisibleProperty, new Binding("CurrentItem.Tipi", BindingMode.OneWay)
    {
      Converter = (IValueConverter)new KasaIslemiTipi2FaturayaAitVisibilityCevirici().ProvideValue(null!)
    });

    // The delete button goes in column 0 and the show button in column 2. The invoice code text
    // fills the middle column between them.
    var grid = new Grid { ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto") };
    section.Child = grid;

    var showButton = new Button();
    showButton.Classes.Add("stilButtonSearch");
    Grid.SetColumn(showButton, 2);
    SetTranslated(showButton, ToolTip.TipProperty, new TranslateExtension(enYazilar.common_invoiceSingular_generally).ProvideValue(null!));
    showButton.Margin = new Thickness(3);
    showButton.Click += Tiklandi_GozleFatura;
    grid.Children.Add(showButton);

    var deleteButton = new Button();
    deleteButton.Classes.Add("stilButtonDelete");
    Grid.SetColumn(deleteButton, 0);
    // Both buttons use the same translated tooltip text.
    SetTranslated(deleteButton, ToolTip.TipProperty, new TranslateExtension(enYazilar.common_invoiceSingular_generally).ProvideValue(null!));
    deleteButton.Margin = new Thickness(3);
    deleteButton.Click += Tiklandi_DeleteFatura;
    grid.Children.Add(deleteButton);

    var invoiceText = new TextBlock
    {
      Margin = new Thickness(3),
      TextAlignment = TextAlignment.Center,
      HorizontalAlignment = HorizontalAlignment.Center
    };
    Grid.SetColumn(invoiceText, 1);
    invoiceText.FontStyle = FontStyle.Italic;
    invoiceText.Bind(TextBlock.TextProperty, new Binding("CurrentItem.sluj_AitOlduguFaturaKoduTxt"));
    grid.Children.Add(invoiceText);

    return section;
  }

  private static Border BuildOperationalCostSection()
  {
    var section = NewBorder("altGuzelBorder");
    var grid = new Grid
    {
      RowDefinitions = new RowDefinitions("Auto,Auto"),
      Margin = new Thickness(3)
    };
    section.Child = grid;

    var title = new TextBlock();
    Grid.SetRow(title, 0);
    SetTranslated(title, TextBlock.TextProperty, new TranslateExtension(enYazilar.UI_Frm_Kasa_operasionalCykdajy).ProvideValue(null!));
    title.TextAlignment = TextAlignment.Center;
    grid.Children.Add(title);

    var valueRow = new Grid();
    Grid.SetRow(valueRow, 1);
    valueRow.ColumnDefinitions = new ColumnDefinitions("*,Auto");
    // The operational cost is shown in `defter1`'s currency, like the main amount.
    valueRow.Children.Add(NewCurrencyText("CurrentItem.sluj_adi_walyuta_defter1", new Thickness(3)));
    var costEditor = NewNumberEditor("CurrentItem.Miktari_OperasyonelGiderin", 4);
    costEditor.Margin = new Thickness(3);
    valueRow.Children.Add(costEditor);
    grid.Children.Add(valueRow);

    return section;
  }

  /// <summary>
  /// `title` is typed as `object?` because the translation extension may return either a binding or
  /// a plain value. `SetTranslated` handles both cases.
  /// </summary>
  private static Border BuildNoteSection(EventHandler<RoutedEventArgs> clearHandler, object? title, string notePath)
  {
    var section = NewBorder("yokGuzelBorder");
    var grid = new Grid
    {
      RowDefinitions = new RowDefinitions("Auto,Auto"),
      Margin = new Thickness(0)
    };
    section.Child = grid;

    // The header grid has a single cell, so the right-aligned clear button and the centred title
    // overlap in the same space.
    var header = new Grid();
    var clearButton = new Button
    {
      HorizontalAlignment = HorizontalAlignment.Right,
      Margin = new Thickness(0, 0, 3, 0),
      VerticalAlignment = VerticalAlignment.Center
    };
    clearButton.Classes.Add("stilButtonDelete");
    clearButton.Click += clearHandler;
    header.Children.Add(clearButton);

    var titleText = new TextBlock
    {
      FontWeight = FontWeight.Bold,
      TextAlignment = TextAlignment.Center,
      VerticalAlignment = VerticalAlignment.Center
    };
    SetTranslated(titleText, TextBlock.TextProperty, title);
    header.Children.Add(titleText);
    grid.Children.Add(header);

    var noteBox = new TextBox { Margin = new Thickness(3) };
    Grid.SetRow(noteBox, 1);
    noteBox.TextWrapping = TextWrapping.Wrap;
    noteBox.AcceptsReturn = true;
    // The note box wraps its text and accepts Enter as a new line. The two-way binding writes
    // edits to `notePath`.
    noteBox.Bind(TextBox.TextProperty, new Binding(notePath, BindingMode.TwoWay));
    grid.Children.Add(noteBox);

    return section;
  }

  private static TextBlock NewCurrencyText(string path, Thickness margin)
  {
    var currencyText = new TextBlock
    {
      Margin = margin,
      FontWeight = FontWeight.Bold
    };
    // The column is fixed at 1, so callers must give their row grid at least two columns, as the
    // "*,Auto" rows above do.
    Grid.SetColumn(currencyText, 1);
    currencyText.Bind(TextBlock.TextProperty, new Binding(path));
    return currencyText;
  }

  private static NumberEditor NewNumberEditor(string valuePath, int decimalPlaces)
  {
    var editor = new NumberEditor();
    // The binding is two-way with a floor of 0. Every caller in this file passes 4 for the decimal
    // places.
    editor.Bind(NumberEditor.ValueProperty, new Binding(valuePath, BindingMode.TwoWay));
    editor.Minimum = 0m;
    editor.DecimalPlaces = decimalPlaces;
    return editor;
  }

  private static Border NewBorder(string styleClass)
  {
    var border = new Border();
    border.Classes.Add(styleClass);
    return border;
  }

  private static Binding SharedBinding(string path, BindingMode mode = BindingMode.Default)
  {
    // The source is fixed to the shared singleton, so the path ignores the DataContext.
    // `BindingMode.Default` lets the target property decide the mode.
    return new Binding(path, mode) { Source = OrtElzNonStatic.Instance };
  }

  private static Binding BrushBinding(object brush)
  {
    // A binding with no path yields its `Source` itself, so the given brush object becomes the
    // bound value.
    return new Binding { Source = brush };
  }

  private static object StaticResource(string key)
  {
    // The resource is looked up once, when the view is built, so a later change to that resource
    // does not reach the property it was assigned to.
    return Application.Current!.FindResource(key)!;
  }

  private static void SetTranslated(AvaloniaObject target, AvaloniaProperty property, object? value)
  {
    // A binding result is attached with `Bind`, so the target follows later changes such as a
    // language switch. Any other value, including null, is assigned once with `SetValue`.
    if (value is IBinding binding)
      target.Bind(property, binding);
    else
      target.SetValue(property, value);
  }
}
