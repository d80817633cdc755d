/*
 * Avalonia user control whose click handler passes the report view model, taken from its data
 * context, to a static routine on vmRapor_TEK_Par_Urun_Ostatok.
 */
namespace Is3;

using Avalonia.Controls;
using Avalonia.Interactivity;
using Newtonsoft.Json;
using System;
using System.Data.Common;
using System.Net.Http;
using System.Net.Mail;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Platform.Storage;
using EmbedIO;
using EmbedIO.WebApi;
using Is3.Tipler;
using Is3.VMler;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Data;
using Avalonia.Data.Core;
using Avalonia.Data.Converters;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Platform.Storage;
using System;

public partial class ucRprTekPar_Urun_Ostatok : UserControl
{
   /// <summary>
   /// Re-evaluated on each read, so it follows DataContext changes; it is null when DataContext is
   /// unset or not a vmRapor_TEK, and that null is passed on unchanged.
   /// </summary>
   private Is3.VMler.vmRapor_TEK? buModel => DataContext as Is3.VMler.vmRapor_TEK;

   public ucRprTekPar_Urun_Ostatok()
   {
      // Loads the markup-defined layout and wires its event handlers, including the click handler
      // below.
      InitializeComponent();
   }


   /// <summary>
   /// Async void because it is an event handler; an exception from the awaited call is not caught
   /// here.
   /// </summary>
   private async void Tiklandi_OstatokdanFaturaOlustur(object? sender, RoutedEventArgs e)
   {
      await vmRapor_TEK_Par_Urun_Ostatok.fnOstatokdanGaralamaYasa(buModel);
   }
}
