/*
 * Applies a stored percentage to one of an Urun's prices. hangiTemelFiyat picks temelAlisFiyati,
 * temelSatisFiyati or minimumSatisFiyati, fiyatdanAyirEkle picks subtracting or adding, and yuzde
 * is the percentage. With OptIn serialization only the JsonProperty members are saved, so
 * isSatisFiyati and isAyirmaYapilsin are recomputed from them.
 */
using Is3.Tipler;
using Newtonsoft.Json;
using Is3.Islemler;
using Obnero.Ortak;
using static Is3.Tipler.enAddSubtract;
using static Obnero.Ortak.UzantilarOrtak;
using static Is3.Tipler.enUrunHangiFiyati;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmUrun_FiyatdanAyirEkle : vmBase
    {
        long _roundToDecimalPlaces = 4;
        [JsonProperty]
        public long roundToDecimalPlaces { get { return _roundToDecimalPlaces; } set { _roundToDecimalPlaces = value; OnPropertyChanged("roundToDecimalPlaces"); } }

        /// <summary>
        /// Option choices are held as longs from YrdStrFormat.Degeri, and every test below compares
        /// against the same conversion.
        /// </summary>
        long _hangiTemelFiyat = YrdStrFormat.Degeri(temel_satis_fiyati);
        [JsonProperty]
        public long hangiTemelFiyat { get { return _hangiTemelFiyat; } set { _hangiTemelFiyat = value; OnPropertyChanged("hangiTemelFiyat"); } }

        long _fiyatdanAyirEkle = YrdStrFormat.Degeri(subtract);
        [JsonProperty]
        public long fiyatdanAyirEkle { get { return _fiyatdanAyirEkle; } set { _fiyatdanAyirEkle = value; OnPropertyChanged("fiyatdanAyirEkle"); } }

        decimal _yuzde = 0;
        [JsonProperty]
        public decimal yuzde { get { return _yuzde; } set { if (value < 0) { return; } _yuzde = value; OnPropertyChanged("yuzde"); } }

        public bool isSatisFiyati { get { return hangiTemelFiyat == YrdStrFormat.Degeri(temel_satis_fiyati) || hangiTemelFiyat == YrdStrFormat.Degeri(minimum_satis_fiyati); } }
        public bool isAyirmaYapilsin { get { return fiyatdanAyirEkle == YrdStrFormat.Degeri(subtract); } }

        public decimal verFiyati(Urun _urnBu, bool doHesaplaNetijeFiyati)
        {
            // Any hangiTemelFiyat other than the two sale choices falls back to temelAlisFiyati;
            // negatives are clamped to 0 before the percentage step.
            decimal netije = _urnBu.temelAlisFiyati;
            if (isSatisFiyati)
            {
                netije = _urnBu.temelSatisFiyati;
                if (hangiTemelFiyat == YrdStrFormat.Degeri(minimum_satis_fiyati)) { netije = _urnBu.minimumSatisFiyati; }
            }

            if (netije < 0) { netije = 0; }
            if (doHesaplaNetijeFiyati) { netije = verHesaplananFiyati(netije); }

            return netije;
        }

        public decimal verHesaplananFiyati(decimal bunaGore)
        {
            // Only a positive price with yuzde in (0, 100] is changed, e.g. yuzde 150 or a zero
            // price comes back unchanged; fnPercent_Subtract runs only for subtract, fnPercent_Add
            // for any other value, both with 4 decimal places.
            if (bunaGore > 0 && yuzde > 0 && yuzde <= 100)
            {
                if (isAyirmaYapilsin) { bunaGore = fnPercent_Subtract(bunaGore, yuzde, 4); }
                else { bunaGore = fnPercent_Add(bunaGore, yuzde, 4); }
            }

            return bunaGore;
        }
    }
}
