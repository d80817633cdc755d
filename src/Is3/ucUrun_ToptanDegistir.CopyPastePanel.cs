/*
 * Builds a copy/paste panel for ucUrun_ToptanDegistir: two icon buttons in a two-column row, wired
 * to the control's copy and paste click handlers, above a text box bound two-way to Deger on the
 * inherited data context. Also defines Isaretli, a checkable entry whose text is either the
 * localized "all" label or its value's string.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace Is3;
public partial class ucUrun_ToptanDegistir : UserControl
{
    // Copy/paste buttons above a value box whose text follows the item's value.
    private Control fnKopyalaYapistirPaneliOlustur()
    {
        TorrizoVerticalGrid pnlAna = new TorrizoVerticalGrid
        {
            Margin = new Thickness(3, 0, 3, 0)
        };

        UniformGrid pnlButonlar = new UniformGrid
        {
            Columns = 2,
            Margin = new Thickness(0, 0, 0, 3)
        };
        pnlAna.Children.Add(pnlButonlar);

        Button btnKopyala = fnIkonButonuOlustur(IkonFont.fas_copy, Converters.RenkCevirici.BrBlack);
        btnKopyala.Click += Tiklandi_CopyPaste_Copy;
        pnlButonlar.Children.Add(btnKopyala);

        Button btnYapistir = fnIkonButonuOlustur(IkonFont.fas_paste, Converters.RenkCevirici.BrBlue);
        btnYapistir.Click += Tiklandi_CopyPaste_Paste;
        pnlButonlar.Children.Add(btnYapistir);

        TextBox txtDeger = new TextBox();
        // Two-way, so typing in the box writes back to Deger on the data context.
        txtDeger[!TextBox.TextProperty] = new Binding("Deger", BindingMode.TwoWay);
        txtDeger.Classes.Add("clearButton");
        pnlAna.Children.Add(txtDeger);

        return pnlAna;
    }

    private Button fnIkonButonuOlustur(object ikon, object renkKaynagi)
    {
        Button btn = new Button();
        btn.Classes.Add("stilButtonSearch");
        // The FontAwesome font is applied only when that resource exists and is a FontFamily;
        // otherwise the icon content renders in the default font.
        if (this.TryFindResource("FontAwesome", out object? yaziTipi) && yaziTipi is FontFamily fontAwesome)
            btn.FontFamily = fontAwesome;
        btn.Content = ikon;
        btn.VerticalAlignment = VerticalAlignment.Center;
        btn.HorizontalAlignment = HorizontalAlignment.Stretch;
        ToolTip.SetTip(btn, "5");
        // The binding's Source is the passed brush object itself; Tag has an empty binding, so it
        // carries the button's DataContext.
        btn[!TemplatedControl.ForegroundProperty] = new Binding { Source = renkKaynagi };
        btn[!Control.TagProperty] = new Binding();
        return btn;
    }
}

public class Isaretli :Obnero.Ortak._TemelObje
{
    public object? ActualValue { get; private set; }

    public bool IsSelectAllOption { get; private set; }

    /// <summary>
    /// A select-all entry shows the localized "all" text; any other entry shows its value's
    /// ToString(), or an empty string for null.
    /// </summary>
    public Isaretli(bool isSelectAllOption, object? value)
    {
        IsSelectAllOption = isSelectAllOption;
        ActualValue = value;
        
        if (isSelectAllOption)
            Yazi = Dil.klYazi.ToYazi(enYazilar.common_allnone_all, false);
        else
        {
            if (value == null)
                Yazi = Obnero.Ortak.OrtElz.BOSH;
            else Yazi = value.ToString();
        }
    }

    private string _Yazi = Obnero.Ortak.OrtElz.BOSH;
    public string Yazi
    {
        get { return _Yazi; }
        // Raises the change notification on every set, even when the text is unchanged.
        private set
        {
            _Yazi = value;
            OnPropertyChanged("Yazi");
        }
    }

    /// <summary>
    /// Starts checked, and the setter raises no notification when the value does not change.
    /// </summary>
    private bool _IsChecked = true;
    public bool IsChecked
    {
        get { return _IsChecked; }
        set
        {
            if (_IsChecked == value)
                return;

            _IsChecked = value;
            OnPropertyChanged("IsChecked");
        }
    }
}
