/*
 * A content control that shows itself as a dialog: ShowDialog wraps it in a
 * MyDialogPresenter_Inner, adds that wrapper to the top-most grid from DlgUtils, and returns a
 * task. Close finds the wrapper by its Content, removes it, restores the focus saved by ShowDialog
 * and completes that task with true. After each add or remove, the code decides again which
 * dialogs and which app page stay visible, and sets a shared flag in DlgUtils. Keys come in
 * through a public preview method that takes the Is3 key arguments.
 */
using System;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Data;
using System.Linq;
using cyrivio.Helpers;

namespace cyrivio;

public partial class MyDialogPresenter : ContentControl
{
	public static readonly StyledProperty<string> TitleProperty =
		AvaloniaProperty.Register<MyDialogPresenter, string>(nameof(Title));

	public static readonly StyledProperty<IBrush> TitleBackgroundProperty =
		AvaloniaProperty.Register<MyDialogPresenter, IBrush>(nameof(TitleBackground));

	public static readonly StyledProperty<IBrush> TitleForegroundProperty =
		AvaloniaProperty.Register<MyDialogPresenter, IBrush>(nameof(TitleForeground));

	public static readonly StyledProperty<bool> DoCloseOnEscapeProperty =
		AvaloniaProperty.Register<MyDialogPresenter, bool>(nameof(DoCloseOnEscape));

	public static readonly StyledProperty<bool> ShowHamburgerMenuProperty =
		AvaloniaProperty.Register<MyDialogPresenter, bool>(nameof(ShowHamburgerMenu));

	public static readonly StyledProperty<bool> IsLightDismissEnabledProperty =
		AvaloniaProperty.Register<MyDialogPresenter, bool>(nameof(IsLightDismissEnabled));

	public static readonly StyledProperty<bool> IsTitleVisibleProperty =
		AvaloniaProperty.Register<MyDialogPresenter, bool>(nameof(IsTitleVisible), true);

	public static readonly StyledProperty<bool> AllowManualResizingProperty =
		AvaloniaProperty.Register<MyDialogPresenter, bool>(nameof(AllowManualResizing), true);

	public static readonly StyledProperty<HorizontalAlignment> TitleHorizontalAlignmentProperty
		= AvaloniaProperty.Register<MyDialogPresenter, HorizontalAlignment>(
			nameof(TitleHorizontalAlignment), HorizontalAlignment.Center);

	/// <summary>
	/// Created anew by each ShowDialog and completed by Close, so Close expects ShowDialog to have
	/// run first.
	/// </summary>
	TaskCompletionSource<object> tcs;

	public event EventHandler Closing;

	public event EventHandler HamburgerMenuClicked;

	Grid _gridRightCommandButtons = null;

	Button closeButton;

	Button hamburgerMenuButton;

	/// <summary>
	/// Static, so it is shared by all dialogs; kept in DlgUtils, where the library's own dialogs
	/// read it.
	/// </summary>
	public static PointerPoint? LastPointerReleasedCoordinates
	{
		get => DlgUtils.LastPointerReleasedCoordinates;
		set => DlgUtils.LastPointerReleasedCoordinates = value;
	}

	/// <summary>
	/// Saved by ShowDialog before focus moves to the dialog, and focused again by Close.
	/// </summary>
	IInputElement elementFocusedBeforeDlgBox;

	public Action<Is3.Input.KeyEventArgs> OnKeyboardPreview { get; set; }

	public Func<Point?> DesiredStartupLocation { get; set; }

	public IBrush OverlayBackground { get; set; }

	/// <summary>
	/// Null until the first ShowDialog; each call replaces it with one that recenters that call's
	/// own wrapper.
	/// </summary>
	public Action fnForceRecenter { get; private set; }

	public string Title
	{
		get { return GetValue(TitleProperty); }
		set { SetValue(TitleProperty, value); }
	}

	public IBrush TitleBackground
	{
		get { return GetValue(TitleBackgroundProperty); }
		set { SetValue(TitleBackgroundProperty, value); }
	}

	public IBrush TitleForeground
	{
		get { return GetValue(TitleForegroundProperty); }
		set { SetValue(TitleForegroundProperty, value); }
	}

	public bool DoCloseOnEscape
	{
		get { return GetValue(DoCloseOnEscapeProperty); }
		set { SetValue(DoCloseOnEscapeProperty, value); }
	}

	public bool ShowHamburgerMenu
	{
		get { return GetValue(ShowHamburgerMenuProperty); }
		set { SetValue(ShowHamburgerMenuProperty, value); }
	}

	public Grid gridRightCommandButtons
	{
		get { return _gridRightCommandButtons; }
	}

	public bool IsLightDismissEnabled
	{
		get { return GetValue(IsLightDismissEnabledProperty); }
		set { SetValue(IsLightDismissEnabledProperty, value); }
	}

	public bool IsTitleVisible
	{
		get { return GetValue(IsTitleVisibleProperty); }
		set { SetValue(IsTitleVisibleProperty, value); }
	}

	public bool AllowManualResizing
	{
		get { return GetValue(AllowManualResizingProperty); }
		set { SetValue(AllowManualResizingProperty, value); }
	}

	public HorizontalAlignment TitleHorizontalAlignment
	{
		get { return GetValue(TitleHorizontalAlignmentProperty); }
		set { SetValue(TitleHorizontalAlignmentProperty, value); }
	}

	/// <summary>
	/// The OnKeyboardPreview hook runs first, and a key it marks handled goes no further. Escape or
	/// Cancel closes the dialog only while DoCloseOnEscape is true; otherwise the key falls through
	/// unhandled. Enter or Space raises Click on the focused element only when it is a Button, and
	/// marks the key handled.
	/// </summary>
	public void Oldu_PreviewEvent_KeyDown(Is3.Input.KeyEventArgs e)
	{
		OnKeyboardPreview?.Invoke(e);

		if (e.GetWasHandled())
			return;

		if (e.Key == Is3.Input.Key.Escape || e.Key == Is3.Input.Key.Cancel)
		{
			if (DoCloseOnEscape)
			{
				e.SetWasHandled(true);
				Close();
				return;
			}
		}

		if (e.Key == Is3.Input.Key.Enter || e.Key == Is3.Input.Key.Space)
		{
			IInputElement focused = TopLevel.GetTopLevel(this)?.FocusManager?.GetFocusedElement();
			if (focused != null && focused is Button)
			{
				e.SetWasHandled(true);
				focused.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
			}
		}
	}

	/// <summary>
	/// Each template part is optional: if one is missing, its feature does nothing. The hamburger
	/// click raises HamburgerMenuClicked only while ShowHamburgerMenu is true at click time.
	/// </summary>
	protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
	{
		base.OnApplyTemplate(e);

		closeButton = e.NameScope.Find<Button>("PART_CloseButton");
		_gridRightCommandButtons = e.NameScope.Find<Grid>("PART_RightCommandButtonsGrid");
		hamburgerMenuButton = e.NameScope.Find<Button>("PART_HamubergerMenuButton");

		if (closeButton != null)
			closeButton.Click += (x,y) =>
			{
				Close();
			};

		if (hamburgerMenuButton != null)
			hamburgerMenuButton.Click += (x, y) =>
			{
				if (ShowHamburgerMenu)
					HamburgerMenuClicked?.Invoke(this, EventArgs.Empty);
			};
	}

	/// <summary>
	/// Focus is saved and cleared before the wrapper exists, so Close can return it to whatever had
	/// it before. The wrapper copies AllowManualResizing and IsLightDismissEnabled once, so later
	/// changes to them don't reach an open dialog.
	/// </summary>
	public async Task<object> ShowDialog(Visual avoidObstruction = null)
	{
		Focusable = true;

		IFocusManager focmgr = TopLevel.GetTopLevel(this)?.FocusManager;
		elementFocusedBeforeDlgBox = focmgr?.GetFocusedElement();
		focmgr?.ClearFocus();
		Focus();

		tcs = new TaskCompletionSource<object>();

		Margin = new Thickness(0);

		var outerLocation = DesiredStartupLocation?.Invoke();

		// On screens narrower than a tablet, the requested start location is dropped and the
		// wrapper is given null.
		if (DlgUtils.GetIsNarrowerThanTablet())
		{
			outerLocation = null;
		}

		MyDialogPresenter_Inner outer = new MyDialogPresenter_Inner
		{
			Content = this,
			DesiredStartupLocation = outerLocation,
			AllowManualResizing = AllowManualResizing,
			IsLightDismissEnabled = IsLightDismissEnabled
		};

		this.fnForceRecenter = new Action(() => 
		{
			outer.fnCenter(true);
		});
		if (OverlayBackground != null)
		{
			outer.OverlayBackground = OverlayBackground;
		}

		// Avoid obstruction of the placement target, if specified.
		if (avoidObstruction != null)
		{
			outer.PlacementTarget = avoidObstruction;
		}

		var ana_grid = DlgUtils.GetTopMostGrid();
		ana_grid.Children.Add(outer);

		_determine_background_image_visibility(ana_grid);

		// Completes only when Close runs, and always with true.
		return await tcs.Task;
	}

	public void Close()
	{
		// Closing is raised with null arguments, before the wrapper is removed.
		Closing?.Invoke(this, null);

		MyDialogPresenter_Inner outer = null;
		foreach (Control ctrl in DlgUtils.GetTopMostGrid().Children)
		{
			var bk = ctrl as MyDialogPresenter_Inner;
			// The wrapper is matched by reference on its Content, so each presenter removes only
			// its own wrapper.
			if (bk != null && bk.Content is MyDialogPresenter && (bk.Content as MyDialogPresenter) == this)
			{
				outer = (ctrl as MyDialogPresenter_Inner);
				break;
			}
		}

		// When no wrapper is found, the grid is left alone, but focus is still restored and
		// TrySetResult ignores an already completed task.
		if (outer != null)
		{
			var ana_grid = DlgUtils.GetTopMostGrid();
			ana_grid.Children.Remove(outer);
			_determine_background_image_visibility(ana_grid);
		}
		elementFocusedBeforeDlgBox?.Focus();
		tcs.TrySetResult(true);
	}

	/// <summary>
	/// Fewer than two children means only the base is present, so the flag is set and nothing else
	/// changes. Wrappers whose OverlayBackground is not the transparent brush count as modal. Other
	/// children are never shown or hidden here.
	/// </summary>
	private void _determine_background_image_visibility(Grid ana_grid) {
		if (ana_grid.Children.Count < 2) {
			DlgUtils.Instance.IsNoDlgOverBase = true;
			return;
		}

		bool isAnyDlgModal = false;
		if (ana_grid != null && ana_grid.Children != null && ana_grid.Children.Count > 0) {
			var my_dlgs = ana_grid.Children.Where(
					uno => { return (uno is MyDialogPresenter_Inner); }
				).Select(
					uno => { return uno as MyDialogPresenter_Inner; }
				).Where(
					uno => { return !uno.OverlayBackground.Equals(DlgBrushes.Instance.BrTransparent); }
				).ToList();
			if (my_dlgs != null && my_dlgs.Count > 0) {
				isAnyDlgModal = true;

				// With two or more such dialogs the page under them is hidden, and so is every
				// one of them except the last two.
				var page = DlgUtils.GetTopMostAppPartsHolder?.Invoke();
				// Example with three modal wrappers: Count is 3, so the page is hidden, index 0 is
				// hidden (0 < 1), and indexes 1 and 2 stay visible. With one modal wrapper, both
				// the page and that wrapper are visible.
				for (int i = 0; i < my_dlgs.Count; i++) {
					if (page != null)
						page.IsVisible = my_dlgs.Count < 2;
					my_dlgs[i].IsVisible = my_dlgs.Count < 2 || i >= my_dlgs.Count - 2;
				}
			}
		}
		// The flag is true only when no child is a modal wrapper.
		DlgUtils.Instance.IsNoDlgOverBase = !isAnyDlgModal;
	}

	/// <summary>
	/// Builds a title-bar button with the same style class as the close button. It can't take
	/// focus, so it never captures the Enter/Space handling above.
	/// </summary>
	public static Button fnMakeDownloadButtonForDlgTitle(
		string custom_ikon = null,
		FontFamily custom_font = null
	) {
		var btn = new Button();
		btn.Classes.Add("stilForMyDialogPresenterClose");

		btn.Focusable = false;
		btn.Width = 33;

		// A null icon, or one that equals the shared constant after trimming, falls back to the
		// default glyph.
		if (custom_ikon == null || custom_ikon.Trim() == UtilsTorrizo.ConstantsTorrizo.Symb.BOSH)
			custom_ikon = "⭳";

		// The Viewbox scales the glyph to fit the 33-unit-wide button.
		var vb = new Viewbox();
		var tb = new TextBlock { Text = custom_ikon, Margin = new Thickness(0, 0, 10, 0) };
		if (custom_font != null)
			tb.FontFamily = custom_font;
		vb.Child = tb;
		btn.Content = vb;

		return btn;
	}
}
