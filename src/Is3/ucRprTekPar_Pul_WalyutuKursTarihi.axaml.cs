/*
 * Gives an Avalonia user control its code-behind, where the constructor only loads the paired
 * markup and adds no state or handlers.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;
using System.Net.WebSockets;
using System.Web;
using Is3.Islemler;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Media.Imaging;
using Avalonia.Media;
using System.IO.Compression;

namespace Is3
{
    public partial class ucRprTekPar_Pul_WalyutuKursTarihi : UserControl
    {
        public ucRprTekPar_Pul_WalyutuKursTarihi()
        {
            // Builds the controls declared in the markup, so it must run before any named child is
            // used.
            InitializeComponent();
        }

    }


}
