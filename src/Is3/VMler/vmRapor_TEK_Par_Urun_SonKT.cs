/*
 * Holds the parameters of a product report bounded by a date, a warehouse, and optional product
 * and customer selections. The date defaults to today and the warehouse to OrtElz.IdSluj.Depo;
 * Ara_Urun and Ara_Musteri store the searched sets, and fnIsHesaplanabilir always allows the
 * report.
 */
using System;
using System.Threading.Tasks;
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Urun_SonKT : vmRapor_Base
    {
        [JsonProperty] public DateTime TarihHangiTarihtenOnceBitenler { get; set; }
        [JsonProperty] public String Id_Depo { get; set; }

        public vmRapor_TEK_Par_Urun_SonKT()
        {
            // DateTime.Today has no time part, so the default is midnight at the start of the
            // current day.
            TarihHangiTarihtenOnceBitenler = DateTime.Today;
            Id_Depo = OrtElz.IdSluj.Depo;
        }

        Bulunanlar<AraPar_Urun> _Urunler;
        [JsonProperty]
        public Bulunanlar<AraPar_Urun> Urunler
        {
            get => _Urunler;
            set { _Urunler = value; OnPropertyChanged(); }
        }

        Bulunanlar<AraPar_KAgent> _Musderiler;
        [JsonProperty]
        public Bulunanlar<AraPar_KAgent> Musderiler
        {
            get => _Musderiler;
            set { _Musderiler = value; OnPropertyChanged(); }
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            // Each search replaces the whole stored set, and other commands are ignored.
            if (hangiKomut == enKomutIslet.Ara_Urun)
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Urun), gzl => Urunler = (Bulunanlar<AraPar_Urun>)gzl);
            else if (hangiKomut == enKomutIslet.Ara_Musteri)
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri), gzl => Musderiler = (Bulunanlar<AraPar_KAgent>)gzl);
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            return _IslemSonucu.verOlumluCevap();
        }
    }
}
