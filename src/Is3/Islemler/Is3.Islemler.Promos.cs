/*
 * Evaluates sales promotions against per-product sales totals. _PromoTopary holds a promotion's
 * saved settings (inclusion and exclusion filters, formula, count or price type) and selects the
 * measure function. _PromoAppliable_HarytSherti applies that measure to the products of one
 * condition to find how many whole times the condition is met, and _PromoAppliable turns such a
 * match count into per-product promo quantities and display strings. DoOlusturDicFatdakiUrunSayisi
 * must run after Shert is set and before CalculateEvaluatesTimes; without it dicSatislar stays
 * empty, the measured sum is zero and EvaluatedTimes stays 0.
 */
using Obnero.Ortak;
using Is3.EkObjeler;
using System;
using System.Collections.Generic;
using System.Linq;
using Is3.Tipler;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Is3.Dil;
using System.Xml.Serialization;

namespace Is3.Islemler {
    public class _PromoAppliable_HarytSherti {
        public decimal IncrementPromoBy { get; set; }
        public _PromoHarytSherti Shert { get; set; }
        /// <summary>
        /// Keyed by product key; holds only the products named in Shert.urns, each with its sales
        /// total.
        /// </summary>
        public Dictionary<string, _SayiVeToplamFytUrnFat> dicSatislar { get; set; } //SELLECTED ITEMS
        public int EvaluatedTimes { get; private set; }

        public _PromoAppliable_HarytSherti() {
            Shert = null;
            dicSatislar = new Dictionary<string, _SayiVeToplamFytUrnFat>();
            IncrementPromoBy = decimal.Zero;
            EvaluatedTimes = 0;
        }

        public void DoOlusturDicFatdakiUrunSayisi(Dictionary<string, _SayiVeToplamFytUrnFat> dicUmumyToplamlar)
        {
            // The dictionary is rebuilt rather than updated, so products from an earlier condition
            // do not linger; a key repeated in Shert.urns makes Add throw.
            dicSatislar = new Dictionary<string, _SayiVeToplamFytUrnFat>();
            foreach (var bir in Shert.urns)
            {
                // Products with no sales get _SayiVeToplamFytUrnFat.Bosh as the fallback, so later
                // lookups by key find an entry.
                dicSatislar.Add(bir.Key, UzantilarOrtak.fnGetVal(dicUmumyToplamlar, bir.Key, _SayiVeToplamFytUrnFat.Bosh));
            }
        }

        /// <summary>
        /// Counts upward from 1 and stops at the first multiple that fails, so EvaluatedTimes is
        /// the largest n for which every multiple up to n is met.
        /// </summary>
        public void CalculateEvaluatesTimes(_PromoTopary tpr) {
            EvaluatedTimes = 0;
            var neyeGoreHesaplansin = tpr.verFunc();

            while (DoesEvaluate(EvaluatedTimes + 1, neyeGoreHesaplansin)) {
                EvaluatedTimes++;
            }
        }
        private bool DoesEvaluate(int times, Func<_SayiVeToplamFytUrnFat, decimal> neyeGoreHesaplansin) {
            // Increments of 1 or less are raised to 1, so a zero IncrementPromoBy never zeroes the
            // threshold.
            var gecgebindenSonraArtirilacak = IncrementPromoBy; if (gecgebindenSonraArtirilacak <= 1m) { gecgebindenSonraArtirilacak = 1m; }
            var dekilarSayisi_veyaFiyati = dicSatislar.Values.Sum(bir => neyeGoreHesaplansin(bir));
            bool isYapa = false;
            // The total must be positive, reach times × toplamSayiTemelOlcude × increment, and
            // reach minimumSatis_or_PromoIncrementBy, which is a fixed floor that does not grow
            // with times.
            if (dekilarSayisi_veyaFiyati > 0 && dekilarSayisi_veyaFiyati >=
                    (Shert.toplamSayiTemelOlcude * times * gecgebindenSonraArtirilacak) &&
                    dekilarSayisi_veyaFiyati >= Shert.minimumSatis_or_PromoIncrementBy
                ) {
                isYapa = true;
                // Example with total 3, urns A:1 B:2 and sales A 4, B 5 by count: times 1 and 2
                // pass, but times 3 needs B ≥ 6, so EvaluatedTimes ends at 2.
                foreach (var bir in Shert.urns)
                {
                    // Products with a non-positive share, or a share above the total, are skipped
                    // and only count towards the summed total.
                    if (bir.Value <= 0) { continue; }
                    if (bir.Value > Shert.toplamSayiTemelOlcude)
                    {
                        continue;
                    }
                    if (bir.Value * times * gecgebindenSonraArtirilacak > neyeGoreHesaplansin(dicSatislar[bir.Key]))
                    {
                        isYapa = false;
                        break;
                    }
                }
            }
            return isYapa;
        }
    }

    public class _PromoAppliable {

        public PromoUrunun GenelPromo { get; set; }
        public _PromoFormula Formulasy { get; set; }
        public List<_PromoAppliable_HarytSherti> lstShertler { get; set; }
        /// <summary>
        /// Number of times the condition was met; a value of 0 or less yields no promo products.
        /// </summary>
        public long SherteNaceGezekGabatGelya { get; set; }

        public _PromoAppliable() {
            lstShertler = new List<_PromoAppliable_HarytSherti> {};
            GenelPromo = null;
            Formulasy = null;
            SherteNaceGezekGabatGelya = 0;
            sluj_IsVerilsinBuPromo = true;
        }


        public bool sluj_IsVerilsinBuPromo { get; set; }
        public string sluj_PromoStringHali
        {
            get
            {
                if (sluj_oto_promolar.isYokElemanBunda())
                {
                    return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                }

                // The count is formatted through toReadableMBsize and placed in the localized
                // template, then followed by the promo's name; GenelPromo must be set once promos
                // exist.
                return OrtElz.inSqBrackets(OrtElz.inProbel(string.Format(klYazi.ToYazi(enYazilar.common_template_howManyTimes), (SherteNaceGezekGabatGelya.toReadableMBsize())))) + OrtElz.PROBEL + this.GenelPromo.I_sluj_Adi;
            }
        }

        public string sluj_PromoStrinHali_Verilmeliler
        {
            get
            {
                if (sluj_oto_promolar.isYokElemanBunda())
                {
                    return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                }



                var lstayi = new List<string>();
                // A scratch collection lets the invoice routine build a promo line without
                // touching a real invoice; removing the line after reading it keeps First() on the
                // current product's line when each call adds one line.
                var dummy = new ObservableCollection<FaturaKalemi>();
                foreach (var bir in sluj_oto_promolar)
                {
                    Isl_Fatura.UrunEkle_PromoUrunu(bir.Key, dummy, bir.Value);

                    var biri = dummy.First();
                    dummy.Remove(biri);

                    lstayi.Add(
                        klYazi.Anx_SPC(Kesh.Get._iSlujAdi<Urun>(bir.Key)) + OrtElz.inBrackets(biri.slujGrupFatura_UrunSayisi)
                    );
                }
                return OrtElz.inBrackets(OrtElz.inProbel(string.Join(OrtElz.TAB, lstayi)));
            }
        }

        public List<Ikili<string, decimal>> sluj_oto_promolar
        {
            get
            {
                var lst = new List<Ikili<string, decimal>>();
                var dof = VerOtoPromoSayilarini();
                // Rebuilt from VerOtoPromoSayilarini on every read and ordered by Kesh._Sirala, so
                // each access recomputes the quantities.
                foreach (var bir in Kesh._Sirala(dof.Keys, neAraniyor.Urun))
                {
                    lst.Add(new Ikili<string, decimal>(bir, dof[bir]));
                }
                return lst;
            }
        }

        /// <summary>
        /// Formulasy must be set whenever SherteNaceGezekGabatGelya is positive.
        /// </summary>
        public Dictionary<string, decimal> VerOtoPromoSayilarini() {
            var dof = new Dictionary<string, decimal>();

            if (SherteNaceGezekGabatGelya <= 0) { return dof; }

            var incBY = decimal.One;
            // The multiplier is the larger of 1 and minimumSatis_or_PromoIncrementBy.
            if (incBY < Formulasy.VerBunlari.minimumSatis_or_PromoIncrementBy) { incBY = Formulasy.VerBunlari.minimumSatis_or_PromoIncrementBy; }


            // A JSON deep copy lets the share adjustments below leave the formula's own product
            // list unchanged.
            var urnsKop = /*bu promo icin skopladik*/HelperJson.DerinKopyaJson(Formulasy.VerBunlari.urns);

            if (urnsKop.Count == 0) { return dof; }

            foreach (var bir in urnsKop) {
                // A non-positive share means the whole base total for that product.
                if (bir.Value <= 0) { bir.Value = Formulasy.VerBunlari.toplamSayiTemelOlcude; }
            }

            // When the shares do not add up to the total, the list collapses to its first product
            // carrying the full total; for example total 2 with X:1 and Y:0 becomes X:1, Y:2, sums
            // to 3 and is replaced by X:2.
            if (urnsKop.Sum(bir => bir.Value) != Formulasy.VerBunlari.toplamSayiTemelOlcude) {
                var nyeList = new Ikili<string, decimal>();
                nyeList.Key = urnsKop.First().Key;
                nyeList.Value = Formulasy.VerBunlari.toplamSayiTemelOlcude;
                urnsKop = new ObservableCollection<Ikili<string, decimal>>();
                urnsKop.Add(nyeList);
            }

            foreach (var bir in urnsKop)
            {
                if (!dof.ContainsKey(bir.Key))
                {
                    dof.Add(bir.Key, decimal.Zero);
                }
                // Repeated keys accumulate; continuing the example with 2 matches and multiplier
                // 1, X gets 2 × 2 × 1 = 4.
                dof[bir.Key] += SherteNaceGezekGabatGelya * bir.Value * incBY;
            }

            // The loop runs over a copy because removing entries while enumerating the dictionary
            // itself would throw.
            foreach (var bir in new Dictionary<string, decimal>(dof)) {
                if (bir.Value <= 0) {
                    dof.Remove(bir.Key);
                }
            }

            return dof;
        }
    }

    /// <summary>
    /// Only [JsonProperty] members are saved under opt-in serialization, so the sluj_ helper and
    /// the static measure functions are rebuilt at runtime.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class _PromoTopary : _TemelObje {
        public _PromoTopary() {
            Formulasy = new _PromoFormula();
        }

        /// <summary>
        /// The setter ignores its value and only raises a change notification, so listeners re-read
        /// the getter.
        /// </summary>
        public bool sluj_isFiyatTipiVisible { get { return TipiPromonun == enPromo_Tipi.FiyatPromosu.Degeri(); } set { OnPropertyChanged(); } }
        private bool _fGaramazdan_kag_izinli = true; [JsonProperty] public bool fGaramazdan_kag_izinli
        { get { return _fGaramazdan_kag_izinli; } set { _fGaramazdan_kag_izinli = value; OnPropertyChanged(); } }
        private bool _fGaramazdan_kag_yasakli = true; [JsonProperty] public bool fGaramazdan_kag_yasakli
        { get { return _fGaramazdan_kag_yasakli; } set { _fGaramazdan_kag_yasakli = value; OnPropertyChanged(); } }
        private bool _fGaramazdan_terminal = true; [JsonProperty] public bool fGaramazdan_terminal
        { get { return _fGaramazdan_terminal; } set { _fGaramazdan_terminal = value; OnPropertyChanged(); } }
        private bool _fGaramazdan_defter_izinli = true; [JsonProperty] public bool fGaramazdan_defter_izinli
        { get { return _fGaramazdan_defter_izinli; } set { _fGaramazdan_defter_izinli = value; OnPropertyChanged(); } }
        private bool _fGaramazdan_defter_yasakli = true; [JsonProperty] public bool fGaramazdan_defter_yasakli
        { get { return _fGaramazdan_defter_yasakli; } set { _fGaramazdan_defter_yasakli = value; OnPropertyChanged(); } }
        private Bulunanlar<AraPar_Terminal> _bulunan_terminal; [JsonProperty] public Bulunanlar<AraPar_Terminal> bulunan_terminal
        { get { return _bulunan_terminal; } set { _bulunan_terminal = value; OnPropertyChanged(); } }
        private Bulunanlar<AraPar_KAgent> _bulunan_kag_yasakli; [JsonProperty] public Bulunanlar<AraPar_KAgent> bulunan_kag_yasakli
        { get { return _bulunan_kag_yasakli; } set { _bulunan_kag_yasakli = value; OnPropertyChanged(); } }
        private Bulunanlar<AraPar_KAgent> _bulunan_kag_izinli; [JsonProperty] public Bulunanlar<AraPar_KAgent> bulunan_kag_izinli
        { get { return _bulunan_kag_izinli; } set { _bulunan_kag_izinli = value; OnPropertyChanged(); } }
        private Bulunanlar<AraPar_Depder> _bulunan_defter_izinli; [JsonProperty] public Bulunanlar<AraPar_Depder> bulunan_defter_izinli
        { get { return _bulunan_defter_izinli; } set { _bulunan_defter_izinli = value; OnPropertyChanged(); } }
        private Bulunanlar<AraPar_Depder> _bulunan_defter_yasakli; [JsonProperty] public Bulunanlar<AraPar_Depder> bulunan_defter_yasakli
        { get { return _bulunan_defter_yasakli; } set { _bulunan_defter_yasakli = value; OnPropertyChanged(); } }

        private _PromoFormula _Formulasy; [JsonProperty] public _PromoFormula Formulasy
        { get { return _Formulasy; } set { _Formulasy = value; OnPropertyChanged(); } }





        private long _TipiPromonun = enPromo_Tipi.SayiPromosu.Degeri(); [JsonProperty] public long TipiPromonun
        { get { return _TipiPromonun; } set { _TipiPromonun = value; OnPropertyChanged(); sluj_isFiyatTipiVisible = false; } }
        private long _TipiFiyatPromonun = enPromo_FiyatTipi.AnaSatisFiyati.Degeri(); [JsonProperty] public long TipiFiyatPromonun
        { get { return _TipiFiyatPromonun; } set { _TipiFiyatPromonun = value; OnPropertyChanged(); } }



        /// <summary>
        /// Count promotions measure base-unit quantity; price promotions measure by
        /// TipiFiyatPromonun, and a price type matching none of the three options returns null.
        /// </summary>
        public Func<_SayiVeToplamFytUrnFat, decimal> verFunc() {
            Func<_SayiVeToplamFytUrnFat, decimal> neyeGoreHesaplansin = null;
            if(TipiPromonun == enPromo_Tipi.SayiPromosu.Degeri()) {
                neyeGoreHesaplansin = func_Sayi_EsasOlcde;
            } else {
                if (TipiFiyatPromonun == enPromo_FiyatTipi.AnaAlisFiyati.Degeri()) {
                    neyeGoreHesaplansin = func_Fyt_AnaAlisToplam;
                } else if (TipiFiyatPromonun == enPromo_FiyatTipi.AnaSatisFiyati.Degeri()) {
                    neyeGoreHesaplansin = func_Fyt_AnaSatisToplam;
                } else if (TipiFiyatPromonun == enPromo_FiyatTipi.FaturadakiFiyat.Degeri()) {
                    neyeGoreHesaplansin = func_Fyt_FatdakiToplam;                    
                }
            }
            return neyeGoreHesaplansin;
        }

        // BELOW FUNC ARE RUNTIME DEPENDENT NO NEED TO SAVE
        public static Func<_SayiVeToplamFytUrnFat, decimal> func_Sayi_EsasOlcde { get; private set; }
        public static Func<_SayiVeToplamFytUrnFat, decimal> func_Fyt_AnaSatisToplam { get; private set; }
        public static Func<_SayiVeToplamFytUrnFat, decimal> func_Fyt_AnaAlisToplam { get; private set; }
        public static Func<_SayiVeToplamFytUrnFat, decimal> func_Fyt_FatdakiToplam { get; private set; }
        static _PromoTopary() {
            // Products absent from the cache count as zero; otherwise the base-unit count is
            // multiplied by the cached product price, e.g. 3 units at 2.50 give 7.50.
            func_Fyt_AnaAlisToplam = new Func<_SayiVeToplamFytUrnFat, decimal>(grk => {
                if (Kesh.Get.IsYok<Urun>(grk.IdUrun)) {
                    return decimal.Zero;
                } else {
                    return grk.SayisiEsasOlcde * Kesh.Get.Tek<Urun>(grk.IdUrun).slujFytAlsTemelAnaDovuzde;
                }
            });

            func_Fyt_AnaSatisToplam = new Func<_SayiVeToplamFytUrnFat, decimal>(grk => {
                if (Kesh.Get.IsYok<Urun>(grk.IdUrun)) {
                    return decimal.Zero;
                } else {
                    return grk.SayisiEsasOlcde * Kesh.Get.Tek<Urun>(grk.IdUrun).slujFytStsTemelAnaDovuzde;
                }
            });

            // Uses the invoice line totals as they stand, without a product cache lookup.
            func_Fyt_FatdakiToplam = new Func<_SayiVeToplamFytUrnFat, decimal>(grk => {
                return grk.FiyatToplam;
            });

            func_Sayi_EsasOlcde = new Func<_SayiVeToplamFytUrnFat, decimal>(grk => {
                return grk.SayisiEsasOlcde;
            });
        }
    }
}
