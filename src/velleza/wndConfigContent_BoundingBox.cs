/*
 * Dialog for editing a content holder's bounding-box settings through a vmConfigContent_Base view
 * model. The two-argument constructor stores the holder, its vmSingleContent data context and an
 * OK callback. The first Loaded event builds the view model from these and binds it. Enter or the
 * OK handler copies the universal margin to all four sides when margins are chained, passes the
 * model to the callback and closes the dialog.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using cyrivio.Helpers;
using Is3.Input;
using Is3;
using System;

namespace velleza
{
	public partial class wndConfigContent_BoundingBox : cyrivio.MyDialogPresenter
	{
		vmConfigContent_Base modelBu;

		I_VisualContentHolder originalHolder;
		vmSingleContent content_model;

		public wndConfigContent_BoundingBox()
		{
			InitializeComponent();

			this.DoCloseOnEscape = true;
			this.AllowManualResizing = false;
			this.IsLightDismissEnabled = false;

			Loaded += async (s, e) =>
			{
				// Only the first Loaded builds the view model, so later Loaded events keep the
				// existing model and its edits.
				if (_wasUcInitalized)
					return;
				this._wasUcInitalized = true;

				this.modelBu = new vmConfigContent_Base(content_model, originalHolder);
				this.DataContext = modelBu;

			};

			base.OnKeyboardPreview = (KeyEventArgs olay) =>
			{
				if (olay.Key == Key.Enter)
				{
					Tiklandi_OK(null, null);
					olay.SetWasHandled(true);
				}
			};
		}
		internal wndConfigContent_BoundingBox(I_VisualContentHolder bundan, Action<vmConfigContent_Base> on_ok)
			: this()
		{
			this.InitializeComponent();

			this._on_ok = on_ok;
			this.originalHolder = bundan;
			// content_model is null when the holder's DataContext is not a vmSingleContent.
			this.content_model = bundan.DataContext as vmSingleContent;
		}

		bool _wasUcInitalized;

		Action<vmConfigContent_Base> _on_ok;

		public bool WasOkPressed { get; private set; }
		void Tiklandi_OK(object sender, RoutedEventArgs e)
		{
			if (this.modelBu.are_margins_chained)
			{
				this.modelBu.margin_top = modelBu.margin_universal;
				this.modelBu.margin_left = modelBu.margin_universal;
				this.modelBu.margin_right = modelBu.margin_universal;
				this.modelBu.margin_bottom = modelBu.margin_universal;
			}
            _on_ok?.Invoke(this.modelBu);

			this.WasOkPressed = true;
			this.Close();
		}

	}
}
