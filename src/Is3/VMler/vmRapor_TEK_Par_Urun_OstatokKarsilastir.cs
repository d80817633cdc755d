/*
 * Holds the parameters of a stock comparison report against one invoice, and can also merge
 * several stored invoices into one. Setting IdGaralamaYaBekleyenFat loads that invoice into buFat,
 * which fnIsHesaplanabilir requires. fnBirlestirGaralamalary loads each listed invoice, sums
 * quantities per product and passes the merged invoice to Isl_Fatura.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Urun_OstatokKarsilastir : vmRapor_Base
    {
        [JsonProperty] public _RprOptionalParameter<DateTime> parHangiTarihSonunda { get; set; }
        [JsonProperty] public bool fSadeceFaturadaOlanKalemleriKarsilastir { get; set; }
        [JsonProperty] public bool fEsitOlanlariGosterme { get; set; }
        [JsonProperty] public bool fNetijedeGaralamalarEmeleGetir { get; set; }
        [JsonProperty] public Fatura buFat { get; set; }

        Bulunanlar<AraPar_Ambar> _Depolar;
        [JsonProperty]
        public Bulunanlar<AraPar_Ambar> Depolar
        {
            get => _Depolar;
            set { _Depolar = value; OnPropertyChanged(); }
        }

        private string _IdGaralamaYaBekleyenFat = OrtElz.CouchNoId;
        /// <summary>
        /// This property is not marked JsonProperty, so under opt-in serialization only buFat is
        /// saved and this id is not restored.
        /// </summary>
        public string IdGaralamaYaBekleyenFat
        {
            get => _IdGaralamaYaBekleyenFat;
            set
            {
                _IdGaralamaYaBekleyenFat = value;
                OnPropertyChanged();
                // A placeholder or no-id value clears buFat; otherwise the invoice is loaded, and
                // the setter blocks on .Result until it arrives.
                if (OrtElz._isSlujOrNoId(value)) buFat = null;
                else buFat = Isl_Garalama.verFromId<Islemler.Fatura>(value, true).Result;
            }
        }

        private long _referansUrunFiyati;
        [JsonProperty]
        public long referansUrunFiyati
        {
            get => _referansUrunFiyati;
            set { _referansUrunFiyati = value; OnPropertyChanged(); }
        }

        public vmRapor_TEK_Par_Urun_OstatokKarsilastir()
        {
            fSadeceFaturadaOlanKalemleriKarsilastir = false;
            fEsitOlanlariGosterme = true;
            fNetijedeGaralamalarEmeleGetir = true;
            buFat = null;
            parHangiTarihSonunda = fnVer_Par_TarihIcin();
            referansUrunFiyati = YrdStrFormat.Degeri(enUrunHangiFiyati.temel_satis_fiyati);
        }

        public async Task fnBirlestirGaralamalary(List<string> _liste_id_garalamalar)
        {
            // An empty list returns silently, and a single id shows an error, because a merge
            // needs at least two invoices.
            if (_liste_id_garalamalar.Count == 0) return;
            if (_liste_id_garalamalar.Count == 1)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_UrunOstatokDenesdir_birlesdirmekUcinAzyndan2fakturaBolmaly).isHaltProcessingNeeded();
                return;
            }
            Fatura yenFat = null;
            Dictionary<string, FaturaKalemi> dicVarOlanUrunler = new Dictionary<string, FaturaKalemi>();
            Dictionary<string, List<decimal>> dicMiktarlar = new Dictionary<string, List<decimal>>();
            List<FaturaKalemi> lstUrunler = new List<FaturaKalemi>();
            foreach (var item in _liste_id_garalamalar)
            {
                // This local buFat hides the property of the same name, which the merge leaves
                // untouched. The first invoice loaded becomes the base of the merged result.
                var buFat = await Isl_Garalama.verFromId<Fatura>(item, true);
                if (yenFat == null) yenFat = buFat;
                foreach (var item_kl in buFat.lstKalems)
                {
                    // The first line seen for a product is kept. Later lines for the same product,
                    // from any invoice including the same one, add their base-unit quantity to it.
                    if (!dicVarOlanUrunler.ContainsKey(item_kl.Id_Urun))
                    {
                        lstUrunler.Add(item_kl);
                        dicVarOlanUrunler.Add(item_kl.Id_Urun, item_kl);
                        dicMiktarlar.Add(item_kl.Id_Urun, new List<decimal>());
                    }
                    else dicVarOlanUrunler[item_kl.Id_Urun].sluj_Fn_EsasOlceGoreSayi_ADD(item_kl.esasOlc_SayisiToplam);

                    // Every line's own quantity is recorded, including the first one. Example: 3
                    // in the first invoice and 2 in the second give [3, 2], which sums to 5.
                    dicMiktarlar[item_kl.Id_Urun].Add(item_kl.esasOlc_SayisiToplam);
                }
            }
            // Clearing drops the base invoice's original lines, duplicates included; the kept line
            // objects survive because lstUrunler still references them.
            yenFat.lstKalems.Clear();
            yenFat.lstKalems.fnAddList(lstUrunler);
            foreach (var item in lstUrunler)
            {
                var Topla = dicMiktarlar[item.Id_Urun].Sum();
                // If a line's total after the ADD calls differs from the recorded sum, the sum is
                // forced onto it, so the recorded quantities win.
                if (item.esasOlc_SayisiToplam != Topla)
                    item.sluj_Fn_EsasOlceGoreSayi_SET_Forcibly(Topla);
            }
            // Totals are recalculated only after every quantity is final. The invoice is then
            // passed to Ekle_GaralamaFaktura with the current terminal id.
            clsCalcZarf.fnInvoiceSum(yenFat);
            yenFat.Bellik = Dil.klYazi.ToYazi(enYazilar.UI_Rpr_UrunOstatokDenesdir_bellikBirlesdirilenFaktura);
            var net = await Isl_Fatura.Ekle_GaralamaFaktura(enAppPart.Hasabat_Haryt_OstatokDenesdir, yenFat, OrtElz.terminalCur.Id);
            if (net.IsSuccess)
                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(Dil.klYazi.ToYazi(enYazilar.UI_Rpr_UrunOstatokDenesdir_fakturalarBirlesdirildi));
            else await _IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_UrunOstatokDenesdir_fakturalaryBirlesdirmekBasartmady).isHaltProcessingNeeded();

        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            if (buFat == null) return _IslemSonucu.fnCiktiHata(Dil.klYazi.ilkBilenSaylan(neAraniyor.Fatura_Garalama));
            return _IslemSonucu.verOlumluCevap();
        }
    }
}
