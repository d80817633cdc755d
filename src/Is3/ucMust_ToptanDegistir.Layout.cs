/*
 * Builds this control's whole visual tree in code rather than from markup. It makes a top bar of
 * three buttons and a split view below it. The split view's content is a data grid bound to
 * oc_Mustler, and its right-hand pane holds a barcode editor whose data comes from the grid's
 * selected row. Named controls go into a local name scope, which is attached to the root and
 * completed only after every control exists. The helper methods turn builder delegates into cell
 * templates, add columns with translated headers and filter ids, and apply values that are either
 * translated or bound to resources.
 */
#pragma warning disable 1591, CS0618

using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Controls.Templates;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Styling;
using Avalonia.Media;
using Is3.Converters;
using Is3.Islemler;

namespace Is3 {

    public partial class ucMust_ToptanDegistir : UserControl {

        private static void BuildLayout(IServiceProvider serviceProvider, ucMust_ToptanDegistir rootInstance) {
            // Every control registered here has the same name as its Name property. The scope is
            // attached to the root only at the end of the method, so all names are in place before
            // anything resolves them.
            var nameScope = new NameScope();

            // Anything the root previously held as Content is replaced. Row 0 is sized to the top
            // bar (Auto), and row 1 (Star) gives all the remaining height to the split view.
            var rootGrid = new Grid();
            rootInstance.Content = rootGrid;
            rootGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            rootGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));

            // Top bar: column toggle, parameters toggle and import link
            var topBar = new Grid { ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto") };
            // No row is set on topBar, so it takes the default row 0. Its columns are Auto, *,
            // Auto: the column toggle sits left, the import link in the middle, and the parameters
            // toggle right.
            rootGrid.Children.Add(topBar);

            // This button starts hidden, and nothing in this method makes it visible.
            var btnShowHide = new Button {
                Name = "btn_showHide",
                IsVisible = false,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Left,
                Content = IkonFont.ep_eye,
                Margin = new Thickness(10, 3, 10, 3)
            };
            btnShowHide.Click += rootInstance.TiklandiShowHideColumns;
            Grid.SetColumn(btnShowHide, 0);
            nameScope.Register("btn_showHide", btnShowHide);
            btnShowHide.Classes.Add("stilButtonSearch");
            // The IkonFont glyph set as Content needs the "FontEntypo" font. Binding it through
            // the resource observable keeps the font in step if that resource changes.
            BindResource(btnShowHide, TemplatedControl.FontFamilyProperty, "FontEntypo");
            SetTranslated(btnShowHide, ToolTip.TipProperty, enYazilar.UI_Frm_Fat_showHide, serviceProvider);
            topBar.Children.Add(btnShowHide);

            // Because this button is not focusable, clicking it leaves keyboard focus where it
            // was, for example in the grid.
            var btnShowHideParams = new Button {
                Padding = new Thickness(1),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                Margin = new Thickness(10, 0, 10, 0),
                Focusable = false
            };
            btnShowHideParams.Classes.Add("stilButtonSearch");
            Grid.SetColumn(btnShowHideParams, 2);
            SetTranslated(btnShowHideParams, ToolTip.TipProperty, enYazilar.common_conditions_generally, serviceProvider);
            btnShowHideParams.Click += rootInstance.TiklandiShowHideParams;
            var menuIcon = new TextBlock { Text = IkonFont.ep_menu };
            BindResource(menuIcon, TextBlock.FontFamilyProperty, "FontEntypo");
            // The Viewbox scales the menu glyph to fit the button, which has a padding of only 1
            // on each side.
            btnShowHideParams.Content = new Viewbox { Child = menuIcon };
            topBar.Children.Add(btnShowHideParams);

            var btnFromFile = new Button {
                FontWeight = FontWeight.Bold,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(15, 0, 15, 0)
            };
            // The button is placed in the stretching middle column but aligned right, so it sits
            // just left of the parameters toggle.
            Grid.SetColumn(btnFromFile, 1);
            btnFromFile.Classes.Add("aishhyperlink");
            // The binding has a Source and no Path, so the foreground takes the
            // RenkCevirici.BrBlue object itself as its value.
            btnFromFile.Bind(TemplatedControl.ForegroundProperty, SourceBinding(RenkCevirici.BrBlue));
            SetTranslated(btnFromFile, ContentControl.ContentProperty, enYazilar.UI_Frm_ImpExp_Imp_FromExcel, serviceProvider);
            btnFromFile.Click += rootInstance.btn_FromFile_Click;
            topBar.Children.Add(btnFromFile);

            // Split view: barcodes pane on the right, records grid as content
            var splitView = new SplitView {
                Name = "mySplitView",
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                IsPaneOpen = true,
                PanePlacement = SplitViewPanePlacement.Right,
                Padding = new Thickness(0)
            };
            Grid.SetRow(splitView, 1);
            nameScope.Register("mySplitView", splitView);
            // The display mode follows the shared OrtElzNonStatic.Instance.sluj_isNarrowScreen
            // flag through a converter, so the pane's behaviour changes with screen width. The
            // binding is OneWay, so the split view never writes the flag back.
            splitView.Bind(SplitView.DisplayModeProperty, new Binding("sluj_isNarrowScreen") {
                Source = OrtElzNonStatic.Instance,
                Mode = BindingMode.OneWay,
                Converter = (IValueConverter)new zalsafenSplitViewOverlayMobileScreenCevirici().ProvideValue(serviceProvider)
            });
            // The open pane length and the pane grid's width below both come from
            // splitViewPaneWidth on the same shared instance.
            splitView.Bind(SplitView.OpenPaneLengthProperty, new Binding("splitViewPaneWidth") {
                Source = OrtElzNonStatic.Instance,
                Mode = BindingMode.OneWay
            });
            splitView.Bind(SplitView.PaneBackgroundProperty, SourceBinding(RenkCevirici.BrTransparent));
            rootGrid.Children.Add(splitView);

            var paneGrid = new Grid { Margin = new Thickness(3, 0, 3, 0) };
            splitView.Pane = paneGrid;
            paneGrid.Bind(Panel.BackgroundProperty, new Binding("sluj_isNarrowScreen") {
                Source = OrtElzNonStatic.Instance,
                Mode = BindingMode.OneWay,
                Converter = (IValueConverter)new zalsafenMobileScreenBackgroundCevirici().ProvideValue(serviceProvider)
            });
            // The pane content width tracks splitViewPaneWidth with the converter parameter "-10",
            // keeping it narrower than the open pane that is bound to the same splitViewPaneWidth.
            paneGrid.Bind(Layoutable.WidthProperty, new Binding("splitViewPaneWidth") {
                Source = OrtElzNonStatic.Instance,
                Mode = BindingMode.OneWay,
                Converter = (IValueConverter)new UssuneGoshCevirici().ProvideValue(serviceProvider),
                ConverterParameter = "-10"
            });

            // The title goes in the default row 0 of this vertical grid, and the barcode editor
            // goes in row 1.
            var barcodePanel = new TorrizoVerticalGrid { Margin = new Thickness(3, 20, 3, 20) };
            paneGrid.Children.Add(barcodePanel);

            var barcodeTitle = new TextBlock {
                FontWeight = FontWeight.Bold,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            SetTranslated(barcodeTitle, TextBlock.TextProperty, enYazilar.common_barcode_barcodeOfSelf, serviceProvider);
            barcodePanel.Children.Add(barcodeTitle);

            var barcodes = new bskUcBarkodlar { MinHeight = 320 };
            // After the barcode editor raises afterEdit, the control's OnAfterBarcodesEdit handler
            // runs.
            barcodes.afterEdit += rootInstance.OnAfterBarcodesEdit;
            Grid.SetRow(barcodes, 1);
            // The editor's DataContext is the lst_Barkodlar list of the row selected in grdBu. The
            // name is looked up through nameScope, held by a weak reference, where grdBu is
            // registered further down. While no row is selected, the path has no value to give the
            // editor.
            barcodes.Bind(StyledElement.DataContextProperty, new Binding("SelectedItem.lst_Barkodlar") {
                ElementName = "grdBu",
                NameScope = new WeakReference<INameScope?>(nameScope)
            });
            barcodePanel.Children.Add(barcodes);

            var contentGrid = new Grid();
            splitView.Content = contentGrid;

            // With single selection, exactly one SelectedItem at most drives the barcode pane.
            // Columns are not generated automatically; every column is added explicitly below.
            var grdBu = new DataGrid {
                Name = "grdBu",
                CanUserResizeColumns = true,
                SelectionMode = DataGridSelectionMode.Single,
                AutoGenerateColumns = false
            };
            nameScope.Register("grdBu", grdBu);
            // This binding has no Source, so oc_Mustler is read from the DataContext the grid
            // inherits from the control.
            grdBu.Bind(DataGrid.ItemsSourceProperty, new Binding("oc_Mustler"));
            contentGrid.Children.Add(grdBu);

            // The first column has no header and no filter id, only a display template.
            grdBu.Columns.Add(new DataGridTemplateColumn { CellTemplate = Template(XamlClosure_50.Build_1, serviceProvider) });

            var rowNumberColumn = new DataGridTextColumn { IsReadOnly = true };
            SetTranslated(rowNumberColumn, DataGridColumn.HeaderProperty, enYazilar.common_rowNumber_generally, serviceProvider);
            rowNumberColumn.CellStyleClasses.Add("CenterCellStyle");
            // The converter receives two values: the row's item, from the empty Binding, and the
            // DataGrid found by walking up the visual tree. That gives it both the item and the
            // grid it belongs to.
            var rowNumberBinding = new MultiBinding {
                Converter = (IMultiValueConverter)new RowNumberConverter().ProvideValue(serviceProvider)
            };
            rowNumberBinding.Bindings.Add(new Binding());
            rowNumberBinding.Bindings.Add(new Binding {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) {
                    AncestorType = typeof(DataGrid),
                    Tree = TreeType.Visual
                }
            });
            rowNumberColumn.Binding = rowNumberBinding;
            grdBu.Columns.Add(rowNumberColumn);

            // Each call sets a translated header, a filter id, a display template and, when given,
            // an editing template. Columns added without an editing template, such as name,
            // barcode and the special codes, only ever show their display template.
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.common_label_codeOf, "code", XamlClosure_50.Build_2, XamlClosure_50.Build_3);
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Agent_Adi, "name", XamlClosure_50.Build_4).IsReadOnly = true;
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Urun_tertipNomeri, "sequence", XamlClosure_50.Build_5, XamlClosure_50.Build_6).Width = new DataGridLength(100);
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Agent_Telefon, "phone", XamlClosure_50.Build_7, XamlClosure_50.Build_8);
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Agent_CepTel, "mobilephone", XamlClosure_50.Build_9, XamlClosure_50.Build_10);
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Agent_Email, "email", XamlClosure_50.Build_11, XamlClosure_50.Build_12);
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Agent_rayony, "region", XamlClosure_50.Build_13, XamlClosure_50.Build_14);
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.common_barcode_barcodeOfSelf, "barcode", XamlClosure_50.Build_15).Width = new DataGridLength(120);

            // These two checkbox-style columns have clickable headers. A press anywhere on a
            // header runs the matching mark-all handler on the control.
            AddMarkAllColumn(grdBu, serviceProvider, "affectsgeneralbalance", enYazilar.UI_Frm_Agent_GenelHesabiEtkiliyor,
                rootInstance.TiklandiMarkAll_isGenelHesabiEtkiliyor, XamlClosure_50.Build_16);
            AddMarkAllColumn(grdBu, serviceProvider, "canonlybuyincash", enYazilar.UI_Frm_Agent_SadeceNakitSatinAlmaYapabilir,
                rootInstance.TiklandiMarkAll_isSadeceNakitSatinAlabilir, XamlClosure_50.Build_17);

            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Agent_Adres_Umumy, "address", XamlClosure_50.Build_18, XamlClosure_50.Build_19);
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Agent_Adres_Koce, "address_street", XamlClosure_50.Build_20, XamlClosure_50.Build_21);
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Agent_Adres_Jay, "address_home", XamlClosure_50.Build_22, XamlClosure_50.Build_23);
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Agent_Adres_Korpus, "address_corpus", XamlClosure_50.Build_24, XamlClosure_50.Build_25);
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Agent_Adres_Kwartira, "address_flat", XamlClosure_50.Build_26, XamlClosure_50.Build_27);

            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Urun_OzelKod1, "specialcode1", XamlClosure_50.Build_28).MinWidth = 160;
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Urun_OzelKod2, "specialcode2", XamlClosure_50.Build_29).MinWidth = 160;
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Urun_OzelKod3, "specialcode3", XamlClosure_50.Build_30).MinWidth = 160;
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Urun_OzelKod4, "specialcode4", XamlClosure_50.Build_31).MinWidth = 160;
            AddTemplateColumn(grdBu, serviceProvider, enYazilar.UI_Frm_Urun_OzelKod5, "specialcode5", XamlClosure_50.Build_32).MinWidth = 160;

            // Error text is read OneWay from each row's sluj_impexp.HataMesaji, and the column is
            // read-only, so the grid cannot edit the message.
            var errorColumn = new DataGridTextColumn {
                Width = new DataGridLength(90),
                Binding = new Binding("sluj_impexp.HataMesaji") { Mode = BindingMode.OneWay },
                IsReadOnly = true
            };
            SetTranslated(errorColumn, DataGridColumn.HeaderProperty, enYazilar.common_errorsPlural_generally, serviceProvider);
            // This gives the error column a filter id, the same way the helper-built columns get
            // theirs.
            Filtre.AttachedOzellikler.SetIdOzel(errorColumn, "errormessage");
            grdBu.Columns.Add(errorColumn);

            // The scope is attached to the root before Complete is called. That lets lookups such
            // as the barcode editor's ElementName binding resolve against a finished set of names.
            NameScope.SetNameScope(rootInstance, nameScope);
            nameScope.Complete();
        }

        /// <summary>
        /// The column is added to the grid and also returned, so callers can adjust IsReadOnly,
        /// Width or MinWidth afterwards. Passing editing as null leaves CellEditingTemplate unset.
        /// </summary>
        private static DataGridTemplateColumn AddTemplateColumn(DataGrid grid, IServiceProvider serviceProvider, enYazilar header, string id,
            Func<IServiceProvider, object> cell, Func<IServiceProvider, object> editing = null) {
            var column = new DataGridTemplateColumn();
            SetTranslated(column, DataGridColumn.HeaderProperty, header, serviceProvider);
            Filtre.AttachedOzellikler.SetIdOzel(column, id);
            column.CellTemplate = Template(cell, serviceProvider);
            if (editing != null)
                column.CellEditingTemplate = Template(editing, serviceProvider);
            grid.Columns.Add(column);
            return column;
        }

        private static void AddMarkAllColumn(DataGrid grid, IServiceProvider serviceProvider, string id, enYazilar text,
            EventHandler<PointerPressedEventArgs> onPressed, Func<IServiceProvider, object> cell) {
            // Both mark-all columns share a fixed width of 90. The header is a Grid of controls
            // rather than a string.
            var column = new DataGridTemplateColumn { Width = new DataGridLength(90) };
            Filtre.AttachedOzellikler.SetIdOzel(column, id);

            var header = new Grid();
            column.Header = header;
            // A panel with no background does not receive pointer hits on its empty area. The
            // transparent brush makes the whole header cell respond to PointerPressed, not just
            // the text.
            header.Bind(Panel.BackgroundProperty, SourceBinding(RenkCevirici.BrTransparent));
            header.PointerPressed += onPressed;

            // Long translated labels wrap onto at most three lines. Anything beyond that is cut
            // with a character ellipsis.
            var caption = new TextBlock {
                TextWrapping = TextWrapping.Wrap,
                MaxLines = 3,
                TextTrimming = TextTrimming.CharacterEllipsis,
                TextAlignment = TextAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            caption.Bind(TextBlock.ForegroundProperty, SourceBinding(RenkCevirici.BrWhite));
            header.Children.Add(caption);

            // The caption is built from three inlines: a check glyph in the Entypo font, a plain
            // space, and the translated label as its own Run so it can be bound.
            var icon = new Run { Text = IkonFont.ep_check };
            BindResource(icon, TextElement.FontFamilyProperty, "FontEntypo");
            caption.Inlines.Add(icon);
            caption.Inlines.Add(" ");
            var label = new Run();
            SetTranslated(label, Run.TextProperty, text, serviceProvider);
            caption.Inlines.Add(label);

            column.CellTemplate = Template(cell, serviceProvider);
            grid.Columns.Add(column);
        }

        /// <summary>
        /// The returned template ignores both the item and its name scope. It calls build with the
        /// captured service provider every time a cell needs a control. If build returns something
        /// that is not a Control, the cast throws InvalidCastException.
        /// </summary>
        private static IDataTemplate Template(Func<IServiceProvider, object> build, IServiceProvider serviceProvider) {
            return new FuncDataTemplate<object>((_, _) => (Control)build(serviceProvider));
        }

        /// <summary>
        /// With a Source and no Path, the binding's value is the source object itself. That is how
        /// the RenkCevirici brushes are applied as plain values.
        /// </summary>
        private static Binding SourceBinding(object source) {
            return new Binding { Source = source };
        }

        /// <summary>
        /// The observable gives the resource's current value and gives it again whenever the
        /// resource changes or the target moves in the tree.
        /// </summary>
        private static void BindResource(StyledElement target, AvaloniaProperty property, string key) {
            target.Bind(property, target.GetResourceObservable(key));
        }

        /// <summary>
        /// TranslateExtension can return either a binding, which is attached so the text can
        /// update, or a plain value, which is set once.
        /// </summary>
        private static void SetTranslated(AvaloniaObject target, AvaloniaProperty property, enYazilar key, IServiceProvider serviceProvider) {
            var value = new TranslateExtension(key).ProvideValue(serviceProvider);
            if (value is IBinding binding)
                target.Bind(property, binding);
            else
                target.SetValue(property, value);
        }
    }
}
