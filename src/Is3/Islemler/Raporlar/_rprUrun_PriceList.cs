/*
 * Builds a price list with one row per product, priced for a chosen unit and currency. fnHesapla
 * only creates rows holding ids and settings. Each price is worked out when it is read, from the
 * shared fiyatdanAyirEkle settings, the unit's ratio to the base unit, and the conversion rate.
 */
using Avalonia.Platform;
using Is3.AramaIslemleri;
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using static Is3.Islemler.Kesh;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static Is3.YrdStrFormat;

namespace Is3.Islemler.Raporlar
{
    public class _rprUrun_PriceList:_rprBase
    {
        public string Id_Urun { get; set; }
        public long HangiOlcuyeGoreHesaplansin { get; set; }
        public string Id_Walyuta { get; set; }
        /// <summary>
        /// Shared by every row of one report; it supplies the base price and the rounding places.
        /// </summary>
        public vmUrun_FiyatdanAyirEkle fiyatdanAyirEkle { get; set; }

        public _rprUrun_PriceList()
        {
            Id_Urun = OrtElz.CouchNoId;
            HangiOlcuyeGoreHesaplansin = OrtElz.LongNoId;
            Id_Walyuta = OrtElz.IdSluj.Walyuta;
        }

        private EkOlcu _ekOlcBu;
        /// <summary>
        /// Computed on first read and then kept, so a later change to HangiOlcuyeGoreHesaplansin
        /// does not change the unit used.
        /// </summary>
        public EkOlcu ekOlcBu { get { if (_ekOlcBu==null) _ekOlcBu = Isl_Urun.sluj_EkOlcuyuVer_BunaEnYakinOlani(urnBu, HangiOlcuyeGoreHesaplansin); return _ekOlcBu; } }

        private Urun _urnBu;
        public Urun urnBu { get { return Get.FreshObjeTek<Urun>(ref _urnBu, Id_Urun); } }

        public string sluj_UrunAdi { get { return urnBu.I_sluj_Adi; } }
        public string sluj_Olcu { get { return klYazi.Anx_SPC(1.ToString()) + ekOlcBu.sluj_OlcuAdi; } }
        public string sluj_Olcu_TemeleOrani { get { var cxt = Kesh.Get._name<Olcu_Birimi>(urnBu.OlcuBirimi); var speedy = Kesh.Get._name<Olcu_Birimi>(ekOlcBu.olcuId); return FaturaKalemi.sluj_fnVerTemeleOraniStringHali(cxt, speedy, ekOlcBu.temeleOrani); } }

        public string sluj_Fiyati
        {
            get
            {
                return YrdStrFormat.WalyutanyFormatla(sluj_Fiyati_Decimal, Id_Walyuta);
            }
        }
        /// <summary>
        /// Base price times the unit ratio, then converted and rounded: a base price of 4 with a
        /// ratio of 12 gives 48 before conversion.
        /// </summary>
        public decimal sluj_Fiyati_Decimal
        {
            get
            {
                var speed = fiyatdanAyirEkle.verFiyati(urnBu, true) * ekOlcBu.temeleOrani;
                var speed_1 = Kesh.walyuta_baska.verConversionRate(OrtElz.IdSluj.Walyuta, Id_Walyuta);
                // A rate of exactly 1 skips the conversion.
                if (speed_1 != 1)
                {
                    speed = Isl_Urunler.verWalyutadakyBahasyny(speed, speed_1);
                }
                return speed.fnRoundTheNumber(fiyatdanAyirEkle.roundToDecimalPlaces);
            }
        }
        /// <summary>
        /// Divides the rounded unit price back by the ratio and rounds again; a ratio of 0 makes
        /// the decimal division throw.
        /// </summary>
        public decimal sluj_Fiyati_Decimal_EsasaGore { get { return (sluj_Fiyati_Decimal/ekOlcBu.temeleOrani).fnRoundTheNumber(fiyatdanAyirEkle.roundToDecimalPlaces); } }


        public static ObservableCollection<_rprUrun_PriceList> fnHesapla(vmRapor_TEK_Par_Urun_PriceList par)
        {
            ObservableCollection<_rprUrun_PriceList> netije = new ObservableCollection<_rprUrun_PriceList>();


            // With no product selection given, every product returned by an unfiltered search is
            // listed.
            List<string> urunler = par.Urunler?.GenelSonucListesi;
            if (urunler == null)
                urunler = Aramalar.fnSrg_searchUrun(new AraPar_Urun {  });



            foreach (string _1 in urunler)
            {
                var urnBu = Get.Tek<Urun>(_1);
                var slct = new _rprUrun_PriceList { Id_Walyuta = par.Id_Walyuta};
                slct.Id_Urun = _1;
                slct.HangiOlcuyeGoreHesaplansin = par.Id_Olcu;
                slct.fiyatdanAyirEkle = par.fiyatdanAyirEkle;
                netije.Add(slct);
            }
            return netije;
        }
    }
}
