/*
 * Avalonia user control whose click handler passes its data context, read as vmRapor_TEK, to a
 * static routine on vmRapor_TEK_Par_Must_Cok.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.VMler;
using System;

namespace Is3;

public partial class ucRprTekPar_Must_CoklarinDurumu : UserControl
{
    /// <summary>
    /// Yields null when the data context is unset or of another type.
    /// </summary>
    Is3.VMler.vmRapor_TEK? buModel => this.DataContext as vmRapor_TEK;

    public ucRprTekPar_Must_CoklarinDurumu()
    {
        InitializeComponent();
    }

    private async void Tiklandi_OstatokdanGaralamaOlustur(object sender, RoutedEventArgs e)
    {
        await vmRapor_TEK_Par_Must_Cok.fnOstatokdanGaralamaYasa(buModel!);
    }
}
