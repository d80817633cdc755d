/*
 * Avalonia user control whose only code loads its markup layout.
 */
using Avalonia.Controls;
using Avalonia.Media.TextFormatting;


namespace Evletec;

public partial class ucRprTekPar_Urun_SonKT : UserControl
{
	public ucRprTekPar_Urun_SonKT()
	{
		// Must run first so the markup-declared controls exist.
		InitializeComponent();
	}
}
