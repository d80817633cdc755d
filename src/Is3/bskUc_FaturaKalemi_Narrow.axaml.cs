/*
 * Compact view of the FaturaKalemi held in DataContext. Its buttons raise or lower ekOlcu_Sayisi,
 * and a pointer press opens a calculator popup for the item. The IsVarParaAdi styled property
 * toggles between lbl_fiyatli, shown when true, and lbl_fiyatsiz, shown when false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;
using Is3.Converters;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;

namespace Is3
{
    public partial class bskUc_FaturaKalemi_Narrow : UserControl
    {

        public static readonly StyledProperty<bool> IsVarParaAdiProperty =
            AvaloniaProperty.Register<bskUc_FaturaKalemi_Narrow, bool>(nameof(IsVarParaAdi), false, false, BindingMode.OneWay);

        public bool IsVarParaAdi
        {
            get => GetValue(IsVarParaAdiProperty);
            set => SetValue(IsVarParaAdiProperty, value);
        }

        static bskUc_FaturaKalemi_Narrow()
        {
            // Registered once for the type in the static constructor, so each instance's changes
            // reach its own handler without per-instance subscription.
            IsVarParaAdiProperty.Changed.AddClassHandler<bskUc_FaturaKalemi_Narrow>(
                delegate (bskUc_FaturaKalemi_Narrow s, AvaloniaPropertyChangedEventArgs e) { s.IsVarParaAdiProperty_PropertyChanged_Yeni(e); }
            );
        }

        public bskUc_FaturaKalemi_Narrow()
        {
            InitializeComponent();
        }

        void IsVarParaAdiProperty_PropertyChanged_Yeni(AvaloniaPropertyChangedEventArgs e)
        {
            // Non-bool values are ignored, and the two labels are always set to opposite
            // visibility.
            if (e.NewValue != null)
            {
                if (e.NewValue is bool)
                {
                    bool myVal = (bool)(e.NewValue);
                    lbl_fiyatli.IsVisible = myVal;
                    lbl_fiyatsiz.IsVisible = !myVal;
                }
            }
        }

        private void tiklandi_do_azl(object? sender, RoutedEventArgs e)
        {
            (this.DataContext as FaturaKalemi).DoIfNotNull(grk =>
            {
                // Stops at 1, so 2 becomes 1 but 1 stays 1; a DataContext that is not a
                // FaturaKalemi does nothing.
                if (grk.ekOlcu_Sayisi > 1)
                {
                    grk.ekOlcu_Sayisi--;
                }
            });
        }
        
        private void tiklandi_do_cgl(object? sender, RoutedEventArgs e)
        {
            (this.DataContext as FaturaKalemi).DoIfNotNull(grk =>
            {
                // No upper bound is enforced here.
                grk.ekOlcu_Sayisi++;
            });
        }

        /// <summary>
        /// Async void event handler; the item argument is null when DataContext is not a
        /// FaturaKalemi.
        /// </summary>
        private async void tiklandi_do_calculator(object? sender, Avalonia.Input.PointerPressedEventArgs e)
        {
            await Obnero.Helper_AnaMenu.fnPopup_Calculator(null, this.DataContext as FaturaKalemi, null);
        }
    }
}
