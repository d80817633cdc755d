/*
 * Holds the filters for a waka event search and exports the matching rows to an Excel file. Each
 * property setter stores its value and then raises OnPropertyChanged, so anything bound to these
 * filters sees every change. Export runs in this order: get the query for the parameters, warn if
 * it yields nothing, ask for an .xlsx file name, show the waiting window, then do the heavy work
 * on a background task. That task defines the columns, fills the row list from the query and
 * writes the report to the chosen file.
 */
using Is3.Islemler;
using static Is3.Islemler.YerliDb;
using Is3.Tipler;
using Obnero.Ortak;
using Obnero.Ortak.Arama;
using static Obnero.Ortak.OrtElz;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Is3
{
    /// <summary>
    /// With opt-in serialization, JSON carries only the members marked [JsonProperty], which are
    /// the public properties, so the private backing fields are never written directly.
    /// </summary>
    [JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class AraPar_Waka : AraPar_Temel
    {
        Bulunanlar<AraPar_JenerikFromIkiliList> _tip_olayin;
        Bulunanlar<AraPar_JenerikFromIkiliList> _tip_arananShey;
        Bulunanlar<AraPar_Temel_OnlyName> _hangiCihazdan;
        Bulunanlar<AraPar_Temel_OnlyName> _hangiDbDen;
        long _start_from_this_table_id;
        Bulunanlar<AraPar_Terminal> _bununYaptiklari;
        DateTime _tarihBas, _tarihSon;
        [JsonProperty]
        public Bulunanlar<AraPar_JenerikFromIkiliList> tip_olayin {
            get => _tip_olayin;
            set { _tip_olayin = value; OnPropertyChanged(nameof(tip_olayin)); }
        }
        [JsonProperty]
        public Bulunanlar<AraPar_Temel_OnlyName> hangiCihazdan
        {
            get => _hangiCihazdan;
            set { _hangiCihazdan = value; OnPropertyChanged(nameof(hangiCihazdan)); }
        }
        [JsonProperty]
        public Bulunanlar<AraPar_Temel_OnlyName> hangiDbDen
        {
            get => _hangiDbDen;
            set { _hangiDbDen = value; OnPropertyChanged(nameof(hangiDbDen)); }
        }
        [JsonProperty]
        public long start_from_this_table_id
        {
            get => _start_from_this_table_id;
            set { _start_from_this_table_id = value; OnPropertyChanged(nameof(start_from_this_table_id)); }
        }
        [JsonProperty]
        public Bulunanlar<AraPar_JenerikFromIkiliList> tip_arananShey
        {
            get => _tip_arananShey;
            set { _tip_arananShey = value; OnPropertyChanged(nameof(tip_arananShey)); }
        }
        [JsonProperty]
        public DateTime tarihBas
        {
            get => _tarihBas;
            set { _tarihBas = value; OnPropertyChanged(nameof(tarihBas)); }
        }
        [JsonProperty]
        public DateTime tarihSon
        {
            get => _tarihSon;
            set { _tarihSon = value; OnPropertyChanged(nameof(tarihSon)); }
        }
        [JsonProperty]
        public Bulunanlar<AraPar_Terminal> bununYaptiklari
        {
            get => _bununYaptiklari;
            set { _bununYaptiklari = value; OnPropertyChanged(nameof(bununYaptiklari)); }
        }
        public AraPar_Waka()
        {
            // Both ends of the date range start at the same current local time, so a new search
            // has a zero-width range until the dates are changed.
            tarihBas = tarihSon = DateTime.Now;
        }

        /// <summary>
        /// Instance shortcut that runs the static export with this object's current filter values.
        /// </summary>
        public async Task fnExceleExport() {
            await fnExceleExport(this);
        }

        public static async Task fnExceleExport(AraPar_Waka par) {
            var ana_srg = AramaIslemleri.Aramalar.fnSrg_searchEventWaka(par);
            var netije=new List<AramaNetije_TekSatir>();
            var desc = BazDbInfo.verDescNeAraniyor(neAraniyor.waka);
            // An empty query only reports a "nothing to save" error. The method returns only when
            // isHaltProcessingNeeded says to stop; otherwise it goes on to ask for a file name.
            if (ana_srg.FirstOrDefault()== null) {
                if (await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.common_error_nothingToSaveToFile), true)) return;
            }

            var dosya_adi =await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX(null);
            // A null file name ends the export before the waiting window is started.
            if (dosya_adi == null)
                return;

            await OnZalsafenPlatform.fnBeklePenceresi_Start(null);

            // Whatever the background writer returns is handed to isHaltProcessingNeeded, so a
            // failed write is reported the same way as the empty-result case.
            await UzantilarOrtak.isHaltProcessingNeeded(
                await Task.Run(
                        async () =>
                        {

                            var excel = new JenerikExcelExport.TekExcelRaporu<AramaNetije_TekSatir>(1, 1, true);
                            // Columns appear in the order they are added: Adi first, then Ek1 to
                            // Ek8. The row-number column (Ek1) and the date column (Ek8) are not
                            // formatted as text; all the others are.
                            excel.fnEkleBilgiOkuyucu(enYazilar.waka_haysyWaka, "waka_haysyWaka", x => x.Adi).formatAsText();
                            excel.fnEkleBilgiOkuyucu(enYazilar.common_rowNumber_generally, "common_rowNumber_generally", x => x.Ek1);
                            excel.fnEkleBilgiOkuyucu(enYazilar.waka_namaninWakasy, "waka_namaninWakasy", x => x.Ek2).formatAsText();
                            excel.fnEkleBilgiOkuyucu(enYazilar.common_label_name, "common_label_name", x => x.Ek3).formatAsText();
                            excel.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, "common_noteSingular_generally", x => x.Ek4).formatAsText();
                            excel.fnEkleBilgiOkuyucu(enYazilar.uytgeme_db_uniqueid, "uytgeme_db_uniqueid", x => x.Ek5).formatAsText();
                            excel.fnEkleBilgiOkuyucu(enYazilar.uytgeme_device, "uytgeme_device", x => x.Ek6).formatAsText();
                            excel.fnEkleBilgiOkuyucu(enYazilar.uytgeme_terminal, "uytgeme_terminal", x => x.Ek7).formatAsText();
                            excel.fnEkleBilgiOkuyucu(enYazilar.uytgeme_tarih, "uytgeme_tarih", x => x.Ek8);

                            // Each list the query produces is turned into result rows by the waka
                            // description and appended to the captured netije list, so netije
                            // holds every row before the file is written.
                            Helper_Sqlite._fnDoRunOnQuery_list(
                                 ana_srg,
                                 lst =>
                                 {
                                     netije.AddRange(desc.fnAramaNetije_fromListe(lst));
                                 }
                                );

                            // The file is opened for writing only after all rows are collected, so
                            // a failure during the query never creates or truncates the output
                            // file.
                            return Helper_Epp.fnYazRaporuSyncfusion(excel, await dosya_adi.OpenWriteAsync(), netije);
                        }
                        ), true);
        }
    }
}
