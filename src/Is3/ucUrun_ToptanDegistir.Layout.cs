/*
 * Builds this control's visual tree in code. The top row is a toolbar. Below it is a split view:
 * its right pane holds an editor, the selected grid row's barcode list and an action button, and
 * its content is the product grid. Small static helpers turn `enYazilar` keys into localized
 * values, bind to fixed sources and assemble template columns. `InitializeComponent` wires them
 * together.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.VisualTree;
using Is3.Converters;
using Is3.Filtre;
using Is3.Islemler;
using System;
using System.Linq;

namespace Is3
{
    public partial class ucUrun_ToptanDegistir : UserControl
    {
        internal Button btn_showHide = null!;
        internal SplitView mySplitView = null!;
        internal DataGrid grdBu = null!;

        /// <summary>
        /// Falls back to the default font when there is no application, the resource is missing, or
        /// it is not a `FontFamily`.
        /// </summary>
        private static FontFamily EntypoFont =>
            Application.Current?.FindResource("FontEntypo") as FontFamily ?? FontFamily.Default;

        private static void Translate(AvaloniaObject target, AvaloniaProperty property, enYazilar key)
        {
            // No service provider is passed, and the result may be either a binding or a plain
            // value, so both cases are handled below.
            object value = new TranslateExtension(key).ProvideValue(null!);
            if (value is IBinding binding)
                target.Bind(property, binding);
            else
                target.SetValue(property, value);
        }

        private static void BindSource(AvaloniaObject target, AvaloniaProperty property, object source)
        {
            target.Bind(property, new Binding { Source = source });
        }

        private static IDataTemplate CellTemplate(Func<Control> build)
        {
            // Both template arguments are ignored and each call builds a new control, so a cell
            // control gets its data only through its own `DataContext`.
            return new FuncDataTemplate<object>((_, _) => build());
        }

        private static DataGridTemplateColumn TemplateColumn(string? id, Func<Control> cell, Func<Control>? editCell = null)
        {
            var column = new DataGridTemplateColumn { CellTemplate = CellTemplate(cell) };
            if (editCell != null)
                column.CellEditingTemplate = CellTemplate(editCell);
            // A null id leaves the column untagged; the grid's first column is created this way.
            if (id != null)
                AttachedOzellikler.SetIdOzel(column, id);
            return column;
        }

        private static DataGridTemplateColumn TemplateColumn(enYazilar header, string id, Func<Control> cell, Func<Control>? editCell = null)
        {
            var column = TemplateColumn(id, cell, editCell);
            Translate(column, DataGridColumn.HeaderProperty, header);
            return column;
        }

        private static Grid MarkAllHeader(EventHandler<PointerPressedEventArgs> onPressed, enYazilar text)
        {
            var header = new Grid();
            BindSource(header, Panel.BackgroundProperty, RenkCevirici.BrTransparent);
            // The handler fires for a press anywhere in the header grid, not just on the text.
            header.PointerPressed += onPressed;

            var label = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                MaxLines = 3,
                TextTrimming = TextTrimming.CharacterEllipsis,
                TextAlignment = TextAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            BindSource(label, TextBlock.ForegroundProperty, RenkCevirici.BrWhite);
            // The icon run uses the Entypo font, followed by a space and the localized caption.
            label.Inlines!.Add(new Run { Text = IkonFont.ep_check, FontFamily = EntypoFont });
            label.Inlines.Add(" ");
            var caption = new Run();
            Translate(caption, Run.TextProperty, text);
            label.Inlines.Add(caption);

            header.Children.Add(label);
            return header;
        }

        private static DataGridTemplateColumn MarkAllColumn(string id, Grid header, Func<Control> cell)
        {
            var column = TemplateColumn(id, cell);
            column.Width = new DataGridLength(90);
            // The custom header grid replaces any header text.
            column.Header = header;
            return column;
        }

        /// <summary>
        /// The barcode bindings look up `grdBu` by name before it is registered. The name scope is
        /// attached and completed only after every name is registered.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = new NameScope();

            var root = new Grid { RowDefinitions = new RowDefinitions("Auto,*") };
            Content = root;

            var toolbar = new Grid { ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto") };
            root.Children.Add(toolbar);

            btn_showHide = new Button
            {
                Name = "btn_showHide",
                IsVisible = false,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Left,
                FontFamily = EntypoFont,
                Content = IkonFont.ep_eye,
                Margin = new Thickness(10, 3, 10, 3)
            };
            btn_showHide.Click += TiklandiShowHideColumns;
            Grid.SetColumn(btn_showHide, 0);
            nameScope.Register("btn_showHide", btn_showHide);
            btn_showHide.Classes.Add("stilButtonSearch");
            Translate(btn_showHide, ToolTip.TipProperty, enYazilar.UI_Frm_Fat_showHide);
            toolbar.Children.Add(btn_showHide);

            var btnParams = new Button
            {
                Padding = new Thickness(1),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                Margin = new Thickness(10, 0, 10, 0),
                Focusable = false,
                Content = new Viewbox
                {
                    Child = new TextBlock { Text = IkonFont.ep_menu, FontFamily = EntypoFont }
                }
            };
            btnParams.Classes.Add("stilButtonSearch");
            Grid.SetColumn(btnParams, 2);
            Translate(btnParams, ToolTip.TipProperty, enYazilar.common_conditions_generally);
            btnParams.Click += TiklandiShowHideParams;
            toolbar.Children.Add(btnParams);

            var btnFromFile = new Button
            {
                FontWeight = FontWeight.Bold,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(15, 0, 15, 0)
            };
            Grid.SetColumn(btnFromFile, 1);
            btnFromFile.Classes.Add("aishhyperlink");
            BindSource(btnFromFile, TemplatedControl.ForegroundProperty, RenkCevirici.BrBlue);
            Translate(btnFromFile, ContentControl.ContentProperty, enYazilar.UI_Frm_ImpExp_Imp_FromExcel);
            btnFromFile.Click += btn_FromFile_Click;
            toolbar.Children.Add(btnFromFile);

            mySplitView = new SplitView
            {
                Name = "mySplitView",
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                IsPaneOpen = true,
                PanePlacement = SplitViewPanePlacement.Right,
                Padding = new Thickness(0)
            };
            Grid.SetRow(mySplitView, 1);
            nameScope.Register("mySplitView", mySplitView);
            mySplitView.Bind(SplitView.DisplayModeProperty, new Binding("sluj_isNarrowScreen")
            {
                Source = OrtElzNonStatic.Instance,
                Mode = BindingMode.OneWay,
                Converter = new zalsafenSplitViewOverlayMobileScreenCevirici()
            });
            mySplitView.Bind(SplitView.OpenPaneLengthProperty, new Binding("splitViewPaneWidth")
            {
                Source = OrtElzNonStatic.Instance,
                Mode = BindingMode.OneWay
            });
            BindSource(mySplitView, SplitView.PaneBackgroundProperty, RenkCevirici.BrTransparent);
            root.Children.Add(mySplitView);

            var pane = new Grid
            {
                RowDefinitions = new RowDefinitions("Auto,Auto,*"),
                Margin = new Thickness(3, 0, 3, 0)
            };
            mySplitView.Pane = pane;
            pane.Bind(Panel.BackgroundProperty, new Binding("sluj_isNarrowScreen")
            {
                Source = OrtElzNonStatic.Instance,
                Mode = BindingMode.OneWay,
                Converter = new zalsafenMobileScreenBackgroundCevirici()
            });
            pane.Bind(Layoutable.WidthProperty, new Binding("splitViewPaneWidth")
            {
                Source = OrtElzNonStatic.Instance,
                Mode = BindingMode.OneWay,
                Converter = new UssuneGoshCevirici(),
                ConverterParameter = "-10"
            });

            var fiyatAyir = new bskUcFiyatdanAyirEkle();
            Grid.SetRow(fiyatAyir, 0);
            fiyatAyir.Bind(DataContextProperty, new Binding("fiyatdanAyirEkle") { Mode = BindingMode.TwoWay });
            pane.Children.Add(fiyatAyir);

            var barkodPanel = new TorrizoVerticalGrid { Margin = new Thickness(3, 20, 3, 20) };
            Grid.SetRow(barkodPanel, 1);
            barkodPanel.Bind(IsVisibleProperty, new Binding("SelectedItem")
            {
                ElementName = "grdBu",
                NameScope = new WeakReference<INameScope?>(nameScope),
                Converter = new velleza.NullToVisibilityConverter()
            });
            pane.Children.Add(barkodPanel);

            var barkodBaslik = new TextBlock
            {
                FontWeight = FontWeight.Bold,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            Translate(barkodBaslik, TextBlock.TextProperty, enYazilar.common_barcode_barcodeOfSelf);
            barkodPanel.Children.Add(barkodBaslik);

            var barkodlar = new bskUcBarkodlar { MinHeight = 320 };
            barkodlar.afterEdit += OnAfterBarcodesEdit;
            barkodlar.Bind(DataContextProperty, new Binding("SelectedItem.lst_Barkodlar") { ElementName = "grdBu", NameScope = new WeakReference<INameScope?>(nameScope) });
            barkodPanel.Children.Add(barkodlar);

            var btnDegistir = new Button
            {
                MinHeight = 35,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Bottom,
                Margin = new Thickness(3, 30, 3, 3)
            };
            btnDegistir.Click += Tiklandi_DegistirFiyatlari;
            BindSource(btnDegistir, TemplatedControl.BackgroundProperty, RenkCevirici.BrYellow);
            Grid.SetRow(btnDegistir, 2);
            Translate(btnDegistir, ContentControl.ContentProperty, enYazilar.action_do_doTheJob);
            pane.Children.Add(btnDegistir);

            var icerik = new Grid();
            mySplitView.Content = icerik;

            grdBu = new DataGrid
            {
                Name = "grdBu",
                CanUserResizeColumns = true,
                SelectionMode = DataGridSelectionMode.Single,
                AutoGenerateColumns = false
            };
            nameScope.Register("grdBu", grdBu);
            grdBu.Bind(DataGrid.ItemsSourceProperty, new Binding("oc_Urunler"));
            icerik.Children.Add(grdBu);

            grdBu.Columns.Add(TemplateColumn(null, LeadingCell));

            var rowNumber = new DataGridTextColumn { IsReadOnly = true };
            Translate(rowNumber, DataGridColumn.HeaderProperty, enYazilar.common_rowNumber_generally);
            rowNumber.CellStyleClasses.Add("CenterCellStyle");
            var rowNumberBinding = new MultiBinding { Converter = new RowNumberConverter() };
            rowNumberBinding.Bindings.Add(new Binding());
            rowNumberBinding.Bindings.Add(new Binding
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor)
                {
                    AncestorType = typeof(DataGrid),
                    Tree = TreeType.Visual
                }
            });
            rowNumber.Binding = rowNumberBinding;
            grdBu.Columns.Add(rowNumber);

            grdBu.Columns.Add(TemplateColumn(enYazilar.common_label_codeOf, "code", CodeCell, CodeEditCell));

            var nameColumn = TemplateColumn(enYazilar.UI_Frm_Urun_Adi, "name", NameCell);
            nameColumn.IsReadOnly = true;
            grdBu.Columns.Add(nameColumn);

            var sequenceColumn = TemplateColumn(enYazilar.UI_Frm_Urun_tertipNomeri, "sequencenumber", SequenceNumberCell, SequenceNumberEditCell);
            sequenceColumn.Width = new DataGridLength(100);
            grdBu.Columns.Add(sequenceColumn);

            var mainSaleColumn = TemplateColumn(enYazilar.price_skuCard_type_mainSalePrice, "pricemainsale", MainSalePriceCell, MainSalePriceEditCell);
            mainSaleColumn.Width = new DataGridLength(100);
            grdBu.Columns.Add(mainSaleColumn);

            var mainPurchaseColumn = TemplateColumn(enYazilar.price_skuCard_type_mainPurchasePrice, "pricemainpurchase", MainPurchasePriceCell, MainPurchasePriceEditCell);
            mainPurchaseColumn.Width = new DataGridLength(100);
            grdBu.Columns.Add(mainPurchaseColumn);

            var minimumSaleColumn = TemplateColumn(enYazilar.price_skuCard_type_minimumSalePrice, "priceminimumsale", MinimumSalePriceCell, MinimumSalePriceEditCell);
            minimumSaleColumn.Width = new DataGridLength(100);
            grdBu.Columns.Add(minimumSaleColumn);

            var price4thColumn = TemplateColumn(enYazilar.price_skuCard_type_4thPrice, "price4th", Price4thCell, Price4thEditCell);
            price4thColumn.Width = new DataGridLength(100);
            grdBu.Columns.Add(price4thColumn);

            var currencyColumn = TemplateColumn(enYazilar.common_currencySingular, "currencyofprice", CurrencyCell);
            currencyColumn.Width = new DataGridLength(100);
            grdBu.Columns.Add(currencyColumn);

            var barcodeColumn = TemplateColumn(enYazilar.common_barcode_barcodeOfSelf, "barcode", BarcodeCell);
            barcodeColumn.Width = new DataGridLength(120);
            grdBu.Columns.Add(barcodeColumn);

            var percentColumn = TemplateColumn(enYazilar.UI_Frm_Urun_goterimProsent, "percent", PercentCell, PercentEditCell);
            percentColumn.Width = new DataGridLength(100);
            grdBu.Columns.Add(percentColumn);

            var minimumInStockColumn = TemplateColumn(enYazilar.UI_Frm_Urun_StokdaEnAz, "minimuminstock", MinimumInStockCell, MinimumInStockEditCell);
            minimumInStockColumn.Width = new DataGridLength(120);
            grdBu.Columns.Add(minimumInStockColumn);

            grdBu.Columns.Add(MarkAllColumn("allownegativeinstock",
                MarkAllHeader(TiklandiMarkAll_isEksiyeGidebilir, enYazilar.UI_Frm_Urun_IsEksiyeGidebilir),
                AllowNegativeInStockCell));

            grdBu.Columns.Add(MarkAllColumn("allowsalecheaper",
                MarkAllHeader(TiklandiMarkAll_isGiristenUcuzSatilabilir, enYazilar.UI_Frm_Urun_IsGiristenUcuzSatilabilir),
                AllowSaleCheaperCell));

            grdBu.Columns.Add(MarkAllColumn("hasexpirydate",
                MarkAllHeader(TiklandiMarkAll_isSonKTVar, enYazilar.UI_Frm_Urun_IsSonKullanimTarihiVar),
                HasExpiryDateCell));

            var specialCode1Column = TemplateColumn(enYazilar.UI_Frm_Urun_OzelKod1, "specialcode1", SpecialCode1Cell);
            specialCode1Column.MinWidth = 160;
            grdBu.Columns.Add(specialCode1Column);

            var specialCode2Column = TemplateColumn(enYazilar.UI_Frm_Urun_OzelKod2, "specialcode2", SpecialCode2Cell);
            specialCode2Column.MinWidth = 160;
            grdBu.Columns.Add(specialCode2Column);

            var specialCode3Column = TemplateColumn(enYazilar.UI_Frm_Urun_OzelKod3, "specialcode3", SpecialCode3Cell);
            specialCode3Column.MinWidth = 160;
            grdBu.Columns.Add(specialCode3Column);

            var specialCode4Column = TemplateColumn(enYazilar.UI_Frm_Urun_OzelKod4, "specialcode4", SpecialCode4Cell);
            specialCode4Column.MinWidth = 160;
            grdBu.Columns.Add(specialCode4Column);

            var specialCode5Column = TemplateColumn(enYazilar.UI_Frm_Urun_OzelKod5, "specialcode5", SpecialCode5Cell);
            specialCode5Column.MinWidth = 160;
            grdBu.Columns.Add(specialCode5Column);

            var errorColumn = new DataGridTextColumn
            {
                Width = new DataGridLength(90),
                Binding = new Binding("sluj_impexp.HataMesaji") { Mode = BindingMode.OneWay },
                IsReadOnly = true
            };
            Translate(errorColumn, DataGridColumn.HeaderProperty, enYazilar.common_errorsPlural_generally);
            AttachedOzellikler.SetIdOzel(errorColumn, "error");
            grdBu.Columns.Add(errorColumn);

            NameScope.SetNameScope(this, nameScope);
            nameScope.Complete();
        }
    }
}
