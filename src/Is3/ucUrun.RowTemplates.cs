/*
 * Builds, in code, the three row templates this control exposes: an extra unit-of-measure row, a
 * component row and an SKU extender. Each template property returns a new FuncDataTemplate every
 * time it is read. Each template ignores its item and scope arguments and builds fresh controls
 * whose bindings resolve against the row's DataContext. Delete buttons carry the row item in Tag
 * and send clicks to the Tiklandi_Ayir handlers. Values owned by the host control are reached
 * through a FindAncestor binding.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using System;

namespace Is3
{
    /// <summary>
    /// Interaction logic for ucUrun.xaml
    /// </summary>
    public  partial class ucUrun : UserControl
    {
    }
}
namespace Is3 {
    public partial class ucUrun : Avalonia.Controls.UserControl {

        /// <summary>
        /// The item argument is unused; every control inside the row binds through its inherited
        /// DataContext instead.
        /// </summary>
        public IDataTemplate EkOlcuSablonu => new FuncDataTemplate<object>((item, scope) => EkOlcuSatiriOlustur());

        public IDataTemplate DuzumSablonu => new FuncDataTemplate<object>((item, scope) => DuzumSatiriOlustur());

        public IDataTemplate SkuSablonu => new FuncDataTemplate<object>((item, scope) => SkuGenisleticiOlustur());

        /// <summary>
        /// Resolves to the nearest UserControl ancestor of the bound control, so any UserControl
        /// nested between a row and this control would be found first.
        /// </summary>
        private static RelativeSource UstKontrol()
        {
            return new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(Avalonia.Controls.UserControl) };
        }

        private Control EkOlcuSatiriOlustur()
        {
            var satir = new TorrizoHorizontalGrid();

            var silButonu = new Button
            {
                Margin = new Thickness(0, 0, 3, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            silButonu.Classes.Add("stilButtonDelete");
            // An empty Binding puts the whole row item into Tag, which lets the click handler know
            // which item the button belongs to.
            silButonu.Bind(Control.TagProperty, new Binding());
            silButonu.Click += Tiklandi_Ayir_EkOlcuyu;
            satir.Children.Add(silButonu);

            var ekOlcuSecici = new bskUc_SelectSingleId
            {
                CanDelete = false,
                ArananShey = Is3.Islemler.neAraniyor.OlcuBirimi,
                SearchByMode = Is3.Islemler.enSearchByMode.Hyperlink,
                VerticalAlignment = VerticalAlignment.Center,
                Width = 140
            };
            // TwoWay, so picking a unit writes its id back to olcuId on the row item.
            ekOlcuSecici.Bind(bskUc_SelectSingleId.TapylanProperty, new Binding("olcuId") { Mode = BindingMode.TwoWay });
            satir.Children.Add(ekOlcuSecici);

            var esittir = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Text = Obnero.Ortak.OrtElz.EQUAL,
                Margin = new Thickness(10, 0, 10, 0),
                FontWeight = FontWeight.Bold
            };
            // Setting Source makes this binding read a fixed brush instead of the DataContext.
            esittir.Bind(TextBlock.ForegroundProperty, new Binding { Source = Is3.Converters.RenkCevirici.BrBlue });
            satir.Children.Add(esittir);

            var katsayi = new RalleLio.WPF.Controls.NumberEditor
            {
                DecimalPlaces = 4,
                Minimum = 0m,
                Width = 90,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 3, 0)
            };
            // Edits flow back to temeleOrani; Minimum 0 and four decimal places limit what the
            // editor accepts.
            katsayi.Bind(RalleLio.WPF.Controls.NumberEditor.ValueProperty, new Binding("temeleOrani") { Mode = BindingMode.TwoWay });
            satir.Children.Add(katsayi);

            var esasOlcu = new bskUc_SelectSingleId
            {
                ArananShey = Is3.Islemler.neAraniyor.OlcuBirimi,
                VerticalAlignment = VerticalAlignment.Center,
                SearchByMode = Is3.Islemler.enSearchByMode.None,
                CanDelete = false,
                MinWidth = 70
            };
            // The base unit is read from the host's current object, not from the row, so every row
            // shows the same unit. OneWay keeps this display-only selector from writing back.
            esasOlcu.Bind(bskUc_SelectSingleId.TapylanProperty, new Binding("DataContext.gecerliObje.OlcuBirimi")
            {
                RelativeSource = UstKontrol(),
                Mode = BindingMode.OneWay
            });
            satir.Children.Add(esasOlcu);

            return satir;
        }

        /// <summary>
        /// Row items must expose Key and Value: Value is the editable amount and Key is the
        /// selected product, shown both as text and in a picker.
        /// </summary>
        private Control DuzumSatiriOlustur()
        {
            var cerceve = new Border();
            // The Border, not the grid, is returned, so the style class applies to the whole row.
            cerceve.Classes.Add("yokGuzelBorder");

            var satir = new TorrizoHorizontalGrid();
            cerceve.Child = satir;

            var silButonu = new Button
            {
                Margin = new Thickness(0, 0, 3, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            silButonu.Classes.Add("stilButtonDelete");
            silButonu.Bind(Control.TagProperty, new Binding());
            silButonu.Click += Tiklandi_Ayir_Duzumi;
            satir.Children.Add(silButonu);

            var miktar = new RalleLio.WPF.Controls.NumberEditor
            {
                VerticalAlignment = VerticalAlignment.Center,
                Width = 110
            };
            miktar.Bind(RalleLio.WPF.Controls.NumberEditor.ValueProperty, new Binding("Value") { Mode = BindingMode.TwoWay });
            miktar.Minimum = 0m;
            miktar.DecimalPlaces = 4;
            miktar.Margin = new Thickness(3, 0, 3, 0);
            satir.Children.Add(miktar);

            var esasOlcu = new TextBlock
            {
                Margin = new Thickness(3, 0, 3, 0),
                VerticalAlignment = VerticalAlignment.Center,
                TextWrapping = TextWrapping.Wrap,
                FontWeight = FontWeight.Bold
            };
            // The converter turns the row's Key into the text shown here. ProvideValue(null) is
            // used to obtain the converter instance in code, where no markup context exists.
            esasOlcu.Bind(TextBlock.TextProperty, new Binding("Key")
            {
                Converter = (IValueConverter)new Is3.Converters.UrunEsasOlcusuCevirici().ProvideValue(null),
                Mode = BindingMode.OneWay
            });
            satir.Children.Add(esasOlcu);

            var urunSecici = new bskUc_SelectSingleId
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(3, 0, 3, 0),
                CanDelete = false,
                SearchByMode = Is3.Islemler.enSearchByMode.None,
                ArananShey = Is3.Islemler.neAraniyor.Urun
            };
            // OneWay with SearchByMode None and CanDelete false, so this picker only displays the
            // row's Key and never changes it.
            urunSecici.Bind(bskUc_SelectSingleId.TapylanProperty, new Binding("Key") { Mode = BindingMode.OneWay });
            satir.Children.Add(urunSecici);

            return cerceve;
        }

        /// <summary>
        /// Both bindings target the host's DataContext, so the extender gets the host view model
        /// and its isPreviewMode flag rather than anything from the row item.
        /// </summary>
        private Control SkuGenisleticiOlustur()
        {
            var genisletici = new bskUc_SkuExtender();
            genisletici.Bind(bskUc_SkuExtender.IsPreviewModeProperty, new Binding("DataContext.isPreviewMode")
            {
                RelativeSource = UstKontrol(),
                Mode = BindingMode.OneWay
            });
            genisletici.Bind(bskUc_SkuExtender.ModelVmProperty, new Binding("DataContext")
            {
                RelativeSource = UstKontrol(),
                Mode = BindingMode.OneWay
            });
            return genisletici;
        }
    }
}
