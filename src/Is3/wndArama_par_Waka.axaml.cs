using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3;
using Is3.Islemler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Is3.Tipler;
using Is3.VMler;

namespace Is3
{
	public partial class wndArama_par_Waka : UserControl
	{
		public wndArama_par_Waka()
		{
			InitializeComponent();
		}

        private async void Tiklandi_Export_ImHereWakalaryny(object sender, RoutedEventArgs e)
        {
            // Walks up the control tree to the owning search window; if the pane isn't hosted in
            // one, the click does nothing.
            var wnd = OrtElz.FindParentOfType<wndArama>(this);
            if (wnd != null)
            {
                await wndArama_Helper.fnExportImHereWakalari(wnd.DataContext as vmArama);
            }
        }
    }

    /// <summary>
    /// Jobs the search window's parameter panes start on what the search found.
    /// </summary>
    public static class wndArama_Helper
    {
        /// <summary>
        /// Writes the "I am here" events among the found rows to a KML file the user picks, one
        /// placemark a place (who, when); other events, and events with no readable place, are
        /// left out.
        /// </summary>
        public static async Task fnExportImHereWakalari(vmArama model)
        {
            // A null model or result list gives an empty id list, which ends in the "nothing to
            // save" message below.
            List<string> idler = model?.lstNetijeSetirler?.Select(bir => bir.Id).ToList() ?? new List<string>();
            var noktalar = new List<TekNoktaHaritada>();
            YerliDb.DoDatabaseJob(dCon =>
            {
                foreach (var bir in dCon.Table<YerliDb.CouchdbObjeKayitli>().Where(bir => idler.Contains(bir.IdInCouchDb)).ToList())
                {
                    var okunan = _YekeChangeFeed.from_CouchdbObjeKayitli(bir);
                    // Records that fail to parse are skipped rather than stopping the export.
                    var waka = okunan.isSuccess.IsSuccess ? okunan.slujReel_WakaParsed?.oziWakanin : null;
                    if (waka != null && waka.olay_tipi == enWakaTipi.imherenow.Degeri())
                    {
                        var nokta = TekNoktaHaritada.fromWaka(waka);
                        if (nokta != null) noktalar.Add(nokta);
                    }
                }
            });
            // Nothing is asked of the user when no point survived, so no empty file is created.
            if (noktalar.isYokElemanBunda())
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.common_error_nothingToSaveToFile).isHaltProcessingNeeded(true);
                return;
            }

            var dosya = await Helper_Excel.VerDosyaAdini_SaveIcin_KML();
            // A null file result ends the export without writing anything.
            if (dosya == null) return;

            XNamespace ns = "http://www.opengis.net/kml/2.2";
            // KML wants longitude before latitude, and the invariant culture keeps a dot as the
            // decimal mark, so 29.5 and 41.2 become "29.5,41.2" in any locale.
            var kml = new XDocument(new XElement(ns + "kml", new XElement(ns + "Document",
                noktalar.OrderBy(bir => bir.TarihWhen).Select(bir => new XElement(ns + "Placemark",
                    new XElement(ns + "name", bir.Name.SafeString()),
                    new XElement(ns + "description", bir.InfoExtended.SafeString()),
                    new XElement(ns + "TimeStamp", new XElement(ns + "when", bir.obj.Timestamp.ToString("o"))),
                    new XElement(ns + "Point", new XElement(ns + "coordinates",
                        System.FormattableString.Invariant($"{bir.obj.Longitude},{bir.obj.Latitude}"))))))));
            using (var akim = await dosya.OpenWriteAsync())
                kml.Save(akim);
            // Reached only after the document was saved and the stream disposed.
            HataBelirsiz.fnMesajEkle(enYazilar.action_msg_savedSuccessfully);
        }
    }
}
