/*
 * Lets the user keep a list of identifiers held in the DataContext collection. The add handler
 * appends the system disk's identifier once, and the delete handler removes whichever identifier
 * the clicked row's button carries.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Platform;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace Is3;

public partial class bskUc_Terminal_Default_HDD : UserControl
{
   /// <summary>
   /// This is null unless the DataContext is an ObservableCollection&lt;String&gt;.
   /// </summary>
   ObservableCollection<String> listeAnahtarlar
   {
      get
      {
         return this.DataContext as ObservableCollection<String>;
      }
   }

   public bskUc_Terminal_Default_HDD()
   {
      InitializeComponent();
   }




   async void EkleAnahtar(Object sender, RoutedEventArgs e)
   {
      var x = (await OrtElz.OnAishPlatform.fnGetIdForSystemDisk()).Value.SafeString();

      if (x != OrtElz.BOSH)
      {
         // Pressing add repeatedly still leaves a single entry for the disk.
         if (!listeAnahtarlar.Contains(x))
         {
            listeAnahtarlar.Add(x);
         }
      }
   }

   private void SilAnahtari_Click(object sender, RoutedEventArgs e)
   {
      // Each row's delete button carries its identifier through the Tag bound to the
      // item.
      string x = OrtElz.FromTag<String>(sender).SafeString();

      if (x != OrtElz.BOSH)
      {
         listeAnahtarlar.Remove(x);
      }
   }
}
