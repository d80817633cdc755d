/*
 * Builds in code a cell with a copy button and a paste button side by side, above a text box bound
 * two-way to a given property path. Each button gets its icon, tooltip and colour, and its Tag is
 * bound to its data context. Its click goes to Tiklandi_CopyPaste_Copy or
 * Tiklandi_CopyPaste_Paste.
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
using System;
using Obnero;
using System.Text.Json;
using Obnero.Ortak;

namespace Is3
{ 
    public partial class ucMust_ToptanDegistir : UserControl
    {
        /// <summary>
        /// The two public builders differ only in the tooltip text they pass, "4" or "5".
        /// </summary>
        public Control fnKopyalaYapistirSablonu_Ilk(string alanYolu)
        {
            return fnKopyalaYapistirHucresi("4", alanYolu);
        }

        public Control fnKopyalaYapistirSablonu_Ikinci(string alanYolu)
        {
            return fnKopyalaYapistirHucresi("5", alanYolu);
        }

        private Control fnKopyalaYapistirHucresi(string ipucu, string alanYolu)
        {
            var kok = new TorrizoVerticalGrid { Margin = new Thickness(3, 0, 3, 0) };

            var butonlar = new UniformGrid { Columns = 2, Margin = new Thickness(0, 0, 0, 3) };
            kok.Children.Add(butonlar);

            butonlar.Children.Add(fnIkonButonu(IkonFont.fas_copy, ipucu, Is3.Converters.RenkCevirici.BrBlack, Tiklandi_CopyPaste_Copy));
            butonlar.Children.Add(fnIkonButonu(IkonFont.fas_paste, ipucu, Is3.Converters.RenkCevirici.BrBlue, Tiklandi_CopyPaste_Paste));

            var metin = new TextBox();
            kok.Children.Add(metin);
            // The path is resolved against the inherited DataContext, and TwoWay writes typed or
            // pasted text back to that property.
            metin.Bind(TextBox.TextProperty, new Binding(alanYolu, BindingMode.TwoWay));
            metin.Classes.Add("clearButton");

            return kok;
        }

        private Button fnIkonButonu(object ikon, string ipucu, object renk, EventHandler<RoutedEventArgs> tiklandi)
        {
            var btn = new Button();
            btn.Classes.Add("stilButtonSearch");
            // If no FontAwesome FontFamily resource is found, the button keeps its default font.
            if (this.FindResource("FontAwesome") is FontFamily yazitipi)
                btn.FontFamily = yazitipi;
            btn.Content = ikon;
            btn.VerticalAlignment = VerticalAlignment.Center;
            btn.HorizontalAlignment = HorizontalAlignment.Stretch;
            ToolTip.SetTip(btn, ipucu);
            // A binding with a Source and no path binds Foreground to the colour object itself.
            btn.Bind(TemplatedControl.ForegroundProperty, new Binding { Source = renk });
            // A binding with no path or source puts the button's own DataContext into Tag.
            btn.Bind(Control.TagProperty, new Binding());
            // Registering for both Direct and Bubble routes makes sure the handler receives the
            // button's click.
            btn.AddHandler(Button.ClickEvent, tiklandi, RoutingStrategies.Direct | RoutingStrategies.Bubble);
            return btn;
        }
    }
}
