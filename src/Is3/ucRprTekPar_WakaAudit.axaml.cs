/*
 * Avalonia user control whose constructor does nothing but load its XAML-declared layout.
 */
using Avalonia.Controls;
using Is3.Islemler;
using Avalonia;
using Is3.Tipler;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection.Emit;
using Avalonia.Data;
using Avalonia.Markup.Xaml;

namespace Is3;

public partial class ucRprTekPar_WakaAudit: Avalonia.Controls.UserControl
{
	public ucRprTekPar_WakaAudit()
	{
		// Loads the paired XAML markup, so the controls it declares exist once construction
		// finishes.
		this.InitializeComponent();
	}

}
