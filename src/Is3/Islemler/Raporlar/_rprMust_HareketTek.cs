/*
 * Builds and formats the rows of a single-customer movement report, where each row carries either
 * a `buFat` (a `Fatura`) or a `buKasaIslemi`, depending on `IsFatura`. `fnHesapla` asks
 * `_rprMust_Kop.fnHesapla_With_Harekets` for the customer's movements and takes the list for one
 * ledger key. It then filters that list by date and attaches lock records through
 * `fnAtamaYapGulpInfolarini`. The display properties turn each row into report text, and
 * `fnJemSetiri` totals the debit and credit rows of a list.
 */
using Is3.Desc;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Is3.Islemler.Raporlar
{
    public class _rprMust_HareketTek : I_UniqueId
    {
        /// <summary>
        /// A new Guid is made per instance and is kept out of JSON, so a deserialized copy gets a
        /// different value.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public Guid UniqueId { get; } = Guid.NewGuid();

        public string Id { get; set; } = OrtElz.CouchNoId;
        public long Tipi { get; set; } = OrtElz.LongNoId;
        public DateTime Tarihi { get; set; } = DateTimeOffset.MinValue.UtcDateTime;
        public decimal Miktar { get; set; }

        public string hspId { get; set; } = OrtElz.CouchNoId;
        public bool IsFatura { get; set; } = false;
        public string IdMust { get; set; } = OrtElz.CouchNoId;
        /// <summary>
        /// `Subtract` rows count as debits and `Add` rows as credits. A `NoChange` row is left out
        /// of both totals in `fnJemSetiri` but shows its amount in both the debit and credit
        /// columns.
        /// </summary>
        public enEtki etkisiMuste { get; set; } = enEtki.NoChange;

        /// <summary>
        /// When this holds a real ledger id, totals are summed without currency conversion and
        /// formatted for that ledger; otherwise each amount is converted first.
        /// </summary>
        public string PAR_Hesaplama_defterId { get; set; } = OrtElz.CouchNoId;

        public Fatura buFat { get; set; }
        public KassaHerekedi buKasaIslemi { get; set; }
        public decimal DurumHarekettenSonra { get; set; }

        public decimal sluj_WagtyGecenToleginMukdary { get; set; }
        public long sluj_daysOverdue { get; set; }

        /// <summary>
        /// These stay null until `fnAtamaYapGulpInfolarini` runs, and while null the lock-status
        /// properties return an empty string.
        /// </summary>
        private Swerka_Gulp _kilit_genel;
        private Swerka_Gulp _kilit_must;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string KilitDurumu_MustBu { get { return sluj_verKilitDurumunu(_kilit_must); } }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string KilitDurumu_Genel { get { return sluj_verKilitDurumunu(_kilit_genel); } }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string sluj_Defter
        {
            get
            {
                // A `musterilerArasi` cash transaction between two different ledgers shows its
                // from/to ledgers; every other row shows the name of `hspId`.
                if(buKasaIslemi != null && buKasaIslemi.Tipi == YrdStrFormat.Degeri(Tipler.enKasIslTipi.musterilerArasi) && buKasaIslemi.id_defter1 != buKasaIslemi.id_defter2)
                    return Kesh.From_To_Defter(buKasaIslemi);
                return Kesh.Get._iSlujAdi<Hesap>(hspId);
            }
        }

        public static String fnJemSetiri(IEnumerable<_rprMust_HareketTek> bundan)
        {
            // Only the first row is consulted, so its `PAR_Hesaplama_defterId` decides conversion
            // and formatting for the whole list.
            _rprMust_HareketTek sampl = bundan?.FirstOrDefault();

            // Eğer görmeye izni yoksa aşağıdaki isleme girmesin
            if(!OrtElz.terminalCur.izinler_Genel.izin_baska_RaporTekMustdeToplamlarGorunsun)
                return UzantilarOrtak.fnRepeat(OrtElz.MINUS, 3) + klYazi.inProbel(enYazilar.UI_RprOrtak_toplaminiGormeyeIzninizYok) + UzantilarOrtak.fnRepeat(OrtElz.MINUS, 3);

            string pHesapId = OrtElz.CouchNoId;
            if(sampl != null)
                pHesapId = sampl.PAR_Hesaplama_defterId;

            // These queries are lazy and are enumerated only by the `Sum` calls below.
            var Debits = bundan.Where(bir => bir.etkisiMuste == enEtki.Subtract);
            var Credits = bundan.Where(bir => bir.etkisiMuste == enEtki.Add);

            decimal gelenMiktarD = 0;
            decimal gelenMiktarC = 0;

            if(OrtElz.notNoId(pHesapId))
            {
                gelenMiktarD = Debits.Sum(bir => bir.Miktar);
                gelenMiktarC = Credits.Sum(bir => bir.Miktar);
            }
            else
            {
                // Each amount is converted with its own ledger's rate, so mixed-currency rows can
                // be added. For example, 100 at rate 2.5 plus 40 at rate 1 gives a debit total of
                // 290.
                gelenMiktarD = Debits.Sum(bir => bir.Miktar * Kesh.walyuta_baska.verConversionRateToAnaDovuz(bir.hspId));
                gelenMiktarC = Credits.Sum(bir => bir.Miktar * Kesh.walyuta_baska.verConversionRateToAnaDovuz(bir.hspId));
            }
            
            // The result reads as a debt label and amount, a comma, then a credit label and
            // amount.
            return klYazi.Anx_CLN(enYazilar.common_totalDebt_generally) + YrdStrFormat.ParayiFormatla(gelenMiktarD, pHesapId)
                + OrtElz.VIRGUL + klYazi.Anx_CLN(enYazilar.common_totalCredit_generally) + YrdStrFormat.ParayiFormatla(gelenMiktarC, pHesapId);
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string Tipi_Txt
        {
            get
            {
                // `Tipi` is read as a cash transaction type here and as an invoice type in the
                // other branch, which also needs `buFat` to be non-null.
                if(IsFatura == false)
                    return klYazi.ToYazi(enYazilar.rpr_MustIslems_KasaHareketi) + OrtElz.inProbel(OrtElz.MINUS) + klYazi.KasaIslTipi(Tipi);
                else
                    return klYazi.ToYazi(enYazilar.common_skuProductSingular) + OrtElz.inProbel(OrtElz.MINUS) + OrtElz.inSqBrackets(buFat.KoduTxt.SafeString()) + OrtElz.inProbel(OrtElz.MINUS) + klYazi.FatTipi(Tipi, false);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string slujTarihi { get { return Tarihi.FormatlaTarihi(); } }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string slujMiktari { get { return OrtElz.inSqBrackets(YrdStrFormat.ParayiFormatla(Miktar, hspId)); } }

        /// <summary>
        /// Stays null until the setter runs, and until then the getter builds its text fresh on
        /// each read.
        /// </summary>
        private string _sluj_TarihVeTipBeraber = null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string sluj_TarihVeTipBeraber
        {
            get
            {
                if(_sluj_TarihVeTipBeraber == null)
                    return slujMiktari + OrtElz.inProbel(OrtElz.MINUS) + Tarihi.FormatlaTarihi(true) + OrtElz.inProbel(OrtElz.MINUS) + Tipi_Txt;
                return _sluj_TarihVeTipBeraber;
            }
            set
            {
                // The assigned value is not stored as-is. It is wrapped in brackets between the
                // amount (formatted without ledger currency) and the currency name of `hspId`'s
                // ledger, then followed by the date and type text.
                _sluj_TarihVeTipBeraber = OrtElz.inSqBrackets(
                    klYazi.Anx_SPC(Miktar.MiktariFormatla()) +
                    klYazi.Anx_SPC(OrtElz.inBrackets(value)) +
                    Isl_Hesap.ver_adini_defterWalyutasinin(hspId, false).SafeString())
                    + OrtElz.inProbel(OrtElz.MINUS) + Tarihi.FormatlaTarihi(true) + OrtElz.inProbel(OrtElz.MINUS) + Tipi_Txt;
            }
        }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string sluj_forMustKartocka
        {
            get
            {
                string str = klYazi.Anx(klYazi.Anx_SPC(klYazi.Anx(klYazi.Anx_SPC(slujTarihi), slujMiktari)), Tipi_Txt);
                string str2 = Bellik;
                // A note longer than 20 characters has its newlines replaced and is cut to 17
                // characters plus three dots, giving exactly 20. Shorter notes keep their
                // newlines.
                if(str2.Length > 20) str2 = str2.Replace('\n', ' ').Substring(0, 17) + OrtElz.NOKTA + OrtElz.NOKTA + OrtElz.NOKTA;
                // An empty note leaves the text without the trailing colon.
                if(str2.Length > 0) str = klYazi.Anx(klYazi.Anx_CLN(str), str2);

                return str;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string Bellik
        {
            get
            {
                // Needs `buFat` when `IsFatura` is true and `buKasaIslemi` otherwise; the unused
                // one is never read.
                if(IsFatura == true)
                    return buFat.Bellik.SafeString();
                else
                {
                    string br = buKasaIslemi.Bellik.SafeString();
                    if(buKasaIslemi.Tipi == YrdStrFormat.Degeri(enKasIslTipi.musterilerArasi))
                    {
                        // For a `musterilerArasi` transaction, the from/to counterpart text is
                        // appended in brackets after the note.
                        br = klYazi.Anx_SPC(br) + OrtElz.inBrackets(Kesh.From_To_KAgent(buKasaIslemi));
                    }
                    return br.SafeString();
                }
            }
        }

        private string sluj_verKilitDurumunu(Swerka_Gulp kilit)
        {
            // A row dated on or before the lock's closed-until date counts as verified, with
            // equality included.
            if(kilit != null && Tarihi <= kilit.fnHangiTarihSonunaKadarKapali())
                return klYazi.ToYazi(enYazilar.reviseLock_status_verified);
            else
                return OrtElz.BOSH;
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string sluj_Debit_Borc
        {
            get
            {
                if(etkisiMuste == enEtki.Add)
                    return OrtElz.BOSH;
                else
                    return YrdStrFormat.ParayiFormatla(Miktar, hspId);
            }
        }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string sluj_Credit_Alacak
        {
            get
            {
                if(etkisiMuste == enEtki.Subtract)
                    return OrtElz.BOSH;
                else
                    return YrdStrFormat.ParayiFormatla(Miktar, hspId);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string sluj_HereketdenSonkyYagdayy { get { return klYazi.toKAgDurumuYaziyla(DurumHarekettenSonra, PAR_Hesaplama_defterId, true); } }

        public static async Task<List<_rprMust_HareketTek>> fnHesapla(Is3.VMler.vmRapor_TEK_Par_Must_Tek par)
        {
            List<_rprMust_HareketTek> lst = new List<_rprMust_HareketTek>();
            // Returns an empty list when `Id_Must` is a sluj or no-id value, or when the customer
            // is not in the cache.
            if(OrtElz._isSlujOrNoId(par.Id_Must) || Kesh.Get.IsYok<Kontragent>(par.Id_Must)) return lst;  // slujlar üzerinden çalışma kardeş.

            // The date range is replaced by the returned pair only when that pair is non-null.
            OrtElz.TarihleriSirala(par.TarihBas, par.TarihSon, true).DoIfNotNull(ishlenen =>
            {
                par.TarihBas = ishlenen.Item1;
                par.TarihSon = ishlenen.Item2;
            });

            var lst_defter = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, par.parHesaps);
            string Id_defter = OrtElz.CouchNoId;
            // A single ledger key is chosen only when exactly one permitted ledger remains; with
            // zero or several, the lookup below uses the no-id key.
            if(lst_defter.isVarElemanBunda() && lst_defter.Count == 1) Id_defter = lst_defter.First();

            // The calculation runs up to `DateTime.MaxValue`, and the date filter is applied
            // afterwards to the returned rows, so rows outside the range still go through the
            // calculation.
            var dicSonu = _rprMust_Kop.fnHesapla_With_Harekets(new _rprMust_Kop._rprMust_Kop_HesaplaParams
            {
                lst_defter = lst_defter,
                buTarihSonunda = DateTime.MaxValue,
                lst_must = par.Id_Must.fnTekObjeListeHalinde(),
                isGenelHesabiEtklimeyenlerHesaplansin = true
            });

            if(dicSonu.ContainsKey(par.Id_Must) && dicSonu[par.Id_Must].dicHereket_DefterBazli.ContainsKey(Id_defter))
            {
                lst = dicSonu[par.Id_Must].dicHereket_DefterBazli[Id_defter].ToList();
                // When `fSenaGaramazdan` is true, all rows are kept. Otherwise both ends of the
                // range are inclusive.
                if(par.fSenaGaramazdan == false)
                    lst = lst.Where(bir => bir.Tarihi >= par.TarihBas && bir.Tarihi <= par.TarihSon).ToList();
                // Lock records are attached only to the rows being returned.
                fnAtamaYapGulpInfolarini(par.Id_Must, lst);
            }

            return lst;
        }

        public static void fnAtamaYapGulpInfolarini(string idMust, IEnumerable<_rprMust_HareketTek> liste)
        {
            if(liste.isVarElemanBunda())
            {
                // The general lock and the customer's lock are fetched once, and the same two
                // objects are assigned to every row in the list.
                Swerka_Gulp _gulp_umumy = Kesh.Get.Kopyasi<Swerka_Gulp>(OrtElz.IdSluj.SwerkaGulp);
                Swerka_Gulp _gulp_must = Kesh.Get.Kopyasi<Swerka_Gulp>(BazDbInfo.Id_For_SwerkaGulp(idMust));

                liste.DoForEach(bir =>
                {
                    bir._kilit_genel = _gulp_umumy;
                    bir._kilit_must = _gulp_must;
                });
            }
        }
    }
}
