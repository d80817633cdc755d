/*
 * Supplies code-behind for an Avalonia user control whose layout comes entirely from markup loaded
 * by the constructor.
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
using Is3.Tipler;

namespace Is3
{
    public partial class ucRprTekPar_SalesAndExpenses : UserControl
    {
        public ucRprTekPar_SalesAndExpenses()
        {
            // Loads and wires the markup, so named children exist only after this call.
            InitializeComponent();
        }
    }
}
