using Avalonia.Controls;
using System.Linq;

namespace Is3
{
    public partial class bskUcToparFatura_PrintWhat : UserControl
    {

        /// <summary>
        /// All settings bind two-way to OrtElzNonStatic.Instance, so this control holds no state.
        /// </summary>
        public bskUcToparFatura_PrintWhat()
        {
            InitializeComponent();

            // The measure name's title shows the chosen number of characters, as its option reads.
            void fnSetTitle() => uc_olcHarpSany.GuiLabel = Dil.klYazi.formatla(enYazilar.measurename_length_title,
                Tipler.Helper_Tipler.lstTopardaOlcuHarfSayisi.FirstOrDefault(bir => bir.Id.ToString() == uc_olcHarpSany.Tapylan)?.Yazi);
            fnSetTitle();
            uc_olcHarpSany.PropertyChanged += (s, e) => { if (e.Property == bskUcChooseOneOfThree.TapylanProperty) fnSetTitle(); };
        }
    }
}
