using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using UtilsMisc;

namespace cyrivio;

/// <summary>
/// Possible answers from the dialog; None means no button was chosen.
/// </summary>
public enum MessageBoxResult
{
    None = 0,
    OK = 1,
    Cancel = 2,
    /// <summary>
    /// Values skip 3 to 5, so do not assume they are contiguous.
    /// </summary>
    Yes = 6,
    No = 7,
}

/// <summary>
/// A message with OK / Cancel or Yes / No buttons, shown as a dialog; Result holds the button
/// that closed it, and stays None when it was closed any other way (Escape, close button).
/// </summary>
public partial class MessageBox : MyDialogPresenter
{
	public static readonly StyledProperty<string> TextProperty =
		AvaloniaProperty.Register<MessageBox, string>(nameof(Text));

	public static readonly StyledProperty<bool> ButtonsOKProperty =
		AvaloniaProperty.Register<MessageBox, bool>(nameof(ButtonsOK), true);

	public static readonly StyledProperty<bool> ButtonsCancelProperty =
		AvaloniaProperty.Register<MessageBox, bool>(nameof(ButtonsCancel), true);

	public static readonly StyledProperty<bool> ButtonsYesNoProperty =
		AvaloniaProperty.Register<MessageBox, bool>(nameof(ButtonsYesNo));

	public string Text
	{
		get { return GetValue(TextProperty); }
		set { SetValue(TextProperty, value); }
	}

	public bool ButtonsOK
	{
		get { return GetValue(ButtonsOKProperty); }
		set { SetValue(ButtonsOKProperty, value); }
	}

	public bool ButtonsCancel
	{
		get { return GetValue(ButtonsCancelProperty); }
		set { SetValue(ButtonsCancelProperty, value); }
	}

	public bool ButtonsYesNo
	{
		get { return GetValue(ButtonsYesNoProperty); }
		set { SetValue(ButtonsYesNoProperty, value); }
	}

	public MessageBoxResult Result { get; private set; } = MessageBoxResult.None;

	public MessageBox()
	{
		InitializeComponent();
		DoCloseOnEscape = true;
	}

	/// <summary>
	/// Shows the text with an OK button only and completes when the box is closed.
	/// </summary>
	public static async Task<MessageBoxResult> Show(string text, string title = null)
	{
		var box = new MessageBox { Text = text, Title = title, ButtonsCancel = false };
		await box.ShowDialog();
		return box.Result;
	}

	public static Task<MessageBoxResult> ShowError(string text, string title = null)
	{
		return Show(text, title);
	}

	void fnAnswer(MessageBoxResult result)
	{
		Result = result;
		Close();
	}

	void ButtonOK_Click(object sender, RoutedEventArgs e) => fnAnswer(MessageBoxResult.OK);

	void ButtonCancel_Click(object sender, RoutedEventArgs e) => fnAnswer(MessageBoxResult.Cancel);

	void ButtonYes_Click(object sender, RoutedEventArgs e) => fnAnswer(MessageBoxResult.Yes);

	void ButtonNo_Click(object sender, RoutedEventArgs e) => fnAnswer(MessageBoxResult.No);
}
