/*
 * Builds the label designer's whole visual tree in code, with no XAML. The left panel holds a
 * template chooser, a page size button, the content list and four command buttons. The design
 * panel holds a toolbar of possible contents with undo and redo, and a ruler-framed canvas inside
 * a zoomable Viewbox under an overlay. Plain path bindings resolve against the DataContext, while
 * BrushBinding ones read DlgBrushes.Instance instead. CreateDesignPanel assigns myScroller,
 * grd_forKanvas and kanvaEsas, so InitializeComponent must build both panels before it registers
 * those fields in the control's name scope.
 */
using AvaCommon;
using cyrivio;
using cyrivio.Helpers;
using velleza.DLLHelpers;
using velleza.Helpers;
using velleza.Helpers.LabelCommands;
using velleza.Visual_Content;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Styling;
using Avalonia.VisualTree;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using UtilsMisc;

namespace velleza;
public partial class ucLabelDesigner : UserControl
{
    #region AvaloniaProperties






    /// <summary>
    /// The default template is enLabelDesignerTemplate.LabelDesigner. Wysiwyg below has no default
    /// given, so it starts false.
    /// </summary>
    public static readonly StyledProperty<enLabelDesignerTemplate> LabelDesignerTemplateProperty =
        AvaloniaProperty.Register<ucLabelDesigner, enLabelDesignerTemplate>(nameof(LabelDesignerTemplate), enLabelDesignerTemplate.LabelDesigner);

    public static readonly StyledProperty<bool> WysiwygProperty =
        AvaloniaProperty.Register<ucLabelDesigner, bool>(nameof(Wysiwyg));
    #endregion AvaloniaProperties

    #region Fields




    /// <summary>
    /// This list is static, so every designer instance shares it. It holds eleven entries: the
    /// first comes from Is3.M(533), followed by ten barcode symbology names.
    /// </summary>
    public static readonly List<string> BarcodeTypes =
    [
        Is3.M(533),
        "EAN8", "EAN13", "UPC-A", "UPC-E", "CODE39", "CODE93", "CODE128", "ITF", "CODABAR", "QR Code"
    ];

    double _viewBoxZoomPercentage;

    ObservableCollection<VisualContent> _visualContents = [];
    readonly ObservableCollection<DesignerCommandBase> _undoStack = [];
    readonly ObservableCollection<DesignerCommandBase> _redoStack = [];

    /// <summary>
    /// These are nine ascending scale factors from 0.25 to 4.00. The neutral factor 1.00 sits at
    /// index 5.
    /// </summary>
    List<double> _zoomScales =
    [
        0.25,0.33 , 0.50, 0.66, 0.75, 1.00, 1.50, 2.00, 4.00,
    ];

    VisualContent? _tempVisualContent = null;

    bool _firstDrag = true;

    bool _suppressClickOnce = false;

    bool _isKeyboardCapture = false;

    bool _isSwitchingText = false;

    bool _allowComboFocus = false;

    ScrollViewer myScroller = null!;
    Grid grd_forKanvas = null!;
    Canvas kanvaEsas = null!;
    #endregion Fields

    #region Properties
    public enLabelDesignerTemplate LabelDesignerTemplate
    { get { return GetValue(LabelDesignerTemplateProperty); } set { SetValue(LabelDesignerTemplateProperty, value); } }

    public bool Wysiwyg
    { get { return GetValue(WysiwygProperty); } set { SetValue(WysiwygProperty, value); } }
    #endregion Properties


    /// <summary>
    /// The whole visual tree and the name scope are in place once the constructor returns.
    /// </summary>
    public ucLabelDesigner()
    {
        InitializeComponent();
    }

    #region Layout
    /// <summary>
    /// The outer Viewbox uses Uniform with DownOnly, so the designer shrinks to fit a small host
    /// but never grows past natural size. For example, a 300-pixel-high host against MinHeight 600
    /// renders it at about half size. mainGrid's Width and Height follow the nearest UserControl
    /// ancestor's Bounds, which is this control.
    /// </summary>
    void InitializeComponent()
    {
        VerticalAlignment = VerticalAlignment.Stretch;
        HorizontalAlignment = HorizontalAlignment.Stretch;

        var mainGrid = new TorrizoHorizontalGrid
        {
            MinHeight = 600,
            MinWidth = 400,
            VerticalAlignment = VerticalAlignment.Stretch,
            HorizontalAlignment = HorizontalAlignment.Stretch,
            [!Layoutable.WidthProperty] = AncestorBinding("Bounds.Width"),
            [!Layoutable.HeightProperty] = AncestorBinding("Bounds.Height"),
        };
        mainGrid.Children.Add(CreateLeftPanel());
        mainGrid.Children.Add(CreateDesignPanel());

        Content = new Viewbox
        {
            Stretch = Stretch.Uniform,
            StretchDirection = StretchDirection.DownOnly,
            Child = mainGrid,
        };

        var nameScope = new NameScope();
        nameScope.Register("myScroller", myScroller);
        nameScope.Register("grd_forKanvas", grd_forKanvas);
        nameScope.Register("kanvaEsas", kanvaEsas);
        NameScope.SetNameScope(this, nameScope);
        nameScope.Complete();
    }

    TorrizoVerticalGrid CreateLeftPanel()
    {
        // Its options list and selected option come from the DataContext; the selection binding is
        // TwoWay, so a pick in the chooser writes back to SelectedTemplateOption.
        var templateChooser = new UcChooseOneOfThree
        {
            Margin = new Thickness(3),
            [!UcChooseOneOfThree.OptionsBackgroundProperty] = BrushBinding("BackgroundBrush"),
            [!UcChooseOneOfThree.ItemsSourceProperty] = new Binding("TemplateOptions", BindingMode.OneWay),
            [!UcChooseOneOfThree.TapylanProperty] = new Binding("SelectedTemplateOption", BindingMode.TwoWay),
        };

        // The button shows PageSizeText from the DataContext, and clicking it goes to
        // Tiklandi_ChangeSize.
        var sizeButton = new Button
        {
            Margin = new Thickness(3),
            HorizontalContentAlignment = HorizontalAlignment.Center,
            MinWidth = 160,
            [!TemplatedControl.ForegroundProperty] = BrushBinding("ForegroundBrush"),
            [!ContentControl.ContentProperty] = new Binding("PageSizeText", BindingMode.OneWay),
        };
        sizeButton.Click += Tiklandi_ChangeSize;

        var sizePanel = new TorrizoVerticalGrid
        {
            Margin = new Thickness(3),
            Children =
            {
                new TextBlock
                {
                    Text = Is3.M(571),
                    FontWeight = FontWeight.Bold,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(3),
                },
                sizeButton,
            }
        };

        // The selection binding is TwoWay, so picking an item here and selecting content elsewhere
        // stay in sync through SelectedVisualContent. The list also hides itself whenever
        // IsVisualContentListVisible is false.
        var contentList = new ListBox
        {
            Margin = new Thickness(3),
            HorizontalAlignment = HorizontalAlignment.Stretch,
            [!TemplatedControl.BackgroundProperty] = BrushBinding("ListBackgroundBrush"),
            [!ItemsControl.ItemsSourceProperty] = new Binding("VisualContents"),
            [!Visual.IsVisibleProperty] = new Binding("IsVisualContentListVisible", BindingMode.OneWay),
            [!SelectingItemsControl.SelectedItemProperty] = new Binding("SelectedVisualContent", BindingMode.TwoWay),
        };
        AttchForTorrizo.SetUseStarLength(contentList, true);
        // Stretching each ListBoxItem's content lets item templates fill the full list width
        // instead of sizing to their text.
        contentList.Styles.Add(new Style(x => x.OfType<ListBoxItem>())
        {
            Setters = { new Setter(ContentControl.HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch) }
        });

        // The page settings, import and export icons are each drawn as two stroked paths on a
        // 24x24 canvas. The first two take their stroke from DlgBrushes, while export uses a fixed
        // orange brush.
        var pageSettingsCanvas = new Canvas { Width = 24, Height = 24 };
        pageSettingsCanvas.Children.Add(BoundIconPath("M19 17V5a2 2 0 0 0-2-2H4", 1, "ForegroundBrush"));
        pageSettingsCanvas.Children.Add(BoundIconPath("M8 21h12a2 2 0 0 0 2-2v-1a1 1 0 0 0-1-1H11a1 1 0 0 0-1 1v1a2 2 0 1 1-4 0V5a2 2 0 1 0-4 0v2a1 1 0 0 0 1 1h3", 1, "ForegroundBrush"));

        var importCanvas = new Canvas { Width = 24, Height = 24, VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };
        importCanvas.Children.Add(BoundIconPath("m10 16 4-4-4-4M3 12h11", 2, "AccentBrush"));
        importCanvas.Children.Add(BoundIconPath("M3 8V5a2 2 0 0 1 2-2h14a2 2 0 0 1 2 2v14a2 2 0 0 1-2 2H5a2 2 0 0 1-2-2v-3", 1, "AccentBrush"));

        var exportCanvas = new Canvas { Width = 24, Height = 24, VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };
        exportCanvas.Children.Add(new Avalonia.Controls.Shapes.Path { Data = Geometry.Parse("M10 12h11M17 16l4-4-4-4"), Stroke = Brushes.Orange, StrokeThickness = 2 });
        exportCanvas.Children.Add(new Avalonia.Controls.Shapes.Path { Data = Geometry.Parse("M21 6.344V5a2 2 0 0 0-2-2H5a2 2 0 0 0-2 2v14a2 2 0 0 0 2 2h14a2 2 0 0 0 2-2v-1.344"), Stroke = Brushes.Orange, StrokeThickness = 1 });

        var zoomText = new TextBlock
        {
            [!TextBlock.TextProperty] = new Binding("ZoomPercentageText", BindingMode.OneWay),
        };

        // Four columns with four buttons give a single row. The last button shows the live
        // ZoomPercentageText instead of an icon.
        var commandGrid = new UniformGrid
        {
            Columns = 4,
            Margin = new Thickness(6),
            Children =
            {
                CreateDesignerCommandButton(1433, pageSettingsCanvas, Tiklandi_PageSettings),
                CreateDesignerCommandButton(23, importCanvas, Tiklandi_Import),
                CreateDesignerCommandButton(19, exportCanvas, Tiklandi_Export),
                CreateDesignerCommandButton(652, zoomText, Tiklandi_ZoomPercentage),
            }
        };

        return new TorrizoVerticalGrid
        {
            Children = { templateChooser, sizePanel, contentList, commandGrid }
        };
    }

    TorrizoVerticalGrid CreateDesignPanel()
    {
        // The possible visual contents come from the DataContext's PossibleVisualContents. The
        // attached settings allow horizontal scrolling only, which matches the wrapping
        // ScrollViewer below.
        var possibleContents = new ItemsControl
        {
            Background = Brushes.Transparent,
            Margin = new Thickness(0, 0, 12, 3),
            [!ItemsControl.ItemsSourceProperty] = new Binding("PossibleVisualContents"),
        };
        ScrollViewer.SetHorizontalScrollBarVisibility(possibleContents, ScrollBarVisibility.Auto);
        ScrollViewer.SetVerticalScrollBarVisibility(possibleContents, ScrollBarVisibility.Disabled);

        var toolbar = new WrapPanel
        {
            Orientation = Orientation.Horizontal,
            Children =
            {
                new ScrollViewer
                {
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Content = possibleContents,
                },
                new TorrizoHorizontalGrid
                {
                    Background = Brushes.Transparent,
                    Margin = new Thickness(0, 0, 0, 3),
                    Children =
                    {
                        CreateUndoRedoButton(new Thickness(3, 3, 5, 3), 182, "Ctrl+Z", "UndoCommand", "M9 14L4 9l5-5", "M4 9h10.5a5.5 5.5 0 0 1 5.5 5.5v0a5.5 5.5 0 0 1-5.5 5.5H11"),
                        CreateUndoRedoButton(new Thickness(12, 3, 5, 3), 181, "Ctrl+Y", "RedoCommand", "M21 7v6h-6", "M3 17a9 9 0 0 1 9-9 9 9 0 0 1 6 2.3l3 2.7"),
                    }
                },
            }
        };

        // The ruler's Border is 20 high but holds a 30-high RulerControl. With ClipToBounds off
        // the extra height is drawn over the 20-unit bottom margin rather than cut off.
        var horizontalRuler = new Border
        {
            ClipToBounds = false,
            Height = 20,
            Margin = new Thickness(0, 0, 0, 20),
            HorizontalAlignment = HorizontalAlignment.Left,
            [!Layoutable.WidthProperty] = new Binding("CanvasWidth", BindingMode.OneWay),
            Child = new RulerControl
            {
                Orientation = Orientation.Horizontal,
                Height = 30,
                [!RulerControl.IsInchesRulerProperty] = new Binding("IsInchesRuler", BindingMode.OneWay),
            },
        };
        // Grid columns and rows are "*,*,*,20". The horizontal ruler sits in row 0 and spans
        // columns 1 to 3, starting at the canvas column.
        Grid.SetColumn(horizontalRuler, 1);
        Grid.SetRow(horizontalRuler, 0);
        Grid.SetColumnSpan(horizontalRuler, 3);

        // This ruler binds its Height to the same CanvasHeight as the canvas, so its length tracks
        // the label height.
        var verticalRuler = new Border
        {
            ClipToBounds = false,
            Width = 20,
            Margin = new Thickness(0, 0, 20, 0),
            VerticalAlignment = VerticalAlignment.Top,
            [!Layoutable.HeightProperty] = new Binding("CanvasHeight", BindingMode.OneWay),
            Child = new RulerControl
            {
                Orientation = Orientation.Vertical,
                Width = 30,
                [!RulerControl.IsInchesRulerProperty] = new Binding("IsInchesRuler", BindingMode.OneWay),
            },
        };
        // This ruler sits in column 0 and spans rows 1 to 3, beside the canvas's row.
        Grid.SetColumn(verticalRuler, 0);
        Grid.SetRow(verticalRuler, 1);
        Grid.SetRowSpan(verticalRuler, 3);

        // The canvas size follows CanvasWidth and CanvasHeight, with a floor of 50 by 50.
        // ClipToBounds is off, so content placed partly outside the label area stays visible.
        kanvaEsas = new Canvas
        {
            Name = "kanvaEsas",
            MinWidth = 50,
            MinHeight = 50,
            ClipToBounds = false,
            UseLayoutRounding = true,
            [!Layoutable.WidthProperty] = new Binding("CanvasWidth", BindingMode.OneWay),
            [!Layoutable.HeightProperty] = new Binding("CanvasHeight", BindingMode.OneWay),
        };

        var canvasBorder = new Border
        {
            BorderThickness = new Thickness(1),
            CornerRadius = new CornerRadius(0),
            Padding = new Thickness(0),
            Margin = new Thickness(0),
            ClipToBounds = false,
            [!Border.BorderBrushProperty] = BrushBinding("ForegroundBrush"),
            Child = kanvaEsas,
        };
        Grid.SetColumn(canvasBorder, 1);
        Grid.SetRow(canvasBorder, 1);

        grd_forKanvas = new Grid
        {
            Name = "grd_forKanvas",
            ColumnDefinitions = new ColumnDefinitions("*,*,*,20"),
            RowDefinitions = new RowDefinitions("*,*,*,20"),
            Children = { horizontalRuler, verticalRuler, canvasBorder },
        };

        // ViewBoxZoomPercentage feeds ScaleX and ScaleY directly, so it must be a factor like
        // those in _zoomScales; 1.0 leaves the canvas unscaled and 2.0 doubles it. The transform
        // origin at (0.5, 0.5) zooms around the centre rather than the top-left corner.
        var zoomTransform = new ScaleTransform();
        var zoomBox = new Viewbox
        {
            Stretch = Stretch.Uniform,
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Center,
            ClipToBounds = false,
            RenderTransformOrigin = new RelativePoint(0.5, 0.5, RelativeUnit.Relative),
            RenderTransform = zoomTransform,
            Child = grd_forKanvas,
        };
        // The binding is attached with zoomBox as the anchor, because a ScaleTransform is not
        // itself in the visual tree and has no DataContext of its own.
        zoomTransform.Bind(ScaleTransform.ScaleXProperty, new Binding("ViewBoxZoomPercentage", BindingMode.OneWay), zoomBox);
        zoomTransform.Bind(ScaleTransform.ScaleYProperty, new Binding("ViewBoxZoomPercentage", BindingMode.OneWay), zoomBox);

        // Hit testing is off so this overlay never takes pointer input meant for the canvas
        // underneath. Visibility comes from SelectedVisualContent through
        // NullToVisibilityConverter.
        var selectionInfo = new Grid
        {
            IsHitTestVisible = false,
            [!Visual.IsVisibleProperty] = new Binding("SelectedVisualContent", BindingMode.OneWay) { Converter = new NullToVisibilityConverter() },
            Children =
            {
                new TorrizoVerticalGrid
                {
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Top,
                    Margin = new Thickness(10),
                    Children =
                    {
                        CreateInfoRow("IconRotation", "Rotation", new Thickness(0)),
                        CreateInfoRow("IconSizeWidth", "Width", new Thickness(0)),
                        CreateInfoRow("IconSizeHeight", "Height", new Thickness(0)),
                        CreateInfoRow("IconCoordinateX", "X", new Thickness(3, 0, 0, 0)),
                        CreateInfoRow("IconCoordinateY", "Y", new Thickness(3, 0, 0, 0)),
                    }
                }
            }
        };

        // The overlay shares the scroller's inner Grid cell with zoomBox, so it is drawn on top of
        // the zoomed canvas.
        var overlay = new TorrizoVerticalGrid
        {
            Children =
            {
                CreateFlipToggle("FlipVertical", "IconFlipVertical", 1396),
                CreateFlipToggle("FlipHorizontal", "IconFlipHorizontal", 1397),
                selectionInfo,
            }
        };

        // The overlay and zoomBox live in one Grid inside this ScrollViewer, so both scroll
        // together when a large zoom overflows the panel.
        myScroller = new ScrollViewer
        {
            Name = "myScroller",
            Margin = new Thickness(3),
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
            Content = new Grid
            {
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                [!Panel.BackgroundProperty] = BrushBinding("BackgroundBrush"),
                Children = { zoomBox, overlay },
            },
        };
        AttchForTorrizo.SetUseStarLength(myScroller, true);

        var designPanel = new TorrizoVerticalGrid
        {
            Children = { toolbar, myScroller }
        };
        AttchForTorrizo.SetUseStarLength(designPanel, true);
        return designPanel;
    }

    /// <summary>
    /// The icon is wrapped in a Uniform Viewbox, so any icon size fills the button. The tooltip
    /// text is Is3.M(toolTipId).
    /// </summary>
    static Button CreateDesignerCommandButton(int toolTipId, Control icon, EventHandler<RoutedEventArgs> click)
    {
        var button = new Button
        {
            Margin = new Thickness(3),
            Content = new Viewbox
            {
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Stretch = Stretch.Uniform,
                Child = icon,
            },
        };
        button.Classes.Add("stilBtnDesignerCommandButtonMainUI");
        ToolTip.SetTip(button, Is3.M(toolTipId));
        button.Click += click;
        return button;
    }

    /// <summary>
    /// Each button binds to its own command (UndoCommand or RedoCommand) and has its own hotkey,
    /// icon and tooltip. The surrounding border is visible only when DesignerOptions.ShowUndoRedo is set.
    /// </summary>
    static Border CreateUndoRedoButton(Thickness margin, int toolTipId, string hotKey, string commandPath, string firstPath, string secondPath)
    {
        // Both path strings are stroked with IconBrush on one shared 24x24 canvas, so the two
        // strokes overlay into a single icon.
        var canvas = new Canvas { Width = 24, Height = 24 };
        foreach (var data in new[] { firstPath, secondPath })
        {
            var path = BoundIconPath(data, 1.5, "IconBrush");
            path.HorizontalAlignment = HorizontalAlignment.Center;
            path.VerticalAlignment = VerticalAlignment.Center;
            canvas.Children.Add(path);
        }

        // The command is bound by path on the DataContext, so the button is enabled or disabled by
        // that command's CanExecute. The hotkey string is parsed once into a KeyGesture.
        var button = new Button
        {
            HotKey = KeyGesture.Parse(hotKey),
            [!Button.CommandProperty] = new Binding(commandPath),
            Content = new Viewbox
            {
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Stretch = Stretch.Uniform,
                StretchDirection = StretchDirection.DownOnly,
                Child = canvas,
            },
        };
        button.Classes.Add("stilBtnPossibleVisualContentMainUI");
        ToolTip.SetTip(button, Is3.M(toolTipId));

        return new Border
        {
            BorderThickness = new Thickness(1),
            Padding = new Thickness(3),
            Margin = margin,
            CornerRadius = new CornerRadius(5),
            Background = Brushes.Transparent,
            [!Border.BorderBrushProperty] = BrushBinding("ForegroundBrush"),
            [!Visual.IsVisibleProperty] = new Binding("DesignerOptions.ShowUndoRedo"),
            Child = button,
        };
    }

    /// <summary>
    /// IsChecked is bound TwoWay to the given DataContext property, so toggling writes straight
    /// back. The label is Is3.M(textId), auto-fitted toward font size 12 beside a 14-unit resource
    /// icon.
    /// </summary>
    static ToggleButton CreateFlipToggle(string isCheckedPath, string iconKey, int textId)
    {
        var text = new AutoFitTextBlock
        {
            Text = Is3.M(textId),
            TargetFontSize = 12m,
            Margin = new Thickness(8, 0, 0, 0),
            TextWrapping = TextWrapping.Wrap,
            VerticalAlignment = VerticalAlignment.Center,
        };
        AttchForTorrizo.SetUseStarLength(text, true);

        var toggle = new ToggleButton
        {
            Width = 120,
            HorizontalAlignment = HorizontalAlignment.Right,
            [!ToggleButton.IsCheckedProperty] = new Binding(isCheckedPath, BindingMode.TwoWay),
            Content = new TorrizoHorizontalGrid
            {
                Children = { ResourceIcon(iconKey, 14), text }
            },
        };
        toggle.Classes.Add("tool-toggle");
        return toggle;
    }

    /// <summary>
    /// The text binds to SelectedVisualContent plus the given member, for example
    /// "SelectedVisualContent.Width". It is OneWay, so it displays the value but never edits it.
    /// </summary>
    static TorrizoHorizontalGrid CreateInfoRow(string iconKey, string valuePath, Thickness textMargin)
    {
        var icon = ResourceIcon(iconKey, 18);
        icon.VerticalAlignment = VerticalAlignment.Center;
        icon.HorizontalAlignment = HorizontalAlignment.Center;
        icon.Foreground = Brushes.Red;
        icon.Margin = new Thickness(0, 0, 5, 0);

        return new TorrizoHorizontalGrid
        {
            Width = 90,
            Children =
            {
                icon,
                new TextBlock
                {
                    Margin = textMargin,
                    VerticalAlignment = VerticalAlignment.Center,
                    [!TextBlock.TextProperty] = new Binding("SelectedVisualContent." + valuePath, BindingMode.OneWay),
                },
            }
        };
    }

    /// <summary>
    /// The icon's Data follows the resource observable for the key, so it picks up the geometry
    /// once the resource resolves and again if the resource changes.
    /// </summary>
    static PathIcon ResourceIcon(string key, double size)
    {
        var icon = new PathIcon { Width = size, Height = size };
        icon.Bind(PathIcon.DataProperty, icon.GetResourceObservable(key));
        return icon;
    }

    /// <summary>
    /// The geometry is parsed once from SVG-style path data. Only the stroke brush is bound, to the
    /// DlgBrushes member named by brushPath.
    /// </summary>
    static Avalonia.Controls.Shapes.Path BoundIconPath(string data, double strokeThickness, string brushPath)
    {
        return new Avalonia.Controls.Shapes.Path
        {
            Data = Geometry.Parse(data),
            StrokeThickness = strokeThickness,
            [!Shape.StrokeProperty] = BrushBinding(brushPath),
        };
    }

    /// <summary>
    /// The Source is fixed to DlgBrushes.Instance, so these bindings ignore the DataContext and
    /// read brushes from that shared object by path.
    /// </summary>
    static Binding BrushBinding(string path) => new(path) { Source = DlgBrushes.Instance };

    /// <summary>
    /// FindAncestor with AncestorType UserControl walks up the tree to the nearest UserControl. For
    /// mainGrid that is this control itself.
    /// </summary>
    static Binding AncestorBinding(string path) => new(path)
    {
        RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(UserControl) }
    };
    #endregion Layout
}
