#pragma warning disable 1591

namespace Is3 {
    using System;
    using Avalonia;
    using Avalonia.Controls;
    using Avalonia.Controls.Primitives;
    using Avalonia.Data;
    using Avalonia.Markup.Xaml;
    using Avalonia.Markup.Xaml.MarkupExtensions;
    using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
    using Avalonia.Markup.Xaml.Styling;
    using Avalonia.Markup.Xaml.Templates;
    using Avalonia.Media;
    using Avalonia.Styling;
    using CompiledAvaloniaXaml;
    
    
    public partial class ucPromoGenel : 
            global::Avalonia.Controls.UserControl {
        
        private static unsafe void hgh(global::System.IServiceProvider serviceProvider, global::Is3.ucPromoGenel rootInstance) {
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> context = new global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel>(serviceProvider, new object[] { global::CompiledAvaloniaXaml.cri.cva.Singleton }, "avares://aish5/UserControls/Kartlar/ucPromoGenel.axaml");
            context.RootObject = rootInstance;
            context.IntermediateRoot = rootInstance;
            ucPromoGenel obj0 = rootInstance;
            ucPromoGenel obj1 = rootInstance;
            ucPromoGenel obj2 = rootInstance;
            ((global::System.ComponentModel.ISupportInitialize)obj2).BeginInit();
            ucPromoGenel obj3 = obj2;
            context.PushParent(obj3);
            ucPromoGenel obj4 = obj3;
            ucPromoGenel obj5 = obj3;
            global::Avalonia.Controls.ScrollViewer obj6 = new global::Avalonia.Controls.ScrollViewer();
            global::Avalonia.Controls.ScrollViewer obj7 = obj6;
            ((global::System.ComponentModel.ISupportInitialize)obj6).BeginInit();
            obj5.Content = obj6;
            global::Avalonia.Controls.ScrollViewer obj8 = obj7;
            global::Avalonia.Controls.ScrollViewer obj9 = obj8;
            context.PushParent(obj9);
            ((global::Avalonia.Layout.Layoutable)obj9).VerticalAlignment = global::Avalonia.Layout.VerticalAlignment.Center;
            ((global::Avalonia.Layout.Layoutable)obj9).HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Center;
            obj9.HorizontalScrollBarVisibility = global::Avalonia.Controls.Primitives.ScrollBarVisibility.Disabled;
            obj9.VerticalScrollBarVisibility = global::Avalonia.Controls.Primitives.ScrollBarVisibility.Auto;
            global::Avalonia.Controls.ScrollViewer obj10 = obj9;
            global::Avalonia.Controls.ScrollViewer obj11 = obj9;
            global::Avalonia.Controls.WrapPanel obj12 = new global::Avalonia.Controls.WrapPanel();
            global::Avalonia.Controls.WrapPanel obj13 = obj12;
            ((global::System.ComponentModel.ISupportInitialize)obj12).BeginInit();
            ((global::Avalonia.Controls.ContentControl)obj11).Content = obj12;
            global::Avalonia.Controls.WrapPanel obj14 = obj13;
            global::Avalonia.Controls.WrapPanel obj15 = obj14;
            context.PushParent(obj15);
            ((global::Avalonia.Layout.Layoutable)obj15).MaxWidth = 1300D;
            obj15.Orientation = global::Avalonia.Layout.Orientation.Horizontal;
            global::Avalonia.Controls.WrapPanel obj16 = obj15;
            global::Avalonia.Controls.WrapPanel obj17 = obj15;
            global::Avalonia.StyledProperty<global::System.Double> obj18 = global::Avalonia.Controls.WrapPanel.ItemWidthProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj19 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj19.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
            obj19.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.yyu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj19.Mode = global::Avalonia.Data.BindingMode.OneWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj20 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.WrapPanel.ItemWidthProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj21 = obj19.ProvideValue(obj20);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj17, obj18, obj21);
            global::Avalonia.Controls.WrapPanel obj22 = obj16;
            global::Avalonia.Styling.Styles obj23 = obj22.Styles;
            global::Avalonia.Styling.Style obj24 = new global::Avalonia.Styling.Style();
            obj24.Selector = global::Avalonia.Styling.Selectors.OfType(null, typeof(global::Avalonia.Controls.ListBoxItem));
            global::Avalonia.Styling.Style obj25 = obj24;
            global::Avalonia.Styling.Style obj26 = obj25;
            global::System.Collections.Generic.IList<global::Avalonia.Styling.SetterBase> obj27 = ((global::Avalonia.Styling.StyleBase)obj26).Setters;
            global::Avalonia.Styling.Setter obj28 = new global::Avalonia.Styling.Setter();
            obj28.Property = global::Avalonia.Input.InputElement.FocusableProperty;
            obj28.Value = false;
            obj27.Add(obj28);
            global::System.Collections.Generic.IList<global::Avalonia.Styling.SetterBase> obj29 = ((global::Avalonia.Styling.StyleBase)obj26).Setters;
            global::Avalonia.Styling.Setter obj30 = new global::Avalonia.Styling.Setter();
            obj30.Property = global::Avalonia.Controls.ContentControl.HorizontalContentAlignmentProperty;
            obj30.Value = global::Avalonia.Layout.HorizontalAlignment.Stretch;
            obj29.Add(obj30);
            obj23.Add(obj24);
            global::Avalonia.Controls.WrapPanel obj31 = obj22;
            global::Avalonia.Styling.Styles obj32 = obj31.Styles;
            global::Avalonia.Styling.Style obj33 = new global::Avalonia.Styling.Style();
            obj33.Selector = global::Avalonia.Styling.Selectors.OfType(null, typeof(global::Avalonia.Controls.TextBlock));
            global::Avalonia.Styling.Style obj34 = obj33;
            global::Avalonia.Styling.Style obj35 = obj34;
            global::System.Collections.Generic.IList<global::Avalonia.Styling.SetterBase> obj36 = ((global::Avalonia.Styling.StyleBase)obj35).Setters;
            global::Avalonia.Styling.Setter obj37 = new global::Avalonia.Styling.Setter();
            obj37.Property = global::Avalonia.Controls.TextBlock.TextAlignmentProperty;
            obj37.Value = global::Avalonia.Media.TextAlignment.Center;
            obj36.Add(obj37);
            global::System.Collections.Generic.IList<global::Avalonia.Styling.SetterBase> obj38 = ((global::Avalonia.Styling.StyleBase)obj35).Setters;
            global::Avalonia.Styling.Setter obj39 = new global::Avalonia.Styling.Setter();
            obj39.Property = global::Avalonia.Layout.Layoutable.HorizontalAlignmentProperty;
            obj39.Value = global::Avalonia.Layout.HorizontalAlignment.Center;
            obj38.Add(obj39);
            obj32.Add(obj33);
            global::Avalonia.Controls.WrapPanel obj40 = obj31;
            global::Avalonia.Controls.Controls obj41 = obj40.Children;
            global::Is3.TorrizoVerticalGrid obj42 = new global::Is3.TorrizoVerticalGrid();
            global::Is3.TorrizoVerticalGrid obj43 = obj42;
            ((global::System.ComponentModel.ISupportInitialize)obj42).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj41).Add(obj42);
            global::Is3.TorrizoVerticalGrid obj44 = obj43;
            global::Is3.TorrizoVerticalGrid obj45 = obj44;
            context.PushParent(obj45);
            ((global::Avalonia.Layout.Layoutable)obj45).HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Center;
            global::Is3.TorrizoVerticalGrid obj46 = obj45;
            global::Is3.TorrizoVerticalGrid obj47 = obj45;
            global::Avalonia.StyledProperty<global::System.Double> obj48 = global::Avalonia.Layout.Layoutable.MaxWidthProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj49 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj49.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
            obj49.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.yyr(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj49.Mode = global::Avalonia.Data.BindingMode.OneWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj50 = context;
            context.ProvideTargetProperty = global::Avalonia.Layout.Layoutable.MaxWidthProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj51 = obj49.ProvideValue(obj50);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj47, obj48, obj51);
            global::Is3.TorrizoVerticalGrid obj52 = obj46;
            global::Avalonia.StyledProperty<global::System.Double> obj53 = global::Avalonia.Layout.Layoutable.MinWidthProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj54 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj54.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
            obj54.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.yyu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj54.Mode = global::Avalonia.Data.BindingMode.OneWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj55 = context;
            context.ProvideTargetProperty = global::Avalonia.Layout.Layoutable.MinWidthProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj56 = obj54.ProvideValue(obj55);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj52, obj53, obj56);
            ((global::Avalonia.Layout.Layoutable)obj45).Margin = new Avalonia.Thickness(0D, 0D, 0D, 3D);
            global::Is3.TorrizoVerticalGrid obj57 = obj46;
            global::Avalonia.Controls.Controls obj58 = obj57.Children;
            global::Avalonia.Controls.Border obj59 = new global::Avalonia.Controls.Border();
            global::Avalonia.Controls.Border obj60 = obj59;
            ((global::System.ComponentModel.ISupportInitialize)obj59).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj58).Add(obj59);
            global::Avalonia.Controls.Border obj61 = obj60;
            global::Avalonia.Controls.Border obj62 = obj61;
            context.PushParent(obj62);
            ((global::Avalonia.Layout.Layoutable)obj62).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Border obj63 = obj62;
            ((global::Avalonia.StyledElement)obj63).Classes.Add("yokGuzelBorder}");
            global::Avalonia.Controls.Border obj64 = obj63;
            global::Avalonia.Controls.Grid obj65 = new global::Avalonia.Controls.Grid();
            global::Avalonia.Controls.Grid obj66 = obj65;
            ((global::System.ComponentModel.ISupportInitialize)obj65).BeginInit();
            ((global::Avalonia.Controls.Decorator)obj64).Child = obj65;
            global::Avalonia.Controls.Grid obj67 = obj66;
            global::Avalonia.Controls.Grid obj68 = obj67;
            context.PushParent(obj68);
            global::Avalonia.Controls.Grid obj69 = obj68;
            global::Avalonia.Controls.Grid obj70 = obj68;
            global::Avalonia.Controls.ColumnDefinitions obj71 = new global::Avalonia.Controls.ColumnDefinitions();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)obj71).Capacity = 2;
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)obj71).Add(new global::Avalonia.Controls.ColumnDefinition(0, global::Avalonia.Controls.GridUnitType.Auto));
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)obj71).Add(new global::Avalonia.Controls.ColumnDefinition(1, global::Avalonia.Controls.GridUnitType.Star));
            obj70.ColumnDefinitions = obj71;
            global::Avalonia.Controls.Grid obj72 = obj69;
            global::Avalonia.Controls.Controls obj73 = obj72.Children;
            global::Avalonia.Controls.Button obj74 = new global::Avalonia.Controls.Button();
            global::Avalonia.Controls.Button obj75 = obj74;
            ((global::System.ComponentModel.ISupportInitialize)obj74).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj73).Add(obj74);
            global::Avalonia.Controls.Button obj76 = obj75;
            global::Avalonia.Controls.Button obj77 = obj76;
            context.PushParent(obj77);
            global::Avalonia.Controls.Button obj78 = obj77;
            global::Avalonia.Controls.Button obj79 = obj77;
            global::Avalonia.StyledProperty<global::System.Boolean> obj80 = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj81 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.zsa(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build());
            obj81.Converter = global::Avalonia.Data.Converters.BoolConverters.Not;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj82 = context;
            context.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj83 = obj81.ProvideValue(obj82);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj79, obj80, obj83);
            ((global::Avalonia.StyledElement)obj78).Classes.Add("stilButtonSearch");
            ((global::Avalonia.Interactivity.Interactive)obj78).AddHandler(global::Avalonia.Controls.Button.ClickEvent, (_, e) => ((global::Is3.ucPromoGenel)rootInstance).Tiklandi_GozlePromo(_, e), global::Avalonia.Interactivity.RoutingStrategies.Direct | global::Avalonia.Interactivity.RoutingStrategies.Bubble);
            ((global::Avalonia.Layout.Layoutable)obj78).Margin = new Avalonia.Thickness(0D, 0D, 3D, 0D);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj77).EndInit();
            global::Avalonia.Controls.Controls obj84 = obj72.Children;
            global::Is3.bskUc_AktifPasifObjeStatusu obj85 = new global::Is3.bskUc_AktifPasifObjeStatusu();
            global::Is3.bskUc_AktifPasifObjeStatusu obj86 = obj85;
            ((global::System.ComponentModel.ISupportInitialize)obj85).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj84).Add(obj85);
            global::Is3.bskUc_AktifPasifObjeStatusu obj87 = obj86;
            global::Is3.bskUc_AktifPasifObjeStatusu obj88 = obj87;
            context.PushParent(obj88);
            global::Avalonia.Controls.Grid.SetColumn(obj88, 1);
            global::Is3.bskUc_AktifPasifObjeStatusu obj89 = obj88;
            global::Avalonia.DirectProperty<global::Is3.bskUcGeneric_selectFromPopup, System.Int64> obj90 = global::Is3.bskUcGeneric_selectFromPopup.StatusGecerliProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj91 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj91.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabp(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.zsg(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj91.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj92 = context;
            context.ProvideTargetProperty = global::Is3.bskUcGeneric_selectFromPopup.StatusGecerliProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj93 = obj91.ProvideValue(obj92);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj89, obj90, obj93);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj88).EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj68).EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj62).EndInit();
            global::Avalonia.Controls.Controls obj94 = obj52.Children;
            global::Is3.bskUcChooseOneOfThree obj95 = new global::Is3.bskUcChooseOneOfThree();
            global::Is3.bskUcChooseOneOfThree obj96 = obj95;
            ((global::System.ComponentModel.ISupportInitialize)obj95).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj94).Add(obj95);
            global::Is3.bskUcChooseOneOfThree obj97 = obj96;
            global::Is3.bskUcChooseOneOfThree obj98 = obj97;
            context.PushParent(obj98);
            ((global::Avalonia.Layout.Layoutable)obj98).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Is3.bskUcChooseOneOfThree obj99 = obj98;
            global::Is3.bskUcChooseOneOfThree obj100 = obj98;
            global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush> obj101 = global::Is3.bskUcChooseOneOfThree.OptionsBackgroundProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj102 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj102.Source = global::Is3.Converters.RenkCevirici.BrWhite;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj103 = context;
            context.ProvideTargetProperty = global::Is3.bskUcChooseOneOfThree.OptionsBackgroundProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj104 = obj102.ProvideValue(obj103);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj100, obj101, obj104);
            obj99.ItemsSource = global::Is3.Tipler.Helper_Tipler.lstPromo_Tipleri;
            global::Is3.bskUcChooseOneOfThree obj105 = obj99;
            global::Is3.TranslateExtension obj106 = new global::Is3.TranslateExtension(global::Is3.enYazilar.promo_tipiTitle);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj107 = context;
            context.ProvideTargetProperty = global::Is3.bskUcChooseOneOfThree.GuiLabelProperty;
            object obj108 = obj106.ProvideValue(obj107);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aayt(obj105, obj108);
            global::Avalonia.StyledProperty<global::System.String> obj109 = global::Is3.bskUcChooseOneOfThree.TapylanProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj110 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj110.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabv(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj110.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj111 = context;
            context.ProvideTargetProperty = global::Is3.bskUcChooseOneOfThree.TapylanProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj112 = obj110.ProvideValue(obj111);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj97, obj109, obj112);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj96).EndInit();
            global::Avalonia.Controls.Controls obj113 = obj52.Children;
            global::Is3.bskUc_SelectSingleId obj114 = new global::Is3.bskUc_SelectSingleId();
            global::Is3.bskUc_SelectSingleId obj115 = obj114;
            ((global::System.ComponentModel.ISupportInitialize)obj114).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj113).Add(obj114);
            global::Is3.bskUc_SelectSingleId obj116 = obj115;
            global::Is3.bskUc_SelectSingleId obj117 = obj116;
            context.PushParent(obj117);
            ((global::Avalonia.Layout.Layoutable)obj117).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            obj117.ArananShey = global::Is3.Islemler.neAraniyor.arbitraryIkili;
            global::Is3.bskUc_SelectSingleId obj118 = obj117;
            global::Is3.bskUc_SelectSingleId obj119 = obj117;
            global::Avalonia.StyledProperty<global::System.Boolean> obj120 = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj121 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj121.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aaby(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj121.Mode = global::Avalonia.Data.BindingMode.OneWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj122 = context;
            context.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj123 = obj121.ProvideValue(obj122);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj119, obj120, obj123);
            obj118.ItemsSource = global::Is3.Tipler.Helper_Tipler.lstPromo_FiyatTipleri;
            global::Is3.bskUc_SelectSingleId obj124 = obj118;
            global::Is3.TranslateExtension obj125 = new global::Is3.TranslateExtension(global::Is3.enYazilar.promo_fiyat_tipiTitle);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj126 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectSingleId.GuiLabelProperty;
            object obj127 = obj125.ProvideValue(obj126);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aayr(obj124, obj127);
            obj118.CanDelete = false;
            obj118.CanUndefineTheId = false;
            global::Avalonia.StyledProperty<global::System.String> obj128 = global::Is3.bskUc_SelectSingleId.TapylanProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj129 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj129.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aacb(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj129.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj130 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectSingleId.TapylanProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj131 = obj129.ProvideValue(obj130);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj117, obj128, obj131);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj116).EndInit();
            global::Avalonia.Controls.Controls obj132 = obj52.Children;
            global::Avalonia.Controls.Border obj133 = new global::Avalonia.Controls.Border();
            global::Avalonia.Controls.Border obj134 = obj133;
            ((global::System.ComponentModel.ISupportInitialize)obj133).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj132).Add(obj133);
            global::Avalonia.Controls.Border obj135 = obj134;
            global::Avalonia.Controls.Border obj136 = obj135;
            context.PushParent(obj136);
            global::Avalonia.Controls.Border obj137 = obj136;
            ((global::Avalonia.StyledElement)obj137).Classes.Add("altGuzelBorder");
            ((global::Avalonia.Layout.Layoutable)obj137).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Border obj138 = obj137;
            global::Avalonia.Controls.TextBox obj139 = new global::Avalonia.Controls.TextBox();
            global::Avalonia.Controls.TextBox obj140 = obj139;
            ((global::System.ComponentModel.ISupportInitialize)obj139).BeginInit();
            ((global::Avalonia.Controls.Decorator)obj138).Child = obj139;
            global::Avalonia.Controls.TextBox obj141 = obj140;
            global::Avalonia.Controls.TextBox obj142 = obj141;
            context.PushParent(obj142);
            global::Avalonia.Controls.TextBox obj143 = obj142;
            global::Avalonia.Controls.TextBox obj144 = obj142;
            global::Avalonia.StyledProperty<global::System.String> obj145 = global::Avalonia.Controls.TextBox.TextProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj146 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj146.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabp(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aace(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj146.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj147 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.TextBox.TextProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj148 = obj146.ProvideValue(obj147);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj144, obj145, obj148);
            global::Avalonia.Controls.TextBox obj149 = obj143;
            global::Is3.TranslateExtension obj150 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_adiPromonun);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj151 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.TextBox.WatermarkProperty;
            object obj152 = obj150.ProvideValue(obj151);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aaym(obj149, obj152);
            obj143.UseFloatingWatermark = true;
            ((global::Avalonia.StyledElement)obj143).Classes.Add("clearButton");
            obj143.TextWrapping = global::Avalonia.Media.TextWrapping.Wrap;
            ((global::Avalonia.Layout.Layoutable)obj143).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj142).EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj136).EndInit();
            global::Avalonia.Controls.Controls obj153 = obj52.Children;
            global::Avalonia.Controls.Border obj154 = new global::Avalonia.Controls.Border();
            global::Avalonia.Controls.Border obj155 = obj154;
            ((global::System.ComponentModel.ISupportInitialize)obj154).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj153).Add(obj154);
            global::Avalonia.Controls.Border obj156 = obj155;
            global::Avalonia.Controls.Border obj157 = obj156;
            context.PushParent(obj157);
            ((global::Avalonia.Layout.Layoutable)obj157).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Border obj158 = obj157;
            ((global::Avalonia.StyledElement)obj158).Classes.Add("altGuzelBorder");
            global::Avalonia.Controls.Border obj159 = obj158;
            global::RalleLio.WPF.Controls.NumberEditor obj160 = new global::RalleLio.WPF.Controls.NumberEditor();
            global::RalleLio.WPF.Controls.NumberEditor obj161 = obj160;
            ((global::System.ComponentModel.ISupportInitialize)obj160).BeginInit();
            ((global::Avalonia.Controls.Decorator)obj159).Child = obj160;
            global::RalleLio.WPF.Controls.NumberEditor obj162 = obj161;
            global::RalleLio.WPF.Controls.NumberEditor obj163 = obj162;
            context.PushParent(obj163);
            ((global::Avalonia.Layout.Layoutable)obj163).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            obj163.DecimalPlaces = 0;
            obj163.Minimum = decimal.Parse("0", global::System.Globalization.CultureInfo.InvariantCulture);
            global::RalleLio.WPF.Controls.NumberEditor obj164 = obj163;
            global::RalleLio.WPF.Controls.NumberEditor obj165 = obj163;
            global::Is3.TranslateExtension obj166 = new global::Is3.TranslateExtension(global::Is3.enYazilar.common_priority_generally);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj167 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.TextBox.WatermarkProperty;
            object obj168 = obj166.ProvideValue(obj167);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aaym(obj165, obj168);
            obj164.UseFloatingWatermark = true;
            global::Avalonia.DirectProperty<global::RalleLio.WPF.Controls.NumberEditor, System.Decimal> obj169 = global::RalleLio.WPF.Controls.NumberEditor.ValueProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj170 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj170.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabp(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aach(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj170.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj171 = context;
            context.ProvideTargetProperty = global::RalleLio.WPF.Controls.NumberEditor.ValueProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj172 = obj170.ProvideValue(obj171);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj165, obj169, obj172);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj162).EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj157).EndInit();
            global::Avalonia.Controls.Controls obj173 = obj52.Children;
            global::Avalonia.Controls.Border obj174 = new global::Avalonia.Controls.Border();
            global::Avalonia.Controls.Border obj175 = obj174;
            ((global::System.ComponentModel.ISupportInitialize)obj174).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj173).Add(obj174);
            global::Avalonia.Controls.Border obj176 = obj175;
            global::Avalonia.Controls.Border obj177 = obj176;
            context.PushParent(obj177);
            ((global::Avalonia.Layout.Layoutable)obj177).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Border obj178 = obj177;
            ((global::Avalonia.StyledElement)obj178).Classes.Add("altGuzelBorder");
            global::Avalonia.Controls.Border obj179 = obj178;
            global::Is3.bskUc_TarihlerBashSon obj180 = new global::Is3.bskUc_TarihlerBashSon();
            global::Is3.bskUc_TarihlerBashSon obj181 = obj180;
            ((global::System.ComponentModel.ISupportInitialize)obj180).BeginInit();
            ((global::Avalonia.Controls.Decorator)obj179).Child = obj180;
            global::Is3.bskUc_TarihlerBashSon obj182 = obj181;
            global::Is3.bskUc_TarihlerBashSon obj183 = obj182;
            context.PushParent(obj183);
            global::Is3.bskUc_TarihlerBashSon obj184 = obj183;
            global::Is3.bskUc_TarihlerBashSon obj185 = obj183;
            global::Is3.TranslateExtension obj186 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Isko_hangiTarihlerdeGucuVar);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj187 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_TarihlerBashSon.GuiLabelProperty;
            object obj188 = obj186.ProvideValue(obj187);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aayq(obj185, obj188);
            global::Is3.bskUc_TarihlerBashSon obj189 = obj184;
            global::Avalonia.DirectProperty<global::Is3.bskUc_TarihlerBashSon, System.DateTime> obj190 = global::Is3.bskUc_TarihlerBashSon.TarihBasProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj191 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj191.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabp(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aack(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj191.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj192 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_TarihlerBashSon.TarihBasProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj193 = obj191.ProvideValue(obj192);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj189, obj190, obj193);
            global::Avalonia.DirectProperty<global::Is3.bskUc_TarihlerBashSon, System.DateTime> obj194 = global::Is3.bskUc_TarihlerBashSon.TarihSonProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj195 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj195.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabp(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aacn(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj195.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj196 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_TarihlerBashSon.TarihSonProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj197 = obj195.ProvideValue(obj196);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj185, obj194, obj197);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj182)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj176)
            .EndInit();
            global::Avalonia.Controls.Controls obj198 = obj52.Children;
            global::Avalonia.Controls.Border obj199 = new global::Avalonia.Controls.Border();
            global::Avalonia.Controls.Border obj200 = obj199;
            ((global::System.ComponentModel.ISupportInitialize)obj199).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj198).Add(obj199);
            global::Avalonia.Controls.Border obj201 = obj200;
            global::Avalonia.Controls.Border obj202 = obj201;
            context.PushParent(obj202);
            ((global::Avalonia.Layout.Layoutable)obj202).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Border obj203 = obj202;
            ((global::Avalonia.StyledElement)obj203).Classes.Add("altGuzelBorder");
            global::Avalonia.Controls.Border obj204 = obj203;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj205 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj205.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj206 = context;
            context.ProvideTargetProperty = global::Avalonia.StyledElement.DataContextProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj207 = obj205.ProvideValue(obj206);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aazb(obj204, obj207);
            global::Avalonia.Controls.Border obj208 = obj203;
            global::Is3.TorrizoVerticalGrid obj209 = new global::Is3.TorrizoVerticalGrid();
            global::Is3.TorrizoVerticalGrid obj210 = obj209;
            ((global::System.ComponentModel.ISupportInitialize)obj209).BeginInit();
            ((global::Avalonia.Controls.Decorator)obj208).Child = obj209;
            global::Is3.TorrizoVerticalGrid obj211 = obj210;
            global::Is3.TorrizoVerticalGrid obj212 = obj211;
            context.PushParent(obj212);
            ((global::Avalonia.Layout.Layoutable)obj212).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Is3.TorrizoVerticalGrid obj213 = obj212;
            global::Is3.TorrizoVerticalGrid obj214 = obj212;
            global::Avalonia.Controls.Controls obj215 = obj214.Children;
            global::Avalonia.Controls.CheckBox obj216 = new global::Avalonia.Controls.CheckBox();
            global::Avalonia.Controls.CheckBox obj217 = obj216;
            ((global::System.ComponentModel.ISupportInitialize)obj216).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj215).Add(obj216);
            global::Avalonia.Controls.CheckBox obj218 = obj217;
            global::Avalonia.Controls.CheckBox obj219 = obj218;
            context.PushParent(obj219);
            global::Avalonia.Controls.CheckBox obj220 = obj219;
            global::Avalonia.Controls.CheckBox obj221 = obj219;
            global::Avalonia.StyledProperty<System.Boolean?> obj222 = global::Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj223 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj223.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aacq(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj223.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj224 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj225 = obj223.ProvideValue(obj224);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj221, obj222, obj225);
            global::Is3.TranslateExtension obj226 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_isMustHepsineIzinli);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj227 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.ContentControl.ContentProperty;
            object obj228 = obj226.ProvideValue(obj227);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aayj(obj220, obj228);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj218).EndInit();
            global::Avalonia.Controls.Controls obj229 = obj214.Children;
            global::Is3.bskUc_SelectMultipleIds obj230 = new global::Is3.bskUc_SelectMultipleIds();
            global::Is3.bskUc_SelectMultipleIds obj231 = obj230;
            ((global::System.ComponentModel.ISupportInitialize)obj230).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj229).Add(obj230);
            global::Is3.bskUc_SelectMultipleIds obj232 = obj231;
            global::Is3.bskUc_SelectMultipleIds obj233 = obj232;
            context.PushParent(obj233);
            obj233.ArananShey = global::Is3.Islemler.neAraniyor.Musteri;
            ((global::Avalonia.Layout.Layoutable)obj233).Margin = new Avalonia.Thickness(0D, 3D, 0D, 0D);
            global::Is3.bskUc_SelectMultipleIds obj234 = obj233;
            global::Is3.bskUc_SelectMultipleIds obj235 = obj233;
            global::Avalonia.DirectProperty<global::Is3.bskUc_SelectMultipleIds, Is3.I_Bulunanlar> obj236 = global::Is3.bskUc_SelectMultipleIds.TapylanlarProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj237 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj237.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aact(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj237.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj238 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectMultipleIds.TapylanlarProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj239 = obj237.ProvideValue(obj238);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj235, obj236, obj239);
            global::Is3.bskUc_SelectMultipleIds obj240 = obj234;
            global::Is3.TranslateExtension obj241 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_mustIzinli);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj242 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectMultipleIds.GuiLabelProperty;
            object obj243 = obj241.ProvideValue(obj242);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aays(obj240, obj243);
            global::Avalonia.StyledProperty<System.Boolean> obj244 = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj245 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj245.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aacq(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj245.Converter = global::Avalonia.Data.Converters.BoolConverters.Not;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj246 = context;
            context.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj247 = obj245.ProvideValue(obj246);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj233, obj244, obj247);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj232)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj212)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj202)
            .EndInit();
            global::Avalonia.Controls.Controls obj248 = obj52.Children;
            global::Avalonia.Controls.Border obj249 = new global::Avalonia.Controls.Border();
            global::Avalonia.Controls.Border obj250 = obj249;
            ((global::System.ComponentModel.ISupportInitialize)obj249).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj248).Add(obj249);
            global::Avalonia.Controls.Border obj251 = obj250;
            global::Avalonia.Controls.Border obj252 = obj251;
            context.PushParent(obj252);
            ((global::Avalonia.Layout.Layoutable)obj252).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Border obj253 = obj252;
            ((global::Avalonia.StyledElement)obj253).Classes.Add("altGuzelBorder");
            global::Avalonia.Controls.Border obj254 = obj253;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj255 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj255.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj256 = context;
            context.ProvideTargetProperty = global::Avalonia.StyledElement.DataContextProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj257 = obj255.ProvideValue(obj256);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aazb(obj254, obj257);
            global::Avalonia.Controls.Border obj258 = obj253;
            global::Is3.TorrizoVerticalGrid obj259 = new global::Is3.TorrizoVerticalGrid();
            global::Is3.TorrizoVerticalGrid obj260 = obj259;
            ((global::System.ComponentModel.ISupportInitialize)obj259).BeginInit();
            ((global::Avalonia.Controls.Decorator)obj258).Child = obj259;
            global::Is3.TorrizoVerticalGrid obj261 = obj260;
            global::Is3.TorrizoVerticalGrid obj262 = obj261;
            context.PushParent(obj262);
            ((global::Avalonia.Layout.Layoutable)obj262).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Is3.TorrizoVerticalGrid obj263 = obj262;
            global::Is3.TorrizoVerticalGrid obj264 = obj262;
            global::Avalonia.Controls.Controls obj265 = obj264.Children;
            global::Avalonia.Controls.CheckBox obj266 = new global::Avalonia.Controls.CheckBox();
            global::Avalonia.Controls.CheckBox obj267 = obj266;
            ((global::System.ComponentModel.ISupportInitialize)obj266).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj265).Add(obj266);
            global::Avalonia.Controls.CheckBox obj268 = obj267;
            global::Avalonia.Controls.CheckBox obj269 = obj268;
            context.PushParent(obj269);
            global::Avalonia.Controls.CheckBox obj270 = obj269;
            global::Avalonia.Controls.CheckBox obj271 = obj269;
            global::Avalonia.StyledProperty<System.Boolean?> obj272 = global::Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj273 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj273.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aacw(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj273.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj274 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj275 = obj273.ProvideValue(obj274);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj271, obj272, obj275);
            global::Is3.TranslateExtension obj276 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_isMustYasakliYok);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj277 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.ContentControl.ContentProperty;
            object obj278 = obj276.ProvideValue(obj277);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aayj(obj270, obj278);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj268).EndInit();
            global::Avalonia.Controls.Controls obj279 = obj264.Children;
            global::Is3.bskUc_SelectMultipleIds obj280 = new global::Is3.bskUc_SelectMultipleIds();
            global::Is3.bskUc_SelectMultipleIds obj281 = obj280;
            ((global::System.ComponentModel.ISupportInitialize)obj280).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj279).Add(obj280);
            global::Is3.bskUc_SelectMultipleIds obj282 = obj281;
            global::Is3.bskUc_SelectMultipleIds obj283 = obj282;
            context.PushParent(obj283);
            obj283.ArananShey = global::Is3.Islemler.neAraniyor.Musteri;
            ((global::Avalonia.Layout.Layoutable)obj283).Margin = new Avalonia.Thickness(0D, 3D, 0D, 0D);
            global::Is3.bskUc_SelectMultipleIds obj284 = obj283;
            global::Is3.bskUc_SelectMultipleIds obj285 = obj283;
            global::Avalonia.DirectProperty<global::Is3.bskUc_SelectMultipleIds, Is3.I_Bulunanlar> obj286 = global::Is3.bskUc_SelectMultipleIds.TapylanlarProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj287 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj287.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aacz(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj287.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj288 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectMultipleIds.TapylanlarProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj289 = obj287.ProvideValue(obj288);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj285, obj286, obj289);
            global::Is3.bskUc_SelectMultipleIds obj290 = obj284;
            global::Is3.TranslateExtension obj291 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_mustYasakli);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj292 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectMultipleIds.GuiLabelProperty;
            object obj293 = obj291.ProvideValue(obj292);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aays(obj290, obj293);
            global::Avalonia.StyledProperty<System.Boolean> obj294 = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj295 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj295.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aacw(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj295.Converter = global::Avalonia.Data.Converters.BoolConverters.Not;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj296 = context;
            context.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj297 = obj295.ProvideValue(obj296);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj283, obj294, obj297);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj282)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj262)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj252)
            .EndInit();
            global::Avalonia.Controls.Controls obj298 = obj52.Children;
            global::Avalonia.Controls.Border obj299 = new global::Avalonia.Controls.Border();
            global::Avalonia.Controls.Border obj300 = obj299;
            ((global::System.ComponentModel.ISupportInitialize)obj299).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj298).Add(obj299);
            global::Avalonia.Controls.Border obj301 = obj300;
            global::Avalonia.Controls.Border obj302 = obj301;
            context.PushParent(obj302);
            ((global::Avalonia.Layout.Layoutable)obj302).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Border obj303 = obj302;
            ((global::Avalonia.StyledElement)obj303).Classes.Add("altGuzelBorder");
            global::Avalonia.Controls.Border obj304 = obj303;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj305 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj305.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj306 = context;
            context.ProvideTargetProperty = global::Avalonia.StyledElement.DataContextProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj307 = obj305.ProvideValue(obj306);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aazb(obj304, obj307);
            global::Avalonia.Controls.Border obj308 = obj303;
            global::Is3.TorrizoVerticalGrid obj309 = new global::Is3.TorrizoVerticalGrid();
            global::Is3.TorrizoVerticalGrid obj310 = obj309;
            ((global::System.ComponentModel.ISupportInitialize)obj309).BeginInit();
            ((global::Avalonia.Controls.Decorator)obj308).Child = obj309;
            global::Is3.TorrizoVerticalGrid obj311 = obj310;
            global::Is3.TorrizoVerticalGrid obj312 = obj311;
            context.PushParent(obj312);
            ((global::Avalonia.Layout.Layoutable)obj312).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Is3.TorrizoVerticalGrid obj313 = obj312;
            global::Is3.TorrizoVerticalGrid obj314 = obj312;
            global::Avalonia.Controls.Controls obj315 = obj314.Children;
            global::Avalonia.Controls.CheckBox obj316 = new global::Avalonia.Controls.CheckBox();
            global::Avalonia.Controls.CheckBox obj317 = obj316;
            ((global::System.ComponentModel.ISupportInitialize)obj316).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj315).Add(obj316);
            global::Avalonia.Controls.CheckBox obj318 = obj317;
            global::Avalonia.Controls.CheckBox obj319 = obj318;
            context.PushParent(obj319);
            global::Avalonia.Controls.CheckBox obj320 = obj319;
            global::Avalonia.Controls.CheckBox obj321 = obj319;
            global::Avalonia.StyledProperty<System.Boolean?> obj322 = global::Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj323 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj323.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadc(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj323.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj324 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj325 = obj323.ProvideValue(obj324);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj321, obj322, obj325);
            global::Is3.TranslateExtension obj326 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_isTerminalHepsineIzinli);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj327 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.ContentControl.ContentProperty;
            object obj328 = obj326.ProvideValue(obj327);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aayj(obj320, obj328);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj318)
            .EndInit();
            global::Avalonia.Controls.Controls obj329 = obj314.Children;
            global::Is3.bskUc_SelectMultipleIds obj330 = new global::Is3.bskUc_SelectMultipleIds();
            global::Is3.bskUc_SelectMultipleIds obj331 = obj330;
            ((global::System.ComponentModel.ISupportInitialize)obj330).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj329).Add(obj330);
            global::Is3.bskUc_SelectMultipleIds obj332 = obj331;
            global::Is3.bskUc_SelectMultipleIds obj333 = obj332;
            context.PushParent(obj333);
            obj333.ArananShey = global::Is3.Islemler.neAraniyor.Terminal;
            ((global::Avalonia.Layout.Layoutable)obj333).Margin = new Avalonia.Thickness(0D, 3D, 0D, 0D);
            global::Is3.bskUc_SelectMultipleIds obj334 = obj333;
            global::Is3.bskUc_SelectMultipleIds obj335 = obj333;
            global::Avalonia.DirectProperty<global::Is3.bskUc_SelectMultipleIds, Is3.I_Bulunanlar> obj336 = global::Is3.bskUc_SelectMultipleIds.TapylanlarProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj337 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj337.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadf(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj337.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj338 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectMultipleIds.TapylanlarProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj339 = obj337.ProvideValue(obj338);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj335, obj336, obj339);
            global::Is3.bskUc_SelectMultipleIds obj340 = obj334;
            global::Is3.TranslateExtension obj341 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_terminalIzinli);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj342 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectMultipleIds.GuiLabelProperty;
            object obj343 = obj341.ProvideValue(obj342);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aays(obj340, obj343);
            global::Avalonia.StyledProperty<System.Boolean> obj344 = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj345 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj345.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadc(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj345.Converter = global::Avalonia.Data.Converters.BoolConverters.Not;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj346 = context;
            context.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj347 = obj345.ProvideValue(obj346);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj333, obj344, obj347);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj332)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj312)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj302)
            .EndInit();
            global::Avalonia.Controls.Controls obj348 = obj52.Children;
            global::Avalonia.Controls.Border obj349 = new global::Avalonia.Controls.Border();
            global::Avalonia.Controls.Border obj350 = obj349;
            ((global::System.ComponentModel.ISupportInitialize)obj349).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj348).Add(obj349);
            global::Avalonia.Controls.Border obj351 = obj350;
            global::Avalonia.Controls.Border obj352 = obj351;
            context.PushParent(obj352);
            ((global::Avalonia.Layout.Layoutable)obj352).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Border obj353 = obj352;
            ((global::Avalonia.StyledElement)obj353).Classes.Add("altGuzelBorder");
            global::Avalonia.Controls.Border obj354 = obj353;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj355 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj355.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj356 = context;
            context.ProvideTargetProperty = global::Avalonia.StyledElement.DataContextProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj357 = obj355.ProvideValue(obj356);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aazb(obj354, obj357);
            global::Avalonia.Controls.Border obj358 = obj353;
            global::Is3.TorrizoVerticalGrid obj359 = new global::Is3.TorrizoVerticalGrid();
            global::Is3.TorrizoVerticalGrid obj360 = obj359;
            ((global::System.ComponentModel.ISupportInitialize)obj359).BeginInit();
            ((global::Avalonia.Controls.Decorator)obj358).Child = obj359;
            global::Is3.TorrizoVerticalGrid obj361 = obj360;
            global::Is3.TorrizoVerticalGrid obj362 = obj361;
            context.PushParent(obj362);
            ((global::Avalonia.Layout.Layoutable)obj362).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Is3.TorrizoVerticalGrid obj363 = obj362;
            global::Is3.TorrizoVerticalGrid obj364 = obj362;
            global::Avalonia.Controls.Controls obj365 = obj364.Children;
            global::Avalonia.Controls.CheckBox obj366 = new global::Avalonia.Controls.CheckBox();
            global::Avalonia.Controls.CheckBox obj367 = obj366;
            ((global::System.ComponentModel.ISupportInitialize)obj366).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj365).Add(obj366);
            global::Avalonia.Controls.CheckBox obj368 = obj367;
            global::Avalonia.Controls.CheckBox obj369 = obj368;
            context.PushParent(obj369);
            global::Avalonia.Controls.CheckBox obj370 = obj369;
            global::Avalonia.Controls.CheckBox obj371 = obj369;
            global::Avalonia.StyledProperty<System.Boolean?> obj372 = global::Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj373 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj373.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadi(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj373.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj374 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj375 = obj373.ProvideValue(obj374);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj371, obj372, obj375);
            global::Is3.TranslateExtension obj376 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_isDefterHepsineIzinli);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj377 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.ContentControl.ContentProperty;
            object obj378 = obj376.ProvideValue(obj377);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aayj(obj370, obj378);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj368)
            .EndInit();
            global::Avalonia.Controls.Controls obj379 = obj364.Children;
            global::Is3.bskUc_SelectMultipleIds obj380 = new global::Is3.bskUc_SelectMultipleIds();
            global::Is3.bskUc_SelectMultipleIds obj381 = obj380;
            ((global::System.ComponentModel.ISupportInitialize)obj380).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj379).Add(obj380);
            global::Is3.bskUc_SelectMultipleIds obj382 = obj381;
            global::Is3.bskUc_SelectMultipleIds obj383 = obj382;
            context.PushParent(obj383);
            obj383.ArananShey = global::Is3.Islemler.neAraniyor.Hesap;
            ((global::Avalonia.Layout.Layoutable)obj383).Margin = new Avalonia.Thickness(0D, 3D, 0D, 0D);
            global::Is3.bskUc_SelectMultipleIds obj384 = obj383;
            global::Is3.bskUc_SelectMultipleIds obj385 = obj383;
            global::Avalonia.DirectProperty<global::Is3.bskUc_SelectMultipleIds, Is3.I_Bulunanlar> obj386 = global::Is3.bskUc_SelectMultipleIds.TapylanlarProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj387 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj387.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadl(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj387.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj388 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectMultipleIds.TapylanlarProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj389 = obj387.ProvideValue(obj388);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj385, obj386, obj389);
            global::Is3.bskUc_SelectMultipleIds obj390 = obj384;
            global::Is3.TranslateExtension obj391 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_defterIzinli);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj392 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectMultipleIds.GuiLabelProperty;
            object obj393 = obj391.ProvideValue(obj392);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aays(obj390, obj393);
            global::Avalonia.StyledProperty<System.Boolean> obj394 = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj395 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj395.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadi(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj395.Converter = global::Avalonia.Data.Converters.BoolConverters.Not;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj396 = context;
            context.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj397 = obj395.ProvideValue(obj396);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj383, obj394, obj397);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj382)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj362)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj352)
            .EndInit();
            global::Avalonia.Controls.Controls obj398 = obj52.Children;
            global::Avalonia.Controls.Border obj399 = new global::Avalonia.Controls.Border();
            global::Avalonia.Controls.Border obj400 = obj399;
            ((global::System.ComponentModel.ISupportInitialize)obj399).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj398).Add(obj399);
            global::Avalonia.Controls.Border obj401 = obj400;
            global::Avalonia.Controls.Border obj402 = obj401;
            context.PushParent(obj402);
            ((global::Avalonia.Layout.Layoutable)obj402).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Border obj403 = obj402;
            ((global::Avalonia.StyledElement)obj403).Classes.Add("altGuzelBorder");
            global::Avalonia.Controls.Border obj404 = obj403;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj405 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj405.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj406 = context;
            context.ProvideTargetProperty = global::Avalonia.StyledElement.DataContextProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj407 = obj405.ProvideValue(obj406);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aazb(obj404, obj407);
            global::Avalonia.Controls.Border obj408 = obj403;
            global::Is3.TorrizoVerticalGrid obj409 = new global::Is3.TorrizoVerticalGrid();
            global::Is3.TorrizoVerticalGrid obj410 = obj409;
            ((global::System.ComponentModel.ISupportInitialize)obj409).BeginInit();
            ((global::Avalonia.Controls.Decorator)obj408).Child = obj409;
            global::Is3.TorrizoVerticalGrid obj411 = obj410;
            global::Is3.TorrizoVerticalGrid obj412 = obj411;
            context.PushParent(obj412);
            ((global::Avalonia.Layout.Layoutable)obj412).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Is3.TorrizoVerticalGrid obj413 = obj412;
            global::Is3.TorrizoVerticalGrid obj414 = obj412;
            global::Avalonia.Controls.Controls obj415 = obj414.Children;
            global::Avalonia.Controls.CheckBox obj416 = new global::Avalonia.Controls.CheckBox();
            global::Avalonia.Controls.CheckBox obj417 = obj416;
            ((global::System.ComponentModel.ISupportInitialize)obj416).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj415).Add(obj416);
            global::Avalonia.Controls.CheckBox obj418 = obj417;
            global::Avalonia.Controls.CheckBox obj419 = obj418;
            context.PushParent(obj419);
            global::Avalonia.Controls.CheckBox obj420 = obj419;
            global::Avalonia.Controls.CheckBox obj421 = obj419;
            global::Avalonia.StyledProperty<System.Boolean?> obj422 = global::Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj423 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj423.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aado(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj423.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj424 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj425 = obj423.ProvideValue(obj424);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj421, obj422, obj425);
            global::Is3.TranslateExtension obj426 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_isDefterYasakliYok);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj427 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.ContentControl.ContentProperty;
            object obj428 = obj426.ProvideValue(obj427);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aayj(obj420, obj428);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj418)
            .EndInit();
            global::Avalonia.Controls.Controls obj429 = obj414.Children;
            global::Is3.bskUc_SelectMultipleIds obj430 = new global::Is3.bskUc_SelectMultipleIds();
            global::Is3.bskUc_SelectMultipleIds obj431 = obj430;
            ((global::System.ComponentModel.ISupportInitialize)obj430).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj429).Add(obj430);
            global::Is3.bskUc_SelectMultipleIds obj432 = obj431;
            global::Is3.bskUc_SelectMultipleIds obj433 = obj432;
            context.PushParent(obj433);
            obj433.ArananShey = global::Is3.Islemler.neAraniyor.Hesap;
            ((global::Avalonia.Layout.Layoutable)obj433).Margin = new Avalonia.Thickness(0D, 3D, 0D, 0D);
            global::Is3.bskUc_SelectMultipleIds obj434 = obj433;
            global::Is3.bskUc_SelectMultipleIds obj435 = obj433;
            global::Avalonia.DirectProperty<global::Is3.bskUc_SelectMultipleIds, Is3.I_Bulunanlar> obj436 = global::Is3.bskUc_SelectMultipleIds.TapylanlarProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj437 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj437.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadr(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj437.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj438 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectMultipleIds.TapylanlarProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj439 = obj437.ProvideValue(obj438);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj435, obj436, obj439);
            global::Is3.bskUc_SelectMultipleIds obj440 = obj434;
            global::Is3.TranslateExtension obj441 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_defterYasakli);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj442 = context;
            context.ProvideTargetProperty = global::Is3.bskUc_SelectMultipleIds.GuiLabelProperty;
            object obj443 = obj441.ProvideValue(obj442);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aays(obj440, obj443);
            global::Avalonia.StyledProperty<System.Boolean> obj444 = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj445 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj445.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aado(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj445.Converter = global::Avalonia.Data.Converters.BoolConverters.Not;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj446 = context;
            context.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj447 = obj445.ProvideValue(obj446);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj433, obj444, obj447);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj432)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj412)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj402)
            .EndInit();
            global::Avalonia.Controls.Controls obj448 = obj52.Children;
            global::Avalonia.Controls.TextBlock obj449 = new global::Avalonia.Controls.TextBlock();
            global::Avalonia.Controls.TextBlock obj450 = obj449;
            ((global::System.ComponentModel.ISupportInitialize)obj449).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj448).Add(obj449);
            global::Avalonia.Controls.TextBlock obj451 = obj450;
            ((global::System.ComponentModel.ISupportInitialize)obj451).EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj44).EndInit();
            global::Avalonia.Controls.Controls obj452 = obj14.Children;
            global::Avalonia.Controls.Grid obj453 = new global::Avalonia.Controls.Grid();
            global::Avalonia.Controls.Grid obj454 = obj453;
            ((global::System.ComponentModel.ISupportInitialize)obj453).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj452).Add(obj453);
            global::Avalonia.Controls.Grid obj455 = obj454;
            global::Avalonia.Controls.Grid obj456 = obj455;
            context.PushParent(obj456);
            global::Avalonia.Controls.Grid obj457 = obj456;
            global::Avalonia.Controls.Grid obj458 = obj456;
            global::Avalonia.Controls.RowDefinitions obj459 = new global::Avalonia.Controls.RowDefinitions();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj459).Capacity = 3;
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj459).Add(new global::Avalonia.Controls.RowDefinition(0, global::Avalonia.Controls.GridUnitType.Auto));
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj459).Add(new global::Avalonia.Controls.RowDefinition(0, global::Avalonia.Controls.GridUnitType.Auto));
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj459).Add(new global::Avalonia.Controls.RowDefinition(1, global::Avalonia.Controls.GridUnitType.Star));
            obj458.RowDefinitions = obj459;
            global::Avalonia.Controls.Grid obj460 = obj457;
            global::Avalonia.StyledProperty<System.Double> obj461 = global::Avalonia.Layout.Layoutable.MinWidthProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj462 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj462.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
            obj462.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.yyu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj462.Mode = global::Avalonia.Data.BindingMode.OneWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj463 = context;
            context.ProvideTargetProperty = global::Avalonia.Layout.Layoutable.MinWidthProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj464 = obj462.ProvideValue(obj463);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj460, obj461, obj464);
            ((global::Avalonia.Layout.Layoutable)obj457).Margin = new Avalonia.Thickness(0D, 0D, 0D, 3D);
            global::Avalonia.Controls.Grid obj465 = obj457;
            global::Avalonia.Controls.Controls obj466 = obj465.Children;
            global::Avalonia.Controls.TextBlock obj467 = new global::Avalonia.Controls.TextBlock();
            global::Avalonia.Controls.TextBlock obj468 = obj467;
            ((global::System.ComponentModel.ISupportInitialize)obj467).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj466).Add(obj467);
            global::Avalonia.Controls.TextBlock obj469 = obj468;
            global::Avalonia.Controls.TextBlock obj470 = obj469;
            context.PushParent(obj470);
            obj470.TextAlignment = global::Avalonia.Media.TextAlignment.Center;
            ((global::Avalonia.Layout.Layoutable)obj470).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Grid.SetRow(obj470, 0);
            global::Avalonia.Controls.TextBlock obj471 = obj470;
            global::Avalonia.Controls.TextBlock obj472 = obj470;
            global::Is3.TranslateExtension obj473 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_bolsaShuShertler);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj474 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
            object obj475 = obj473.ProvideValue(obj474);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aayp(obj472, obj475);
            obj471.FontWeight = global::Avalonia.Media.FontWeight.Bold;
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj469)
            .EndInit();
            global::Avalonia.Controls.Controls obj476 = obj465.Children;
            global::Avalonia.Controls.Border obj477 = new global::Avalonia.Controls.Border();
            global::Avalonia.Controls.Border obj478 = obj477;
            ((global::System.ComponentModel.ISupportInitialize)obj477).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj476).Add(obj477);
            global::Avalonia.Controls.Border obj479 = obj478;
            global::Avalonia.Controls.Border obj480 = obj479;
            context.PushParent(obj480);
            obj480.CornerRadius = new global::Avalonia.CornerRadius(0D);
            global::Avalonia.Controls.Border obj481 = obj480;
            ((global::Avalonia.StyledElement)obj481).Classes.Add("guzelBorder");
            ((global::Avalonia.Layout.Layoutable)obj481).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            ((global::Avalonia.Controls.Decorator)obj481).Padding = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Grid.SetRow(obj481, 1);
            global::Avalonia.Controls.Border obj482 = obj481;
            global::Avalonia.Controls.ListBox obj483 = new global::Avalonia.Controls.ListBox();
            global::Avalonia.Controls.ListBox obj484 = obj483;
            ((global::System.ComponentModel.ISupportInitialize)obj483).BeginInit();
            ((global::Avalonia.Controls.Decorator)obj482).Child = obj483;
            global::Avalonia.Controls.ListBox obj485 = obj484;
            global::Avalonia.Controls.ListBox obj486 = obj485;
            context.PushParent(obj486);
            global::Avalonia.Controls.ListBox obj487 = obj486;
            global::Avalonia.Controls.ListBox obj488 = obj486;
            global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush> obj489 = global::Avalonia.Controls.Primitives.TemplatedControl.BackgroundProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj490 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj490.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj491 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.Primitives.TemplatedControl.BackgroundProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj492 = obj490.ProvideValue(obj491);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj488, obj489, obj492);
            ((global::Avalonia.Layout.Layoutable)obj487).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.ListBox obj493 = obj487;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj494 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj494.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadx(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj494.Mode = global::Avalonia.Data.BindingMode.OneWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj495 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.Primitives.SelectingItemsControl.SelectedItemProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj496 = obj494.ProvideValue(obj495);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aazs(obj493, obj496);
            global::Avalonia.Controls.Documents.TextElement.SetFontWeight(obj487, global::Avalonia.Media.FontWeight.Bold);
            global::Avalonia.Controls.ListBox obj497 = obj487;
            global::Avalonia.StyledProperty<global::System.Collections.IEnumerable> obj498 = global::Avalonia.Controls.ItemsControl.ItemsSourceProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj499 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj499.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aaea(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj500 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.ItemsControl.ItemsSourceProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj501 = obj499.ProvideValue(obj500);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj497, obj498, obj501);
            global::Avalonia.Controls.ListBox obj502 = obj487;
            global::Avalonia.Markup.Xaml.Templates.ItemsPanelTemplate obj503 = new global::Avalonia.Markup.Xaml.Templates.ItemsPanelTemplate();
            obj503.Content = global::Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<global::Avalonia.Controls.Control>((nint)(delegate* <global::System.IServiceProvider, object>)(&ucPromoGenel.XamlClosure_37.Build_1), context);
            obj502.ItemsPanel = obj503;
            global::Avalonia.Controls.ListBox obj504 = obj487;
            global::Avalonia.Markup.Xaml.Templates.DataTemplate obj505 = new global::Avalonia.Markup.Xaml.Templates.DataTemplate();
            global::Avalonia.Markup.Xaml.Templates.DataTemplate obj506 = obj505;
            context.PushParent(obj506);
            obj506.Content = global::Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<global::Avalonia.Controls.Control>((nint)(delegate* <global::System.IServiceProvider, object>)(&ucPromoGenel.XamlClosure_37.Build_2), context);
            context.PopParent();
            ((global::Avalonia.Controls.ItemsControl)obj504).ItemTemplate = obj505;
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj486)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj480)
            .EndInit();
            global::Avalonia.Controls.Controls obj507 = obj465.Children;
            global::Avalonia.Controls.Grid obj508 = new global::Avalonia.Controls.Grid();
            global::Avalonia.Controls.Grid obj509 = obj508;
            ((global::System.ComponentModel.ISupportInitialize)obj508).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj507).Add(obj508);
            global::Avalonia.Controls.Grid obj510 = obj509;
            global::Avalonia.Controls.Grid obj511 = obj510;
            context.PushParent(obj511);
            global::Avalonia.Controls.Grid.SetRow(obj511, 2);
            global::Avalonia.Controls.Grid obj512 = obj511;
            global::Avalonia.Controls.Grid obj513 = obj511;
            global::Avalonia.Controls.RowDefinitions obj514 = new global::Avalonia.Controls.RowDefinitions();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj514).Capacity = 2;
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj514).Add(new global::Avalonia.Controls.RowDefinition(0, global::Avalonia.Controls.GridUnitType.Auto));
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj514).Add(new global::Avalonia.Controls.RowDefinition(1, global::Avalonia.Controls.GridUnitType.Star));
            obj513.RowDefinitions = obj514;
            ((global::Avalonia.Layout.Layoutable)obj512).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Grid obj515 = obj512;
            global::Avalonia.Controls.Controls obj516 = obj515.Children;
            global::Avalonia.Controls.Grid obj517 = new global::Avalonia.Controls.Grid();
            global::Avalonia.Controls.Grid obj518 = obj517;
            ((global::System.ComponentModel.ISupportInitialize)obj517).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj516).Add(obj517);
            global::Avalonia.Controls.Grid obj519 = obj518;
            global::Avalonia.Controls.Grid obj520 = obj519;
            context.PushParent(obj520);
            global::Avalonia.Controls.Grid.SetRow(obj520, 0);
            global::Avalonia.Controls.Grid obj521 = obj520;
            global::Avalonia.Controls.Grid obj522 = obj520;
            global::Avalonia.Controls.ColumnDefinitions obj523 = new global::Avalonia.Controls.ColumnDefinitions();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)obj523).Capacity = 2;
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)obj523).Add(new global::Avalonia.Controls.ColumnDefinition(0, global::Avalonia.Controls.GridUnitType.Auto));
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)obj523).Add(new global::Avalonia.Controls.ColumnDefinition(1, global::Avalonia.Controls.GridUnitType.Star));
            obj522.ColumnDefinitions = obj523;
            global::Avalonia.Controls.Grid obj524 = obj521;
            global::Avalonia.Controls.RowDefinitions obj525 = new global::Avalonia.Controls.RowDefinitions();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj525).Capacity = 2;
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj525).Add(new global::Avalonia.Controls.RowDefinition(0, global::Avalonia.Controls.GridUnitType.Auto));
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj525).Add(new global::Avalonia.Controls.RowDefinition(0, global::Avalonia.Controls.GridUnitType.Auto));
            obj524.RowDefinitions = obj525;
            global::Avalonia.Controls.Grid obj526 = obj521;
            global::Avalonia.Controls.Controls obj527 = obj526.Children;
            global::Avalonia.Controls.Button obj528 = new global::Avalonia.Controls.Button();
            global::Avalonia.Controls.Button obj529 = obj528;
            ((global::System.ComponentModel.ISupportInitialize)obj528).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj527).Add(obj528);
            global::Avalonia.Controls.Button obj530 = obj529;
            global::Avalonia.Controls.Button obj531 = obj530;
            context.PushParent(obj531);
            ((global::Avalonia.Layout.Layoutable)obj531).HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Center;
            ((global::Avalonia.Layout.Layoutable)obj531).VerticalAlignment = global::Avalonia.Layout.VerticalAlignment.Center;
            global::Avalonia.Controls.Grid.SetRow(obj531, 0);
            global::Avalonia.Controls.Grid.SetColumn(obj531, 0);
            global::Avalonia.Controls.Button obj532 = obj531;
            ((global::Avalonia.StyledElement)obj532).Classes.Add("stilButtonDelete");
            global::Avalonia.Controls.Button obj533 = obj532;
            global::Is3.TranslateExtension obj534 = new global::Is3.TranslateExtension(global::Is3.enYazilar.action_do_clearGeneric);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj535 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.ToolTip.TipProperty;
            object obj536 = obj534.ProvideValue(obj535);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aaze(obj533, obj536);
            ((global::Avalonia.Interactivity.Interactive)obj532).AddHandler(global::Avalonia.Controls.Button.ClickEvent, (_, e) => ((global::Is3.ucPromoGenel)rootInstance).Tiklandi_Temizle_Shertleri(_, e), global::Avalonia.Interactivity.RoutingStrategies.Direct | global::Avalonia.Interactivity.RoutingStrategies.Bubble);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj530)
            .EndInit();
            global::Avalonia.Controls.Controls obj537 = obj526.Children;
            global::Avalonia.Controls.Button obj538 = new global::Avalonia.Controls.Button();
            global::Avalonia.Controls.Button obj539 = obj538;
            ((global::System.ComponentModel.ISupportInitialize)obj538).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj537).Add(obj538);
            global::Avalonia.Controls.Button obj540 = obj539;
            global::Avalonia.Controls.Button obj541 = obj540;
            ((global::Avalonia.StyledElement)obj541).Classes.Add("stilButtonSearch");
            ((global::Avalonia.Interactivity.Interactive)obj541).AddHandler(global::Avalonia.Controls.Button.ClickEvent, (_, e) => ((global::Is3.ucPromoGenel)rootInstance).Tiklandi_Ara_Urun_Shert(_, e), global::Avalonia.Interactivity.RoutingStrategies.Direct | global::Avalonia.Interactivity.RoutingStrategies.Bubble);
            ((global::Avalonia.Layout.Layoutable)obj541).HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Center;
            ((global::Avalonia.Layout.Layoutable)obj541).VerticalAlignment = global::Avalonia.Layout.VerticalAlignment.Center;
            global::Avalonia.Controls.Grid.SetRow(obj541, 1);
            global::Avalonia.Controls.Grid.SetColumn(obj541, 0);
            ((global::System.ComponentModel.ISupportInitialize)obj540)
            .EndInit();
            global::Avalonia.Controls.Controls obj542 = obj526.Children;
            global::RalleLio.WPF.Controls.NumberEditor obj543 = new global::RalleLio.WPF.Controls.NumberEditor();
            global::RalleLio.WPF.Controls.NumberEditor obj544 = obj543;
            ((global::System.ComponentModel.ISupportInitialize)obj543).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj542).Add(obj543);
            global::RalleLio.WPF.Controls.NumberEditor obj545 = obj544;
            global::RalleLio.WPF.Controls.NumberEditor obj546 = obj545;
            context.PushParent(obj546);
            global::RalleLio.WPF.Controls.NumberEditor obj547 = obj546;
            global::RalleLio.WPF.Controls.NumberEditor obj548 = obj546;
            global::Is3.TranslateExtension obj549 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_bolsa_naceSatysa);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj550 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.TextBox.WatermarkProperty;
            object obj551 = obj549.ProvideValue(obj550);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aaym(obj548, obj551);
            obj547.UseFloatingWatermark = true;
            ((global::Avalonia.Layout.Layoutable)obj547).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            obj547.Minimum = decimal.Parse("0", global::System.Globalization.CultureInfo.InvariantCulture);
            obj547.DecimalPlaces = 4;
            global::Avalonia.Controls.Grid.SetRow(obj547, 0);
            global::Avalonia.Controls.Grid.SetColumn(obj547, 1);
            global::Avalonia.DirectProperty<global::RalleLio.WPF.Controls.NumberEditor, System.Decimal> obj552 = global::RalleLio.WPF.Controls.NumberEditor.ValueProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj553 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj553.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadx(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aaem(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj553.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj554 = context;
            context.ProvideTargetProperty = global::RalleLio.WPF.Controls.NumberEditor.ValueProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj555 = obj553.ProvideValue(obj554);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj548, obj552, obj555);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj546)
            .EndInit();
            global::Avalonia.Controls.Controls obj556 = obj526.Children;
            global::RalleLio.WPF.Controls.NumberEditor obj557 = new global::RalleLio.WPF.Controls.NumberEditor();
            global::RalleLio.WPF.Controls.NumberEditor obj558 = obj557;
            ((global::System.ComponentModel.ISupportInitialize)obj557).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj556).Add(obj557);
            global::RalleLio.WPF.Controls.NumberEditor obj559 = obj558;
            global::RalleLio.WPF.Controls.NumberEditor obj560 = obj559;
            context.PushParent(obj560);
            global::RalleLio.WPF.Controls.NumberEditor obj561 = obj560;
            global::RalleLio.WPF.Controls.NumberEditor obj562 = obj560;
            global::Is3.TranslateExtension obj563 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_bolsa_azyndanNaceSatysa);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj564 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.TextBox.WatermarkProperty;
            object obj565 = obj563.ProvideValue(obj564);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aaym(obj562, obj565);
            obj561.UseFloatingWatermark = true;
            ((global::Avalonia.Layout.Layoutable)obj561).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            obj561.Minimum = decimal.Parse("0", global::System.Globalization.CultureInfo.InvariantCulture);
            obj561.DecimalPlaces = 4;
            global::Avalonia.Controls.Grid.SetRow(obj561, 1);
            global::Avalonia.Controls.Grid.SetColumn(obj561, 1);
            global::Avalonia.DirectProperty<global::RalleLio.WPF.Controls.NumberEditor, System.Decimal> obj566 = global::RalleLio.WPF.Controls.NumberEditor.ValueProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj567 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj567.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadx(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aaep(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj567.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj568 = context;
            context.ProvideTargetProperty = global::RalleLio.WPF.Controls.NumberEditor.ValueProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj569 = obj567.ProvideValue(obj568);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj560, obj566, obj569);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj558)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj520)
            .EndInit();
            global::Avalonia.Controls.Controls obj570 = obj515.Children;
            global::Avalonia.Controls.ListBox obj571 = new global::Avalonia.Controls.ListBox();
            global::Avalonia.Controls.ListBox obj572 = obj571;
            ((global::System.ComponentModel.ISupportInitialize)obj571).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj570).Add(obj571);
            global::Avalonia.Controls.ListBox obj573 = obj572;
            global::Avalonia.Controls.ListBox obj574 = obj573;
            context.PushParent(obj574);
            obj574.MinHeight = 250D;
            ((global::Avalonia.Layout.Layoutable)obj574).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.Grid.SetRow(obj574, 1);
            global::Avalonia.Controls.ListBox obj575 = obj574;
            global::Avalonia.Controls.ListBox obj576 = obj574;
            global::Avalonia.StyledProperty<global::System.Collections.IEnumerable> obj577 = global::Avalonia.Controls.ItemsControl.ItemsSourceProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj578 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj578.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadx(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aaes(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj579 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.ItemsControl.ItemsSourceProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj580 = obj578.ProvideValue(obj579);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj576, obj577, obj580);
            global::Avalonia.Controls.ListBox obj581 = obj575;
            global::Avalonia.StyledProperty<global::System.Double> obj582 = global::Avalonia.Layout.Layoutable.MaxHeightProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj583 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj584 = obj583;
            context.PushParent(obj584);
            obj584.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
            obj584.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aaev(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj584.Mode = global::Avalonia.Data.BindingMode.OneWay;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj585 = obj584;
            global::Is3.Converters.aishGenericHalfScreenHeightConverter obj586 = new global::Is3.Converters.aishGenericHalfScreenHeightConverter();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj587 = context;
            context.ProvideTargetProperty = global::CompiledAvaloniaXaml.XamlIlHelpers.zbn();
            object obj588 = obj586.ProvideValue(obj587);
            context.ProvideTargetProperty = null;
            obj585.Converter = (global::Avalonia.Data.Converters.IValueConverter)obj588;
            context.PopParent();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj589 = context;
            context.ProvideTargetProperty = global::Avalonia.Layout.Layoutable.MaxHeightProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj590 = obj583.ProvideValue(obj589);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj581, obj582, obj590);
            global::Avalonia.Controls.ScrollViewer.SetHorizontalScrollBarVisibility(obj575, global::Avalonia.Controls.Primitives.ScrollBarVisibility.Disabled);
            global::Avalonia.Controls.ListBox obj591 = obj575;
            global::Avalonia.Markup.Xaml.Templates.DataTemplate obj592 = new global::Avalonia.Markup.Xaml.Templates.DataTemplate();
            global::Avalonia.Markup.Xaml.Templates.DataTemplate obj593 = obj592;
            context.PushParent(obj593);
            obj593.Content = global::Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<global::Avalonia.Controls.Control>((nint)(delegate* <global::System.IServiceProvider, object>)(&ucPromoGenel.XamlClosure_37.Build_3), context);
            context.PopParent();
            ((global::Avalonia.Controls.ItemsControl)obj591).ItemTemplate = obj592;
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj573)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj511)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj455)
            .EndInit();
            global::Avalonia.Controls.Controls obj594 = obj14.Children;
            global::Is3.TorrizoVerticalGrid obj595 = new global::Is3.TorrizoVerticalGrid();
            global::Is3.TorrizoVerticalGrid obj596 = obj595;
            ((global::System.ComponentModel.ISupportInitialize)obj595).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj594).Add(obj595);
            global::Is3.TorrizoVerticalGrid obj597 = obj596;
            global::Is3.TorrizoVerticalGrid obj598 = obj597;
            context.PushParent(obj598);
            global::Is3.TorrizoVerticalGrid obj599 = obj598;
            global::Is3.TorrizoVerticalGrid obj600 = obj598;
            global::Avalonia.StyledProperty<System.Double> obj601 = global::Avalonia.Layout.Layoutable.MinWidthProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj602 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj602.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
            obj602.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.yyu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj602.Mode = global::Avalonia.Data.BindingMode.OneWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj603 = context;
            context.ProvideTargetProperty = global::Avalonia.Layout.Layoutable.MinWidthProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj604 = obj602.ProvideValue(obj603);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj600, obj601, obj604);
            ((global::Avalonia.Layout.Layoutable)obj599).Margin = new Avalonia.Thickness(0D, 0D, 0D, 3D);
            global::Is3.TorrizoVerticalGrid obj605 = obj598;
            global::Avalonia.Controls.Controls obj606 = obj605.Children;
            global::Avalonia.Controls.TextBlock obj607 = new global::Avalonia.Controls.TextBlock();
            global::Avalonia.Controls.TextBlock obj608 = obj607;
            ((global::System.ComponentModel.ISupportInitialize)obj607).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj606).Add(obj607);
            global::Avalonia.Controls.TextBlock obj609 = obj608;
            global::Avalonia.Controls.TextBlock obj610 = obj609;
            context.PushParent(obj610);
            obj610.TextAlignment = global::Avalonia.Media.TextAlignment.Center;
            ((global::Avalonia.Layout.Layoutable)obj610).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.TextBlock obj611 = obj610;
            global::Avalonia.Controls.TextBlock obj612 = obj610;
            global::Is3.TranslateExtension obj613 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_bolsunShuPromolar);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj614 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
            object obj615 = obj613.ProvideValue(obj614);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aayp(obj612, obj615);
            obj611.FontWeight = global::Avalonia.Media.FontWeight.Bold;
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj609)
            .EndInit();
            global::Avalonia.Controls.Controls obj616 = obj605.Children;
            global::Avalonia.Controls.Grid obj617 = new global::Avalonia.Controls.Grid();
            global::Avalonia.Controls.Grid obj618 = obj617;
            ((global::System.ComponentModel.ISupportInitialize)obj617).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj616).Add(obj617);
            global::Avalonia.Controls.Grid obj619 = obj618;
            global::Avalonia.Controls.Grid obj620 = obj619;
            context.PushParent(obj620);
            global::Avalonia.Controls.Grid obj621 = obj620;
            global::Avalonia.Controls.Grid obj622 = obj620;
            global::Avalonia.Controls.ColumnDefinitions obj623 = new global::Avalonia.Controls.ColumnDefinitions();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)obj623).Capacity = 2;
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)obj623).Add(new global::Avalonia.Controls.ColumnDefinition(0, global::Avalonia.Controls.GridUnitType.Auto));
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)obj623).Add(new global::Avalonia.Controls.ColumnDefinition(1, global::Avalonia.Controls.GridUnitType.Star));
            obj622.ColumnDefinitions = obj623;
            global::Avalonia.Controls.Grid obj624 = obj621;
            global::Avalonia.Controls.RowDefinitions obj625 = new global::Avalonia.Controls.RowDefinitions();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj625).Capacity = 2;
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj625).Add(new global::Avalonia.Controls.RowDefinition(0, global::Avalonia.Controls.GridUnitType.Auto));
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)obj625).Add(new global::Avalonia.Controls.RowDefinition(0, global::Avalonia.Controls.GridUnitType.Auto));
            obj624.RowDefinitions = obj625;
            global::Avalonia.Controls.Grid obj626 = obj621;
            global::Avalonia.Controls.Controls obj627 = obj626.Children;
            global::Avalonia.Controls.Button obj628 = new global::Avalonia.Controls.Button();
            global::Avalonia.Controls.Button obj629 = obj628;
            ((global::System.ComponentModel.ISupportInitialize)obj628).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj627).Add(obj628);
            global::Avalonia.Controls.Button obj630 = obj629;
            global::Avalonia.Controls.Button obj631 = obj630;
            context.PushParent(obj631);
            global::Avalonia.Controls.Grid.SetRow(obj631, 0);
            global::Avalonia.Controls.Grid.SetColumn(obj631, 0);
            global::Avalonia.Controls.Button obj632 = obj631;
            ((global::Avalonia.StyledElement)obj632).Classes.Add("stilButtonDelete");
            global::Avalonia.Controls.Button obj633 = obj632;
            global::Is3.TranslateExtension obj634 = new global::Is3.TranslateExtension(global::Is3.enYazilar.action_do_clearGeneric);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj635 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.ToolTip.TipProperty;
            object obj636 = obj634.ProvideValue(obj635);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aaze(obj633, obj636);
            ((global::Avalonia.Interactivity.Interactive)obj632).AddHandler(global::Avalonia.Controls.Button.ClickEvent, (_, e) => ((global::Is3.ucPromoGenel)rootInstance).Tiklandi_Temizle_Verilenleri(_, e), global::Avalonia.Interactivity.RoutingStrategies.Direct | global::Avalonia.Interactivity.RoutingStrategies.Bubble);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj630)
            .EndInit();
            global::Avalonia.Controls.Controls obj637 = obj626.Children;
            global::Avalonia.Controls.Button obj638 = new global::Avalonia.Controls.Button();
            global::Avalonia.Controls.Button obj639 = obj638;
            ((global::System.ComponentModel.ISupportInitialize)obj638).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj637).Add(obj638);
            global::Avalonia.Controls.Button obj640 = obj639;
            global::Avalonia.Controls.Button obj641 = obj640;
            ((global::Avalonia.StyledElement)obj641).Classes.Add("stilButtonSearch");
            ((global::Avalonia.Interactivity.Interactive)obj641).AddHandler(global::Avalonia.Controls.Button.ClickEvent, (_, e) => ((global::Is3.ucPromoGenel)rootInstance).Tiklandi_Ara_Urun_Promo(_, e), global::Avalonia.Interactivity.RoutingStrategies.Direct | global::Avalonia.Interactivity.RoutingStrategies.Bubble);
            global::Avalonia.Controls.Grid.SetRow(obj641, 1);
            global::Avalonia.Controls.Grid.SetColumn(obj641, 0);
            ((global::System.ComponentModel.ISupportInitialize)obj640)
            .EndInit();
            global::Avalonia.Controls.Controls obj642 = obj626.Children;
            global::RalleLio.WPF.Controls.NumberEditor obj643 = new global::RalleLio.WPF.Controls.NumberEditor();
            global::RalleLio.WPF.Controls.NumberEditor obj644 = obj643;
            ((global::System.ComponentModel.ISupportInitialize)obj643).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj642).Add(obj643);
            global::RalleLio.WPF.Controls.NumberEditor obj645 = obj644;
            global::RalleLio.WPF.Controls.NumberEditor obj646 = obj645;
            context.PushParent(obj646);
            global::RalleLio.WPF.Controls.NumberEditor obj647 = obj646;
            global::RalleLio.WPF.Controls.NumberEditor obj648 = obj646;
            global::Is3.TranslateExtension obj649 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_bolsun_nacePromo);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj650 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.TextBox.WatermarkProperty;
            object obj651 = obj649.ProvideValue(obj650);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aaym(obj648, obj651);
            obj647.UseFloatingWatermark = true;
            ((global::Avalonia.Layout.Layoutable)obj647).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            obj647.Minimum = decimal.Parse("0", global::System.Globalization.CultureInfo.InvariantCulture);
            obj647.DecimalPlaces = 4;
            global::Avalonia.Controls.Grid.SetRow(obj647, 0);
            global::Avalonia.Controls.Grid.SetColumn(obj647, 1);
            global::Avalonia.DirectProperty<global::RalleLio.WPF.Controls.NumberEditor, System.Decimal> obj652 = global::RalleLio.WPF.Controls.NumberEditor.ValueProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj653 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj653.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aafe(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aaem(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj653.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj654 = context;
            context.ProvideTargetProperty = global::RalleLio.WPF.Controls.NumberEditor.ValueProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj655 = obj653.ProvideValue(obj654);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj648, obj652, obj655);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj646)
            .EndInit();
            global::Avalonia.Controls.Controls obj656 = obj626.Children;
            global::RalleLio.WPF.Controls.NumberEditor obj657 = new global::RalleLio.WPF.Controls.NumberEditor();
            global::RalleLio.WPF.Controls.NumberEditor obj658 = obj657;
            ((global::System.ComponentModel.ISupportInitialize)obj657).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj656).Add(obj657);
            global::RalleLio.WPF.Controls.NumberEditor obj659 = obj658;
            global::RalleLio.WPF.Controls.NumberEditor obj660 = obj659;
            context.PushParent(obj660);
            global::RalleLio.WPF.Controls.NumberEditor obj661 = obj660;
            global::RalleLio.WPF.Controls.NumberEditor obj662 = obj660;
            global::Is3.TranslateExtension obj663 = new global::Is3.TranslateExtension(global::Is3.enYazilar.UI_Frm_Promo_bolsun_nacedenKopelipBerilsin);
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj664 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.TextBox.WatermarkProperty;
            object obj665 = obj663.ProvideValue(obj664);
            context.ProvideTargetProperty = null;
            CompiledAvaloniaXaml.XamlDynamicSetters.aaym(obj662, obj665);
            obj661.UseFloatingWatermark = true;
            ((global::Avalonia.Layout.Layoutable)obj661).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            obj661.Minimum = decimal.Parse("0", global::System.Globalization.CultureInfo.InvariantCulture);
            obj661.DecimalPlaces = 4;
            global::Avalonia.Controls.Grid.SetRow(obj661, 1);
            global::Avalonia.Controls.Grid.SetColumn(obj661, 1);
            global::Avalonia.DirectProperty<global::RalleLio.WPF.Controls.NumberEditor, System.Decimal> obj666 = global::RalleLio.WPF.Controls.NumberEditor.ValueProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj667 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj667.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aafe(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aaep(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj667.Mode = global::Avalonia.Data.BindingMode.TwoWay;
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj668 = context;
            context.ProvideTargetProperty = global::RalleLio.WPF.Controls.NumberEditor.ValueProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj669 = obj667.ProvideValue(obj668);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj660, obj666, obj669);
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj658)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj620)
            .EndInit();
            global::Avalonia.Controls.Controls obj670 = obj605.Children;
            global::Avalonia.Controls.ListBox obj671 = new global::Avalonia.Controls.ListBox();
            global::Avalonia.Controls.ListBox obj672 = obj671;
            ((global::System.ComponentModel.ISupportInitialize)obj671).BeginInit();
            ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)obj670).Add(obj671);
            global::Avalonia.Controls.ListBox obj673 = obj672;
            global::Avalonia.Controls.ListBox obj674 = obj673;
            context.PushParent(obj674);
            obj674.MinHeight = 120D;
            ((global::Avalonia.Layout.Layoutable)obj674).Margin = new Avalonia.Thickness(3D, 3D, 3D, 3D);
            global::Avalonia.Controls.ListBox obj675 = obj674;
            global::Avalonia.Controls.ListBox obj676 = obj674;
            global::Avalonia.StyledProperty<global::System.Collections.IEnumerable> obj677 = global::Avalonia.Controls.ItemsControl.ItemsSourceProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj678 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            obj678.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aabs(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aadu(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aafe(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aaes(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj679 = context;
            context.ProvideTargetProperty = global::Avalonia.Controls.ItemsControl.ItemsSourceProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj680 = obj678.ProvideValue(obj679);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj676, obj677, obj680);
            global::Is3.Filtre.AttachedOzellikler.SetUseStarLength(obj675, true);
            global::Avalonia.Controls.ListBox obj681 = obj675;
            global::Avalonia.StyledProperty<global::System.Double> obj682 = global::Avalonia.Layout.Layoutable.MaxHeightProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj683 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension();
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj684 = obj683;
            context.PushParent(obj684);
            obj684.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
            obj684.Path = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1)
                .Property(global::CompiledAvaloniaXaml.XamlIlHelpers.aaev(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                .Build();
            obj684.Mode = global::Avalonia.Data.BindingMode.OneWay;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj685 = obj684;
            global::Is3.Converters.aishGenericHalfScreenHeightConverter obj686 = new global::Is3.Converters.aishGenericHalfScreenHeightConverter();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj687 = context;
            context.ProvideTargetProperty = global::CompiledAvaloniaXaml.XamlIlHelpers.zbn();
            object obj688 = obj686.ProvideValue(obj687);
            context.ProvideTargetProperty = null;
            obj685.Converter = (global::Avalonia.Data.Converters.IValueConverter)obj688;
            context.PopParent();
            global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Is3.ucPromoGenel> obj689 = context;
            context.ProvideTargetProperty = global::Avalonia.Layout.Layoutable.MaxHeightProperty;
            global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension obj690 = obj683.ProvideValue(obj689);
            context.ProvideTargetProperty = null;
            global::Avalonia.AvaloniaObjectExtensions.Bind(obj681, obj682, obj690);
            global::Avalonia.Controls.ScrollViewer.SetHorizontalScrollBarVisibility(obj675, global::Avalonia.Controls.Primitives.ScrollBarVisibility.Disabled);
            global::Avalonia.Controls.ListBox obj691 = obj675;
            global::Avalonia.Markup.Xaml.Templates.DataTemplate obj692 = new global::Avalonia.Markup.Xaml.Templates.DataTemplate();
            global::Avalonia.Markup.Xaml.Templates.DataTemplate obj693 = obj692;
            context.PushParent(obj693);
            obj693.Content = global::Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<global::Avalonia.Controls.Control>((nint)(delegate* <global::System.IServiceProvider, object>)(&ucPromoGenel.XamlClosure_37.Build_4), context);
            context.PopParent();
            ((global::Avalonia.Controls.ItemsControl)obj691).ItemTemplate = obj692;
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj673)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj598)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj15)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj9)
            .EndInit();
            context.PopParent();
            ((global::System.ComponentModel.ISupportInitialize)obj3).EndInit();
            global::Avalonia.StyledElement xamlIlExTopLevelBindingGroup = ((object)obj0) as global::Avalonia.StyledElement;
            global::Avalonia.StyledElement xamlIlExTopLevelBindingGroupTarget = xamlIlExTopLevelBindingGroup;
            if ((object)xamlIlExTopLevelBindingGroup != null) {
                global::Avalonia.Controls.NameScope.SetNameScope(xamlIlExTopLevelBindingGroupTarget, context.AvaloniaNameScope);
            }
            context.AvaloniaNameScope.Complete();
        }
    }
}
#pragma warning restore 1591
