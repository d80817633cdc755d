/*
 * Hosts a touch-based product picker. It builds a vmDokunmatikUrunler model for the inner grid and
 * gives it a getter that returns this control's own DataContext as a vmFatura. On the first Loaded
 * it asks the model for its initial code list, and it forwards button clicks to the model along
 * with their Tag values.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Obnero.Ortak;
using Is3.VMler;
using System;
using static Obnero.Ortak.Uzantilar_String;

namespace Is3
{
    public partial class bskUc_AraDokunmatikUrun : UserControl
    {
        // Özel Fonksiyonlar
        private vmFatura? vmFatBu => DataContext as vmFatura;

        private bool _wasUcInitalized = false;
        vmDokunmatikUrunler buModel;
        
        public bskUc_AraDokunmatikUrun()
        {
            InitializeComponent();

            // The getter reads DataContext at call time, so the model always sees the current
            // invoice model, or null if DataContext is another type.
            buModel = new vmDokunmatikUrunler()
            {
                modelKalemEkleGetter = () =>
                {
                    return vmFatBu;
                }
            };
            this.grid_benim.DataContext = buModel;

            this.Loaded += async (s, e) =>
            {
                // Loaded can fire again when the control is reattached, and this flag keeps the
                // initial load to a single run.
                if (_wasUcInitalized) return;
                _wasUcInitalized = true;
                await buModel?.OnTiklandi_OzelKod(null);
            };
        }

        private async void Tiklandi_OzelKod(object sender, RoutedEventArgs e)
        {
            var tag_bu = OrtElz.FromTag<Ikili<bool, string>>(sender);
            if (tag_bu != null)
            {
                await buModel?.OnTiklandi_OzelKod(tag_bu);
                await buModel?.OnTiklandi_OzelKod(tag_bu);
                // Scrolls only when the current list has elements.
                if (buModel != null && buModel.lst_ozelkodlar_gecerli.isVarElemanBunda())
                    lb_ozler.ScrollIntoView(0);
            }
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            await buModel?.OnTiklandi_Urun(OrtElz.FromTag<string>(sender));
        }

    }

}
