/*
 * Dialog that shows a list of strings as buttons and marks the one equal to the current value.
 * Clicking a button stores its string in Result, sets HasResult and closes the dialog. Escape or
 * light dismiss close it without setting either, so callers check HasResult first.
 */
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Interactivity;
using AvaCommon;
using cyrivio;
using System.Collections.Generic;

namespace velleza;

public partial class wndSelectFromUniformGrid : MyDialogPresenter
{
    /// <summary>
    /// Stays false unless a button click with a bound pair closes the dialog.
    /// </summary>
    public bool HasResult { get; private set; }
    public string Result { get; private set; }

    public wndSelectFromUniformGrid()
    {
        InitializeComponent();

        DoCloseOnEscape = true;
        IsLightDismissEnabled = true;
        AllowManualResizing = false;
    }

    public wndSelectFromUniformGrid(List<string> values, string current_value, int columns) : this()
    {
        // Column counts from 1 to 9, other than 4, replace the items panel with a UniformGrid. A
        // count of 4 or one out of range keeps the panel declared in XAML.
        if (columns > 0 && columns < 10 && columns != 4)
        {
            lst_torrizo_pair.ItemsPanel = new FuncTemplate<Panel>(() =>
                                                {
                                                    return new Avalonia.Controls.Primitives.UniformGrid() { Columns = columns };
                                                });
        }

        // Each pair's flag is true only when its string equals current_value. For example, values
        // [A, B, A] with current A give true, false, true.
        var context = new System.Collections.Generic.List<UtilsTorrizo.PairTorrizo<bool, string>>();
        foreach (var i in values)
        {
            context.Add(new UtilsTorrizo.PairTorrizo<bool, string>(i == current_value, i));
        }

        lst_torrizo_pair.ItemsSource = context;
    }

    private void ToggleButton_Click(object sender, RoutedEventArgs e)
    {
        // Reads the pair bound to the clicked button. If there is none, the dialog stays open.
        var data_context = UtilsAvaTorrizo.FromDataContext<UtilsTorrizo.PairTorrizo<bool, string>>(sender);
        if (data_context != null)
        {
            Result = data_context.Value;
            HasResult = true;
            Close();
        }
    }
}
