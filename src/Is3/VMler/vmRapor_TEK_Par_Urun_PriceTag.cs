/*
 * Holds the parameters of a product price tag report: which fields to show, tag size, tags per
 * row, unit, currency and a product selection. The constructor sets defaults from the current
 * terminal, the Ara_Urun command stores the searched products, and fnIsHesaplanabilir always
 * allows the report.
 */
using System;
using System.Threading.Tasks;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Urun_PriceTag : vmRapor_Base
    {
        [JsonProperty] public bool showHaryt_Adi { get; set; }
        [JsonProperty] public bool showHaryt_Kodu { get; set; }
        [JsonProperty] public double tek_boy { get; set; }
        [JsonProperty] public double tek_en { get; set; }
        [JsonProperty] public String Id_Walyuta { get; set; }
        [JsonProperty] public vmUrun_FiyatdanAyirEkle fiyatdanAyirEkle { get; set; }

        private long _SatirdaKacUrunOlsun;
        [JsonProperty]
        public long SatirdaKacUrunOlsun
        {
            get => _SatirdaKacUrunOlsun;
            set
            {
                // Values outside 1 to 99 are dropped silently, with no notification, so the
                // previous value stays; for example, setting 0 or 100 after construction keeps 5.
                if (value < 1 || value > 99) return;
                _SatirdaKacUrunOlsun = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Among the display flags, only this one raises OnPropertyChanged; showHaryt_Adi and
        /// showHaryt_Kodu are plain properties.
        /// </summary>
        private bool _showHaryt_Fiyati;
        [JsonProperty]
        public bool showHaryt_Fiyati
        {
            get => _showHaryt_Fiyati;
            set
            {
                _showHaryt_Fiyati = value;
                OnPropertyChanged();
            }
        }

        Bulunanlar<AraPar_Urun> _Urunler;
        [JsonProperty]
        public Bulunanlar<AraPar_Urun> Urunler
        {
            get => _Urunler;
            set { _Urunler = value; OnPropertyChanged(); }
        }

        public vmRapor_TEK_Par_Urun_PriceTag()
        {
            SatirdaKacUrunOlsun = 5;
            // Id_Olcu is inherited; a negative terminal default falls back to AnaOlcu.
            Id_Olcu = OrtElz.terminalCur.izinler_Fatura.def_OlcuBirimi;
            if (Id_Olcu < 0) Id_Olcu = YrdStrFormat.Degeri(enOlcuTipleri.AnaOlcu);
            showHaryt_Adi = true;
            showHaryt_Kodu = false;
            showHaryt_Fiyati = true;
            tek_boy = 60;
            tek_en = 19.11;
            Id_Walyuta = OrtElz.IdSluj.Walyuta;
            fiyatdanAyirEkle = new vmUrun_FiyatdanAyirEkle();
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
