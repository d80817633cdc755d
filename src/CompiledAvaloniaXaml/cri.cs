/*
 * Fills the given Styles collection in place with one deferred resource and a fixed sequence of
 * styles for buttons, borders, tab items, text boxes, lists, flyouts, a title bar, an expander, a
 * date picker and an animated control class. Each style is appended in order, and styles added
 * later take precedence for the properties they also set. A single context carries the service
 * provider and a parent stack. Every reflection binding and dynamic resource is resolved through
 * that context, with its target property set only for the duration of the call. Templates and the
 * resource are stored as factories that build on demand from the same context, and every push onto
 * the stack is popped before the method ends.
 */
using System;
using System.Globalization;

using Avalonia;
using Avalonia.Animation;
using Avalonia.Animation.Easings;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;

namespace CompiledAvaloniaXaml
{
    public partial class cri
    {
        /// <summary>
        /// Fills rootInstance in place and returns nothing; sp is handed to the context so markup
        /// extensions can reach host services. The method is marked unsafe because it takes the
        /// addresses of static builder methods as function pointers for the deferred factories.
        /// Each call appends a full new set of styles, so calling it twice on the same Styles
        /// leaves every style present twice, with the second copy winning by order.
        /// </summary>
        public static unsafe void abae(global::System.IServiceProvider sp, global::Avalonia.Styling.Styles rootInstance)
        {
            // The context receives sp, an object array holding crs.Singleton, and a string naming
            // the source asset. Everything built below shares this one context, including the
            // deferred resource and template factories, which are given it now and use it when
            // they build later.
            var __context = new XamlIlContext.Context<global::Avalonia.Styling.Styles>(sp, new object[] { crs.Singleton }, "avares://branerel/Assets/Styles/TemelTema.axaml");
            // Both root fields point at the collection being filled, so an extension that asks the
            // context for its root object or intermediate root gets this Styles rather than a
            // control.
            __context.RootObject = rootInstance;
            __context.IntermediateRoot = rootInstance;
            // The Styles is the bottom entry of the parent stack. Every later push is paired with
            // a pop, and this entry is popped last, after all styles are added. While a style is
            // being filled, the stack therefore reads setter or keyframe, then style, then this
            // collection.
            __context.PushParent(rootInstance);

            // A new dictionary replaces whatever Resources the collection already had; nothing is
            // merged into an existing dictionary.
            var resourceDictionary = new ResourceDictionary();
            // The entry is added deferred: Build_1 does not run while the dictionary is filled,
            // only when this key is first looked up, and it receives the shared context at that
            // point. An exception thrown inside Build_1 therefore surfaces at the first lookup,
            // not during this method.
            resourceDictionary.AddDeferred("zalsafenMenuBackground", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((nint)(delegate*<global::System.IServiceProvider, object>)&XamlClosure_10.Build_1, __context));
            // The dictionary is attached after its entry exists, so the key can be resolved
            // through this collection's Resources by any control the styles reach.
            rootInstance.Resources = resourceDictionary;

            var onPlatform = new OnPlatformExtension();
            // Exactly one of the three branches below assigns this variable, so it is definitely
            // assigned when it is added to the collection after the branches.
            global::Avalonia.Styling.Style platformButtonStyle;
            // The platform test runs once, while the styles are built, and decides which Style
            // object exists; a running app never switches branches later. Android is checked
            // first, then iOS, and every other platform takes the last branch. On a desktop
            // system, for example, both checks return false and the style without minimum sizes is
            // built.
            if (OnPlatformExtension.ShouldProvideOption("ANDROID"))
            {
                // This branch and the iOS branch build the same six setters. The selector has no
                // class, so the style reaches every Button under these styles, and later class
                // styles override any of these properties they also set.
                platformButtonStyle = new global::Avalonia.Styling.Style();
                platformButtonStyle.Selector = Selectors.OfType(null, typeof(Button));
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.FontWeightProperty;
                    // Bold is the starting weight for every Button; the search, date-time and
                    // hyperlink class styles set Normal later and override it for buttons carrying
                    // those classes.
                    setter.Value = FontWeight.Bold;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    // Centered content alignment places the content inside the button; the
                    // alignment setter further down concerns how the button itself sits in its
                    // parent slot.
                    setter.Value = HorizontalAlignment.Center;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.VerticalContentAlignmentProperty;
                    setter.Value = VerticalAlignment.Center;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.HorizontalAlignmentProperty;
                    // Stretch fills the width of the parent slot when the button has no fixed
                    // Width; the flat, delete and search classes fix Width at 30, which keeps
                    // those buttons at 30 and centers them in a wider slot.
                    setter.Value = HorizontalAlignment.Stretch;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    // The 42 minimums are floors, not sizes: a button whose content measures 20 by
                    // 18 is still laid out at 42 by 42, while larger content grows the button past
                    // them.
                    setter.Property = Layoutable.MinHeightProperty;
                    setter.Value = 42.0;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MinWidthProperty;
                    setter.Value = 42.0;
                    platformButtonStyle.Add(setter);
                }
            }
            else if (OnPlatformExtension.ShouldProvideOption("IOS"))
            {
                // Same values as the Android branch, built as a separate Style object, so an edit
                // to one branch leaves the other unchanged.
                platformButtonStyle = new global::Avalonia.Styling.Style();
                platformButtonStyle.Selector = Selectors.OfType(null, typeof(Button));
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.FontWeightProperty;
                    setter.Value = FontWeight.Bold;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.VerticalContentAlignmentProperty;
                    setter.Value = VerticalAlignment.Center;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.HorizontalAlignmentProperty;
                    setter.Value = HorizontalAlignment.Stretch;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MinHeightProperty;
                    setter.Value = 42.0;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MinWidthProperty;
                    setter.Value = 42.0;
                    platformButtonStyle.Add(setter);
                }
            }
            else
            {
                // On every other platform the style keeps bold weight, centered content and
                // horizontal stretch but sets no minimum size, so button size follows content,
                // padding and any later class style.
                platformButtonStyle = new global::Avalonia.Styling.Style();
                platformButtonStyle.Selector = Selectors.OfType(null, typeof(Button));
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.FontWeightProperty;
                    setter.Value = FontWeight.Bold;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.VerticalContentAlignmentProperty;
                    setter.Value = VerticalAlignment.Center;
                    platformButtonStyle.Add(setter);
                }
                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.HorizontalAlignmentProperty;
                    setter.Value = HorizontalAlignment.Stretch;
                    platformButtonStyle.Add(setter);
                }
            }

            // Added before every other style in the collection, so any style below that sets one
            // of these properties on a matching Button overrides the value set here.
            rootInstance.Add(platformButtonStyle);

            // Applies while the button or any element inside it holds keyboard focus, drawing a
            // 2-unit border in the shared black brush.
            var focusedButtonStyle = new global::Avalonia.Styling.Style();
            {
                // Pushing the style makes it the current parent, so the extensions resolved for
                // its setters find the Style, with the Styles beneath it, on the stack.
                __context.PushParent(focusedButtonStyle);
                // The class string starts with a colon, so it matches the :focus-within
                // pseudo-class that the control sets on itself rather than a class added in
                // markup. The hyperlink class style below sets BorderThickness to 0, which
                // overrides the 2 set here for buttons carrying that class.
                focusedButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), ":focus-within");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    // The setter is pushed as the innermost parent only around the markup
                    // extension call and popped before it is added to the style, keeping the stack
                    // balanced for the next setter.
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BorderBrushProperty;
                    var binding = new ReflectionBindingExtension();
                    // With Source set and no Path, the binding's value is the source object
                    // itself, here the shared black brush from RenkCevirici. The Source expression
                    // is evaluated once, now; reassigning that static member later does not reach
                    // this binding, although changes made to the brush object itself still show.
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlack;
                    // The target property is set only for the duration of ProvideValue so the
                    // extension can inspect what it is applied to, and it is cleared right after
                    // so a later extension never sees a stale value.
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    // ProvideValue returns a binding object rather than the brush, and the setter
                    // applies that binding separately to each Button the style matches.
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    focusedButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.BorderThicknessProperty;
                    setter.Value = new Thickness(2.0, 2.0, 2.0, 2.0);
                    focusedButtonStyle.Add(setter);
                }

                // Pops the style pushed at its start, so the stack ends at the Styles again before
                // the style is appended.
                __context.PopParent();
            }

            rootInstance.Add(focusedButtonStyle);

            var tabItemStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(tabItemStyle);
                // Type-only selector: every TabItem in scope gets a gray foreground, a bound font
                // size and centered content, with no class needed.
                tabItemStyle.Selector = Selectors.OfType(null, typeof(TabItem));

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.ForegroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrGray;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    tabItemStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontSizeProperty;
                    var binding = new ReflectionBindingExtension();
                    // Unlike the brush bindings, this one reads a named property from
                    // OrtElzNonStatic.Instance instead of using the source object itself.
                    binding.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
                    // The path is looked up by name through reflection at run time, so renaming
                    // FontSize_Heading4 on the source class breaks this setter without any build
                    // error.
                    binding.Path = "FontSize_Heading4";
                    // OneWay keeps the font size following the source property whenever the source
                    // reports a change, and never writes a value back to it.
                    binding.Mode = BindingMode.OneWay;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    tabItemStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.VerticalContentAlignmentProperty;
                    setter.Value = VerticalAlignment.Center;
                    tabItemStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    tabItemStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(tabItemStyle);

            var circleButtonStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(circleButtonStyle);
                // Matches only Buttons that carry the stilButtonCircle class, so plain buttons are
                // unaffected. The style supplies transparent background, a Heading3 font size, an
                // icon font, a glyph as content and centered content.
                circleButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonCircle");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    circleButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontSizeProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
                    binding.Path = "FontSize_Heading3";
                    binding.Mode = BindingMode.OneWay;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    circleButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontFamilyProperty;
                    // DynamicResourceExtension resolves the FontEntypo key when applied and keeps
                    // following it, so replacing that resource at run time updates every button
                    // using this style. The value comes from resources, not from a static member
                    // as with the reflection bindings.
                    var resource = new DynamicResourceExtension("FontEntypo");
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = resource.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    circleButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.ContentProperty;
                    // The content is a static IkonFont member read once while the style is built,
                    // and it is paired with the icon font family set just above. Content set
                    // directly on a button wins over this style value, since local values rank
                    // above style setters.
                    setter.Value = global::Is3.IkonFont.ep_clock;
                    circleButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.VerticalContentAlignmentProperty;
                    setter.Value = VerticalAlignment.Center;
                    circleButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    circleButtonStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(circleButtonStyle);

            // A second style for the same class reaches into the button's template and shapes the
            // presenter drawn inside it.
            var circleButtonPresenterStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(circleButtonPresenterStyle);
                // Reads from the inside out: a Button with the stilButtonCircle class, then inside
                // its template a ContentPresenter named PART_ContentPresenter. These setters take
                // effect only when the button's template contains a presenter with exactly that
                // name.
                circleButtonPresenterStyle.Selector = Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonCircle")), typeof(ContentPresenter)), "PART_ContentPresenter");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentPresenter.CornerRadiusProperty;
                    // A radius of 100 is far above half the size of typical buttons; a 30 by 30
                    // button asks for 100 per corner against a 15-unit half side, so its corners
                    // are drawn as round as the size allows and a square button looks circular.
                    setter.Value = new CornerRadius(100.0, 100.0, 100.0, 100.0);
                    circleButtonPresenterStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = ContentPresenter.BorderBrushProperty;
                    var binding = new ReflectionBindingExtension();
                    // The presenter's outline uses the same shared black brush as the focus
                    // border; the no-border and accent presenter styles also set this brush but
                    // pair it with a zero thickness.
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlack;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    circleButtonPresenterStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentPresenter.BorderThicknessProperty;
                    // A 1-unit outline on every side draws the visible ring; the no-border and
                    // accent presenter styles below use 0 here instead.
                    setter.Value = new Thickness(1.0, 1.0, 1.0, 1.0);
                    circleButtonPresenterStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(circleButtonPresenterStyle);

            var numericTextBoxStyle = new global::Avalonia.Styling.Style();
            // Template selector: the style matches the TextBox inside each NumericUpDown's
            // template, not TextBoxes placed directly in markup. No parent push is needed because
            // the only setter takes a plain value and no extension reads the stack.
            numericTextBoxStyle.Selector = Selectors.OfType(Selectors.Template(Selectors.OfType(null, typeof(NumericUpDown))), typeof(TextBox));

            {
                var setter = new global::Avalonia.Styling.Setter();
                setter.Property = TextBox.UseFloatingWatermarkProperty;
                // With a floating watermark, the watermark text moves above the input once text is
                // entered, so a numeric field keeps its hint visible while it holds a number.
                setter.Value = true;
                numericTextBoxStyle.Add(setter);
            }

            rootInstance.Add(numericTextBoxStyle);

            var noBorderButtonStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(noBorderButtonStyle);
                // Same setters as the circle class plus a 3-unit margin on every side; the
                // difference in look comes mainly from the presenter style that follows, which
                // sets a zero border.
                noBorderButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonNoBorder");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    noBorderButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontSizeProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
                    binding.Path = "FontSize_Heading3";
                    binding.Mode = BindingMode.OneWay;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    noBorderButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontFamilyProperty;
                    var resource = new DynamicResourceExtension("FontEntypo");
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = resource.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    noBorderButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.ContentProperty;
                    setter.Value = global::Is3.IkonFont.ep_clock;
                    noBorderButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.VerticalContentAlignmentProperty;
                    setter.Value = VerticalAlignment.Center;
                    noBorderButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    noBorderButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MarginProperty;
                    // 3 units on each side add 6 to the button's footprint in each direction; a
                    // button 30 wide takes 36 units in its panel.
                    setter.Value = new Thickness(3.0, 3.0, 3.0, 3.0);
                    noBorderButtonStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(noBorderButtonStyle);

            var noBorderButtonPresenterStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(noBorderButtonPresenterStyle);
                // Targets the presenter inside buttons with the stilButtonNoBorder class, by the
                // same name as the circle presenter style, so it likewise depends on the template
                // naming its presenter PART_ContentPresenter.
                noBorderButtonPresenterStyle.Selector = Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonNoBorder")), typeof(ContentPresenter)), "PART_ContentPresenter");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentPresenter.CornerRadiusProperty;
                    setter.Value = new CornerRadius(100.0, 100.0, 100.0, 100.0);
                    noBorderButtonPresenterStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = ContentPresenter.BorderBrushProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlack;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    noBorderButtonPresenterStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentPresenter.BorderThicknessProperty;
                    // Zero thickness leaves the black brush set just above with no width to paint,
                    // while the presenter still draws its background with the 100 corner radius.
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    noBorderButtonPresenterStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(noBorderButtonPresenterStyle);

            var accentButtonStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(accentButtonStyle);
                // Accent buttons take their background from a dynamic resource keyed for the
                // accent brush, so replacing that resource recolors them without reapplying
                // styles; their foreground is the shared white brush.
                accentButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonAccent");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var resource = new DynamicResourceExtension("ZalsafenAccentBrush");
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = resource.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    accentButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.ForegroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrWhite;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    accentButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MinHeightProperty;
                    // 35 is a floor, not a height. Because this style follows the platform style,
                    // 35 replaces the mobile 42 for accent buttons, while the platform MinWidth of
                    // 42 still holds on Android and iOS since this style does not set it.
                    setter.Value = 35.0;
                    accentButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.VerticalContentAlignmentProperty;
                    setter.Value = VerticalAlignment.Center;
                    accentButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    accentButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MarginProperty;
                    setter.Value = new Thickness(3.0, 3.0, 3.0, 3.0);
                    accentButtonStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(accentButtonStyle);

            var accentButtonPresenterStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(accentButtonPresenterStyle);
                // Rounds the accent button's presenter with the same 100 radius and, with the zero
                // thickness below, draws no outline around the accent background.
                accentButtonPresenterStyle.Selector = Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonAccent")), typeof(ContentPresenter)), "PART_ContentPresenter");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentPresenter.CornerRadiusProperty;
                    setter.Value = new CornerRadius(100.0, 100.0, 100.0, 100.0);
                    accentButtonPresenterStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = ContentPresenter.BorderBrushProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlack;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    accentButtonPresenterStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentPresenter.BorderThicknessProperty;
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    accentButtonPresenterStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(accentButtonPresenterStyle);

            var flatButtonStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(flatButtonStyle);
                // The flat class makes an icon-only button: transparent, 30 wide, unpadded, bold,
                // not focusable, with the cross glyph in the icon font at the Heading1 size.
                flatButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonFlat");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    flatButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.WidthProperty;
                    // A fixed Width of 30 outranks the Stretch alignment set further down in
                    // layout, so the button stays 30 wide and is centered in any wider slot.
                    setter.Value = 30.0;
                    flatButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontFamilyProperty;
                    var resource = new DynamicResourceExtension("FontEntypo");
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = resource.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    flatButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.ContentProperty;
                    setter.Value = global::Is3.IkonFont.ep_circle_with_cross;
                    flatButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.PaddingProperty;
                    // Zero padding lets the glyph use the full 30-unit width instead of losing
                    // space to the default button padding.
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    flatButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontSizeProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
                    // The font size comes from the bound path, not from the class name: flat,
                    // delete and search bind Heading1, the two _small classes bind Heading2, the
                    // circle and no-border classes Heading3, and tab items Heading4.
                    binding.Path = "FontSize_Heading1";
                    binding.Mode = BindingMode.OneWay;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    flatButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.FontWeightProperty;
                    setter.Value = FontWeight.Bold;
                    flatButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = InputElement.FocusableProperty;
                    // With Focusable false, keyboard navigation skips these buttons, so the focus
                    // border from the earlier style does not appear on them through tabbing;
                    // pointer clicks still work.
                    setter.Value = false;
                    flatButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    flatButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.HorizontalAlignmentProperty;
                    setter.Value = HorizontalAlignment.Stretch;
                    flatButtonStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(flatButtonStyle);

            var deleteButtonStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(deleteButtonStyle);
                // Same shape as the flat class, with the cross glyph and the shared red brush as
                // foreground at the Heading1 size.
                deleteButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonDelete");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    deleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.WidthProperty;
                    setter.Value = 30.0;
                    deleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontFamilyProperty;
                    var resource = new DynamicResourceExtension("FontEntypo");
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = resource.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    deleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.ContentProperty;
                    setter.Value = global::Is3.IkonFont.ep_circle_with_cross;
                    deleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.PaddingProperty;
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    deleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.ForegroundProperty;
                    var binding = new ReflectionBindingExtension();
                    // Red is read from RenkCevirici when the setter is built; the delete class is
                    // the only one here besides the animation that uses this brush.
                    binding.Source = global::Is3.Converters.RenkCevirici.BrRed;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    deleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontSizeProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
                    binding.Path = "FontSize_Heading1";
                    binding.Mode = BindingMode.OneWay;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    deleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.FontWeightProperty;
                    setter.Value = FontWeight.Bold;
                    deleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = InputElement.FocusableProperty;
                    setter.Value = false;
                    deleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    deleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.HorizontalAlignmentProperty;
                    setter.Value = HorizontalAlignment.Stretch;
                    deleteButtonStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(deleteButtonStyle);

            var searchButtonStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(searchButtonStyle);
                // Same base as the flat class with the magnifying-glass glyph and the shared blue
                // foreground, plus vertical centering of the content.
                searchButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonSearch");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    searchButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.WidthProperty;
                    setter.Value = 30.0;
                    searchButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontFamilyProperty;
                    var resource = new DynamicResourceExtension("FontEntypo");
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = resource.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    searchButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.ContentProperty;
                    setter.Value = global::Is3.IkonFont.ep_magnifying_glass;
                    searchButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.PaddingProperty;
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    searchButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.ForegroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlue;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    searchButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontSizeProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
                    binding.Path = "FontSize_Heading1";
                    binding.Mode = BindingMode.OneWay;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    searchButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.FontWeightProperty;
                    // Normal weight overrides the platform style's Bold for buttons with this
                    // class, the only icon button class here that does so.
                    setter.Value = FontWeight.Normal;
                    searchButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = InputElement.FocusableProperty;
                    setter.Value = false;
                    searchButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    searchButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.VerticalContentAlignmentProperty;
                    setter.Value = VerticalAlignment.Center;
                    searchButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.HorizontalAlignmentProperty;
                    setter.Value = HorizontalAlignment.Stretch;
                    searchButtonStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(searchButtonStyle);

            var flatSmallButtonStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(flatSmallButtonStyle);
                // The class name contains an underscore and must match the button's class exactly.
                // It differs from the flat class in its magnifying-glass glyph, blue foreground
                // and the Heading2 size.
                flatSmallButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonFlat_small");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    flatSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.WidthProperty;
                    setter.Value = 30.0;
                    flatSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontFamilyProperty;
                    var resource = new DynamicResourceExtension("FontEntypo");
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = resource.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    flatSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.ContentProperty;
                    setter.Value = global::Is3.IkonFont.ep_magnifying_glass;
                    flatSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.PaddingProperty;
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    flatSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.ForegroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlue;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    flatSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontSizeProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
                    binding.Path = "FontSize_Heading2";
                    binding.Mode = BindingMode.OneWay;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    flatSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.FontWeightProperty;
                    setter.Value = FontWeight.Bold;
                    flatSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = InputElement.FocusableProperty;
                    setter.Value = false;
                    flatSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    flatSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.HorizontalAlignmentProperty;
                    setter.Value = HorizontalAlignment.Stretch;
                    flatSmallButtonStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(flatSmallButtonStyle);

            var searchSmallButtonStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(searchSmallButtonStyle);
                // Like the search class but without a Foreground setter, so its text color comes
                // from the button's theme or an inherited value, and with Bold weight and the
                // Heading2 size.
                searchSmallButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonSearch_small");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    searchSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.WidthProperty;
                    setter.Value = 30.0;
                    searchSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontFamilyProperty;
                    var resource = new DynamicResourceExtension("FontEntypo");
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = resource.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    searchSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.ContentProperty;
                    setter.Value = global::Is3.IkonFont.ep_magnifying_glass;
                    searchSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.PaddingProperty;
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    searchSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontSizeProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
                    binding.Path = "FontSize_Heading2";
                    binding.Mode = BindingMode.OneWay;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    searchSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.FontWeightProperty;
                    // Bold here, unlike the Normal weight of the larger search class, so the two
                    // search classes differ in weight as well as size.
                    setter.Value = FontWeight.Bold;
                    searchSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = InputElement.FocusableProperty;
                    setter.Value = false;
                    searchSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    searchSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.VerticalContentAlignmentProperty;
                    setter.Value = VerticalAlignment.Center;
                    searchSmallButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.HorizontalAlignmentProperty;
                    setter.Value = HorizontalAlignment.Stretch;
                    searchSmallButtonStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(searchSmallButtonStyle);

            var smallDeleteButtonStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(smallDeleteButtonStyle);
                // Builds the cross glyph in the shared red brush at the Heading2 size, otherwise
                // with the same setters as the flat class.
                smallDeleteButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonDelete");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    smallDeleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.WidthProperty;
                    setter.Value = 30.0;
                    smallDeleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontFamilyProperty;
                    var resource = new DynamicResourceExtension("FontEntypo");
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = resource.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    smallDeleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.ContentProperty;
                    setter.Value = global::Is3.IkonFont.ep_circle_with_cross;
                    smallDeleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.PaddingProperty;
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    smallDeleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.ForegroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrRed;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    smallDeleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.FontSizeProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Islemler.OrtElzNonStatic.Instance;
                    binding.Path = "FontSize_Heading2";
                    binding.Mode = BindingMode.OneWay;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    smallDeleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.FontWeightProperty;
                    setter.Value = FontWeight.Bold;
                    smallDeleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = InputElement.FocusableProperty;
                    setter.Value = false;
                    smallDeleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    smallDeleteButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.HorizontalAlignmentProperty;
                    setter.Value = HorizontalAlignment.Stretch;
                    smallDeleteButtonStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(smallDeleteButtonStyle);

            var dateTimeButtonStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(dateTimeButtonStyle);
                // No font family or content is set, so the button shows whatever content is
                // assigned to it in its normal font; the style strips background and padding,
                // fixes the width at 30 and disables focus.
                dateTimeButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), "stilButtonDateTime");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.FontWeightProperty;
                    // Normal weight overrides the platform style's Bold, so text placed in these
                    // buttons is not emboldened.
                    setter.Value = FontWeight.Normal;
                    dateTimeButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    dateTimeButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.WidthProperty;
                    setter.Value = 30.0;
                    dateTimeButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.PaddingProperty;
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    dateTimeButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = InputElement.FocusableProperty;
                    setter.Value = false;
                    dateTimeButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = ContentControl.HorizontalContentAlignmentProperty;
                    setter.Value = HorizontalAlignment.Center;
                    dateTimeButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.HorizontalAlignmentProperty;
                    setter.Value = HorizontalAlignment.Stretch;
                    dateTimeButtonStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(dateTimeButtonStyle);

            var fullBorderStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(fullBorderStyle);
                // The guzelBorder class gives a Border a 1-unit outline on all four sides, 5-unit
                // rounded corners and a 2-unit margin. A child measuring 100 by 20 yields a border
                // of 102 by 22 that takes 106 by 26 with its margin.
                fullBorderStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Border)), "guzelBorder");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Border.BorderThicknessProperty;
                    setter.Value = new Thickness(1.0, 1.0, 1.0, 1.0);
                    fullBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Border.CornerRadiusProperty;
                    setter.Value = new CornerRadius(5.0, 5.0, 5.0, 5.0);
                    fullBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = Border.BorderBrushProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlack;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    fullBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MarginProperty;
                    setter.Value = new Thickness(2.0, 2.0, 2.0, 2.0);
                    fullBorderStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(fullBorderStyle);

            var leftBorderStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(leftBorderStyle);
                // Thickness runs left, top, right, bottom, so (1, 0, 0, 0) keeps only the left
                // edge; the classes that follow move the 1 to the top, right and bottom slots in
                // turn.
                leftBorderStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Border)), "solGuzelBorder");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Border.BorderThicknessProperty;
                    setter.Value = new Thickness(1.0, 0.0, 0.0, 0.0);
                    leftBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = Border.BorderBrushProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlack;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    leftBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MarginProperty;
                    setter.Value = new Thickness(2.0, 2.0, 2.0, 2.0);
                    leftBorderStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(leftBorderStyle);

            var topBorderStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(topBorderStyle);
                topBorderStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Border)), "ustGuzelBorder");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Border.BorderThicknessProperty;
                    // Top edge only, with the same brush and margin as the left-edge class.
                    setter.Value = new Thickness(0.0, 1.0, 0.0, 0.0);
                    topBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = Border.BorderBrushProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlack;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    topBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MarginProperty;
                    setter.Value = new Thickness(2.0, 2.0, 2.0, 2.0);
                    topBorderStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(topBorderStyle);

            var rightBorderStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(rightBorderStyle);
                rightBorderStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Border)), "sagGuzelBorder");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Border.BorderThicknessProperty;
                    // Right edge only; the 1 sits in the third slot of the thickness.
                    setter.Value = new Thickness(0.0, 0.0, 1.0, 0.0);
                    rightBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = Border.BorderBrushProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlack;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    rightBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MarginProperty;
                    setter.Value = new Thickness(2.0, 2.0, 2.0, 2.0);
                    rightBorderStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(rightBorderStyle);

            var bottomBorderStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(bottomBorderStyle);
                bottomBorderStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Border)), "altGuzelBorder");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Border.BorderThicknessProperty;
                    // Bottom edge only. Unlike the full-outline class, none of the single-edge
                    // classes set a corner radius, so their edges stay square.
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 1.0);
                    bottomBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = Border.BorderBrushProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlack;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    bottomBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MarginProperty;
                    setter.Value = new Thickness(2.0, 2.0, 2.0, 2.0);
                    bottomBorderStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(bottomBorderStyle);

            var noBorderStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(noBorderStyle);
                // Zero thickness with a brush still set: the border draws nothing, yet a local
                // BorderThickness on a Border with this class shows the black brush, since local
                // values outrank style setters.
                noBorderStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Border)), "yokGuzelBorder");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Border.BorderThicknessProperty;
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    noBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = Border.BorderBrushProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrBlack;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    noBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MarginProperty;
                    setter.Value = new Thickness(2.0, 2.0, 2.0, 2.0);
                    noBorderStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(noBorderStyle);

            var hyperlinkButtonStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(hyperlinkButtonStyle);
                // The aishhyperlink class removes padding, border and background, disables focus
                // and shows a hand cursor, then replaces the whole button template, so the
                // button's look comes from the tree Build_2 creates.
                hyperlinkButtonStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Button)), "aishhyperlink");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.FontWeightProperty;
                    setter.Value = FontWeight.Normal;
                    hyperlinkButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.PaddingProperty;
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    hyperlinkButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = InputElement.CursorProperty;
                    // One Cursor object is created while the style is built and shared by every
                    // matching button rather than created per button.
                    setter.Value = new global::Avalonia.Input.Cursor(StandardCursorType.Hand);
                    hyperlinkButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.BorderThicknessProperty;
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    hyperlinkButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    hyperlinkButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = InputElement.FocusableProperty;
                    setter.Value = false;
                    hyperlinkButtonStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    // Build_2 is not run here: the ControlTemplate holds the deferred factory, and
                    // a tree is built each time the template is applied, so each hyperlink button
                    // gets its own instances.
                    setter.Property = TemplatedControl.TemplateProperty;
                    ControlTemplate controlTemplate = new ControlTemplate();
                    controlTemplate.Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((nint)(delegate*<global::System.IServiceProvider, object>)&XamlClosure_10.Build_2, __context);
                    setter.Value = controlTemplate;
                    hyperlinkButtonStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(hyperlinkButtonStyle);

            var textBlockStyle = new global::Avalonia.Styling.Style();
            // Every TextBlock the styles reach is centered vertically in its slot; one that needs
            // top alignment must set VerticalAlignment locally or through a later style.
            textBlockStyle.Selector = Selectors.OfType(null, typeof(TextBlock));

            {
                var setter = new global::Avalonia.Styling.Setter();
                setter.Property = Layoutable.VerticalAlignmentProperty;
                setter.Value = VerticalAlignment.Center;
                textBlockStyle.Add(setter);
            }

            rootInstance.Add(textBlockStyle);

            var whiteFlyoutStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(whiteFlyoutStyle);
                // Matches the MenuFlyoutPresenter itself, not the flyout or its items, so the
                // beyazfon class has to be on the presenter for the white background to apply.
                whiteFlyoutStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(MenuFlyoutPresenter)), "beyazfon");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrWhite;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    whiteFlyoutStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(whiteFlyoutStyle);

            var listBoxStyle = new global::Avalonia.Styling.Style();
            listBoxStyle.Selector = Selectors.OfType(null, typeof(ListBox));

            {
                var setter = new global::Avalonia.Styling.Setter();
                // ScrollViewer.HorizontalScrollBarVisibility is an attached property set on the
                // ListBox and read by the scroll viewer in its template. Auto measures items with
                // unbounded width and shows the bar only when needed: a 500-wide item in a
                // 300-wide list gets a bar, a 250-wide one does not.
                setter.Property = ScrollViewer.HorizontalScrollBarVisibilityProperty;
                setter.Value = ScrollBarVisibility.Auto;
                listBoxStyle.Add(setter);
            }

            rootInstance.Add(listBoxStyle);

            var checkBoxStyle = new global::Avalonia.Styling.Style();
            checkBoxStyle.Selector = Selectors.OfType(null, typeof(CheckBox));

            {
                var setter = new global::Avalonia.Styling.Setter();
                // With IsThreeState false, clicks toggle a CheckBox only between checked and
                // unchecked; IsChecked can still become null when set from code or a binding.
                setter.Property = ToggleButton.IsThreeStateProperty;
                setter.Value = false;
                checkBoxStyle.Add(setter);
            }

            rootInstance.Add(checkBoxStyle);

            var titleBarStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(titleBarStyle);
                // Type selector on the title bar control from the Material library, so every such
                // title bar in scope gets this background and foreground.
                titleBarStyle.Selector = Selectors.OfType(null, typeof(global::Material.WindowStyle.Chrome.MaterialTitleBar));

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.BackgroundProperty;
                    // The background is a fixed immutable brush built from a constant packed color
                    // and is not bound, so changes to the shared RenkCevirici brushes never reach
                    // it, while the foreground set next follows the shared white brush.
                    IImmutableSolidColorBrush immutableSolidColorBrush = new ImmutableSolidColorBrush(4281504478u);
                    setter.Value = immutableSolidColorBrush;
                    titleBarStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.ForegroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrWhite;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    titleBarStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(titleBarStyle);

            var separatorBorderStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(separatorBorderStyle);
                // The dikcyzyk class turns a Border into a thin vertical line: 1 wide and 14 tall,
                // centered vertically, with 3 units of margin left and right, so each one takes 7
                // units of horizontal space.
                separatorBorderStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Border)), "dikcyzyk");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.HeightProperty;
                    setter.Value = 14.0;
                    separatorBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.VerticalAlignmentProperty;
                    setter.Value = VerticalAlignment.Center;
                    separatorBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Border.BorderThicknessProperty;
                    setter.Value = new Thickness(1.0, 1.0, 1.0, 1.0);
                    separatorBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.WidthProperty;
                    setter.Value = 1.0;
                    separatorBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = Border.BorderBrushProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrWhite;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    separatorBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Visual.OpacityProperty;
                    // Opacity 0.8 dims the white brush and anything drawn inside the border to 80
                    // percent.
                    setter.Value = 0.8;
                    separatorBorderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Layoutable.MarginProperty;
                    setter.Value = new Thickness(3.0, 0.0, 3.0, 0.0);
                    separatorBorderStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(separatorBorderStyle);

            var downExpanderStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(downExpanderStyle);
                // Controls with this Expander class get a transparent background, no padding and a
                // replacement template whose tree comes from Build_3.
                downExpanderStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(Expander)), "zalsafenDownExpander");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    downExpanderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = TemplatedControl.PaddingProperty;
                    setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                    downExpanderStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.TemplateProperty;
                    ControlTemplate controlTemplate = new ControlTemplate();
                    // The setter and the template are both pushed around the factory's creation
                    // and popped in reverse order, template first, before the setter joins the
                    // style.
                    __context.PushParent(controlTemplate);
                    controlTemplate.Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((nint)(delegate*<global::System.IServiceProvider, object>)&XamlClosure_10.Build_3, __context);
                    __context.PopParent();
                    setter.Value = controlTemplate;
                    __context.PopParent();
                    downExpanderStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(downExpanderStyle);

            var noSpinStyle = new global::Avalonia.Styling.Style();
            // For NumericUpDown controls with the rallelio class, AllowSpin false turns off
            // spinning, so the value changes by typing rather than through the spinner.
            noSpinStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(NumericUpDown)), "rallelio");

            {
                var setter = new global::Avalonia.Styling.Setter();
                setter.Property = NumericUpDown.AllowSpinProperty;
                setter.Value = false;
                noSpinStyle.Add(setter);
            }

            rootInstance.Add(noSpinStyle);

            var barcodeNotFoundStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(barcodeNotFoundStyle);
                // Applies to ucFatura controls only while the sb_BarkodTapylmady class is on them;
                // adding the class activates the style and its animation, and removing it
                // deactivates both.
                barcodeNotFoundStyle.Selector = Selectors.Class(Selectors.OfType(null, typeof(global::Is3.ucFatura)), "sb_BarkodTapylmady");
                var animation = new global::Avalonia.Animation.Animation();
                // The animation is pushed while its keyframes are built, so each keyframe's setter
                // finds keyframe, animation, style and Styles on the stack.
                __context.PushParent(animation);
                // Ticks are 100 ns, so 3,000,000 ticks is 0.3 s per run; with three runs and no
                // delay the whole flash lasts 0.9 s, reaching the 50% keyframe 0.15 s into each
                // run.
                animation.Duration = TimeSpan.FromTicks(3000000L);
                // Parsed from text; 3 stops after three runs, whereas a value such as Infinite
                // would repeat for as long as the class stays on.
                animation.IterationCount = IterationCount.Parse("3");
                animation.Delay = TimeSpan.FromTicks(0L);
                // Linear easing advances progress evenly, so the red-to-transparent half and the
                // transparent-to-red half of each 0.3 s run each take 0.15 s.
                animation.Easing = Easing.Parse("LinearEasing");

                {
                    var keyFrame = new KeyFrame();
                    __context.PushParent(keyFrame);
                    // Each keyframe gets its own setter and binding. The cue is parsed with the
                    // invariant culture so the percent text reads the same under every system
                    // locale.
                    keyFrame.Cue = Cue.Parse("0%", CultureInfo.InvariantCulture);
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrRed;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    keyFrame.Setters.Add(setter);
                    __context.PopParent();
                    animation.Children.Add(keyFrame);
                }

                {
                    var keyFrame = new KeyFrame();
                    __context.PushParent(keyFrame);
                    // The middle keyframe switches to transparent, so every run goes red, clear,
                    // red.
                    keyFrame.Cue = Cue.Parse("50%", CultureInfo.InvariantCulture);
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    keyFrame.Setters.Add(setter);
                    __context.PopParent();
                    animation.Children.Add(keyFrame);
                }

                {
                    var keyFrame = new KeyFrame();
                    __context.PushParent(keyFrame);
                    // Ending at red means each run finishes on the same brush it started with, and
                    // the next run begins without a jump.
                    keyFrame.Cue = Cue.Parse("100%", CultureInfo.InvariantCulture);
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrRed;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    keyFrame.Setters.Add(setter);
                    __context.PopParent();
                    animation.Children.Add(keyFrame);
                }

                // Pops the animation before it is attached, so the stack ends at the style again
                // when the plain background setter below is resolved.
                __context.PopParent();
                barcodeNotFoundStyle.Animations.Add(animation);

                {
                    // This setter gives a transparent background while the class is present. No
                    // fill mode is set on the animation, so once the three runs end the animated
                    // value stops applying and this transparent value shows.
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    barcodeNotFoundStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(barcodeNotFoundStyle);

            var clearButtonTextBoxStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(clearButtonTextBoxStyle);
                // Reads as: a TextBox with the clearButton class whose AcceptsReturn and
                // IsReadOnly are both false, and that is not :empty. All conditions must hold, so
                // the right-side content appears only on single-line, editable boxes holding text;
                // typing one character adds it and deleting that character removes it.
                clearButtonTextBoxStyle.Selector = Selectors.Not(Selectors.PropertyEquals(Selectors.PropertyEquals(Selectors.Class(Selectors.OfType(null, typeof(TextBox)), "clearButton"), TextBox.AcceptsReturnProperty, false), TextBox.IsReadOnlyProperty, false), Selectors.Class(Selectors.OfType(null, typeof(TextBox)), ":empty"));

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TextBox.InnerRightContentProperty;
                    // A Template, not a ControlTemplate, is used because InnerRightContent is not
                    // a template property; the setter builds a new control from it for each
                    // matching TextBox, so instances are never shared between boxes.
                    var template = new Template();
                    __context.PushParent(template);
                    template.Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((nint)(delegate*<global::System.IServiceProvider, object>)&XamlClosure_10.Build_4, __context);
                    __context.PopParent();
                    setter.Value = template;
                    __context.PopParent();
                    clearButtonTextBoxStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(clearButtonTextBoxStyle);

            var calendarDatePickerStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(calendarDatePickerStyle);
                // No class on the selector, so this template replaces the look of every
                // CalendarDatePicker the styles reach.
                calendarDatePickerStyle.Selector = Selectors.OfType(null, typeof(CalendarDatePicker));

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.TemplateProperty;
                    ControlTemplate controlTemplate = new ControlTemplate();
                    __context.PushParent(controlTemplate);
                    // Build_5 runs each time the template is applied, once per date picker.
                    controlTemplate.Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((nint)(delegate*<global::System.IServiceProvider, object>)&XamlClosure_10.Build_5, __context);
                    __context.PopParent();
                    setter.Value = controlTemplate;
                    __context.PopParent();
                    calendarDatePickerStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(calendarDatePickerStyle);

            var searchResultItemStyle = new global::Avalonia.Styling.Style();
            // Descendant selector: any ListBoxItem anywhere below a ListBox with the
            // stilAramaSonucuSatiri class, including items of lists nested inside it.
            searchResultItemStyle.Selector = Selectors.OfType(Selectors.Descendant(Selectors.Class(Selectors.OfType(null, typeof(ListBox)), "stilAramaSonucuSatiri")), typeof(ListBoxItem));

            {
                var setter = new global::Avalonia.Styling.Setter();
                setter.Property = TemplatedControl.PaddingProperty;
                setter.Value = new Thickness(0.0, 0.0, 0.0, 0.0);
                searchResultItemStyle.Add(setter);
            }

            {
                var setter = new global::Avalonia.Styling.Setter();
                setter.Property = Layoutable.MinHeightProperty;
                // With zero padding and a 32-unit minimum height, a row whose content is only 20
                // tall is still laid out 32 tall.
                setter.Value = 32.0;
                searchResultItemStyle.Add(setter);
            }

            rootInstance.Add(searchResultItemStyle);

            var evenSearchResultItemStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(evenSearchResultItemStyle);
                // NthChild(2, 0) is the 2n rule over 1-based positions, so the 2nd, 4th and 6th
                // items take the row background resource, while the next style's (2, 1) is 2n+1
                // for the 1st, 3rd and 5th. Inserting one item at the top swaps the shading of
                // every row below it.
                evenSearchResultItemStyle.Selector = Selectors.NthChild(Selectors.OfType(Selectors.Descendant(Selectors.Class(Selectors.OfType(null, typeof(ListBox)), "stilAramaSonucuSatiri")), typeof(ListBoxItem)), 2, 0);

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    // The even-row background is a dynamic resource, so replacing that resource
                    // recolors the rows without rebuilding the list.
                    var resource = new DynamicResourceExtension("zalsafenDataGridRowBackground");
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = resource.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    evenSearchResultItemStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(evenSearchResultItemStyle);

            var oddSearchResultItemStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(oddSearchResultItemStyle);
                // Odd positions get the shared transparent brush, so only even rows show the
                // resource background.
                oddSearchResultItemStyle.Selector = Selectors.NthChild(Selectors.OfType(Selectors.Descendant(Selectors.Class(Selectors.OfType(null, typeof(ListBox)), "stilAramaSonucuSatiri")), typeof(ListBoxItem)), 2, 1);

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.BackgroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    oddSearchResultItemStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(oddSearchResultItemStyle);

            var selectedSearchResultItemStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(selectedSearchResultItemStyle);
                // :selected matches the item the ListBox currently marks as selected; this style
                // changes only the item's foreground, and the highlight is set on its presenter by
                // the next style.
                selectedSearchResultItemStyle.Selector = Selectors.Class(Selectors.OfType(Selectors.Descendant(Selectors.Class(Selectors.OfType(null, typeof(ListBox)), "stilAramaSonucuSatiri")), typeof(ListBoxItem)), ":selected");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = TemplatedControl.ForegroundProperty;
                    var binding = new ReflectionBindingExtension();
                    binding.Source = global::Is3.Converters.RenkCevirici.BrWhite;
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = binding.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    selectedSearchResultItemStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(selectedSearchResultItemStyle);

            var selectedSearchResultPresenterStyle = new global::Avalonia.Styling.Style();
            {
                __context.PushParent(selectedSearchResultPresenterStyle);
                // Targets the presenter named PART_ContentPresenter inside the template of a
                // selected result item, combining the descendant, pseudo-class and template steps
                // of the styles above.
                selectedSearchResultPresenterStyle.Selector = Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.Class(Selectors.OfType(Selectors.Descendant(Selectors.Class(Selectors.OfType(null, typeof(ListBox)), "stilAramaSonucuSatiri")), typeof(ListBoxItem)), ":selected")), typeof(ContentPresenter)), "PART_ContentPresenter");

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    __context.PushParent(setter);
                    setter.Property = ContentPresenter.BackgroundProperty;
                    // The selection highlight comes from a dynamic resource key; when selection
                    // moves away the style stops matching and both of its setters are removed from
                    // that presenter.
                    var resource = new DynamicResourceExtension("ZalsafenSelectedBrush");
                    __context.ProvideTargetProperty = XamlIlHelpers.yxz();
                    setter.Value = resource.ProvideValue(__context);
                    __context.ProvideTargetProperty = null;
                    __context.PopParent();
                    selectedSearchResultPresenterStyle.Add(setter);
                }

                {
                    var setter = new global::Avalonia.Styling.Setter();
                    setter.Property = Visual.OpacityProperty;
                    setter.Value = 1.0;
                    selectedSearchResultPresenterStyle.Add(setter);
                }

                __context.PopParent();
            }

            rootInstance.Add(selectedSearchResultPresenterStyle);

            // Pops the Styles pushed right after the context was set up, leaving no entry pushed
            // by this method on the stack.
            __context.PopParent();
            if ((object)rootInstance is global::Avalonia.StyledElement styledElement)
            {
                NameScope.SetNameScope(styledElement, __context.AvaloniaNameScope);
            }

            // Marks the context's name scope complete once every object above has been created, so
            // lookups waiting on names in it can finish; after this the scope accepts no further
            // names.
            __context.AvaloniaNameScope.Complete();
        }
    }
}
