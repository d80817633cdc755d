using System.Globalization;
using AvaCommon.SVG;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Interactivity;
using cyrivio;
using cyrivio.Helpers;
using UtilsTorrizo;
using RalleLio.WPF.Controls;
using Xunit;

namespace branerel.Tests;

public class BaseLibsTests
{
    /// <summary>
    /// One rect, one circle inside a group and one unknown tag: the parse tests expect exactly two
    /// paths and one skipped element from this text.
    /// </summary>
    const string Svg = "<svg xmlns='http://www.w3.org/2000/svg' width='40' height='20'>"
        + "<rect x='1' y='2' width='3' height='4' fill='#ff0000'/>"
        + "<g fill='#00ff00'><circle cx='5' cy='5' r='2'/></g><blink/></svg>";

    [Fact]
    public void Svg_parser_turns_shapes_into_paths_and_skips_unknown_tags()
    {
        var result = FastSvgParser.Parse(Svg);

        Assert.Equal(40, result.Document.Width);
        Assert.Equal(20, result.Document.Height);
        Assert.Equal(2, result.Document.Elements.Count);
        Assert.Equal("#ff0000", result.Document.Elements[0].Fill);
        Assert.Equal("#00ff00", result.Document.Elements[1].Fill);
        Assert.Contains("blink", result.UnsupportedTagsEncountered);
        // Only the unknown tag counts as skipped; the group is not counted.
        Assert.Equal(1, result.SkippedElementsCount);
    }

    [Fact]
    public void Vector_document_goes_through_the_json_helpers_and_back()
    {
        var doc = FastSvgParser.Parse(Svg).Document;

        var back = HelperJson.Deserialize<VectorDocument>(doc.ToJson(), true);

        Assert.Equal(doc.Width, back.Width);
        // Path data is compared as well as size, so the shapes' geometry must survive the JSON
        // round trip.
        Assert.Equal(doc.Elements.Select(e => e.PathData), back.Elements.Select(e => e.PathData));
        // A JSON text stored as a JSON string is read through the inner text.
        Assert.Equal(2, HelperJson.Deserialize<VectorDocument>(HelperJson.Serialize(doc.ToJson()), true).Elements.Count);
        // Unreadable text gives null when asked for, else a new empty object.
        Assert.Null(HelperJson.Deserialize<VectorDocument>("not json", true));
        Assert.Empty(HelperJson.Deserialize<VectorDocument>("not json").Elements);
    }

    /// <summary>
    /// Every dialog test calls this first. The DlgUtils hooks are static, so each test sets all of
    /// them again, including clearing the parts holder, so nothing carries over from an earlier
    /// test.
    /// </summary>
    static Grid ShowHost()
    {
        var grid = new Grid();
        // The grid sits in a shown window, so dialogs added to it join a live visual tree.
        new Window { Content = grid }.Show();
        DlgUtils.GetTopMostGrid = () => grid;
        DlgUtils.GetIsNarrowerThanTablet = () => false;
        DlgUtils.GetTopMostAppPartsHolder = null;
        return grid;
    }

    [AvaloniaFact]
    public async Task Dialogs_over_the_page_hide_it_only_while_two_are_open()
    {
        var grid = ShowHost();
        var page = new Grid();
        grid.Children.Add(page);
        DlgUtils.GetTopMostAppPartsHolder = () => page;

        var first = MessageBox.Show("one");
        // A single dialog leaves the page visible but still counts as over the base.
        Assert.True(page.IsVisible);
        Assert.False(DlgUtils.Instance.IsNoDlgOverBase);
        var second = MessageBox.Show("two");
        // The second dialog hides the page; closing one brings it back. Both tasks end only after
        // both are closed.
        Assert.False(page.IsVisible);
        DlgUtils.TopmostDlg.Close();
        Assert.True(page.IsVisible);
        DlgUtils.TopmostDlg.Close();

        await Task.WhenAll(first, second);
        Assert.True(DlgUtils.Instance.IsNoDlgOverBase);
        // Closing both dialogs removes them from the host, leaving only the page.
        Assert.Same(page, Assert.Single(grid.Children));
    }

    [AvaloniaFact]
    public async Task Message_box_returns_the_button_that_answered_it()
    {
        var grid = ShowHost();

        var answer = MessageBox.Show("Saved.", "Info");
        var box = Assert.IsType<MessageBox>(DlgUtils.TopmostDlg);
        Assert.False(box.FindControl<Button>("BtnCancel").IsVisible);
        Assert.Equal(Colors.Cornsilk, (box.Background as ISolidColorBrush)?.Color);  // the dialogs' own, opaque
        box.FindControl<Button>("BtnOk").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

        Assert.Equal(MessageBoxResult.OK, await answer);
        Assert.Empty(grid.Children);
    }

    [AvaloniaFact]
    public async Task Escape_closes_the_message_box_without_an_answer()
    {
        var grid = ShowHost();

        var answer = MessageBox.Show("Saved.");
        // The key goes straight to the dialog's preview handler, as the window would send it.
        var key = new Avalonia.Input.KeyEventArgs { Key = Avalonia.Input.Key.Escape };
        DlgUtils.TopmostDlg.Oldu_PreviewEvent_KeyDown(key.toEvent());

        Assert.True(key.Handled);
        Assert.Equal(MessageBoxResult.None, await answer);
        Assert.Empty(grid.Children);
    }

    [AvaloniaFact]
    public void Number_editor_takes_typed_digits_and_the_separator_into_its_value()
    {
        // Decimal places set before any text is shown, as a view's XAML does.
        var editor = new NumberEditor { DecimalPlaces = 3, CultureInfo = CultureInfo.InvariantCulture };
        var window = new Window { Content = editor };
        window.Show();
        editor.Focus();
        editor.SelectAll();

        // Each press carries its text, so the editor receives text input as real typing gives it.
        window.KeyPress(Key.D1, RawInputModifiers.None, PhysicalKey.Digit1, "1");
        window.KeyPress(Key.D2, RawInputModifiers.None, PhysicalKey.Digit2, "2");
        window.KeyPress(Key.D3, RawInputModifiers.None, PhysicalKey.Digit3, "3");
        window.KeyPress(Key.D4, RawInputModifiers.None, PhysicalKey.Digit4, "4");
        window.KeyPress(Key.OemPeriod, RawInputModifiers.None, PhysicalKey.Period, ".");
        window.KeyPress(Key.D5, RawInputModifiers.None, PhysicalKey.Digit5, "5");

        // Typing "1234.5" gives a grouped text padded to the three decimal places: "1,234.500".
        Assert.Equal(1234.5m, editor.Value);
        Assert.Equal("1,234.500", editor.Text);
    }

    [Fact]
    public void Svg_parser_keeps_root_styles_empty_groups_and_defs_to_themselves()
    {
        var result = FastSvgParser.Parse("<svg xmlns='http://www.w3.org/2000/svg' fill='none' stroke='#ff0000'>"
            + "<defs><rect width='1' height='1'/></defs><circle cx='5' cy='5' r='2'/>"
            + "<g fill='#00ff00'/><rect width='3' height='4'/></svg>");

        Assert.Equal(2, result.Document.Elements.Count);
        Assert.All(result.Document.Elements, e => Assert.StartsWith("#ff0000", e.Stroke));
        Assert.All(result.Document.Elements, e => Assert.DoesNotContain("#00ff00", e.Fill));
    }

    [AvaloniaFact]
    public void Number_editor_with_a_comma_culture_keeps_the_separator_when_typing_over_it()
    {
        var editor = new NumberEditor { DecimalPlaces = 2, CultureInfo = CultureInfo.GetCultureInfo("de-DE") };
        var window = new Window { Content = editor };
        window.Show();
        editor.Value = 12.34m;
        editor.Focus();
        // "2,3" of "12,34": the selected integer digit goes, the selected decimal becomes 0.
        editor.SelectionStart = 1;
        editor.SelectionEnd = 4;

        window.KeyPress(Key.D7, RawInputModifiers.None, PhysicalKey.Digit7, "7");

        // The typed 7 replaces the selected integer digit 2, and the selected decimal 3 becomes 0:
        // "12,34" turns into "17,04".
        Assert.Equal(17.04m, editor.Value);
    }

    [AvaloniaFact]
    public void Number_editor_set_from_a_positive_to_a_negative_value_within_its_limits_shows_no_error()
    {
        // Minimum and Maximum come before Value in the initializer, so 2 is checked against
        // -10..3.
        var editor = new NumberEditor { Minimum = -10, Maximum = 3, Value = 2 };
        var window = new Window { Content = editor };
        window.Show();

        editor.Value = -5;

        Assert.Equal(-5m, editor.Value);
        Assert.False(DataValidationErrors.GetHasErrors(editor));
    }

    [Fact]
    public void Undo_after_a_new_edit_goes_back_to_where_that_edit_started()
    {
        // Saves 1 and 2, undo to 1, then save 3. The new save drops the redo of 2, so Undo gives 1
        // and Redo gives 3.
        var manager = new UndoRedoManager();
        manager.SaveChanges(new EditorState { Value = 1 });
        manager.SaveChanges(new EditorState { Value = 2 });
        manager.Undo();
        manager.SaveChanges(new EditorState { Value = 3 });

        Assert.Equal(1, manager.Undo().Value);
        Assert.Equal(3, manager.Redo().Value);
    }

    [AvaloniaFact]
    public async Task Context_menu_opens_a_submenu_and_returns_the_chosen_entry()
    {
        var grid = ShowHost();
        DlgUtils.GetIsMobileApp = () => false;
        DlgUtils.GetContextMenuMinWidth = () => 100;
        DlgUtils.GetContextMenuMaxWidth = () => 300;
        // The app's theme holds this brush; the test app has none.
        Application.Current.Resources["zalsafenMenuBackground"] = Brushes.White;
        string clicked = null;
        var leaf = new MenuEntry { HeaderText = "Leaf", OnClick = e => clicked = e.HeaderText };
        var sub = new MenuEntry { HeaderText = "Sub", lstCocuklari = { leaf } };

        // The task ends only when an entry is chosen.
        var chosen = vmContextMenu.fnPopup_ContextMenu(new List<MenuEntry> { sub });
        var vm = Assert.IsType<vmContextMenu>(DlgUtils.TopmostDlg.DataContext);
        vm.OnItemClick(sub);
        Assert.Same(sub.lstCocuklari, vm.gecerliListe);
        // The last entry of an opened submenu leads back; the list is again the top one, holding
        // only "Sub".
        vm.OnItemClick(vm.gecerliListe.Last());
        Assert.Equal("Sub", Assert.Single(vm.gecerliListe).HeaderText);
        vm.OnItemClick(sub);
        vm.OnItemClick(leaf);

        // Choosing the leaf completes the task with it, runs its OnClick and removes the menu from
        // the host.
        Assert.Same(leaf, await chosen);
        Assert.Equal("Leaf", clicked);
        Assert.Empty(grid.Children);
    }
}
