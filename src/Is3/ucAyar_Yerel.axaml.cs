/*
 * Settings view that creates its own vmAyarlar_Yerel as DataContext and lets the user set or clear
 * the model's fonSuraty with an image file's bytes.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Flurl.Util;
using Is3;
using Is3.Converters;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;
using SkiaSharp;
using System;
using Flurl.Http;
using Avalonia.Input;
using Avalonia;
using Obnero.Ortak;
using AvaCommon;

namespace Is3;

public partial class ucAyar_Yerel : UserControl
{
    vmAyarlar_Yerel? buModel;

    public ucAyar_Yerel()
    {
        InitializeComponent();

        buModel          = new vmAyarlar_Yerel();
        this.DataContext = buModel;
    }

    private void CashDrawerAcmakIcinProgramButton_Click(object sender, EventArgs e)
    {
    }

    private void Tiklandi_FonSuraty_Clear(object sender, RoutedEventArgs e)
    {
        this.buModel.fonSuraty = null;
    }
    private async void Tiklandi_FonSuraty_SelectImage(object sender, RoutedEventArgs e)
    {
        lantafenStorageItem? se;
        se = await Islemler.Helper_Excel.VerDosyaAdini_OpenIcin_Resim();
        // A null result means no file was chosen, so fonSuraty stays unchanged.
        if (se == null) return;

        try
        {
            var gc = await se.fnReadAllBytes();

            // The bytes are stored only if ver_BimImg returns non-null, and any exception is
            // caught, so either way fonSuraty keeps its old value.
            var vbi = ResimIsle.ver_BimImg(gc);
            if (vbi != null)
            {
                this.buModel.fonSuraty = gc;
            }
        }
        catch (Exception)
        {

        }
    }
}
