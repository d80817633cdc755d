/*
 * Lets the user edit a list of string key/value pairs on the bound model. Keys come from a text
 * box (button or Enter) or from a search, values come from a search, and a pair is removed through
 * the button whose Tag carries it. Each handler reads the model from DataContext and does nothing
 * when it is not a _TemelObje_02_Id.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Is3.Filtre;
using Is3.Islemler;
using Obnero.Ortak;
using System;
using System.Linq;

namespace Is3
{
    public partial class bkUc_ArbitraryProps : UserControl
    {
        /// <summary>
        /// Null when DataContext is absent or of another type, which is why every handler checks it
        /// first.
        /// </summary>
        private _TemelObje_02_Id? modelBu => DataContext as _TemelObje_02_Id;
        public bkUc_ArbitraryProps()
        {
            InitializeComponent();

            // Clears the input whenever the bound model changes, so half-typed text does not carry
            // over to another model.
            DataContextChanged += (x, y) =>
            {
                tb_girdi.Text = OrtElz.BOSH;
            };
        }
        private void Tiklandi_AddNewKey(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            if (modelBu == null)
                return;

            string val = tb_girdi.Text.SafeString();

            // Empty input and keys already in the list are ignored, and the text stays in the box;
            // the comparison is exact and case-sensitive.
            if (val == OrtElz.BOSH || modelBu.lst_arbitraryPros.Any(prop => prop.Key == val))
                return;

            // A new key starts with an empty value, which the value search can fill later.
            modelBu.lst_arbitraryPros.Add(new Ikili<string, string>(val, OrtElz.BOSH));
            tb_girdi.Text = OrtElz.BOSH;
        }
        private async void Tiklandi_SearchForKey(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            if (modelBu == null)
                return;

            BazDbInfo.EntityInfo ent = BazDbInfo.verEntityInfo(DataContext!.GetType());
            // Only the first searchable kind is used, and First() throws if the entity lists none.
            neAraniyor aramasiNeyin = ent.lstWakaNelerAranabilir.First();

            // The parameter hook limits the search to this model's kind, and a picked key is added
            // only if it is not already present.
            await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.arbitraryProps, fnModifyParams: (object par) =>
            {
                par.fnConvertTo<AraPar_ArbitraryProps>().PropsOfWhat = aramasiNeyin;
            }), (gelen) =>
            {
                if (!modelBu.lst_arbitraryPros.Any(prop => prop.Key == gelen.TekSonuc_Yen))
                {
                    modelBu.lst_arbitraryPros.Add(new Ikili<string, string>(gelen.TekSonuc_Yen, OrtElz.BOSH));
                }
            });
        }

        private void txtKeyYeni_PreviewKeyDown(object? sender, KeyEventArgs e)
        {

            if (e.Key == Key.Enter)
            {
                // Passing nulls works because Tiklandi_AddNewKey reads neither argument; marking
                // Enter handled stops other handlers from seeing it.
                Tiklandi_AddNewKey(null, null);
                e.Handled = true;
            }
        }

        private void Tiklandi_Ayir(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            if (modelBu != null)
            {
                Ikili<string, string>? ikili = OrtElz.FromTag<Ikili<string, string>>(sender!);
                if (ikili != null)
                    modelBu.lst_arbitraryPros.Remove(ikili);
            }
        }

        private async void Tiklandi_SearchForValue(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            Ikili<string, string>? ikili = OrtElz.FromTag<Ikili<string, string>>(sender!);

            if (modelBu == null || ikili == null)
                return;

            BazDbInfo.EntityInfo ent = BazDbInfo.verEntityInfo(DataContext!.GetType());
            neAraniyor aramasiNeyin = ent.lstWakaNelerAranabilir.First();

            await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.arbitraryPropsVals, fnModifyParams: (object par) =>
            {
                AraPar_ArbitraryProps parObj = par.fnConvertTo<AraPar_ArbitraryProps>();
                parObj.PropsOfWhat = aramasiNeyin;
                // The search is narrowed to this pair's key, and the chosen result overwrites the
                // pair's value.
                parObj.Adi = ikili.Key;
            }), (gelen) =>
            {
                ikili.Value = gelen.TekSonuc_Yen;
            });
        }

    }
}
