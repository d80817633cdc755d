using Avalonia.Controls;
using Is3.TorrizoNodes;
using Is3.Islemler;
using Avalonia;
using Is3.Elemanlar;
using Is3.Ortak;
using Is3.Qertranslate;
using Is3.Parameters.Bunlar;
using ls.Avalone.Ornekler;
using Is3.logic.Repositories;
using Is3.Tipler;
using Is3.Interfaces;
using static Is3.Islemler.Iselmek;
using Newtonsoft.Json;
using Is3.Nesneler;
using Is3.Nesneler.Wakalar;
using Is3.logic.Repositories.ajanlar.waka;
using Newtonsoft.Json.Linq;
using System.Reflection.Emit;
using Avalonia.Data;
using Avalonia.Markup.Xaml;

namespace Is3;

/// <summary>
/// Parameter panel for the event audit report. Its markup binds to GecerliKomutHedefi, so the host
/// must supply an object with a parWakalar property, which receives the chosen event ids two-way.
/// </summary>
public class ucRprTekPar_WakaAudit: Avalonia.Controls.UserControl
{
	public ucRprTekPar_WakaAudit()
	{
		// Must run before the panel is shown, because the markup, and with it every binding, is
		// only loaded here.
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
