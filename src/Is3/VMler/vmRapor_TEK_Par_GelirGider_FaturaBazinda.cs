/*
 * Validates the Fatlar records the user has chosen as report input. When they pass, it builds a
 * product-based report parameter, realPar, from them. A search command fills Fatlar.
 * fnIsHesaplanabilir then reads the matching vwHarytHereketi rows from the local database, checks
 * their types and status, and copies the distinct products and the earliest and latest
 * FaturaTarihi into a new vmRapor_TEK_Par_GelirGider_UrunBazinda. The class opts in to JSON
 * serialization, so only realPar and tryToCalcGirisWozwratsyz are written.
 */
#nullable disable
#pragma warning disable CS8604 // Possible null reference argument.
using System;
using System.Linq;
using System.Threading.Tasks;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using static Obnero.Ortak.enAppPart;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Windows;
using System.Linq.Expressions;
using static Is3.Islemler.Helper_Wpf;
using Is3.Dil;
using SQLite;

#nullable enable
namespace Is3.VMler
{
    [Newtonsoft.Json.JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_GelirGider_FaturaBazinda : vmRapor_Base
    {
        vmRapor_TEK_Par_GelirGider_UrunBazinda? _realPar;
        [JsonProperty]
        public vmRapor_TEK_Par_GelirGider_UrunBazinda? realPar { get => _realPar; set { _realPar = value; OnPropertyChanged(); } }

        Bulunanlar<AraPar_Fatura> _Fatlar;
        /// <summary>
        /// Only Ara_Fatura is handled. The search result is cast to
        /// Bulunanlar&lt;AraPar_Fatura&gt;, so if the lambda receives a result of another type,
        /// Fatlar becomes null.
        /// </summary>
        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.Ara_Fatura)
            {
                await OrtElz.NetijeyleDo(Is3.Islemler.Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura, true), gzl => Fatlar = gzl as Bulunanlar<AraPar_Fatura>);
            }
        }
        [JsonProperty]
        public bool tryToCalcGirisWozwratsyz { get; set; }
        /// <summary>
        /// New instances start with tryToCalcGirisWozwratsyz set to true. A deserialized value can
        /// then replace it.
        /// </summary>
        public vmRapor_TEK_Par_GelirGider_FaturaBazinda()
        {
            tryToCalcGirisWozwratsyz = true;
        }
        public Bulunanlar<AraPar_Fatura> Fatlar
        {
            get { return _Fatlar; }
            set { _Fatlar = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Returns an error when Fatlar is null, when its GenelSonucListesi is empty, or when any
        /// database check fails. Otherwise it returns the positive result and leaves a freshly
        /// built realPar behind.
        /// </summary>
        public override _IslemSonucu fnIsHesaplanabilir()
        {
            if (Fatlar == null) return _IslemSonucu.fnCiktiHata(klYazi.belirtiniz(enYazilar.common_invoiceSingular_generally));
            var liste = Fatlar.GenelSonucListesi;
            if (liste.isYokElemanBunda()) return _IslemSonucu.fnCiktiHata(klYazi.belirtiniz(enYazilar.common_invoiceSingular_generally));
            // barlag starts positive, and the database lambda overwrites it at the first failed
            // check. Its value is returned once DoDatabaseJob has returned.
            var barlag = _IslemSonucu.verOlumluCevap();
            YerliDb.DoDatabaseJob(dCon =>
            {
                // One query, filtered to rows whose FaturaId is in liste, is reused for all four
                // DISTINCT projections below.
                var komut = dCon.Table<vwHarytHereketi>()._fnCustomWhere(dCon, liste, SqlMap.MalAkisi.FaturaId);
                var listTuzgulyklar = komut.GenerateCommand("DISTINCT " + SqlMap.MalAkisi.UrunId + " AS Yazi").ExecuteQuery<UtilsTorrizo.IdToString<long>>().Select(bir => bir.Yazi).ToList();
                var listTipler = komut.GenerateCommand("DISTINCT " + SqlMap.MalAkisi.FaturaTipi + " AS Key").ExecuteQuery<Ikili<long, long>>().Select(bir => bir.Key).ToList();
                var kunadaklar = komut.GenerateCommand("DISTINCT " + SqlMap.MalAkisi.isYanlis + " AS Key").ExecuteQuery<Ikili<long, long>>().Select(bir => bir.Key).ToList();
                // Dates are sorted so that First and Last give the range. For example, distinct
                // dates D3, D1, D2 become D1, D2, D3, so TarihBas is D1 and TarihSon is D3.
                var grslrKunat = komut.GenerateCommand("DISTINCT " + SqlMap.MalAkisi.FaturaTarihi + " AS Key").ExecuteQuery<Ikili<DateTime, long>>().Select(bir => bir.Key).OrderBy(tarih => tarih).ToList();
                _IslemSonucu hata = _IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_GelirGider_dineCykysGornusliFaktaralarynyGirdejiCykdajysynyHasaplapBolyar);
                // An empty type list rejects the whole selection, and so does a single FaturaTipi
                // outside Isl_Fatura.lstTipler_Cikan. The same hata is reused for the status
                // check.
                if (listTipler.isYokElemanBunda() || listTipler.Any(birTip => Islemler.Isl_Fatura.lstTipler_Cikan.Contains(birTip) == false)) { barlag = hata; return; }
                // Every distinct isYanlis value must equal enStatusFatKasa.Dogry. One row with any
                // other value fails the check.
                if (kunadaklar.isYokElemanBunda() || kunadaklar.Any(birStatus => birStatus != enStatusFatKasa.Dogry.Degeri())) { barlag = hata; return; }
                if (listTuzgulyklar.isYokElemanBunda()) { barlag = _IslemSonucu.fnCiktiHata(klYazi.bazadaTapylmady(enYazilar.common_skuProductSingular)); return; }
                if (grslrKunat.isYokElemanBunda()) { barlag = _IslemSonucu.fnCiktiHata(klYazi.bazadaTapylmady(enYazilar.date_dateOfEvent_generally)); return; }
                var ilkTarih = grslrKunat.First();
                var sonTarih = grslrKunat.Last();
                // realPar is replaced only after every check has passed, so a failed call keeps
                // whatever realPar held before.
                realPar = new vmRapor_TEK_Par_GelirGider_UrunBazinda();
                // The new parameter gets the same liste as a multi-selection, with separate
                // movements switched on and the distinct UrunId values as its product selection.
                realPar.Fatlar = new Bulunanlar<AraPar_Fatura> { sonucTipi = enAramaSonucu.cokluSecildi, lstSonuc = liste };
                realPar.isAyriHareketlerOlsun = true;
                realPar.Urunler = new Bulunanlar<AraPar_Urun> { sonucTipi = enAramaSonucu.cokluSecildi, lstSonuc = listTuzgulyklar };
                realPar.TarihBas = ilkTarih;
                realPar.TarihSon = sonTarih;

            });
            return barlag;
        }
    }
}
