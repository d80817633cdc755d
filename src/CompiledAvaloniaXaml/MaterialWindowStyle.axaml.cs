/*
 * Fills an Avalonia Styles collection with the Material-themed window chrome: six deferred
 * geometry resources for the title-bar icons, then the styles for the title-bar buttons, the title
 * bar, its button group, and two window classes. Control templates are not built here; each
 * ControlTemplate only holds a deferred factory pointing at a XamlClosure_5 builder and the shared
 * context, so visual trees are built when a template is applied. Icon geometries are looked up
 * once through a local helper after the resources are registered, so the resources must be added
 * before any style that reads them. The styles are added in order, and several later entries
 * override earlier ones that match the same element.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Animation.Easings;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using Avalonia.Media.Transformation;
using Avalonia.Styling;
using Is3.Converters;
using Material.WindowStyle.Assists;
using Material.WindowStyle.Chrome;

namespace CompiledAvaloniaXaml
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public partial class AvaloniaResources
    {
        /// <summary>
        /// Registers resources first and styles second into the given collection; the caller owns
        /// the Styles instance and the service provider, and both are kept by the context for every
        /// deferred builder created below.
        /// </summary>
        public static unsafe void PopulateMaterialWindowStyle(IServiceProvider serviceProvider, Styles styles)
        {
            // The context carries the service provider, the namespace info and the avares URI used
            // as the base location for anything the deferred builders resolve later.
            var context = new XamlIlContext.Context<Styles>(serviceProvider, new object[] { NamespaceInfo.Singleton }, "avares://branerel/Assets/Styles/MaterialWindowStyle.axaml");
            // Root and intermediate root both point at the styles collection, so builders run
            // later see it as the object being loaded.
            context.RootObject = styles;
            context.IntermediateRoot = styles;
            // The parent pushed here stays on the context's stack for the rest of the method and
            // is removed by the PopParent at the end; the two calls must stay paired.
            context.PushParent(styles);

            // Reserves room for the six icon entries added just below, so the dictionary does not
            // grow one entry at a time.
            if (styles.Resources is ResourceDictionary dictionary)
                dictionary.EnsureCapacity(dictionary.Count + 6);

            // Each AddDeferred stores a factory instead of a value, so an icon geometry is only
            // built when its key is first looked up.
            var resources = (ResourceDictionary)styles.Resources;
            resources.AddDeferred("MinimizeIconData",
                XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_1, context));
            resources.AddDeferred("MaximizeIconData",
                XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_2, context));
            resources.AddDeferred("RestoreIconData",
                XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_3, context));
            resources.AddDeferred("CloseIconData",
                XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_4, context));
            resources.AddDeferred("FullscreenIconData",
                XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_5, context));
            resources.AddDeferred("FullscreenExitIconData",
                XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_6, context));

            // Resolves a key against the styles collection at the moment a style is built, not
            // when the style is applied. A missing key yields null, which becomes the setter
            // value. Because the lookup happens once, later changes to these resources are not
            // picked up by the setters that use it.
            object? StaticResource(string key) => styles.TryGetResource(key, null, out var value) ? value : null;

            // Title bar buttons
            styles.Add(new Style(x => x.OfType<Button>().Class("material-title-bar-button"))
            {
                Setters =
                {
                    new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(0)),
                    new Setter(Layoutable.MarginProperty, new Thickness(0)),
                    new Setter(TemplatedControl.PaddingProperty, new Thickness(0)),
                    new Setter(MaterialTitleBarButtonAssist.OnHoverProperty, new DynamicResourceExtension("MaterialDesignBody")),
                    new Setter(TemplatedControl.TemplateProperty, new ControlTemplate
                    {
                        Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_7, context),
                    }),
                },
            });
            // The state indicator is hidden by default; the three styles after this one raise its
            // opacity for hover (0.04), focus (0.12) and press (0.22).
            styles.Add(new Style(x => x.OfType<Button>().Class("material-title-bar-button").Template().OfType<Border>().Name("PART_StateIndicator"))
            {
                Setters = { new Setter(Visual.OpacityProperty, 0d) },
            });
            // When two state styles match at once, the one added later wins, so a pressed and
            // focused button shows 0.22, not 0.12.
            styles.Add(new Style(x => x.OfType<Button>().Class("material-title-bar-button").Class(":pointerover").Template().OfType<Border>().Name("PART_StateIndicator"))
            {
                Setters = { new Setter(Visual.OpacityProperty, 0.04) },
            });
            styles.Add(new Style(x => x.OfType<Button>().Class("material-title-bar-button").Class(":focus").Template().OfType<Border>().Name("PART_StateIndicator"))
            {
                Setters = { new Setter(Visual.OpacityProperty, 0.12) },
            });
            styles.Add(new Style(x => x.OfType<Button>().Class("material-title-bar-button").Class(":pressed").Template().OfType<Border>().Name("PART_StateIndicator"))
            {
                Setters = { new Setter(Visual.OpacityProperty, 0.22) },
            });

            // Title bar
            styles.Add(new Style(x => x.OfType<MaterialTitleBar>())
            {
                Setters =
                {
                    new Setter(TemplatedControl.BackgroundProperty, new DynamicResourceExtension("PrimaryHueDarkBrush")),
                    new Setter(TemplatedControl.ForegroundProperty, new DynamicResourceExtension("PrimaryHueDarkForegroundBrush")),
                    new Setter(Layoutable.HeightProperty, 32d),
                    new Setter(Visual.ClipToBoundsProperty, false),
                    new Setter(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Top),
                    new Setter(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Stretch),
                    new Setter(MaterialTitleBar.ButtonsAlignProperty, TitleButtonAlignment.Right),
                    new Setter(TemplatedControl.TemplateProperty, new ControlTemplate
                    {
                        Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_8, context),
                    }),
                },
            });
            // A 2,500,000-tick duration is 0.25 seconds, with a circular ease-out, so moving the
            // app title border is animated. Title bars carrying the no-transitions class skip the
            // transition and jump straight to the new transform.
            styles.Add(new Style(x => x.OfType<MaterialTitleBar>().Not(y => y.Class("no-transitions")).Template().OfType<Border>().Name("PART_AppTitleBorder"))
            {
                Setters =
                {
                    new Setter(Animatable.TransitionsProperty, new Transitions
                    {
                        new TransformOperationsTransition
                        {
                            // Only RenderTransform is animated, which is the property the two
                            // fullscreen styles below change.
                            Property = Visual.RenderTransformProperty,
                            Duration = TimeSpan.FromTicks(2500000),
                            Easing = new CircularEaseOut(),
                        },
                    }),
                },
            });
            // In fullscreen the title border is moved up 32 pixels, the same as the 32 title-bar
            // height set above, so it sits just out of view.
            styles.Add(new Style(x => x.OfType<MaterialTitleBar>().Class(":fullscreen").Template().OfType<Border>().Name("PART_AppTitleBorder"))
            {
                Setters = { new Setter(Visual.RenderTransformProperty, TransformOperations.Parse("translateY(-32px)")) },
            });
            // Hovering a fullscreen title bar sets the transform back to none, sliding the border
            // into view with the 0.25 second transition; this style is added after the translate
            // style, so it wins while the pointer is over the bar.
            styles.Add(new Style(x => x.OfType<MaterialTitleBar>().Class(":fullscreen").Class(":pointerover").Template().OfType<Border>().Name("PART_AppTitleBorder"))
            {
                Setters = { new Setter(Visual.RenderTransformProperty, TransformOperations.Parse("none")) },
            });

            // Title bar button group
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>())
            {
                Setters =
                {
                    new Setter(TemplatedControl.TemplateProperty, new ControlTemplate
                    {
                        Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_9, context),
                    }),
                },
            });
            // Each templated control with the button class inside the button group gets the
            // template from builder 10; the style at 168 adds the sizing and background for the
            // same controls.
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Class("button"))
            {
                Setters =
                {
                    new Setter(TemplatedControl.TemplateProperty, new ControlTemplate
                    {
                        Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_10, context),
                    }),
                },
            });
            // The hover border in each group button starts fully transparent.
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Class("button").Template().OfType<Border>().Name("PART_HoverBorder"))
            {
                Setters = { new Setter(Visual.OpacityProperty, 0d) },
            });
            // The icon path is sized to 24 by 24, and the viewbox below scales it into a 16 by 16
            // area with an 8 pixel margin on every side, 32 in total.
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Class("button").Template().OfType<Path>().Name("PART_IconPath"))
            {
                Setters =
                {
                    new Setter(Layoutable.HeightProperty, 24d),
                    new Setter(Layoutable.WidthProperty, 24d),
                },
            });
            // 16 plus 8 on each side gives 32, which fills a button as tall as the 32 pixel title
            // bar when the group takes that height.
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Class("button").Template().OfType<Viewbox>().Name("PART_IconView"))
            {
                Setters =
                {
                    new Setter(Layoutable.MarginProperty, new Thickness(8)),
                    new Setter(Layoutable.WidthProperty, 16d),
                    new Setter(Layoutable.HeightProperty, 16d),
                },
            });
            // Width and height are both bound to the templated parent's Height, so every group
            // button is square and as tall as the button group.
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Class("button"))
            {
                Setters =
                {
                    new Setter(Layoutable.WidthProperty, new TemplateBinding(Layoutable.HeightProperty)),
                    new Setter(Layoutable.HeightProperty, new TemplateBinding(Layoutable.HeightProperty)),
                    new Setter(TemplatedControl.BackgroundProperty, new Binding { Source = RenkCevirici.BrTransparent }),
                },
            });

            // Button icons
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Name("PART_FullScreenButton").Template().OfType<Path>().Name("PART_IconPath"))
            {
                Setters = { new Setter(Path.DataProperty, StaticResource("FullscreenIconData")) },
            });
            // Each button name maps to one icon key, all resolved once by the StaticResource
            // helper when this method runs.
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Name("PART_MinimizeButton").Template().OfType<Path>().Name("PART_IconPath"))
            {
                Setters = { new Setter(Path.DataProperty, StaticResource("MinimizeIconData")) },
            });
            // The restore button shows the maximize icon by default; the maximized style below
            // replaces it.
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Name("PART_RestoreButton").Template().OfType<Path>().Name("PART_IconPath"))
            {
                Setters = { new Setter(Path.DataProperty, StaticResource("MaximizeIconData")) },
            });
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Name("PART_CloseButton").Template().OfType<Path>().Name("PART_IconPath"))
            {
                Setters = { new Setter(Path.DataProperty, StaticResource("CloseIconData")) },
            });
            // Added after the default restore-button style, so when the group has the maximized
            // class this icon replaces the maximize icon.
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Class(":maximized").Template().OfType<TemplatedControl>().Name("PART_RestoreButton").Template().OfType<Path>().Name("PART_IconPath"))
            {
                Setters = { new Setter(Path.DataProperty, StaticResource("RestoreIconData")) },
            });
            // Likewise, the fullscreen class swaps the fullscreen button's icon for the exit icon.
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Class(":fullscreen").Template().OfType<TemplatedControl>().Name("PART_FullScreenButton").Template().OfType<Path>().Name("PART_IconPath"))
            {
                Setters = { new Setter(Path.DataProperty, StaticResource("FullscreenExitIconData")) },
            });

            // Every inner button starts with a transparent background; the next style overrides
            // this only for the close button.
            styles.Add(new Style(x => x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Class("button").Template().OfType<Button>().Name("PART_Button"))
            {
                Setters = { new Setter(TemplatedControl.BackgroundProperty, new Binding { Source = RenkCevirici.BrTransparent }) },
            });
            // The Or selector matches the close button's inner button when it is either hovered or
            // focused; in both cases its background becomes red.
            styles.Add(new Style(x => Selectors.Or(new List<Selector>
            {
                x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Name("PART_CloseButton").Template().OfType<Button>().Name("PART_Button").Class(":pointerover"),
                x.OfType<MaterialTitleBarButtons>().Template().OfType<TemplatedControl>().Name("PART_CloseButton").Template().OfType<Button>().Name("PART_Button").Class(":focus"),
            }))
            {
                Setters = { new Setter(TemplatedControl.BackgroundProperty, new Binding { Source = RenkCevirici.BrRed }) },
            });

            // Windows
            styles.Add(new Style(x => x.OfType<Window>().Class("zalsafenMaterialWindowLinux"))
            {
                Setters =
                {
                    new Setter(TemplatedControl.BackgroundProperty, new DynamicResourceExtension("MaterialDesignPaper")),
                    new Setter(TextBlock.ForegroundProperty, new DynamicResourceExtension("MaterialDesignBody")),
                    new Setter(TemplatedControl.TemplateProperty, new ControlTemplate
                    {
                        Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_11, context),
                    }),
                },
            });
            // This class extends the client area into the decorations while keeping full system
            // decorations, so the template from builder 12 draws its content under the title-bar
            // region.
            styles.Add(new Style(x => x.OfType<Window>().Class("zalsafenMaterialWindow"))
            {
                Setters =
                {
                    new Setter(Window.ExtendClientAreaToDecorationsHintProperty, true),
                    new Setter(Window.SystemDecorationsProperty, SystemDecorations.Full),
                    new Setter(TemplatedControl.BackgroundProperty, new DynamicResourceExtension("MaterialDesignPaper")),
                    new Setter(TextBlock.ForegroundProperty, new DynamicResourceExtension("MaterialDesignBody")),
                    new Setter(TemplatedControl.TemplateProperty, new ControlTemplate
                    {
                        Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((IntPtr)(delegate*<IServiceProvider, object>)&XamlClosure_5.Build_12, context),
                    }),
                },
            });
            // A top margin of 32 keeps the content panel below the 32 pixel title bar.
            styles.Add(new Style(x => x.OfType<Window>().Class("zalsafenMaterialWindow").Template().OfType<Panel>().Name("PART_ContentPanel"))
            {
                Setters = { new Setter(Layoutable.MarginProperty, new Thickness(0, 32, 0, 0)) },
            });
            // In fullscreen the title bar slides up out of view, so the content margin drops to 0;
            // this style comes after the 32 pixel one and wins while the state is FullScreen.
            styles.Add(new Style(x => x.OfType<Window>().Class("zalsafenMaterialWindow").PropertyEquals(Window.WindowStateProperty, WindowState.FullScreen).Template().OfType<Panel>().Name("PART_ContentPanel"))
            {
                Setters = { new Setter(Layoutable.MarginProperty, new Thickness(0)) },
            });
            // A maximized window with the windows-platform-fix class gets an 8 pixel margin on the
            // left and bottom of its visual root panel; other states keep the default margin.
            styles.Add(new Style(x => x.OfType<Window>().Class("windows-platform-fix").PropertyEquals(Window.WindowStateProperty, WindowState.Maximized).Template().OfType<Panel>().Name("PART_VisualRootPanel"))
            {
                Setters = { new Setter(Layoutable.MarginProperty, new Thickness(8, 0, 0, 8)) },
            });

            // Removes the parent pushed at the start, leaving the context's stack as it was before
            // this method ran.
            context.PopParent();
        }
    }
}
