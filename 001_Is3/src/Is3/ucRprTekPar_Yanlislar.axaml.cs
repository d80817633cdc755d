using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Markup.Xaml;
using Is3.Elemanlar;
using Is3.Islemler;
using Is3.Nesneler.Wakalar;
using Is3.Ortak;
using Is3.Qertranslate;
using Is3.Tipler;

namespace Is3;

/// <summary>
/// Parameter panel for the wrong-entries report: a date range bound to TarihBas and TarihSon, and
/// one error type bound to yanlisTipi.
/// </summary>
public class ucRprTekPar_Yanlislar: Avalonia.Controls.UserControl
{
	public ucRprTekPar_Yanlislar()
	{
		// Loads the markup that creates those bindings.
		this.InitializeComponent();
		
	}

	[global::System.CodeDom.Compiler.GeneratedCode("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "11.3.12.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public void InitializeComponent(bool loadXaml = true)
	{
		if (loadXaml)
		{
			global::Avalonia.Markup.Xaml.XamlLoader.Load(this);
		}
	}
}
