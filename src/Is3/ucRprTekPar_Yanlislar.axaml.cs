/*
 * Avalonia user control whose constructor just loads its paired XAML layout.
 */
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Markup.Xaml;
using Is3.Islemler;
using Is3.Tipler;

namespace Is3;

public partial class ucRprTekPar_Yanlislar: Avalonia.Controls.UserControl
{
	public ucRprTekPar_Yanlislar()
	{
		// Without this call, none of the XAML-declared content would be created.
		this.InitializeComponent();
		
	}

}
