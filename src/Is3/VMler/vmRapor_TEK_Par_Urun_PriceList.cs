/*
 * Holds the parameters of a product price list report: a currency id, a product selection and a
 * vmUrun_FiyatdanAyirEkle settings object. The currency defaults to OrtElz.IdSluj.Walyuta, the
 * Ara_Urun command stores the searched products, and fnIsHesaplanabilir always allows the report.
 */
using System;
using System.Threading.Tasks;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Urun_PriceList : vmRapor_Base
    {
        [JsonProperty] public String Id_Walyuta { get; set; }

        Bulunanlar<AraPar_Urun> _Urunler;
        [JsonProperty]
        public Bulunanlar<AraPar_Urun> Urunler
        {
            get => _Urunler;
            set { _Urunler = value; OnPropertyChanged(); }
        }

        [JsonProperty]
        public vmUrun_FiyatdanAyirEkle fiyatdanAyirEkle { get; set; } = new vmUrun_FiyatdanAyirEkle();

        public vmRapor_TEK_Par_Urun_PriceList()
        {
            Id_Walyuta = OrtElz.IdSluj.Walyuta;
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.Ara_Urun)
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Urun), gzl => Urunler = (Bulunanlar<AraPar_Urun>)gzl);
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            return _IslemSonucu.verOlumluCevap();
        }
    }
}
