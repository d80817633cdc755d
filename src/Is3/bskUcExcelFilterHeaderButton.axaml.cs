/*
 * Places a sort and filter button inside a DataGrid column header and decides whether that column
 * can be sorted or filtered. On Loaded it finds the enclosing header and grid, then matches the
 * column by its header content. _initialize works out a property name and asks the grid's Tag, an
 * ITipi, for that property's filter model. A click runs _initialize again, then opens either a
 * sort-only popup menu or a filter dialog, depending on the model's flags. The DataContext starts
 * as a disabled default model and is replaced only when a property and an ITipi are both found.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Is3;
using Is3.Converters;
using Is3.Dil;
using Is3.Filtre;
using Obnero;
using Obnero.Ortak;
using cyrivio;
using AvaCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static Obnero.Helper_AnaMenu;

namespace Is3
{
   public partial class bskUcExcelFilterHeaderButton : UserControl
   {
      Avalonia.Controls.DataGrid? bnmGrid;
      PropertyInfo ? nfoProperty;
      Avalonia.Controls.DataGridColumn? column;

      /// <summary>
      /// The fallback model has both capabilities off, so the view has a DataContext before any
      /// property is resolved.
      /// </summary>
      readonly TekFiltreModeli defFiltre= new TekFiltreModeli(typeof(decimal)) { CanBeFiltered = false,CanBeSorted = false};

      bool CanBeFiltered = true;
      bool CanBeSorted = true;

      /// <summary>
      /// This is null when the grid is missing or its Tag is not an ITipi. In that case no property
      /// lookup or per-property model happens.
      /// </summary>
      private ITipi? buLcv => bnmGrid?.Tag as ITipi;

      public bskUcExcelFilterHeaderButton()
      {
         InitializeComponent();
         DataContext = defFiltre;
         this.Loaded += (s, e) =>
         {
            var parent = this.FindParentOfType<Avalonia.Controls.DataGridColumnHeader>();
            if (
               parent != null
               )
            {
               bnmGrid = this.FindParentOfType<Avalonia.Controls.DataGrid>();

               if (bnmGrid != null)
               {
                  if (parent.Content is not null)
                  {
                     // Columns are matched by comparing Header with the header's Content through
                     // ==. If neither object matches, column stays null and _initialize hides the
                     // button.
                     column = bnmGrid.Columns.FirstOrDefault(stn => stn.Header == parent.Content);
                  }
               }
            }
            _initialize(); 
         };

      }

       void _initialize()
      {
         // The button is hidden when there is no grid or column, or when DisplayIndex is out of
         // range.
         if (bnmGrid == null  || column == null )
         {
            this.IsVisible = false;
         }
         else if (column.DisplayIndex >= bnmGrid.Columns.Count)
         {
            this.IsVisible = false;
         }
         else
         {
            CanBeFiltered = AttachedOzellikler.GetAllowFilter(column);
            CanBeSorted = AttachedOzellikler.GetAllowSort(column);

            var nmPath = OrtElz.BOSH;

            // An attached binding path takes precedence over the column's own binding.
            var bindpath = AttachedOzellikler.GetBindingPath(column).SafeString();

            // Hiding the button here does not end the method. nmPath stays empty, so no property
            // is looked up.
            if (!CanBeFiltered && !CanBeSorted)
            {
               this.IsVisible = false;
            }
            else if (bindpath != OrtElz.BOSH)
            {
               nmPath = bindpath;
            }
            else
            {
               if (column is not Avalonia.Controls.DataGridBoundColumn bdc || bdc.Binding == null)
               {
                  this.IsVisible = false;
               }
               else
               {
                  if (bdc.Binding is Avalonia.Data.Binding bdb)
                  {
                     nmPath = bdb.Path;
                  }
               }
            }

            // Nested paths are dropped because GetProperty resolves only a direct property. For
            // example, "Customer.Name" contains a dot, so it becomes empty and no filter model is
            // bound.
            if (nmPath.Contains('.') || string.IsNullOrEmpty(nmPath))
            {
                nmPath = OrtElz.BOSH;
               //şimdililik yok
            }

            if (nmPath != OrtElz.BOSH)
            {
               if (buLcv != null)
               {
                  nfoProperty = buLcv.Tipi.GetProperty(nmPath);
               }
            }
         }

         // The column's attached flags overwrite the model's flags every time, so the column
         // settings decide what the menu offers.
         if (nfoProperty != null)
         {
            if (buLcv != null)
            {
               var bu = buLcv.VerFiltreyi(nfoProperty);
               bu.CanBeFiltered = CanBeFiltered;
               bu.CanBeSorted = CanBeSorted;
               DataContext = bu;
            }
            else
            {
               DataContext = defFiltre;
            }

         }

      }

       /// <summary>
       /// Running _initialize first picks up a Tag or column settings that changed after loading.
       /// </summary>
       async void TiklandiGosterMenuyu(object  sender,RoutedEventArgs e)
      {
         _initialize();

         dynamic bu = this.DataContext!;
         if (bu is not TekFiltreModeli bbu || bbu.propertyInfo == null)
            return;

         if (!bbu.CanBeFiltered && !bbu.CanBeSorted)
            return;


         // A filterable column has sorting forced on, so it always takes the dialog branch rather
         // than the sort-only menu.
         if (CanBeFiltered)
         {
            bbu.CanBeSorted = true;
         }


         // A sort-only column gets three popup entries: ascending, descending and no sorting. Each
         // entry calls the matching command on the model.
         if (bbu.CanBeSorted && !bbu.CanBeFiltered)
         {
            List<ItemTek> itms = new();
            itms.Add(new ItemTek()
            {
               hat = bbu.GUI_Sirala_AdanZye,
               FontIkonAilesi = IkonFont.FONT_ENTYPO,
               FontIkonValue = IkonFont.ep_chevron_up,
               renkIkonun = RenkCevirici.BrBlue,
               OnClick = grk => { bbu.komut_Sirala_AdanZye(); }
            });
            itms.Add(new ItemTek()
            {
               hat = bbu.GUI_Sirala_ZdenAya,
               FontIkonAilesi = IkonFont.FONT_ENTYPO,
               FontIkonValue = IkonFont.ep_chevron_down,
               renkIkonun = RenkCevirici.BrBlue,
               OnClick = grk => { bbu.komut_Sirala_ZdenAya(); }
            });

            itms.Add(new ItemTek()
            {
               hat = Is3.Dil.klYazi.ToYazi(enYazilar.filterAndSort_sort_general_noSorting),
               FontIkonAilesi = IkonFont.FONT_ENTYPO,
               FontIkonValue = IkonFont.ep_circle_with_cross,
               renkIkonun = RenkCevirici.BrRed,
               OnClick = grk => { bbu.komut_Sirala_NoSort(); }
            });

            await Helper_AnaMenu.fnPopup_ContextMenu(itms);
         }
         else
         {
            //burda çağır fitreyi...
            bbu.fnMenuOpening();
           

               var pngi = new bskUc_FilterExcel()
               {
                  DataContext = bbu
               };

               // The dialog opens at the last pointer release position, has no title or resizing,
               // and closes on Escape or an outside click.
               var presenter = new MyDialogPresenter()
               {
                  IsTitleVisible = false,
                  IsLightDismissEnabled = true,
                  AllowManualResizing = false,
                  DoCloseOnEscape = true,
                  DesiredStartupLocation = () => MyDialogPresenter.LastPointerReleasedCoordinates?.Position,
                  Content = pngi
               };
               // The dialog content is given its presenter before the dialog is shown.
               pngi.presenter = presenter;
               await presenter.ShowDialog();
         }


          
      }
   }
}
