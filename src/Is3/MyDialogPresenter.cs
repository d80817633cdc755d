/*
 * A dialog content control shown as an overlay on the topmost grid. ShowDialog saves and clears
 * the current focus, wraps this instance in a MyDialogPresenter_Inner carrying its resize,
 * light-dismiss and start-location settings, adds it to the grid and awaits a
 * TaskCompletionSource. Close raises Closing, removes the wrapper holding this instance, restores
 * the saved focus and completes the task with true. After each add or remove, the grid's dialogs
 * are rescanned to set which dialogs and the app part holder stay visible and to update
 * IsNoDlgOverBase. Key input is pushed in through Oldu_PreviewEvent_KeyDown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using Avalonia.Styling;


using Is3.Islemler;

using Obnero.Ortak;
using Is3.Converters;
using Avalonia.Animation;
using System.Linq;
using Avalonia.Controls.Shapes;
using Avalonia.Collections;
using Avalonia.LogicalTree;

namespace Is3
{
    /// <summary>Dismissible overlay over the main page</summary>
    public class MyDialogPresenter : ContentControl
    {
        /// <summary>
        /// Created again on each ShowDialog; Close completes it, which resumes the awaiting caller.
        /// </summary>
        private TaskCompletionSource<object> tcs;
        private Button closeButton;
        private Grid _gridRightCommandButtons;
        private Button hamburgerMenuButton;

        /// <summary>
        /// Static, so one value is shared by every dialog instance.
        /// </summary>
        public static PointerPoint? LastPointerReleasedCoordinates { get; set; }

        /// <summary>
        /// Template part found in OnApplyTemplate; it is null before the template is applied or if
        /// the template lacks that part.
        /// </summary>
        public Grid gridRightCommandButtons { get { return _gridRightCommandButtons; } }


        /// <summary>Raised when the dialog is about to be closed</summary>
        public event EventHandler Closing;

        /// <summary>Called when the popup hamburger menu is clicked</summary>
        public event EventHandler HamburgerMenuClicked;

        /// <summary>An optional subscription to the keyboard event
        /// This subscription is provided with the capacity to cancel the propagation 
        /// of the event </summary>
        public Action<Is3.Input.KeyEventArgs> OnKeyboardPreview { get; set; }

        /// <summary>
        /// Captured in ShowDialog and focused again in Close, so focus returns to where it was
        /// before the dialog opened.
        /// </summary>
        private IInputElement elementFocusedBeforeDlgBox;


        public static readonly StyledProperty<string> TitleProperty =
             AvaloniaProperty.Register<MyDialogPresenter, string>(nameof(Title));

        /// <summary>
        /// set or get the dialog title
        /// </summary>
        public string Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }


        public static readonly StyledProperty<IBrush> TitleBackgroundProperty =
          AvaloniaProperty.Register<MyDialogPresenter, IBrush>(nameof(TitleBackground));

        public IBrush TitleBackground
        {
            get { return GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        public static readonly StyledProperty<IBrush> TitleForegroundProperty =
          AvaloniaProperty.Register<MyDialogPresenter, IBrush>(nameof(TitleForeground));


        public IBrush TitleForeground
        {
            get { return GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }

        /// <summary>An optional override overlay background.</summary>
        public IBrush OverlayBackground { get; set; }

        public static readonly StyledProperty<bool> DoCloseOnEscapeProperty =
            AvaloniaProperty.Register<MyDialogPresenter, bool>(nameof(DoCloseOnEscape), false);

        /// <summary>
        /// Called once per ShowDialog; its result is dropped on narrower-than-tablet screens.
        /// </summary>
        public Func<Avalonia.Point?> DesiredStartupLocation { get; set; }

        /// <summary>Whether to close the dialog when the escape key is pressed</summary>
        public bool DoCloseOnEscape
        {
            get { return GetValue(DoCloseOnEscapeProperty); }
            set { SetValue(DoCloseOnEscapeProperty, value); }
        }

        public static readonly StyledProperty<bool> ShowHamburgerMenuProperty =
            AvaloniaProperty.Register<MyDialogPresenter, bool>(nameof(MyDialogPresenter.ShowHamburgerMenu), false);

        /// <summary>Whether a click on the hamburger menu button raises HamburgerMenuClicked</summary>
        public bool ShowHamburgerMenu
        {
            get { return GetValue(ShowHamburgerMenuProperty); }
            set { SetValue(ShowHamburgerMenuProperty, value); }
        }

        public static readonly StyledProperty<bool> IsLightDismissEnabledProperty =
            AvaloniaProperty.Register<MyDialogPresenter, bool>(nameof(MyDialogPresenter.IsLightDismissEnabled), false);
        /// <summary>
        /// The overlay is clickable to remove the dialog
        /// </summary>
        public bool IsLightDismissEnabled
        {
            get { return GetValue(IsLightDismissEnabledProperty); }
            set { SetValue(IsLightDismissEnabledProperty, value); }
        }

        public static readonly StyledProperty<bool> IsTitleVisibleProperty =
             AvaloniaProperty.Register<MyDialogPresenter, bool>(nameof(MyDialogPresenter.IsTitleVisible), true);

        /// <summary>
        /// show the title
        /// </summary>
        public bool IsTitleVisible
        {
            get { return GetValue(IsTitleVisibleProperty); }
            set { SetValue(IsTitleVisibleProperty, value); }
        }

        public static readonly StyledProperty<bool> AllowManualResizingProperty =
             AvaloniaProperty.Register<MyDialogPresenter, bool>(nameof(MyDialogPresenter.AllowManualResizing), true);

        /// <summary>
        /// allow the dialog to be resized by the user
        /// </summary>
        public bool AllowManualResizing
        {
            get { return GetValue(AllowManualResizingProperty); }
            set { SetValue(AllowManualResizingProperty, value); }
        }


        /// <summary>
        /// The preview callback runs first, so it can mark the event handled and stop Escape or
        /// Cancel from closing the dialog. When DoCloseOnEscape closes the dialog, the event is
        /// also marked handled.
        /// </summary>
        public void Oldu_PreviewEvent_KeyDown(Is3.Input.KeyEventArgs e)
        {
            if (OnKeyboardPreview != null)
            {
                OnKeyboardPreview(e);
            }
            if (!e.GetWasHandled())
            {
                if (
                    e.Key == Is3.Input.Key.Escape || e.Key == Is3.Input.Key.Cancel)
                {
                    if (this.DoCloseOnEscape)
                    {
                        e.SetWasHandled(true);
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the dialog (should only be called once until it is closed)
        /// </summary>
        /// <returns>Task with result for the DlgBox.</returns>
        public async Task<object> ShowDialog()
        {
            // The null-conditional calls mean nothing is saved or cleared when the grid has no
            // focus manager; Close then restores nothing.
            var focusManager = Helper_Avalonia.fnGetFocusManager(LANTAFEN.UiUtils.fnGet_TopmostGrid.Invoke());
            elementFocusedBeforeDlgBox = focusManager?.GetFocusedElement();
            focusManager?.ClearFocus();

            tcs = new TaskCompletionSource<object>();
            Margin = new Thickness(0);

            Avalonia.Point? startupLocation = DesiredStartupLocation?.Invoke();
            // Narrow layouts ignore any requested position and leave placement to the inner
            // wrapper.
            if (OrtElzNonStatic.Instance.sluj_isNarrowerThanTablet)
            {
                startupLocation = null;
            }

            MyDialogPresenter_Inner _vh = new()
            {
                Content = this,
                DesiredStartupLocation = startupLocation,
                AllowManualResizing = this.AllowManualResizing,
                IsLightDismissEnabled = this.IsLightDismissEnabled,
            };

            // The inner wrapper's own overlay brush is replaced only when one was given here.
            if (OverlayBackground != null)
            {
                _vh.OverlayBackground = OverlayBackground;
            }

            LANTAFEN.UiUtils.fnGet_TopmostGrid.Invoke().Children.Add(_vh);
            // Visibility is recomputed after the add so the new dialog is counted.
            _determine_background_image_visibility(LANTAFEN.UiUtils.fnGet_TopmostGrid.Invoke());

            return await tcs.Task;
        }

        /// <summary>
        /// Scans the topmost grid for wrappers with a non-transparent overlay, in child order,
        /// where later children draw on top. With one such dialog, it and the app part holder stay
        /// visible. With more, the holder is hidden and only the last two stay visible.
        /// IsNoDlgOverBase is true only when no such dialog was found.
        /// </summary>
        private void _determine_background_image_visibility(Grid ana_grid)
        {

            // Fewer than two children is treated as no dialog over the base, without checking what
            // the children are.
            if (ana_grid.Children.Count < 2)
            {
                Islemler.OrtElzNonStatic.Instance.IsNoDlgOverBase = true;
                return;
            }


            bool _islemde = false;

            if (ana_grid.Children.isVarElemanBunda())
            {
                // Wrappers with a transparent overlay are left out, so they neither hide others
                // nor count as a dialog over the base.
                var q_son_dlg = ana_grid.Children.Where(uno => uno is MyDialogPresenter_Inner)
                                 .Select(uno => uno as MyDialogPresenter_Inner)
                                 .Where(uno => !uno.OverlayBackground.Equals(RenkCevirici.BrTransparent))
                                 .ToList();

                if (q_son_dlg.isVarElemanBunda())
                {
                    _islemde = true;
               

                    for (int i = 0; i < q_son_dlg.Count; i++)
                    {
                        var item = q_son_dlg[i];

                        if (q_son_dlg.Count > 1)
                        {
                            LANTAFEN.UiUtils.fnGet_TopmostAppPartHolder.Invoke().IsVisible = false;

                            // Example with four opaque dialogs: i = 0 and 1 are below 4 - 2 and
                            // get hidden, while i = 2 and 3 stay visible.
                            if (i < q_son_dlg.Count-2)
                            {
                                item.IsVisible = false;
                            }
                            else
                            {
                                item.IsVisible = true;
                            }


                        }
                        else
                        {
                            LANTAFEN.UiUtils.fnGet_TopmostAppPartHolder.Invoke().IsVisible = true;
                            item.IsVisible = true;
                        }

                    }
                }

            }

            Islemler.OrtElzNonStatic.Instance.IsNoDlgOverBase = (!_islemde);


        }

        /// <summary>Closes this dialog box and completes the task previously returned by ShowDialog</summary>
        public void Close()
        {
            // Raised before removal, with this as sender and null arguments.
            if (Closing != null)
                Closing(this, null);

            MyDialogPresenter_Inner dlgShown = null;
            // Finds the wrapper whose Content is this exact instance; only the first match is
            // removed.
            foreach (var item in LANTAFEN.UiUtils.fnGet_TopmostGrid.Invoke().Children)
            {
                if (item is MyDialogPresenter_Inner)
                {
                    var item_vh = (item as MyDialogPresenter_Inner);

                    if (item_vh.Content is MyDialogPresenter)
                    {
                        if (((item_vh.Content) as MyDialogPresenter) == this)
                        {
                            dlgShown = item_vh;
                            break;
                        }
                    }
                }
            }

            // If no wrapper was found, nothing is removed, but focus is still restored and the
            // task is still completed.
            if (dlgShown != null)
            {
                LANTAFEN.UiUtils.fnGet_TopmostGrid.Invoke().Children.Remove(dlgShown);
                _determine_background_image_visibility(LANTAFEN.UiUtils.fnGet_TopmostGrid.Invoke());
            }
            if (elementFocusedBeforeDlgBox != null)
            {

                elementFocusedBeforeDlgBox.Focus(NavigationMethod.Unspecified);
            }

            // TrySetResult does not throw when the task is already complete, so a second Close is
            // harmless here; the result is always true.
            tcs.TrySetResult(true);

        }

        protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
        {
            base.OnApplyTemplate(e);

            // Parts are looked up by name, and any part missing from the template simply gets no
            // handler.
            closeButton = e.NameScope.Find<Button>("PART_CloseButton");
            _gridRightCommandButtons = e.NameScope.Find<Grid>("PART_RightCommandButtonsGrid");
            hamburgerMenuButton = e.NameScope.Find<Button>("PART_HamubergerMenuButton");

            if (closeButton != null)
            {
                closeButton.Click += (x, y) =>
                {
                    Close();
                };
            }

            if (hamburgerMenuButton != null)
            {
                hamburgerMenuButton.Click += (x, y) =>
                {
                    // Clicks are ignored while ShowHamburgerMenu is false, even if the button is
                    // visible.
                    if (ShowHamburgerMenu)
                    {
                        HamburgerMenuClicked?.Invoke(this, EventArgs.Empty);
                    }
                };
            }
        }


        /// <summary>
        /// Builds a title-bar button with the close-button style class, no focus and a width of 33,
        /// showing an icon glyph as text in a Viewbox. The download glyph and the Entypo font are
        /// used when no icon or font is given.
        /// </summary>
        public static Button fnMakeDownloadButtonForDlgTitle(string custom_ikon = null, FontFamily custom_font = null)
        {
            Button btn = new Button();

            btn.Classes.Add("stilForMyDialogPresenterClose");
            btn.Focusable = false;
            btn.Width = 33;

            if (custom_ikon.isBosh(true))
            {
                custom_ikon = IkonFont.ep_download;
            }

            if (custom_font == null)
            {
                custom_font = IkonFont.FONT_ENTYPO;
            }

            btn.Content = new Viewbox()
            {

                Child = new TextBlock()
                {
                    Text = custom_ikon,
                    FontFamily = custom_font,
                    Margin = new Thickness(0, 0, 10, 0)

                }

            };

            return btn;
        }
    }
}
