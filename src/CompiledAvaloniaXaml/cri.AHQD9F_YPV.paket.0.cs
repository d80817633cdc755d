/*
 * Builds a dialog-style visual tree from a service provider and returns its root Grid. Nested
 * inside the root are a translucent overlay Grid, a stretched Canvas, a Grid positioned on that
 * Canvas, and a ContentPresenter that shows the templated parent's content. One shared context
 * carries the parent stack, the name scope and the current target property through every step.
 * Each element gets BeginInit before it is added to its parent's Children and EndInit only after
 * its own properties and children are set. Each PushParent is matched by a PopParent in reverse
 * order.
 */
namespace CompiledAvaloniaXaml
{
	public partial class cri
	{
		partial class XamlClosure_7
		{
			public static global::System.Object Build_2(global::System.IServiceProvider prov)
			{
				// The context is the single shared state for the whole build: later steps read and
				// write its IntermediateRoot, parent stack, name scope and ProvideTargetProperty.
				XamlIlContext.Context<global::Avalonia.Styling.Styles> ctx = CreateContext(prov);
				ctx.IntermediateRoot = new global::Avalonia.Controls.Grid();
				var ctx_0 = ctx.IntermediateRoot;
				((global::System.ComponentModel.ISupportInitialize)(ctx_0)).BeginInit();
				var fn_0 = (global::Avalonia.Controls.Grid)(ctx_0);
				// The root is the first of four parents pushed; the four PopParent calls near the
				// end unwind them innermost first.
				ctx.PushParent(fn_0);
				var fn_1 = ctx_0;
				var fn_1_0 = (global::Avalonia.Controls.Grid)fn_0;
				var fn_1_0_0 = (global::Avalonia.Controls.Grid)fn_0;
				Avalonia.StyledProperty<global::Avalonia.Media.IBrush> fn_1_0_0_0 = global::Avalonia.Controls.Panel.BackgroundProperty;
				var fn_1_0_0_1 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
				// This binding has only its Source set, so its value comes from that shared brush
				// object rather than from a path on the DataContext.
				fn_1_0_0_1.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
				var fn_1_0_0_2 = ctx;
				// The target property is set just before ProvideValue and cleared right after, so
				// the next extension never sees a stale target.
				ctx.ProvideTargetProperty = global::Avalonia.Controls.Panel.BackgroundProperty;
				global::Avalonia.Data.Binding fn_1_0_0_3 = fn_1_0_0_1.ProvideValue(fn_1_0_0_2);
				ctx.ProvideTargetProperty = null;
				global::Avalonia.AvaloniaObjectExtensions.Bind((global::Avalonia.AvaloniaObject)fn_1_0_0, fn_1_0_0_0, fn_1_0_0_3);
				var fn_1_0_1 = ((global::Avalonia.Controls.Panel)fn_0).Children;
				var fn_1_0_1_0 = new global::Avalonia.Controls.Grid();
				// The child is put into BeginInit before the Add, so it joins the tree while still
				// initializing and finishes only at its EndInit.
				var fn_2 = (global::Avalonia.Controls.Grid)(fn_1_0_1_0);
				((global::System.ComponentModel.ISupportInitialize)(fn_1_0_1_0)).BeginInit();
				((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(fn_1_0_1)).Add((global::Avalonia.Controls.Control)fn_1_0_1_0);
				var fn_2_0 = (global::Avalonia.Controls.Grid)fn_2;
				var fn_2_0_0 = (global::Avalonia.Controls.Grid)fn_2;
				// An opacity of 0.3 makes the overlay grid and its background 30 percent opaque.
				fn_2_0_0.SetValue((global::Avalonia.AvaloniaProperty)global::Avalonia.Visual.OpacityProperty, (object)(0.3), global::Avalonia.Data.BindingPriority.LocalValue);
				// The overlay brush comes from the templated parent's OverlayBackgroundProperty,
				// so the owner decides the overlay colour.
				global::Avalonia.AvaloniaObjectExtensions.Bind((global::Avalonia.AvaloniaObject)fn_2_0_0, (global::Avalonia.AvaloniaProperty)global::Avalonia.Controls.Panel.BackgroundProperty, ((global::Avalonia.Data.IBinding)(new global::Avalonia.Data.TemplateBinding(global::Is3.MyDialogPresenter_Inner.OverlayBackgroundProperty).ProvideValue())));
				fn_2_0_0.Name = "PART_OverlayBackground";
				object fn_t = (object)fn_2_0_0;
				// The name is registered in the context's name scope so this part can be found by
				// that exact string.
				ctx.AvaloniaNameScope.Register("PART_OverlayBackground", fn_t);
				((global::System.ComponentModel.ISupportInitialize)(fn_2_0)).EndInit();
				var fn_3 = (global::Avalonia.Controls.Panel)(fn_0);
				var fn_3_0 = (global::Avalonia.Controls.Panel)fn_0;
				var fn_3_0_0 = ((global::Avalonia.Controls.Panel)fn_3).Children;
				// The Canvas is added to the root's Children after the overlay, so it is drawn
				// above the overlay in the same Grid cell.
				var fn_3_0_0_0 = new global::Avalonia.Controls.Canvas();
				var fn_4 = (global::Avalonia.Controls.Canvas)(fn_3_0_0_0);
				((global::System.ComponentModel.ISupportInitialize)(fn_3_0_0_0)).BeginInit();
				((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(fn_3_0_0)).Add((global::Avalonia.Controls.Control)fn_3_0_0_0);
				var fn_4_0 = (global::Avalonia.Controls.Canvas)fn_4;
				var fn_4_0_0 = (global::Avalonia.Controls.Canvas)fn_4;
				// The Canvas is pushed as the parent for its own subtree, including the positioned
				// Grid and the presenter.
				ctx.PushParent(fn_4_0_0);
				var fn_5 = (global::Avalonia.Controls.Canvas)(fn_4_0_0);
				var fn_5_0 = (global::Avalonia.Controls.Canvas)fn_4_0_0;
				Avalonia.StyledProperty<global::Avalonia.Media.IBrush> fn_5_0_0 = global::Avalonia.Controls.Panel.BackgroundProperty;
				var fn_5_0_1 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
				fn_5_0_1.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
				var fn_5_0_2 = ctx;
				ctx.ProvideTargetProperty = global::Avalonia.Controls.Panel.BackgroundProperty;
				global::Avalonia.Data.Binding fn_5_0_3 = fn_5_0_1.ProvideValue(fn_5_0_2);
				ctx.ProvideTargetProperty = null;
				global::Avalonia.AvaloniaObjectExtensions.Bind((global::Avalonia.AvaloniaObject)fn_5_0, fn_5_0_0, fn_5_0_3);
				fn_5_0.Name = "PART_Kanwa";
				fn_t = (object)fn_5_0;
				ctx.AvaloniaNameScope.Register("PART_Kanwa", fn_t);
				// Stretching on both axes makes the Canvas fill the root Grid, so the Left and Top
				// coordinates below are measured over the whole area.
				fn_5_0.SetValue((global::Avalonia.AvaloniaProperty)global::Avalonia.Layout.Layoutable.VerticalAlignmentProperty, (object)global::Avalonia.Layout.VerticalAlignment.Stretch, global::Avalonia.Data.BindingPriority.LocalValue);
				fn_5_0.SetValue((global::Avalonia.AvaloniaProperty)global::Avalonia.Layout.Layoutable.HorizontalAlignmentProperty, (object)global::Avalonia.Layout.HorizontalAlignment.Stretch, global::Avalonia.Data.BindingPriority.LocalValue);
				var fn_5_0_4 = fn_5_0.Children;
				var fn_5_0_4_0 = new global::Avalonia.Controls.Grid();
				var fn_6 = (global::Avalonia.Controls.Grid)(fn_5_0_4_0);
				((global::System.ComponentModel.ISupportInitialize)(fn_5_0_4_0)).BeginInit();
				((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(fn_5_0_4)).Add((global::Avalonia.Controls.Control)fn_5_0_4_0);
				var fn_6_0 = (global::Avalonia.Controls.Grid)fn_6;
				var fn_6_0_0 = (global::Avalonia.Controls.Grid)fn_6;
				ctx.PushParent(fn_6_0_0);
				var fn_6_0_0_0 = (global::Avalonia.Controls.Grid)(fn_6_0_0);
				// Canvas.Left and Canvas.Top are attached properties that the enclosing Canvas
				// reads; here they follow the templated parent's KoordinatSol and KoordinatUst.
				// For example, values 120 and 40 place this grid's top-left corner at 120,40
				// inside the Canvas.
				global::Avalonia.AvaloniaObjectExtensions.Bind((global::Avalonia.AvaloniaObject)fn_6_0_0_0, (global::Avalonia.AvaloniaProperty)global::Avalonia.Controls.Canvas.LeftProperty, ((global::Avalonia.Data.IBinding)(new global::Avalonia.Data.TemplateBinding(global::Is3.MyDialogPresenter_Inner.KoordinatSolProperty).ProvideValue())));
				global::Avalonia.AvaloniaObjectExtensions.Bind((global::Avalonia.AvaloniaObject)fn_6_0_0_0, (global::Avalonia.AvaloniaProperty)global::Avalonia.Controls.Canvas.TopProperty, ((global::Avalonia.Data.IBinding)(new global::Avalonia.Data.TemplateBinding(global::Is3.MyDialogPresenter_Inner.KoordinatUstProperty).ProvideValue())));
				var fn_6_0_0_1 = (global::Avalonia.Controls.Grid)fn_6_0_0;
				Avalonia.StyledProperty<global::Avalonia.Media.IBrush> fn_6_0_0_1_0 = global::Avalonia.Controls.Panel.BackgroundProperty;
				var fn_6_0_0_1_1 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
				fn_6_0_0_1_1.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
				var fn_6_0_0_1_2 = ctx;
				ctx.ProvideTargetProperty = global::Avalonia.Controls.Panel.BackgroundProperty;
				global::Avalonia.Data.Binding fn_6_0_0_1_3 = fn_6_0_0_1_1.ProvideValue(fn_6_0_0_1_2);
				ctx.ProvideTargetProperty = null;
				global::Avalonia.AvaloniaObjectExtensions.Bind((global::Avalonia.AvaloniaObject)fn_6_0_0_1, fn_6_0_0_1_0, fn_6_0_0_1_3);
				fn_6_0_0_1.Name = "PART_UnderContentGrid";
				fn_t = (object)fn_6_0_0_1;
				// Registered under its own name in the same scope as the overlay and the Canvas;
				// each of the three names appears once.
				ctx.AvaloniaNameScope.Register("PART_UnderContentGrid", fn_t);
				var fn_6_0_0_1_4 = ((global::Avalonia.Controls.Panel)fn_6_0_0).Children;
				// The ContentPresenter is the innermost element and the only one that receives the
				// templated parent's content.
				var fn_6_0_0_1_4_0 = new global::Avalonia.Controls.Presenters.ContentPresenter();
				var fn_7 = (global::Avalonia.Controls.Presenters.ContentPresenter)(fn_6_0_0_1_4_0);
				((global::System.ComponentModel.ISupportInitialize)(fn_6_0_0_1_4_0)).BeginInit();
				((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(fn_6_0_0_1_4)).Add((global::Avalonia.Controls.Control)fn_6_0_0_1_4_0);
				var fn_7_0 = (global::Avalonia.Controls.Presenters.ContentPresenter)fn_7;
				var fn_7_0_0 = (global::Avalonia.Controls.Presenters.ContentPresenter)fn_7;
				ctx.PushParent(fn_7_0_0);
				var fn_7_0_0_0 = (global::Avalonia.Controls.Presenters.ContentPresenter)(fn_7_0_0);
				var fn_7_0_0_1 = (global::Avalonia.Controls.Presenters.ContentPresenter)fn_7_0_0;
				Avalonia.StyledProperty<global::Avalonia.Media.IBrush> fn_7_0_0_1_0 = global::Avalonia.Controls.Presenters.ContentPresenter.BackgroundProperty;
				var fn_7_0_0_1_1 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
				fn_7_0_0_1_1.Source = global::Is3.Converters.RenkCevirici.BrTransparent;
				var fn_7_0_0_1_2 = ctx;
				ctx.ProvideTargetProperty = global::Avalonia.Controls.Presenters.ContentPresenter.BackgroundProperty;
				global::Avalonia.Data.Binding fn_7_0_0_1_3 = fn_7_0_0_1_1.ProvideValue(fn_7_0_0_1_2);
				ctx.ProvideTargetProperty = null;
				global::Avalonia.AvaloniaObjectExtensions.Bind((global::Avalonia.AvaloniaObject)fn_7_0_0_1, fn_7_0_0_1_0, fn_7_0_0_1_3);
				// A template binding to ContentControl.Content is passed through a dynamic setter
				// helper at local priority, so the presenter follows the templated parent's
				// Content.
				XamlDynamicSetters.SetValue(fn_7_0_0, global::Avalonia.Data.BindingPriority.LocalValue, new global::Avalonia.Data.TemplateBinding(global::Avalonia.Controls.ContentControl.ContentProperty).ProvideValue());
				// Each PopParent is followed by the EndInit of the element that was just popped,
				// closing the innermost element first: presenter, inner grid, Canvas, then root.
				ctx.PopParent();
				((global::System.ComponentModel.ISupportInitialize)(fn_7)).EndInit();
				ctx.PopParent();
				((global::System.ComponentModel.ISupportInitialize)(fn_6)).EndInit();
				ctx.PopParent();
				((global::System.ComponentModel.ISupportInitialize)(fn_4)).EndInit();
				// This pops the root that was pushed first, leaving the parent stack as it was
				// before the root was pushed.
				ctx.PopParent();
				((global::System.ComponentModel.ISupportInitialize)(fn_0)).EndInit();
				// The returned object is the root Grid stored in IntermediateRoot, now fully
				// initialized with its whole subtree.
				return fn_1;
			}
		}
	}
}
