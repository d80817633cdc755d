/*
 * Backs an editor for the general settings object and builds a trimmed backup archive of the local
 * database. The editor always works on a deep copy of the cached AyarUmum, saves it through
 * Isl_Ortak.Degistir and, after a save that does not halt, reloads it from Kesh by Id. fnDevirYap
 * reads the parDevir_ options and picks a cut-off time. It then collects the envelopes that must
 * survive: those holding records after the cut-off, plus those fnCalc finds for sale invoices
 * still open at the cut-off. Stock, customer and cash-book balances at the cut-off become newly
 * generated envelopes. Stored records, kept envelopes and generated envelopes are written as
 * numbered JSON entries into one zip.
 */
using Is3.Desc;
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using static Is3.Islemler.BazDbInfo;
using AvaCommon;

namespace Is3.VMler
{
    /// <summary>
    /// Holds the editable settings copy, the option flags for the archive run, and the user's list
    /// of objects to drop from that archive.
    /// </summary>
    public class vmAyarlar_Genel : vmBase
    {
        AyarUmum _gecerliObje;
        public AyarUmum gecerliObje
        {
            get => _gecerliObje;
            set
            {
                // CokKullanilanUrunler is also raised because its value is read straight from
                // gecerliObje.
                _gecerliObje = value;
                OnPropertyChanged(nameof(gecerliObje));
                OnPropertyChanged(nameof(CokKullanilanUrunler));
            }
        }
        /// <summary>The frequently used products (sluj_lstCokKullanilanUrunler) as the chooser of several records takes and gives them.</summary>
        public I_Bulunanlar CokKullanilanUrunler
        {
            // A new Bulunanlar wrapper is built on every read, so the chooser always shows the
            // list held by the current gecerliObje.
            get => new Bulunanlar<AraPar_Urun>().fnSetCokluSecim(gecerliObje.sluj_lstCokKullanilanUrunler);
            // A null value stores null rather than an empty list; otherwise the chosen results are
            // copied into a new list.
            set => gecerliObje.sluj_lstCokKullanilanUrunler = value?.GenelSonucListesi.ToList();
        }
        /// <summary>
        /// Starts true, so by default the run has no date cut-off and every pre-existing envelope
        /// is left out of the archive.
        /// </summary>
        bool _parDevir_tarihBagimsizSil = true;
        public bool parDevir_tarihBagimsizSil
        {
            get => _parDevir_tarihBagimsizSil;
            set
            {
                _parDevir_tarihBagimsizSil = value;
                OnPropertyChanged(nameof(parDevir_tarihBagimsizSil));
            }
        }
        /// <summary>
        /// Only read when parDevir_tarihBagimsizSil is false; the cut-off becomes the end of the
        /// day before this date.
        /// </summary>
        DateTime _parDevir_buTarihtenOncekileriSil = DateTime.Today;
        public DateTime parDevir_buTarihtenOncekileriSil
        {
            get => _parDevir_buTarihtenOncekileriSil;
            set
            {
                _parDevir_buTarihtenOncekileriSil = value;
                OnPropertyChanged(nameof(parDevir_buTarihtenOncekileriSil));
            }
        }
        /// <summary>
        /// When true, fnDevirYap skips the balance step, so no opening envelopes are generated.
        /// </summary>
        bool _parDevir_fullDeleteAllHerekets;
        public bool parDevir_fullDeleteAllHerekets
        {
            get => _parDevir_fullDeleteAllHerekets;
            set
            {
                _parDevir_fullDeleteAllHerekets = value;
                OnPropertyChanged(nameof(parDevir_fullDeleteAllHerekets));
            }
        }
        /// <summary>
        /// When true, Waka records are added to the types left out of the archive.
        /// </summary>
        bool _parDevir_WakalarySil = true;
        public bool parDevir_WakalarySil
        {
            get => _parDevir_WakalarySil;
            set
            {
                _parDevir_WakalarySil = value;
                OnPropertyChanged(nameof(parDevir_WakalarySil));
            }
        }
        /// <summary>
        /// When true and a cut-off is set, post-cut-off records with status Yalnys do not bring
        /// their envelopes into the kept set.
        /// </summary>
        bool _parDevir_silYanlisFatKasalari = true;
        public bool parDevir_silYanlisFatKasalari
        {
            get => _parDevir_silYanlisFatKasalari;
            set
            {
                _parDevir_silYanlisFatKasalari = value;
                OnPropertyChanged(nameof(parDevir_silYanlisFatKasalari));
            }
        }
        /// <summary>
        /// This flag and parDevir_silAktifGaralamalary decide which GaralamaFaktura records are
        /// dropped by their stored status.
        /// </summary>
        bool _parDevir_silInAktifGaralamalary = true;
        public bool parDevir_silInAktifGaralamalary
        {
            get => _parDevir_silInAktifGaralamalary;
            set
            {
                _parDevir_silInAktifGaralamalary = value;
                OnPropertyChanged(nameof(parDevir_silInAktifGaralamalary));
            }
        }
        bool _parDevir_silAktifGaralamalary;
        public bool parDevir_silAktifGaralamalary
        {
            get => _parDevir_silAktifGaralamalary;
            set
            {
                _parDevir_silAktifGaralamalary = value;
                OnPropertyChanged(nameof(parDevir_silAktifGaralamalary));
            }
        }
        string _sluj_yeniBarkodTereziShablony = OrtElz.BOSH;
        public string sluj_yeniBarkodTereziShablony
        {
            get => _sluj_yeniBarkodTereziShablony;
            set
            {
                _sluj_yeniBarkodTereziShablony = value;
                OnPropertyChanged(nameof(sluj_yeniBarkodTereziShablony));
            }
        }

        /// <summary>
        /// Each pair's Value holds search results whose GenelSonucListesi ids fnDevirYap gathers as
        /// objects to leave out of the archive.
        /// </summary>
        public ObservableCollection<Ikili<neAraniyor, I_Bulunanlar>> oc_DevirdeSil { get; private set; }

        public vmAyarlar_Genel() : base()
        {
            // Edits go to a JSON deep copy, so the cached settings stay unchanged until fnDegistir
            // saves.
            gecerliObje = Kesh.AyarBu.DerinKopyaJson<AyarUmum>();
            oc_DevirdeSil = new ObservableCollection<Ikili<neAraniyor, I_Bulunanlar>>();
        }

        /// <summary>
        /// Returns the envelopes that must be kept for active sale invoices with a closing date
        /// that are still open at the cut-off. It gathers those invoices and their tagged payments,
        /// drops invoices that are wholly outside the cut-off or fully settled inside it, and then
        /// loads the envelopes of what remains.
        /// </summary>
        public static List<y_Zarf> fnCalc(DateTime buTarihSonunaKadarDevirEdilsin, SQLite.SQLiteConnection ses)
        {
            #region hazirlik
            // Degeri turns the enum members into the long values stored in StatusIsAktif and Tipi,
            // which the table filters below compare against.
            long valid = enStatusFatKasa.Dogry.Degeri();
            long sale = enFatTipi.CIKAN_SATILAN.Degeri();
            long payment = enKasIslTipi.giren_Tolegden.Degeri();
            Dictionary<string, Ikili<Fatura, List<KassaHerekedi>>> all_kapatmali_fatlar = new Dictionary<string, Ikili<Fatura, List<KassaHerekedi>>>();
            List<y_Zarf> lst_preserve = new List<y_Zarf>();
            #endregion hazirlik

            #region secme
            // Invoices are keyed by specialCode; Dictionary.Add throws if two collected invoices
            // share the same specialCode.
            ses.Table<Fatura>().Where(uno => uno.StatusIsAktif == valid && uno.Tipi == sale && uno.lastDateToCloseThisTransaction != null).ToList().ForEach(uno =>
            {
                all_kapatmali_fatlar.Add(uno.specialCode, new Ikili<Fatura, List<KassaHerekedi>>(uno, new List<KassaHerekedi>()));
            });

            // A payment is tied to its invoice only through zalsafenTag matching the invoice's
            // specialCode. Payments whose tag matches no collected invoice are skipped.
            ses.Table<KassaHerekedi>().Where(uno => uno.StatusIsAktif == valid && uno.Tipi == payment && uno.zalsafenTag != OrtElz.BOSH)
                .ToList().ForEach(uno =>
                {
                    string keyPotansiyel = uno.zalsafenTag;
                    if (all_kapatmali_fatlar.ContainsKey(keyPotansiyel) == false) return;
                    // The payment is appended to the list held by the matching invoice entry, so
                    // one invoice can gather several payments.
                    _ = all_kapatmali_fatlar[keyPotansiyel].Key; all_kapatmali_fatlar[keyPotansiyel].Value.Add(uno);
                });
            #endregion secme


            #region arayta tarihsiz/mid-transaction olanlari/monthsOut-payUpfront
            // Runs over a copy of the key list, so entries can be removed from the dictionary
            // inside the loop; a return only skips to the next key.
            all_kapatmali_fatlar.Keys.ToList().DerinKopyaJson().DoForEach(special_code =>
            {
                Fatura fat = all_kapatmali_fatlar[special_code].Key;
                List<KassaHerekedi> lst_kasa = all_kapatmali_fatlar[special_code].Value;


                #region fat kasa arasinda tarih-disi olanlar temizleniyor,
                // An invoice dated after the cut-off is dropped when every payment is also after
                // it. All is true on an empty list, so such an invoice with no payments is dropped
                // too.
                if (fat.Tarihi > buTarihSonunaKadarDevirEdilsin)
                {
                    if (lst_kasa.All(uno => uno.Tarihi > buTarihSonunaKadarDevirEdilsin)) { all_kapatmali_fatlar.Remove(special_code); return; }
                }

                // Example: invoice total 100 dated before the cut-off, payments 60 and 40 both on
                // or before it, so it is dropped as settled. If the 40 falls after the cut-off,
                // the invoice stays.
                if (fat.ToplamPara == lst_kasa.Sum(uno => uno.Miktari) && fat.Tarihi <= buTarihSonunaKadarDevirEdilsin)
                {
                    if (lst_kasa.All(uno => uno.Tarihi <= buTarihSonunaKadarDevirEdilsin)) { all_kapatmali_fatlar.Remove(special_code); }
                }
                #endregion fat kasa arasinda tarih-disi olanlar temizleniyor,

            });
            #endregion arayta tarihsiz/mid-transaction olanlari/monthsOut-payUpfront

            // Second pass over the invoices still open at the cut-off; any return below skips only
            // this invoice.
            all_kapatmali_fatlar.Keys.ToList().DerinKopyaJson().DoForEach(special_code =>
            {
                Fatura fat = all_kapatmali_fatlar[special_code].Key;
                // Payments dated after the cut-off are dropped here, because only records on or
                // before the cut-off are rebuilt from these envelopes.
                List<KassaHerekedi> lst_kasa = all_kapatmali_fatlar[special_code].Value
                    .Where(uno => uno.Tarihi <= buTarihSonunaKadarDevirEdilsin).ToList();

                #region 
                y_Zarf zarfUyd = null;
                List<y_Zarf> lst_zrFat_ondanKasa;

                // Only an invoice on or before the cut-off brings its own parent envelope; one
                // after the cut-off contributes only its earlier payments' envelopes.
                if (fat.Tarihi <= buTarihSonunaKadarDevirEdilsin)
                {
                    // A missing parent envelope, or one that no longer holds this invoice, skips
                    // the invoice.
                    y_Zarf? zarf = y_Zarf.fnReadFromLocalDb(ses, fat.sluj_babaZarfId.fnTekObjeListeHalinde()).FirstOrDefault();
                    if (zarf == null) return;

                    Fatura fatUyd = zarf.lst_fatura.FirstOrDefault(uno => uno.Id == fat.Id); if (fatUyd == null) return;
                    // An envelope holding only this invoice is kept as it is; a shared envelope is
                    // cloned down to this single invoice.
                    if (zarf.lst_fatura.Count == 1) { zarfUyd = zarf; }
                    else
                    {
                        // The grouping flags are cleared on the loaded invoice before cloning, so
                        // the clone carries them cleared and both group-order lists are emptied.
                        // The clone gets its Id from clsIDs.fnSet_Id.
                        fatUyd.isGrupParcasi = false;
                        fatUyd.isGruptaIlk = false;
                        y_Zarf zarfUyd_clone = zarf.DerinKopyaJson();
                        zarfUyd_clone.toparFat_sira_must = new List<string>();
                        zarfUyd_clone.toparFat_sira_urun = new List<FaturaKalemi>();
                        zarfUyd_clone.lst_fatura = fatUyd.fnTekObjeListeHalinde(); clsIDs.fnSet_Id(zarfUyd_clone);

                        zarfUyd = zarfUyd_clone;
                    }
                }
                #endregion evvel once mevcut fatkasa,
                #region kasa hkt olanlar <= buTarih olanlar,

                // Payments flagged sluj_isNakitYaParcaOdeme bring no envelope here; the others add
                // their parent envelope Id, and the set removes duplicates.
                HashSet<string> ids_kasa_zarf = new HashSet<string>(); foreach (KassaHerekedi kas in lst_kasa) { if (kas.sluj_isNakitYaParcaOdeme == false) ids_kasa_zarf.Add(kas.sluj_babaZarfId); }
                if (ids_kasa_zarf.isVarElemanBunda())
                {
                    lst_zrFat_ondanKasa = y_Zarf.fnReadFromLocalDb(ses, ids_kasa_zarf.ToList());
                    // The invoice is skipped unless exactly one envelope loads for each collected
                    // Id, none is null and every loaded Id is in the set.
                    if (lst_zrFat_ondanKasa.isYokElemanBunda() || lst_zrFat_ondanKasa.Count() != ids_kasa_zarf.Count) { return; }
                    if (lst_zrFat_ondanKasa.Any(uno => uno == null) || lst_zrFat_ondanKasa.Any(uno => !ids_kasa_zarf.Contains(uno.Id))) { return; }
                }
                else { lst_zrFat_ondanKasa = new List<y_Zarf>(); }

                #endregion kasa hkt olanlar <= buTarih olanlar,

                // An envelope already collected for another open invoice is not added again.
                if (zarfUyd != null && lst_preserve.Any(uno => uno.Id == zarfUyd.Id) == false) lst_preserve.Add(zarfUyd);
                // Payment envelopes are added only if no envelope with the same Id is already in
                // the result.
                if (lst_zrFat_ondanKasa.isVarElemanBunda()) { lst_preserve.AddRange(lst_zrFat_ondanKasa.Where(zr => lst_preserve.Any(uno => uno.Id == zr.Id) == false).ToList()); }
            });
            // The result can hold both original envelopes and single-invoice clones with their own
            // Ids.
            return lst_preserve;
        }
        public override async Task onIdSecilince(string _id)
        {
            // Reads a copy from Kesh by Id; onObjeSecilince then deep-copies it again into
            // gecerliObje.
            await onObjeSecilince(Kesh.Get.Kopyasi<AyarUmum>(_id));
        }

        public override async Task onObjeSecilince(_TemelObje_02_Id obj)
        {
            // Objects of any other type are ignored and gecerliObje keeps its value.
            if (obj is not AyarUmum) return; AyarUmum ayar = obj as AyarUmum;
            gecerliObje = ayar.DerinKopyaJson();
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            // Only EKD_Degistir is handled; every other command does nothing.
            if (hangiKomut == enKomutIslet.EKD_Degistir) { await fnDegistir(); }
        }
        async Task fnDegistir()
        {
            // Nothing is saved in preview mode.
            if (isPreviewMode == true) return;
            // An empty scale-barcode list gets the default template before saving, so the stored
            // settings always hold at least one entry.
            if (gecerliObje.ocTeraziBarkodlari.isYokElemanBunda())
            {
                gecerliObje.ocTeraziBarkodlari.Add(OrtElz.Baska.defaultBarkodluTeraziShablonu);
            }

            _IslemSonucu snc = await Isl_Ortak.Degistir(enAppPart.Sazlayys_Global, gecerliObje, true);
            // The save result goes to HataBelirsiz.DmlResultOf_Degistir before the halt check
            // below.
            HataBelirsiz.DmlResultOf_Degistir(gecerliObje, snc);

            // Only a result that does not halt processing reloads the saved settings by Id, so the
            // editor then shows the stored state.
            if (await snc.isHaltProcessingNeeded(true) == false)
            {
                await onIdSecilince(gecerliObje.Id);
            }
        }

        /// <summary>
        /// Runs the whole archive build: checks, cut-off, kept envelopes, balance envelopes, then
        /// the zip written to dosya_adi.
        /// </summary>
        public static async Task fnDevirYap(vmAyarlar_Genel parBu, lantafenStorageItem dosya_adi)
        {
            if (parBu.isPreviewMode == true) return;

            // A wait window is started here and started again with a message once the license
            // check passes.
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

            #region lisansKontrol
            // A failed license check shows the license message and ends the run before any
            // database work.
            if ((await Isl_Ortak.Lisans.fnKontrolEtLisansi(true)).IsFailure)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.common_error_licenseKeyIsNotFoundKeyIsMandatoryForThisOperation).isHaltProcessingNeeded(true);
                return;
            }
            #endregion lisansKontrol


            #region kontrol tarih
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(Dil.klYazi.ToYazi(enYazilar.carryBalancesForward_nowDeletingTransactions));

            string cevapYok = Dil.klYazi.ToYazi(enYazilar.carryBalancesForward_noTransactionsWereFoundForDeleting);

            HashSet<string> _lst_zarf_idler_to_preserve = new HashSet<string>();

            #region tarih
            // With no cut-off, MaxValue stands for "all records". Example: chosen date the 10th
            // with the date option on gives the 9th passed through toTarihSon.
            DateTime buTarihSonunaKadarDevirEdilsin = DateTime.MaxValue;
            if (parBu.parDevir_tarihBagimsizSil == false) buTarihSonunaKadarDevirEdilsin = parBu.parDevir_buTarihtenOncekileriSil.AddDays(-1).toTarihSon();
            if (buTarihSonunaKadarDevirEdilsin.isMaxOrMinDateTime() == false) buTarihSonunaKadarDevirEdilsin = buTarihSonunaKadarDevirEdilsin.toTarihSon();


            // A dated run is refused when Terminal.sluj_isVarBunaYasakObje is true; an undated run
            // is still allowed.
            if (buTarihSonunaKadarDevirEdilsin.isMaxOrMinDateTime() == false && Terminal.sluj_isVarBunaYasakObje == true)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.carryBalancesForward_partialDeletingCanNotBeDoneIfThereIsForbiddenWarehouseBookCustomerSkuForThisUser).isHaltProcessingNeeded(true);
                return;
            }
            #endregion tarih

            HashSet<string> _hs_remove_ifPossible = new HashSet<string>();
            // Every id from every search result in oc_DevirdeSil goes into one set, so duplicates
            // collapse.
            parBu.oc_DevirdeSil.DoForEach(grk => grk.Value.GenelSonucListesi.ForEach(tek => _hs_remove_ifPossible.Add(tek)));

            #region herkes kendi terminalini hatirlasin surekli,
            // The current terminal is captured once and handed to each generator of new envelopes.
            Terminal ulanyjy = OrtElz.terminalCur;
            #endregion herkes kendi terminalini hatirlasin surekli,
            #endregion kontrol tarih
            // One connection serves fnCalc, the balance step and the nested writer. The writer
            // runs inside this using block, so the connection is still open while the archive is
            // written.
            using (SQLite.SQLiteConnection sesUzun = YerliDb.verBag())
            {

                #region buTarihSonrasi bunu yapar
                #region dizimler
                List<y_Zarf> lst_preserve_kapatmatarihli_fatkasa = new List<y_Zarf>();

                List<y_Zarf> lst_Fatura_Girisler = new List<y_Zarf>(), lst_Fatura_DepolararasiVeCykdajy = new List<y_Zarf>();
                List<y_Zarf> lst_Kasa_BasdakyYagdaylar = new List<y_Zarf>(), lst_Kasa_DefterdekiParalar = new List<y_Zarf>();
                #endregion dizimler

                var qf = sesUzun.Table<Fatura>(); var qk = sesUzun.Table<KassaHerekedi>();
                // With no invoices and no cash records at all, the "nothing to delete" message is
                // shown and the run ends.
                if (qf.FirstOrDefault() == null && qk.FirstOrDefault() == null)
                {
                    await _IslemSonucu.fnCiktiHata(cevapYok).isHaltProcessingNeeded(true);
                    return;
                }

                if (buTarihSonunaKadarDevirEdilsin.isMaxOrMinDateTime() == false)
                {
                    // A dated run also stops when no invoice or cash record falls on or before the
                    // cut-off.
                    if (qf.Where(bir => bir.Tarihi <= buTarihSonunaKadarDevirEdilsin).FirstOrDefault() == null &&
                        qk.Where(bir => bir.Tarihi <= buTarihSonunaKadarDevirEdilsin).FirstOrDefault() == null)
                    {
                        await _IslemSonucu.fnCiktiHata(cevapYok).isHaltProcessingNeeded(true);
                        return;
                    }

                    // From here the two queries cover only records after the cut-off; their parent
                    // envelope Ids become the set of envelopes kept as they are.
                    qf = qf.Where(bir => bir.Tarihi > buTarihSonunaKadarDevirEdilsin);
                    qk = qk.Where(bir => bir.Tarihi > buTarihSonunaKadarDevirEdilsin);

                    if (parBu.parDevir_silYanlisFatKasalari == true)
                    {
                        long _statusYanlis = enStatusFatKasa.Yalnys.Degeri();
                        qf = qf.Where(bir => bir.StatusIsAktif != _statusYanlis);
                        qk = qk.Where(bir => bir.StatusIsAktif != _statusYanlis);
                    }


                    // Query_BabaZarfId_fat_dan and Query_BabaZarfId_kasa_dan return parent
                    // envelope Ids in the Yazi field of each row.
                    List<UtilsTorrizo.IdToString<long>> lstFatOn = qf.Query_BabaZarfId_fat_dan().ExecuteQuery<UtilsTorrizo.IdToString<long>>();
                    List<UtilsTorrizo.IdToString<long>> lstKasaOn = qk.Query_BabaZarfId_kasa_dan().ExecuteQuery<UtilsTorrizo.IdToString<long>>();

                    lstFatOn.ForEach(uno => _lst_zarf_idler_to_preserve.Add(uno.Yazi));
                    lstKasaOn.ForEach(uno => _lst_zarf_idler_to_preserve.Add(uno.Yazi));

                    // Open invoices with a closing date are gathered only in a dated run; an
                    // undated run keeps none of them.
                    lst_preserve_kapatmatarihli_fatkasa = fnCalc(buTarihSonunaKadarDevirEdilsin, sesUzun);
                }

                #region ostatokUrunStok+GirisFatTellajyofyTaray -fill-farkyndan- niüwkem her bri ucin fatkas para,
                // Balances are skipped entirely when every transaction is to be deleted; the four
                // generated lists then stay empty.
                if (parBu.parDevir_fullDeleteAllHerekets == false)
                {
                    Dictionary<string, _rprUrun_OstatokStukda> _dic_UrunOstatoklar = new Dictionary<string, _rprUrun_OstatokStukda>();
                    Dictionary<string, _rprMust_Kop> _dic_MustOstatoklar = new Dictionary<string, _rprMust_Kop>();
                    Dictionary<string, decimal> _dic_ParaOstatoklar = new Dictionary<string, decimal>();

                    // Offsets the money and customer balances for a kept cash record. As a local
                    // function it reads the dictionary variables at call time, so it works on the
                    // dictionaries assigned further down, and it is only called after them.
                    void fnOstatokDuzelt(KassaHerekedi tx)
                    {
                        if (_dic_ParaOstatoklar.ContainsKey(tx.id_defter1) == false) _dic_ParaOstatoklar.Add(tx.id_defter1, 0);
                        if (_dic_MustOstatoklar.ContainsKey(tx.id_must1) == false) _dic_MustOstatoklar.Add(tx.id_must1, new _rprMust_Kop(tx.id_must1));

                        // Example: a payment of 50 into book B from customer C lowers B's balance
                        // by 50 and passes -50 for C on book B. An expense raises the book
                        // balance; any other type only makes sure both entries exist.
                        if (tx.Tipi == enKasIslTipi.giren_Tolegden.Degeri())
                        {
                            _dic_ParaOstatoklar[tx.id_defter1] -= tx.Miktari;
                            OrtRpr._fnDegistir_Durum_Musterinin(_dic_MustOstatoklar, tx.id_must1, tx.id_defter1, -1 * tx.Miktari);
                            return;
                        }
                        if (tx.Tipi == enKasIslTipi.cikan_Cykdajy.Degeri()) _dic_ParaOstatoklar[tx.id_defter1] += tx.Miktari;
                    }

                    // With no kept open invoices, stock is computed straight from the movements up
                    // to the cut-off.
                    if (lst_preserve_kapatmatarihli_fatkasa.isYokElemanBunda())
                    {
                        _dic_UrunOstatoklar = await Task.Run(() => _rprUrun_OstatokStukda.fnHesapla_With_Harekets(buTarihSonunaKadarDevirEdilsin, true));
                    }
                    else
                    {
                        // Otherwise stock is first computed without movements, then each kept
                        // invoice line's base-unit quantity is added back to the line's warehouse
                        // id_depo1. This offsets these invoices, which are written back as they
                        // are, and the result seeds the movement-based computation below.
                        Dictionary<string, _rprUrun_OstatokStukda> ostatok_urun = _rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(buTarihSonunaKadarDevirEdilsin, true);
                        foreach (y_Zarf tek in lst_preserve_kapatmatarihli_fatkasa)
                        {
                            if (tek.lst_fatura.isYokElemanBunda()) continue;
                            foreach (Fatura tekFat in tek.lst_fatura)
                            {
                                foreach (FaturaKalemi tekKalem in tekFat.lstKalems)
                                {
                                    if (ostatok_urun.ContainsKey(tekKalem.Id_Urun) == false)
                                    {
                                        ostatok_urun.Add(tekKalem.Id_Urun, new _rprUrun_OstatokStukda(tekKalem.Id_Urun));
                                    }

                                    OrtRpr._fnDegistir_Durum_Deponun(ostatok_urun, tekKalem.Id_Urun, tekFat.id_depo1, tekKalem.esasOlc_SayisiToplam);
                                }
                            }
                        }
                        // The seeded dictionary is passed as the last argument, so the movements
                        // are applied on top of the added-back quantities.
                        ostatok_urun = await Task.Run(() => _rprUrun_OstatokStukda.fnHesapla_With_Harekets(buTarihSonunaKadarDevirEdilsin, true, null, null, ostatok_urun));
                        _dic_UrunOstatoklar = ostatok_urun;
                    }
                    // Customer and book balances replace the dictionaries created above, so
                    // earlier contents are not carried over.
                    _dic_MustOstatoklar = await Task.Run(() => _rprMust_Kop.fnHesapla_Sin_Harekets(new _rprMust_Kop._rprMust_Kop_HesaplaParams() { buTarihSonunda = buTarihSonunaKadarDevirEdilsin, isGenelHesabiEtklimeyenlerHesaplansin = true }));
                    _dic_ParaOstatoklar = await Task.Run(() => _rpr_DepderinYagdayy.fnHesapla(buTarihSonunaKadarDevirEdilsin, OrtElz.CouchNoId).fnGetTag<Dictionary<string, decimal>>());

                    // Cash records kept with open invoices are offset: each invoice's
                    // nakitYaParcaOdeme, when present, and each cash record in the envelope.
                    if (lst_preserve_kapatmatarihli_fatkasa.isVarElemanBunda())
                    {
                        foreach (y_Zarf tek in lst_preserve_kapatmatarihli_fatkasa)
                        {
                            if (tek.lst_fatura.isVarElemanBunda())
                            {
                                foreach (Fatura fat_bir in tek.lst_fatura)
                                {
                                    if (fat_bir.nakitYaParcaOdeme != null) { fnOstatokDuzelt(fat_bir.nakitYaParcaOdeme); }
                                }
                            }
                            if (tek.lst_kasa.isVarElemanBunda())
                            {
                                foreach (KassaHerekedi tekKasa in tek.lst_kasa)
                                {
                                    fnOstatokDuzelt(tekKasa);
                                }
                            }
                        }
                    }

                    // A product is dropped only when its total and every per-warehouse balance are
                    // zero; a nonzero balance anywhere keeps it.
                    _dic_UrunOstatoklar.Keys.ToList().DoForEach(idUrunBir =>
                    {
                        _rprUrun_OstatokStukda ustfat = _dic_UrunOstatoklar[idUrunBir];
                        if (ustfat.jemiAmbarlarda != 0 || ustfat.dcAyriStoklarda.Values.Any(tekOstatok => tekOstatok != 0) == true) return;
                        _dic_UrunOstatoklar.Remove(idUrunBir);
                    });
                    // Books with a zero balance get no opening entry.
                    _dic_ParaOstatoklar.Keys.ToList().DoForEach(idDefterBir =>
                    {
                        if (_dic_ParaOstatoklar[idDefterBir] != 0) return;
                        _dic_ParaOstatoklar.Remove(idDefterBir);
                    });

                    // Opening envelopes are built from the trimmed balances: incoming invoices for
                    // stock, inter-warehouse and outgoing invoices, and book amounts.
                    lst_Fatura_Girisler = await Task.Run(() => _rprUrun_OstatokStukda._fnDevirIcin_OlusturPrihodFaturalari(sesUzun, _dic_UrunOstatoklar));
                    lst_Fatura_DepolararasiVeCykdajy = await Task.Run(() => _rprUrun_OstatokStukda._fnDevirIcin_OlusturuDepolariDenlemekFaturalari(_dic_UrunOstatoklar, ulanyjy));
                    lst_Kasa_DefterdekiParalar = await Task.Run(() => _rprUrun_OstatokStukda._fnDevirIcin_OlusturParaMayaGoyumlarini(_dic_ParaOstatoklar, ulanyjy));

                    #region musterileriOsguripParaisimdaGtr tashivya,
                    // Each generated incoming invoice with a positive total subtracts that total
                    // from its customer on its book, so the customer balance is not counted twice
                    // once the invoice is written.
                    foreach (y_Zarf zrFat_var in lst_Fatura_Girisler)
                    {
                        foreach (Fatura fat_var in zrFat_var.lst_fatura)
                        {
                            if (fat_var.ToplamPara > 0) { OrtRpr._fnDegistir_Durum_Musterinin(_dic_MustOstatoklar, fat_var.id_must1, fat_var.id_defter, -1 * fat_var.ToplamPara); continue; }
                        }
                    }
                    #endregion musterileriOsguripParaisimdaGtr tashivya,

                    // Customers are dropped only after that offset, when every book balance for
                    // them is zero.
                    _dic_MustOstatoklar.Keys.ToList().DoForEach(idKagBir =>
                    {
                        if (_dic_MustOstatoklar[idKagBir].dicDurumu.Values.Any(tekOstatok => tekOstatok != 0) == true) return;
                        _dic_MustOstatoklar.Remove(idKagBir);
                    });
                    lst_Kasa_BasdakyYagdaylar = await Task.Run(() => _rprUrun_OstatokStukda._fnDevirIcin_OlusturKasaBasdakyYagdaylaryny(_dic_MustOstatoklar, ulanyjy));
                }
                #endregion ostatokUrunStok+GirisFatTellajyofyTaray -fill-farkyndan- niüwkem her bri ucin fatkas para,

                // Objects still referenced by any kept or generated envelope are taken out of the
                // removal set, so the archive never loses something it still uses.
                if (_hs_remove_ifPossible.isVarElemanBunda())
                {
                    // The kept envelopes are loaded again here only to read their references.
                    if (_lst_zarf_idler_to_preserve.isVarElemanBunda()) y_Zarf.fnReadFromLocalDb(sesUzun, _lst_zarf_idler_to_preserve).ForEach(tek => DevirIcin_RemoveInUseObjeleri(tek, _hs_remove_ifPossible));
                    if (lst_preserve_kapatmatarihli_fatkasa.isVarElemanBunda()) lst_preserve_kapatmatarihli_fatkasa.ForEach(tek => DevirIcin_RemoveInUseObjeleri(tek, _hs_remove_ifPossible));

                    lst_Fatura_Girisler.ForEach(tek => DevirIcin_RemoveInUseObjeleri(tek, _hs_remove_ifPossible));
                    lst_Fatura_DepolararasiVeCykdajy.ForEach(tek => DevirIcin_RemoveInUseObjeleri(tek, _hs_remove_ifPossible));
                    lst_Kasa_BasdakyYagdaylar.ForEach(tek => DevirIcin_RemoveInUseObjeleri(tek, _hs_remove_ifPossible));
                    lst_Kasa_DefterdekiParalar.ForEach(tek => DevirIcin_RemoveInUseObjeleri(tek, _hs_remove_ifPossible));

                    // These fixed system ids are never removed, whatever the user chose.
                    _hs_remove_ifPossible.Remove(OrtElz.IdSluj.Depo);
                    _hs_remove_ifPossible.Remove(OrtElz.IdSluj.Defter);
                    _hs_remove_ifPossible.Remove(OrtElz.IdSluj.Olcu);
                    _hs_remove_ifPossible.Remove(OrtElz.IdSluj.Kontragent);
                    _hs_remove_ifPossible.Remove(OrtElz.IdSluj.Terminal);
                }
                #endregion buTarihSonrasi bunu yapar

                #region yaz dosyaya
                // The archive is written on a background task; a halting result shows its message
                // instead of the success box.
                _IslemSonucu snc = await Task.Run(() => fnCalcYazDosyaya(dosya_adi));


                if ((await snc.isHaltProcessingNeeded(true)) == false)
                {
                    await OrtElz.OnZalsafenPlatform.MsgBox_Basit(Dil.klYazi.ToYazi(enYazilar.carryBalancesForward_backupWasSavedSuccessfully));
                }
                #endregion

                // Writes the zip entries in a fixed order: stored records, kept envelopes,
                // generated incoming invoices, other generated envelopes, then the info entry. Any
                // exception becomes a failure result carrying the exception message.
                async Task<_IslemSonucu> fnCalcYazDosyaya(lantafenStorageItem dosya_adi)
                {

                    try
                    {
                        #region yaz dosya
                        using (System.IO.Stream akis = await dosya_adi.OpenWriteAsync())
                        {
                            // The archive is created with leaveOpen set to true, so the stream
                            // stays usable for the flush below after the archive closes.
                            using (ZipArchive arjyv = new ZipArchive(akis, ZipArchiveMode.Create, true))
                            {
                                // Numbers every JSON entry across all sections, so entry names
                                // never repeat. Example: 7 becomes "000007" followed by
                                // OrtElz.EXTEN_JSON.
                                int sayac = 1;
                                {
                                    #region diger normal hersey

                                    List<string> tipler_esgecilecek = new List<string>();

                                    // Envelopes are left out of the bulk copy, so an envelope
                                    // reaches the archive only through the kept and generated
                                    // sections below.
                                    tipler_esgecilecek.Add(BazDbInfo.verEntityInfo<y_Zarf>().CloudType);
                                    tipler_esgecilecek.Add(BazDbInfo.verEntityInfo<BuyrukUrunuHazirla>().CloudType);
                                    tipler_esgecilecek.Add(BazDbInfo.verEntityInfo<zLegacy_Takibat_LogGirisCikisPrograma>().CloudType);
                                    tipler_esgecilecek.Add(BazDbInfo.verEntityInfo<zLegacy_yCustomExport_Urun>().CloudType);
                                    if (parBu.parDevir_WakalarySil == true)
                                    {
                                        tipler_esgecilecek.Add(BazDbInfo.verEntityInfo<Waka>().CloudType);
                                    }

                                    var qc = sesUzun.Table<YerliDb.CouchdbObjeKayitli>();

                                    List<YerliDb.CouchdbObjeKayitli> lstYaz = qc.Where(bir => tipler_esgecilecek.Contains(bir.tip_ana) == false).ToList();
                                    // A stored record stays unless its id is in the removal set;
                                    // system ids stay even when they are in it.
                                    lstYaz = lstYaz.Where(bir => _hs_remove_ifPossible.Contains(bir.IdInCouchDb) == false || OrtElz.isSlujId(bir.IdInCouchDb)).ToList();

                                    bool _silAktifGaralamalar = parBu.parDevir_silAktifGaralamalary;
                                    bool _silInAktifGaralamalar = parBu.parDevir_silInAktifGaralamalary;

                                    // GaralamaFaktura records are checked by stored status: active
                                    // ones drop when the active flag is set, all others when the
                                    // inactive flag is set.
                                    if (_silAktifGaralamalar || _silInAktifGaralamalar)
                                    {
                                        string tip_garalama = BazDbInfo.verEntityInfo<GaralamaFaktura>().CloudType;
                                        foreach (YerliDb.CouchdbObjeKayitli tekGaralama in lstYaz.Where(bir => bir.tip_ana == tip_garalama).ToList())
                                        {
                                            bool tekStatusAktif = tekGaralama.statusIsAktif == enObjeStatusu.Aktif.Degeri();
                                            if (_silAktifGaralamalar && tekStatusAktif || _silInAktifGaralamalar && tekStatusAktif == false) lstYaz.Remove(tekGaralama);
                                        }
                                    }



                                    // Stored JSON is written in chunks of up to 999 records, one
                                    // entry per chunk.
                                    foreach (List<YerliDb.CouchdbObjeKayitli> tekParca in lstYaz.DoPartition(999))
                                    {
                                        string tekAdi = sayac.ToString().PadLeft(6, '0') + OrtElz.EXTEN_JSON;
                                        string hepsi_bashyyolVerguluyyol = OrtElz.fnSeriToJsonList(tekParca.Select(bir => bir.json_obje));
                                        Helper_Zip.Ekle_Arhiwe(tekAdi, arjyv, hepsi_bashyyolVerguluyyol);
                                        sayac++;
                                    }
                                    #endregion
                                }

                                #region galanlar hic ketmesin
                                // The preserved open-invoice envelopes and the post-cut-off
                                // envelopes are written whenever either of them exists.
                                if (_lst_zarf_idler_to_preserve.isVarElemanBunda() || lst_preserve_kapatmatarihli_fatkasa.isVarElemanBunda())
                                {
                                    // Kept open-invoice envelopes are serialized from memory, so
                                    // single-invoice clones are written with their own Ids.
                                    if (lst_preserve_kapatmatarihli_fatkasa.isVarElemanBunda())
                                    {
                                        foreach (List<y_Zarf> tekParcaFs in lst_preserve_kapatmatarihli_fatkasa.DoPartition(300))
                                        {
                                            string tekAdi = sayac.ToString().PadLeft(6, '0') + OrtElz.EXTEN_JSON;
                                            string hepsi_bashyyolVerguluyyol = OrtElz.fnSeriToJsonList(tekParcaFs.Select(bir => bir.JsonSerialize()));
                                            Helper_Zip.Ekle_Arhiwe(tekAdi, arjyv, hepsi_bashyyolVerguluyyol);
                                            sayac++;
                                        }
                                    }

                                    // Post-cut-off envelopes are written from their stored JSON,
                                    // up to 300 Ids per entry.
                                    foreach (List<string> tekParca in _lst_zarf_idler_to_preserve.DoPartition(300))
                                    {
                                        var qc = sesUzun.Table<YerliDb.CouchdbObjeKayitli>();
                                        List<YerliDb.CouchdbObjeKayitli> lstYaz = qc.Where(bir => tekParca.Contains(bir.IdInCouchDb)).ToList();
                                        string tekAdi_ = sayac.ToString().PadLeft(6, '0') + OrtElz.EXTEN_JSON;
                                        string hepsi_bashyyolVerguluyyol_ = OrtElz.fnSeriToJsonList(lstYaz.Select(bir => bir.json_obje));
                                        Helper_Zip.Ekle_Arhiwe(tekAdi_, arjyv, hepsi_bashyyolVerguluyyol_);
                                        sayac++;
                                    }
                                }
                                #endregion galanlar hic ketmesin
                                #region yeni yaz ekle dokumunen revizyonlu olanlardan
                                // Generated incoming invoices are written as built, without the
                                // revision and date step below.
                                if (lst_Fatura_Girisler.isVarElemanBunda())
                                {
                                    foreach (List<y_Zarf> parca in lst_Fatura_Girisler.DoPartition(300))
                                    {
                                        Helper_Zip.Ekle_Arhiwe(sayac.ToString().PadLeft(6, '0') + OrtElz.EXTEN_JSON,
                                              arjyv, parca.JsonSerialize());
                                        sayac++;
                                    }
                                }

                                {
                                    // With no cut-off, the default MinValue leaves dates alone;
                                    // otherwise generated records are dated one minute after the
                                    // cut-off, so they come after every deleted record.
                                    DateTime buraya_kadar = DateTimeOffset.MinValue.UtcDateTime;
                                    if (buTarihSonunaKadarDevirEdilsin.isMaxOrMinDateTime() == false) buraya_kadar = buTarihSonunaKadarDevirEdilsin.AddMinutes(1);

                                    List<y_Zarf> lst_var = new List<y_Zarf>(); lst_var.AddRange(lst_Fatura_DepolararasiVeCykdajy);
                                    lst_var.AddRange(lst_Kasa_BasdakyYagdaylar);
                                    lst_var.AddRange(lst_Kasa_DefterdekiParalar);

                                    if (lst_var.isVarElemanBunda())
                                    {
                                        lst_var.ForEach(tek =>
                                        {
                                            EntityInfo._Atamalar_UytgemeInfo(tek);
                                            // The revision is cleared before the new one is
                                            // computed from the envelope's JSON, so the old value
                                            // does not feed into it.
                                            tek.dokuman_rev = OrtElz.BOSH; tek.dokuman_rev = OrtElz.clsRevNode.fnRevId_Generate(JObject.Parse(tek.JsonSerialize()));
                                            // In a dated run the envelope's change date and every
                                            // invoice and cash record date are set to that same
                                            // moment.
                                            if (buraya_kadar.isMaxOrMinDateTime() == false)
                                            {
                                                tek.uytgeme_tarih = buraya_kadar;

                                                if (tek.lst_fatura.isVarElemanBunda())
                                                {
                                                    tek.lst_fatura.ForEach(fat_bir => fat_bir.Tarihi = buraya_kadar);
                                                }
                                                if (tek.lst_kasa.isVarElemanBunda())
                                                {
                                                    tek.lst_kasa.ForEach(kasa_bir => kasa_bir.Tarihi = buraya_kadar);
                                                }
                                            }
                                        });

                                        foreach (List<y_Zarf> parca in lst_var.DoPartition(300))
                                        {
                                            Helper_Zip.Ekle_Arhiwe(sayac.ToString().PadLeft(6, '0') + OrtElz.EXTEN_JSON,
                                                arjyv, parca.JsonSerialize());
                                            sayac++;
                                        }
                                    }
                                }
                                #endregion ekle dokumunen revizyonlu olanlardan

                                #region info
                                // The info entry is written last, holding Kesh.nfoDbUniqueId.
                                Helper_Zip.Ekle_Arhiwe(OrtElz.filename_infoOnemli, arjyv,
                                               Kesh.nfoDbUniqueId.JsonSerialize(false));
                                #endregion
                            }
                            akis.Flush(); akis.Dispose();
                        }
                        #endregion yaz dosya
                    }
                    catch (Exception hata) { return _IslemSonucu.fnCiktiHata(Dil.klYazi.ToYazi(enYazilar.carryBalancesForward_backupFailedToBeSaved) + OrtElz.NEWLINE_DOUBLE + hata.Message); }

                    // Reached only when every write finished without an exception.
                    return _IslemSonucu.verOlumluCevap();
                }
            } //sesUzun
        }

        /// <summary>
        /// Removes from the requested set every id the envelope still uses: its terminal, and the
        /// customers, warehouses and books its invoices and cash records refer to, plus each flow's
        /// product.
        /// </summary>
        static void DevirIcin_RemoveInUseObjeleri(y_Zarf bundan, HashSet<string> hs_removeRequested)
        {
            // clsParseDiffZarf.fnAfterJsonParse runs first; the sluj_fatlar, sluj_akislar and
            // sluj_kasalar lists read below come after it.
            clsParseDiffZarf.fnAfterJsonParse(bundan);
            hs_removeRequested.Remove(bundan.ypn_terminal);
            bundan.sluj_fatlar.ForEach(fatBir =>
            {
                descFatura descfat = fatBir.Tipi.fnDescFat();
                // The type descriptor decides which invoice fields count; a null descriptor member
                // means that field is not used by this invoice type.
                if (descfat.musteri != null) hs_removeRequested.Remove(fatBir.id_must1);
                // id_must2 is removed for every invoice type, without a descriptor check.
                hs_removeRequested.Remove(fatBir.id_must2);
                if (descfat.depoDan != null) hs_removeRequested.Remove(fatBir.id_depo1);
                if (descfat.depoYa != null) hs_removeRequested.Remove(fatBir.id_depo2);
                if (descfat.hesap != null) hs_removeRequested.Remove(fatBir.id_defter);

            });

            bundan.sluj_akislar.ForEach(akisBir =>
            {
                hs_removeRequested.Remove(akisBir.UrunId);
            });

            bundan.sluj_kasalar.ForEach(kasaBir =>
            {
                // Cash records follow the same rule: each customer or book id is removed only when
                // its descriptor member is set.
                descKasaIslemi descKasa = kasaBir.Tipi.fnDescKasa();
                if (descKasa.musteriDen != null) { hs_removeRequested.Remove(kasaBir.id_must1); }
                if (descKasa.musteriYe != null) { hs_removeRequested.Remove(kasaBir.id_must2); }

                if (descKasa.hesapDan != null) { hs_removeRequested.Remove(kasaBir.id_defter1); }
                if (descKasa.hesabA != null) { hs_removeRequested.Remove(kasaBir.id_defter2); }
            });
        }

        /// <summary>
        /// Returns Markdown help text describing the three endpoints of the file upload API: the
        /// about page, reading a file by name, and posting a file with Basic Authentication as
        /// form-data under the fileToUpload key.
        /// </summary>
        public static string fnGetMarkupHelpAboutFileUpload()
        {
            StringBuilder sb = new StringBuilder();


            sb.EkleYazi("### " + OrtElz.APP_NAME + " File/Document upload").BoshSatirEkle()
                .BoshSatirEkle().EkleYazi("* Prepend all the paths below with the base url").BoshSatirEkle()
                .EkleYazi("* Base url can be something like `http://127.0.0.1:5078`").BoshSatirEkle()
                .EkleYazi("#### [GET] /about").BoshSatirEkle()
                .EkleYazi("* About the provided API").BoshSatirEkle()
              ;

            sb.EkleYazi("#### [GET] /upload/`<filename>`").BoshSatirEkle()
                .EkleYazi("* Return the file with this name").BoshSatirEkle()
              ;

            sb.EkleYazi("#### POST /upload").BoshSatirEkle()
                .EkleYazi("* Upload file/document to the server").BoshSatirEkle()
                .EkleYazi("* Request should have the Basic Authentication (user name / password)").BoshSatirEkle()
                .EkleYazi("* Body of the request should have `fileToUpload` KEY with file VALUE").BoshSatirEkle()
                .EkleYazi("* Body content type is `form-data`").BoshSatirEkle()
              ;
            return sb.ToString();
        }
    }
}
