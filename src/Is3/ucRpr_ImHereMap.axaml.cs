/*
 * Shows a map bound to its view model. On first load it centers on fixed default coordinates. When
 * the calculate button's result allows processing to go on, it replaces all markers with one text
 * marker per point in the model's point list and recenters on the central coordinate computed from
 * those points. Other handlers run a custom search on the model, toggle the parameter pane and
 * show a clicked point's info in a message box.
 */
using Is3.VMler;
using Obnero.Ortak;
using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using GMap.NET;
using Is3.Islemler;
using System.Linq;
using Avalonia.Input;

namespace Is3
{
    public partial class ucRpr_ImHereMap : UserControl
    {
        vmRapor_TEK_Par_ImHereMap modelBu = null;
        bool _wasUcInitalized = false;

        public ucRpr_ImHereMap(vmRapor_TEK_Par_ImHereMap buModelle)
        {
            InitializeComponent();
            modelBu = buModelle;
            DataContext = modelBu;

            Loaded += (s, e) =>
            {
                // The flag limits the default centering to the first Loaded event, so a later one
                // does not move the map away from a calculated position.
                if (_wasUcInitalized) return;
                _wasUcInitalized = true;
                fnCenterTheMap(null);

            };
        }

        public ucRpr_ImHereMap() : this(null) { }

        #region custom methods
        /// <summary>
        /// A null location falls back to the fixed default point. Both CenterPosition and Position
        /// get the same point.
        /// </summary>
        void fnCenterTheMap(GpsLocationObnero to_this)
        {
            if(to_this == null)
            {
                myMap.CenterPosition = new PointLatLng(37.9601, 58.3261);
                myMap.Position = new PointLatLng(37.9601, 58.3261);
                return;
            }

            myMap.CenterPosition = new PointLatLng(to_this.Latitude,to_this.Longitude);
            myMap.Position = new PointLatLng(to_this.Latitude,to_this.Longitude);

        }
        #endregion




        #region daily events

        async void ButtonHesapla_Click(object sender, RoutedEventArgs e)
        {
            var aResult = await modelBu.fnHesaplaTiklandi();
            // Returning here leaves the old markers on the map.
            if (await UzantilarOrtak.isHaltProcessingNeeded(aResult, true)) return;

            var myBag = modelBu.lstNoktalar;
            // Cleared first, so the map shows only the points from this calculation.
            myMap.Markers.Clear();

            foreach (var item in myBag)
            {
                GMapMarker marker = new GMapMarker(new PointLatLng(item.Latitude,item.Longitude), myMap);

                marker.Shape = new TextBlock() { Text = "ndb", IsVisible = true};
                marker.ZIndex = 10000;
                // The marker keeps its point item in Tag.
                marker.Tag = item;
                myMap.Markers.Add(marker);

            }

            var fCenter = vmRapor_TEK_Par_ImHereMap.GetCentralGeoCoordinate(myBag.Select(uno => uno.obj));
            // The map moves only when a central coordinate comes back.
            if (fCenter != null)  fnCenterTheMap(fCenter);
            return;
        }
        private async void TiklandiWakaCustomSearch(object sender, EventArgs e)
        {
            await modelBu.fnTiklandiCustomWakaSearch();
        }
        private void TiklandiShowHideParams(object? sender, RoutedEventArgs e)
        {
            mySplitView.IsPaneOpen = !mySplitView.IsPaneOpen;
        }

        private async void Grid_MouseUp(object sender, PointerReleasedEventArgs e)
        {
            var isArrived = sender as Grid;
            var aDataContext = isArrived.DataContext;
            var aLeft = Canvas.GetLeft(isArrived);
            var aTop = Canvas.GetTop(isArrived);
            // The clicked point comes from the Tag bound in the item template.
            var uno = OrtElz.FromTag<TekNoktaHaritada>(sender);
            await OrtElz.OnZalsafenPlatform.MsgBox_Basit(uno.ToGostermekIcinInfo());
        }
        #endregion
    }
}
