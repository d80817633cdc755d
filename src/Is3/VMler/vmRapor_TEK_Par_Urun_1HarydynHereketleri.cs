/*
 * Holds the parameters of a single-product report: a date range, one product id, a unit of
 * measure, and customer and warehouse selections. Search commands fill in the product and the
 * customers, and fnIsHesaplanabilir checks the product and the warehouse before the report may
 * run.
 */
using System;
using System.Threading.Tasks;
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.VMler
{
    public class vmRapor_TEK_Par_Urun_1HarydynHereketleri : vmRapor_Base
    {
        [JsonProperty] public _RprOptionalParameter<DateTime> par_TarihlerBasSon { get; set; }

        private string _Id_Urun;
        [JsonProperty]
        public string Id_Urun
        {
            get => _Id_Urun;
            set { _Id_Urun = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The constructor replaces this starting value with the terminal's default invoice unit.
        /// </summary>
        private long _par_OlcuBirimi = YrdStrFormat.Degeri(enOlcuTipleri.AnaOlcu);
        [JsonProperty]
        public long par_OlcuBirimi
        {
            get => _par_OlcuBirimi;
            set { _par_OlcuBirimi = value; OnPropertyChanged(); }
        }

        Bulunanlar<AraPar_KAgent> _par_mustler;
        [JsonProperty]
        public Bulunanlar<AraPar_KAgent> par_mustler
        {
            get => _par_mustler;
            set { _par_mustler = value; OnPropertyChanged(); }
        }

        Bulunanlar<AraPar_Ambar> _par_depolar;
        [JsonProperty]
        public Bulunanlar<AraPar_Ambar> par_depolar
        {
            get => _par_depolar;
            set { _par_depolar = value; OnPropertyChanged(); }
        }

        public vmRapor_TEK_Par_Urun_1HarydynHereketleri()
        {
            par_TarihlerBasSon = fnVer_Par_TarihIcin();
            Id_Urun = OrtElz.CouchNoId;
            par_OlcuBirimi = OrtElz.terminalCur.izinler_Fatura.def_OlcuBirimi;
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            // The product search keeps only the single result id TekSonuc_Yen, while the customer
            // search stores the whole found set; other commands do nothing.
            if (hangiKomut == enKomutIslet.Ara_Urun)
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Urun, false), gzl => Id_Urun = gzl.TekSonuc_Yen);
            else if (hangiKomut == enKomutIslet.Ara_Musteri)
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri), gzl => par_mustler = (Bulunanlar<AraPar_KAgent>)gzl);
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            // The checks run in order and return the first failure: the product must exist in
            // Kesh, and then it must be allowed on the current terminal.
            if (Kesh.Get.IsYok<Urun>(Id_Urun))
                return _IslemSonucu.fnCiktiHata(klYazi.ilkBilenSaylan(neAraniyor.Urun));
            if (Terminal.sluj_isYasakGecerliTerminalde<Urun>(Id_Urun))
                return _IslemSonucu.fnCiktiHata(klYazi.izinTermYok(enYazilar.common_skuProductSingular));
            var izinliDepolar = Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par_depolar);
            // The warehouse existence check runs only when the allowed list holds exactly one id;
            // a null list, or one with two or more ids, skips it.
            if (izinliDepolar != null && izinliDepolar.Count == 1 && Kesh.Get.IsYok<Depo>(izinliDepolar[0]))
                return _IslemSonucu.fnCiktiHata(klYazi.izinTermYok(enYazilar.common_warehouseSingular));
            return _IslemSonucu.verOlumluCevap();
        }
    }
}
