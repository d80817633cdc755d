using Avalonia.Controls;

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
        }
    }
}
