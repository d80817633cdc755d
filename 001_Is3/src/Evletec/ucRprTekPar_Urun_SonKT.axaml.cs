using Avalonia.Controls;
using Avalonia.Media.TextFormatting;
using static Evletec.Islemler;
using static Evletec.Helper_Islemler_Ekran;
using static Evletec.Tipler.Helper_Tipler;


namespace Evletec;

public partial class ucRprTekPar_Urun_SonKT : UserControl
{
	/// <summary>
	/// Panel's fields bind via XAML to the current command target's report settings, not to this
	/// control.
	/// </summary>
	public ucRprTekPar_Urun_SonKT()
	{
		InitializeComponent();
	}
}
