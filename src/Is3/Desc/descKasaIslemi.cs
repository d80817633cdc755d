/*
 * Describes one cash transaction type and the rules for it. The constructor decides which of two
 * book slots and two customer slots the type uses, whether each is required and how each balance
 * moves, then picks the text keys for the type. Static lists sort every type value by how one slot
 * is affected. They are built on first read from the description GiveDescription.fnDescKasa
 * returns for each type, and are kept after that. Instance methods use the same slot descriptions
 * to check a KassaHerekedi record, after first resetting the ids of slots the type does not use,
 * and to build help text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Is3.Islemler;
using Obnero.Ortak;
using Is3.Dil;
using Is3.Tipler;

namespace Is3.Desc
{
    /// <summary>
    /// Set up once in the constructor and read-only afterward. A null slot means the type does not
    /// use it, and validation, help text, effects and fnSanitize all rely on that null.
    /// </summary>
    public class descKasaIslemi
    {
        /// <summary>
        /// Text keys for the type's full name, short name and tutorial sample. They start as
        /// other_category_qstMarksUnknown and are replaced by the second switch in the constructor.
        /// </summary>
        public enYazilar NAME { get; private set; }
        public enYazilar NAME_SHORT { get; private set; }
        public enYazilar Tutorial_Sample_Itself { get; private set; }
        public enYazilar Tutorial_Sample_Note { get; private set; }

        /// <summary>
        /// hesapDan and hesabA are the first and second book slots, and musteriDen and musteriYe
        /// are the first and second customer slots. Each non-null value gives whether the field is
        /// required (FieldGerekliligi) and how its balance changes (NasilEtkileniyor).
        /// </summary>
        public EntityDescription hesapDan { get; private set; }
        public EntityDescription hesabA { get; private set; }
        public EntityDescription musteriDen { get; private set; }
        public EntityDescription musteriYe { get; private set; }

        public enKasIslTipi IslemTipi { get; private set; }
        /// <summary>
        /// The constructor sets inbound for the giren_ types and outbound for the cikan_ types.
        /// Every other type keeps none.
        /// </summary>
        public enDirection MoneyFlowDirection { get; private set; }

        /// <summary>
        /// The constructor sets IsOlusturulabilenTip to false and IsHepsiTipi to true together, and
        /// only for the grouping types. Those types use no slots and list their member type values
        /// in lstIcindekiTipler, which stays null for every other type.
        /// </summary>
        public bool IsOlusturulabilenTip { get; private set; }
        public bool IsHepsiTipi { get; private set; }
        public List<long> lstIcindekiTipler { get; private set; }


        #region "tipSon_Hesapla"

        #region "static - normal tipliler"
        /// <summary>
        /// Null until tipler_Hepsi is first read, then holds every enKasIslTipi value as a long.
        /// </summary>
        private static ReadOnlyCollection<long> _tipler_Hepsi;
        public static ReadOnlyCollection<long> tipler_Hepsi
        {
            get
            {
                // Built only on the first read. Later reads return the same collection.
                if (_tipler_Hepsi == null)
                {
                    var lstSonuc = new List<long>();

                    foreach (var zrf in System.Enum.GetValues<enKasIslTipi>())
                    {
                        // Each enum member goes through YrdStrFormat.Degeri, so the list holds the
                        // values that function gives.
                        lstSonuc.Add(YrdStrFormat.Degeri(zrf));
                    }
                    // Sorted ascending so the order depends on the values, not on how the enum is
                    // declared. The filtered lists built from this one keep the same order.
                    lstSonuc.Sort();

                    _tipler_Hepsi = new ReadOnlyCollection<long>(lstSonuc);
                }

                return _tipler_Hepsi;
            }
        }

        private static ReadOnlyCollection<long> _tipler_Olusturulabilen;
        /// <summary>
        /// The types that can be created: every value in tipler_Hepsi whose description has
        /// IsOlusturulabilenTip set. For example, cikan_Basga is included and cikan_Hepsi is left
        /// out.
        /// </summary>
        public static ReadOnlyCollection<long> tipler_Olusturulabilen
        {
            get
            {
                if (_tipler_Olusturulabilen == null)
                {
                    var lstSonuc = new List<long>();

                    // Builds a description for each type, so the first read runs the constructor
                    // once per enum member.
                    foreach (long tip in tipler_Hepsi)
                    {
                        var desc = GiveDescription.fnDescKasa((enKasIslTipi)tip);
                        if (desc.IsOlusturulabilenTip == true)
                        {
                            lstSonuc.Add(YrdStrFormat.Degeri(tip));
                        }
                    }

                    // Kept so later reads skip the filtering.
                    _tipler_Olusturulabilen = new ReadOnlyCollection<long>(lstSonuc);
                }

                return _tipler_Olusturulabilen;
            }
        }

        /// <summary>
        /// Shared lazy builder for the effect-based lists. It fills the caller's static field
        /// through ref and returns it, so each list is computed once. It keeps every type in
        /// tipler_Hepsi whose selector (hangiOzellik) gives ozellikDegeri.
        /// </summary>
        private static ReadOnlyCollection<long> _fnHesaplaTipleri(ref ReadOnlyCollection<long> bunaAtamaYap,
            Func<descKasaIslemi, enEtki> hangiOzellik, enEtki ozellikDegeri)
        {
            if (bunaAtamaYap == null)
            {
                var lstSonuc = new List<long>();

                foreach (long tip in tipler_Hepsi)
                {
                    var desc = GiveDescription.fnDescKasa((enKasIslTipi)tip);

                    // The selectors are the sluj_Etkisi_ properties, which return NoChange for
                    // grouping types and unused slots. So Add and Subtract lists never hold a
                    // grouping type or a type without that slot.
                    if (hangiOzellik(desc) == ozellikDegeri)
                    {
                        lstSonuc.Add(tip);
                    }
                }

                bunaAtamaYap = new ReadOnlyCollection<long>(lstSonuc);
            }

            return bunaAtamaYap;
        }

        #endregion "static - normal tipliler"

        #region "HesapDAN"

        private static ReadOnlyCollection<long> _tipler_HesapDAN_Azaltanlar;
        public static ReadOnlyCollection<long> tipler_HesapDAN_Azaltanlar
        {
            get
            {
                // Types whose first book is reduced. From the constructor these are cikan_Basga,
                // cikan_KarzBerlen, cikan_Tolege, cikan_Cykdajy and hesaplarArasi.
                return _fnHesaplaTipleri(ref _tipler_HesapDAN_Azaltanlar, x => x.sluj_Etkisi_HesapDAN, enEtki.Subtract);
            }
        }

        private static ReadOnlyCollection<long> _tipler_HesapDAN_Cogaltanlar;
        public static ReadOnlyCollection<long> tipler_HesapDAN_Cogaltanlar
        {
            get
            {
                // Types whose first book is increased: giren_Basga, giren_KarzAlnan,
                // giren_Tolegden and giren_MayaGoyum.
                return _fnHesaplaTipleri(ref _tipler_HesapDAN_Cogaltanlar, x => x.sluj_Etkisi_HesapDAN, enEtki.Add);
            }
        }

        #endregion "HesapDAN"

        #region "HesabA"

        private static ReadOnlyCollection<long> _tipler_HesabA_Cogaltanlar;
        public static ReadOnlyCollection<long> tipler_HesabA_Cogaltanlar
        {
            get
            {
                // Types whose second book is increased. Only hesaplarArasi gives hesabA an Add,
                // because musterilerArasi uses hesabA with NoChange.
                return _fnHesaplaTipleri(ref _tipler_HesabA_Cogaltanlar, x => x.sluj_Etkisi_HesabA, enEtki.Add);
            }
        }

        #endregion "HesabA"

        #region "MustDEN"

        private static ReadOnlyCollection<long> _tipler_MustDen_Azaltanlar;
        public static ReadOnlyCollection<long> tipler_MustDEN_Azaltanlar
        {
            get
            {
                // Types that reduce the first customer, for example cikan_Tolege,
                // hrtGln_Arzanlady, hizmet_Verildi and basDurum_Borc.
                return _fnHesaplaTipleri(ref _tipler_MustDen_Azaltanlar, x => x.sluj_Etkisi_MustDEN, enEtki.Subtract);
            }
        }

        private static ReadOnlyCollection<long> _tipler_MustDen_Cogaltanlar;
        public static ReadOnlyCollection<long> tipler_MustDen_Cogaltanlar
        {
            get
            {
                // Types that increase the first customer, for example giren_Tolegden,
                // musterilerArasi, hrtCkn_Arzanlady, hizmet_Alindi and basDurum_Alacak.
                return _fnHesaplaTipleri(ref _tipler_MustDen_Cogaltanlar, x => x.sluj_Etkisi_MustDEN, enEtki.Add);
            }
        }

        #endregion "MustDEN"

        #region "MustYE"
        private static ReadOnlyCollection<long> _tipler_MustYE_Azaltanlar;
        public static ReadOnlyCollection<long> tipler_MustYE_Azaltanlar
        {
            get
            {
                // Types that reduce the second customer. musterilerArasi is the only type with a
                // musteriYe slot, and that slot subtracts.
                return _fnHesaplaTipleri(ref _tipler_MustYE_Azaltanlar, x => x.sluj_Etkisi_MustYE, enEtki.Subtract);
            }
        }
        #endregion "MustYE"

        #endregion "tipSon_Hesapla"

        #region "HATA KONULARI"
        /// <summary>
        /// Checks a record against this type. It returns the first failure found, or verOlumluCevap
        /// when every check passes. It changes toEkle in place through fnSanitize before any check,
        /// so the caller's record stays changed even when the check fails. The slot checks run in a
        /// fixed order (book 1, book 2, customer 1, customer 2), and then two rules that compare
        /// fields with each other.
        /// </summary>
        public _IslemSonucu _KontrolEtKassaHerekedini_hsp_1_2_ve_must_1_2(KassaHerekedi toEkle, bool doCheckTerminalIzinlerini)
        {
            // Runs first so the ids of unused slots are reset before the equality rules below
            // compare them.
            fnSanitize(toEkle);

            if (hesapDan != null)
            {
                // Each book is checked only when this type uses that slot. The last argument tells
                // Isl_Zrf._OrtakKontrol_Hsp which slot (1 or 2) is being checked.
                var kontrolSonucu = Isl_Zrf._OrtakKontrol_Hsp(toEkle.id_defter1, doCheckTerminalIzinlerini, 1);
                if (kontrolSonucu.IsFailure == true)
                {
                    return kontrolSonucu;
                }
            }

            if (hesabA != null)
            {
                var kontrolSonucu = Isl_Zrf._OrtakKontrol_Hsp(toEkle.id_defter2, doCheckTerminalIzinlerini, 2);
                if (kontrolSonucu.IsFailure == true)
                {
                    return kontrolSonucu;
                }
            }

            if (musteriDen != null)
            {
                // The customer check also gets the slot's FieldGerekliligi, so how a required or
                // optional customer is treated is decided in Isl_Zrf._OrtakKontrol_KAg.
                var kontrolSonucu = Isl_Zrf._OrtakKontrol_KAg(
                    toEkle.id_must1, doCheckTerminalIzinlerini,
                    musteriDen.FieldGerekliligi,
                    1);

                if (kontrolSonucu.IsFailure == true)
                {
                    return kontrolSonucu;
                }
            }

            if (musteriYe != null)
            {
                var kontrolSonucu = Isl_Zrf._OrtakKontrol_KAg(toEkle.id_must2, doCheckTerminalIzinlerini,
                    musteriYe.FieldGerekliligi, 2);
                if (kontrolSonucu.IsFailure == true)
                {
                    return kontrolSonucu;
                }
            }

            // This rule fires only when the record's Tipi equals hesaplarArasi and both book slots
            // are used. So a transfer from book 3 to book 3 is rejected. musterilerArasi also uses
            // both book slots but never reaches this error.
            if (hesapDan != null && hesabA != null && toEkle.id_defter1 == toEkle.id_defter2 &&
                toEkle.Tipi == YrdStrFormat.Degeri(enKasIslTipi.hesaplarArasi))
            {
                return _IslemSonucu.fnCiktiHata(
                    enYazilar.zarf_kasaDefter_1_ve_2_farkliOlacak);
            }

            // Only musterilerArasi uses both customer slots. The same customer on both sides is
            // rejected only when the books also match. For example, must1 = must2 = 5 with defter1
            // = defter2 = 3 fails, while defter2 = 4 passes.
            if (musteriDen != null && musteriYe != null && toEkle.id_must1 == toEkle.id_must2 &&
                toEkle.id_defter1 == toEkle.id_defter2)
            {
                return _IslemSonucu.fnCiktiHata(
                    enYazilar.zarf_kasaDefterAyniIseMustlerFarkliOlmali);
            }

            return _IslemSonucu.verOlumluCevap();
        }
        #endregion "HATA KONULARI"

        #region "getHelp, getExplanation"

        /// <summary>
        /// Builds the help text from the slots the type uses, customers first and then books. Each
        /// block holds a label with required or optional in square brackets, then a tab-and-star
        /// line with the effect, then a NEWLINE element. The blocks are joined with NEWLINE.
        /// </summary>
        public static string sluj_getHelp(descKasaIslemi fromThis)
        {
            var lstHelp = new List<string>();
            // The labels are numbered by default, so a type with two books or two customers shows
            // 1 and 2.
            var _hesap1 = klYazi.Anx(klYazi.Anx_SPC(enYazilar.common_bookSingular), 1);
            var _hesap2 = klYazi.Anx(klYazi.Anx_SPC(enYazilar.common_bookSingular), 2);
            var _must1 = klYazi.Anx(klYazi.Anx_SPC(enYazilar.common_customerSingular), 1);
            var _must2 = klYazi.Anx(klYazi.Anx_SPC(enYazilar.common_customerSingular), 2);

            // When the second slot of a kind is unused, the first label loses its number. So
            // cikan_Basga shows plain book and customer labels, while hesaplarArasi shows book 1
            // and book 2.
            if (fromThis.hesabA == null) _hesap1 = Dil.klYazi.ToYazi(enYazilar.common_bookSingular);
            if (fromThis.musteriYe == null) _must1 = Dil.klYazi.ToYazi(enYazilar.common_customerSingular);

            if (fromThis.musteriDen != null)
            {
                // Customer effects use the Musteri wording, so Add reads as the customer's credit
                // going up or debt going down.
                lstHelp.Add(klYazi.Anx_SPC(_must1) +
                    OrtElz.inSqBrackets(sluj_getHelp_isNecessary(fromThis.musteriDen)));
                lstHelp.Add(klYazi.Anx_SPC(klYazi.Anx(OrtElz.TAB, OrtElz.YILDIZ)) +
                    sluj_getHelp_Effect(neAraniyor.Musteri, fromThis.musteriDen));
                lstHelp.Add(OrtElz.NEWLINE);
            }

            if (fromThis.musteriYe != null)
            {
                lstHelp.Add(klYazi.Anx_SPC(_must2) +
                    OrtElz.inSqBrackets(sluj_getHelp_isNecessary(fromThis.musteriYe)));
                lstHelp.Add(klYazi.Anx_SPC(klYazi.Anx(OrtElz.TAB, OrtElz.YILDIZ)) +
                    sluj_getHelp_Effect(neAraniyor.Musteri, fromThis.musteriYe));
                lstHelp.Add(OrtElz.NEWLINE);
            }

            if (fromThis.hesapDan != null)
            {
                lstHelp.Add(klYazi.Anx_SPC(_hesap1) +
                    OrtElz.inSqBrackets(sluj_getHelp_isNecessary(fromThis.hesapDan)));
                lstHelp.Add(klYazi.Anx_SPC(klYazi.Anx(OrtElz.TAB, OrtElz.YILDIZ)) +
                    sluj_getHelp_Effect(neAraniyor.Hesap, fromThis.hesapDan));
                lstHelp.Add(OrtElz.NEWLINE);
            }

            if (fromThis.hesabA != null)
            {
                lstHelp.Add(klYazi.Anx_SPC(_hesap2) +
                    OrtElz.inSqBrackets(sluj_getHelp_isNecessary(fromThis.hesabA)));
                lstHelp.Add(klYazi.Anx_SPC(klYazi.Anx(OrtElz.TAB, OrtElz.YILDIZ)) +
                    sluj_getHelp_Effect(neAraniyor.Hesap, fromThis.hesabA));
                lstHelp.Add(OrtElz.NEWLINE);
            }

            // A grouping type has no slots, so the list stays empty and the result falls back to
            // the unknown text below.
            var sonuc = OrtElz.BOSH;
            if (lstHelp.isVarElemanBunda() == true)
            {
                sonuc = lstHelp.BirlestirToString(OrtElz.NEWLINE);
            }
            if (sonuc == OrtElz.BOSH)
            {
                sonuc = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            }

            return sonuc;
        }

        /// <summary>
        /// Gives the effect wording for one slot, picked by what kind of thing it is (forThis) and
        /// by its NasilEtkileniyor. It returns null for a null description, and the callers in this
        /// class pass only non-null ones.
        /// </summary>
        public static string sluj_getHelp_Effect(neAraniyor forThis, EntityDescription fromThis)
        {
            string sonuc;

            if (fromThis == null)
            {
                return null;
            }
            else if (fromThis.NasilEtkileniyor == enEtki.NoChange)
            {
                // NoChange has one wording for every kind.
                sonuc = Dil.klYazi.ToYazi(enYazilar.changetype_doesNotChange);
            }
            else if (fromThis.NasilEtkileniyor == enEtki.Add)
            {
                // An Add reads differently per kind, such as a customer's credit rising, a book's
                // money rising or stock rising. A kind not listed gets the unknown text.
                if (forThis == neAraniyor.Musteri)
                    sonuc = Dil.klYazi.ToYazi(enYazilar.tutorial_txType_customersCreditIncreasesOrDebtDecreases);
                else if (forThis == neAraniyor.Hesap)
                    sonuc = Dil.klYazi.ToYazi(enYazilar.tutorial_txType_booksMoneyAmountIncreases);
                else if (forThis == neAraniyor.Urun)
                    sonuc = Dil.klYazi.ToYazi(enYazilar.tutorial_txType_productAmountInWharehouseIncreases);
                else
                    sonuc = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            }
            else
            {
                // This branch catches Subtract and any other value that is neither NoChange nor
                // Add, and gives the opposite wording for each kind.
                if (forThis == neAraniyor.Musteri)
                    sonuc = Dil.klYazi.ToYazi(enYazilar.tutorial_txType_customersDebtIncreasesOrCreditDecreases);
                else if (forThis == neAraniyor.Hesap)
                    sonuc = Dil.klYazi.ToYazi(enYazilar.tutorial_txType_booksMoneyAmountDecreases);
                else if (forThis == neAraniyor.Urun)
                    sonuc = Dil.klYazi.ToYazi(enYazilar.tutorial_txType_productAmountInWharehouseDecreases);
                else
                    sonuc = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            }

            return sonuc;
        }

        /// <summary>
        /// Only enGrk.Hokmany counts as necessary. A null description or any other value reads as
        /// optional.
        /// </summary>
        public static string sluj_getHelp_isNecessary(EntityDescription fromThis)
        {
            if (fromThis != null && fromThis.FieldGerekliligi == enGrk.Hokmany)
            {
                return Dil.klYazi.ToYazi(enYazilar.isnecessary_necessary);
            }
            else
            {
                return Dil.klYazi.ToYazi(enYazilar.isnecessary_optional);
            }
        }

        #endregion "getHelp, getExplanation"

        #region "Etkisi" ----------------------

        /// <summary>
        /// These four effect properties are the selectors the static type lists filter on.
        /// </summary>
        public enEtki sluj_Etkisi_MustDEN { get { return _fnVerEtkisini(musteriDen); } }
        public enEtki sluj_Etkisi_MustYE { get { return _fnVerEtkisini(musteriYe); } }
        public enEtki sluj_Etkisi_HesapDAN { get { return _fnVerEtkisini(hesapDan); } }
        public enEtki sluj_Etkisi_HesabA { get { return _fnVerEtkisini(hesabA); } }

        /// <summary>
        /// Returns NoChange for a type that cannot be created, for a grouping type, or for an
        /// unused slot. Otherwise it returns the slot's own effect, which can itself be NoChange,
        /// as for the book slots of musterilerArasi.
        /// </summary>
        private enEtki _fnVerEtkisini(EntityDescription bunun)
        {
            if (IsOlusturulabilenTip == false || IsHepsiTipi == true || bunun == null)
            {
                return enEtki.NoChange;
            }

            return bunun.NasilEtkileniyor;
        }
        #endregion "Etkisi" -------------------------


        /// <summary>
        /// Sets defaults first: a creatable, non-grouping type with no slots, no direction and
        /// placeholder text. The first switch then sets the slots and flags, and the second sets
        /// the text keys. A value matched by neither switch keeps these defaults.
        /// </summary>
        public descKasaIslemi(enKasIslTipi tipIslemin)
        {
            this.IslemTipi = tipIslemin;
            IsOlusturulabilenTip = true;
            IsHepsiTipi = false;

            hesapDan = null;
            hesabA = null;
            musteriDen = null;
            musteriYe = null;

            lstIcindekiTipler = null;

            MoneyFlowDirection = enDirection.none;

            NAME = enYazilar.other_category_qstMarksUnknown;
            NAME_SHORT = enYazilar.other_category_qstMarksUnknown;
            Tutorial_Sample_Itself = enYazilar.other_category_qstMarksUnknown;
            Tutorial_Sample_Note = enYazilar.other_category_qstMarksUnknown;

            switch (tipIslemin)
            {
                // Money coming in increases both the first book and the first customer, and both
                // are required.
                case enKasIslTipi.giren_Basga:
                case enKasIslTipi.giren_KarzAlnan:
                case enKasIslTipi.giren_Tolegden:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                    musteriDen = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                    MoneyFlowDirection = enDirection.inbound;
                    break;

                // giren_MayaGoyum is inbound money where the customer is optional and its balance
                // does not change.
                case enKasIslTipi.giren_MayaGoyum:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                    musteriDen = new EntityDescription(enGrk.Optional, enEtki.NoChange);
                    MoneyFlowDirection = enDirection.inbound;
                    break;

                // Money going out reduces both the first book and the first customer, and both are
                // required.
                case enKasIslTipi.cikan_Basga:
                case enKasIslTipi.cikan_KarzBerlen:
                case enKasIslTipi.cikan_Tolege:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                    musteriDen = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                    MoneyFlowDirection = enDirection.outbound;
                    break;

                // cikan_Cykdajy reduces the book. The customer is optional and its balance does
                // not change.
                case enKasIslTipi.cikan_Cykdajy:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                    musteriDen = new EntityDescription(enGrk.Optional, enEtki.NoChange);
                    MoneyFlowDirection = enDirection.outbound;
                    break;

                // hesaplarArasi moves money from the first book to the second. It has no customer
                // slots and keeps direction none.
                case enKasIslTipi.hesaplarArasi:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                    hesabA = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                    break;

                // musterilerArasi needs both books, but neither book changes. The first customer
                // gains and the second customer loses.
                case enKasIslTipi.musterilerArasi:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                    hesabA = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                    musteriDen = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                    musteriYe = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                    break;

                // From here down to basDurum_Borc, the types need a book that never changes and
                // move only the first customer, up or down as listed. None of them sets a
                // direction.
                case enKasIslTipi.hrtGln_Arzanlady:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                    musteriDen = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                    break;

                case enKasIslTipi.hrtGln_Gymmatlady:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                    musteriDen = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                    break;

                case enKasIslTipi.hrtCkn_Arzanlady:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                    musteriDen = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                    break;

                case enKasIslTipi.hrtCkn_Gymmatlady:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                    musteriDen = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                    break;

                case enKasIslTipi.hizmet_Verildi:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                    musteriDen = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                    break;

                case enKasIslTipi.hizmet_Alindi:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                    musteriDen = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                    break;

                case enKasIslTipi.basDurum_Alacak:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                    musteriDen = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                    break;

                case enKasIslTipi.basDurum_Borc:
                    hesapDan = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                    musteriDen = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                    break;

                // A grouping type uses no slots. lstIcindekiTipler lists the values of its member
                // types, and the type cannot be created, so it stays out of
                // tipler_Olusturulabilen.
                case enKasIslTipi.basDurum__Hepsi:
                    IsOlusturulabilenTip = false;
                    IsHepsiTipi = true;
                    lstIcindekiTipler = new List<long>()
					{
						YrdStrFormat.Degeri(enKasIslTipi.basDurum_Alacak),
						YrdStrFormat.Degeri(enKasIslTipi.basDurum_Borc)
					};
                    break;

                case enKasIslTipi.cikan_Hepsi:
                    IsOlusturulabilenTip = false;
                    IsHepsiTipi = true;
                    lstIcindekiTipler = new List<long>()
					{
						YrdStrFormat.Degeri(enKasIslTipi.cikan_Basga),
						YrdStrFormat.Degeri(enKasIslTipi.cikan_Cykdajy),
						YrdStrFormat.Degeri(enKasIslTipi.cikan_KarzBerlen),
						YrdStrFormat.Degeri(enKasIslTipi.cikan_Tolege)
					};
                    break;

                case enKasIslTipi.giren_Hepsi:
                    IsOlusturulabilenTip = false;
                    IsHepsiTipi = true;
                    lstIcindekiTipler = new List<long>()
					{
						YrdStrFormat.Degeri(enKasIslTipi.giren_Basga),
						YrdStrFormat.Degeri(enKasIslTipi.giren_KarzAlnan),
						YrdStrFormat.Degeri(enKasIslTipi.giren_MayaGoyum),
						YrdStrFormat.Degeri(enKasIslTipi.giren_Tolegden)
					};
                    break;

                case enKasIslTipi.hrtCkn__BahaUytgedi:
                    IsOlusturulabilenTip = false;
                    IsHepsiTipi = true;
                    lstIcindekiTipler = new List<long>()
					{
						YrdStrFormat.Degeri(enKasIslTipi.hrtCkn_Arzanlady),
						YrdStrFormat.Degeri(enKasIslTipi.hrtCkn_Gymmatlady)
					};
                    break;

                case enKasIslTipi.hrtGln__BahaUytgedi:
                    IsOlusturulabilenTip = false;
                    IsHepsiTipi = true;
                    lstIcindekiTipler = new List<long>()
					{
						YrdStrFormat.Degeri(enKasIslTipi.hrtGln_Arzanlady),
						YrdStrFormat.Degeri(enKasIslTipi.hrtGln_Gymmatlady)
					};
                    break;

                case enKasIslTipi.hizmet__Genel:
                    IsOlusturulabilenTip = false;
                    IsHepsiTipi = true;
                    lstIcindekiTipler = new List<long>()
					{
						YrdStrFormat.Degeri(enKasIslTipi.hizmet_Alindi),
						YrdStrFormat.Degeri(enKasIslTipi.hizmet_Verildi)
					};
                    break;
            }

            #region "descKasaIslemi bilgisi ver"
            // Sets the display text keys. Grouping types reuse NAME as NAME_SHORT and keep the
            // placeholder tutorial sample. Every other type listed gets its own short name and
            // sample key.
            switch (tipIslemin)
            {
                case enKasIslTipi.basDurum_Alacak:
                    NAME = enYazilar.tipkasa_basDurum_alacak;
                    NAME_SHORT = enYazilar.tipkasa_basDurum_alacak_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_basDurum_Alacak;
                    break;
                case enKasIslTipi.basDurum_Borc:
                    NAME = enYazilar.tipkasa_basDurum_borc;
                    NAME_SHORT = enYazilar.tipkasa_basDurum_borc_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_basDurum_Borc;
                    break;
                case enKasIslTipi.basDurum__Hepsi:
                    NAME = enYazilar.tipkasa_basDurum_hepsi;
                    NAME_SHORT = NAME;
                    break;
                case enKasIslTipi.cikan_Basga:
                    NAME = enYazilar.tipkasa_cikan_baska;
                    NAME_SHORT = enYazilar.tipkasa_cikan_baska_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_cikan_Basga;
                    break;
                case enKasIslTipi.cikan_Cykdajy:
                    NAME = enYazilar.tipkasa_cikan_masraf;
                    NAME_SHORT = enYazilar.tipkasa_cikan_masraf_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_cikan_Cykdajy;
                    break;
                case enKasIslTipi.cikan_Hepsi:
                    NAME = enYazilar.tipkasa_cikan_hepsi;
                    NAME_SHORT = NAME;
                    break;
                case enKasIslTipi.cikan_KarzBerlen:
                    NAME = enYazilar.tipkasa_cikan_karzberildi;
                    NAME_SHORT = enYazilar.tipkasa_cikan_karzberildi_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_cikan_KarzBerlen;
                    break;
                case enKasIslTipi.cikan_Tolege:
                    NAME = enYazilar.tipkasa_cikan_tolege;
                    NAME_SHORT = enYazilar.tipkasa_cikan_tolege_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_cikan_Tolege;
                    break;
                case enKasIslTipi.giren_Basga:
                    NAME = enYazilar.tipkasa_giren_baska;
                    NAME_SHORT = enYazilar.tipkasa_giren_baska_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_giren_Basga;
                    break;
                case enKasIslTipi.giren_Hepsi:
                    NAME = enYazilar.tipkasa_giren_hepsi;
                    NAME_SHORT = NAME;
                    break;
                case enKasIslTipi.giren_KarzAlnan:
                    NAME = enYazilar.tipkasa_giren_karzalnan;
                    NAME_SHORT = enYazilar.tipkasa_giren_karzalnan_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_giren_KarzAlnan;
                    break;
                case enKasIslTipi.giren_MayaGoyum:
                    NAME = enYazilar.tipkasa_giren_mayagoyum;
                    NAME_SHORT = enYazilar.tipkasa_giren_mayagoyum_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_giren_MayaGoyum;
                    break;
                case enKasIslTipi.giren_Tolegden:
                    NAME = enYazilar.tipkasa_giren_tolegden;
                    NAME_SHORT = enYazilar.tipkasa_giren_tolegden_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_giren_Tolegden;
                    break;
                case enKasIslTipi.hesaplarArasi:
                    NAME = enYazilar.tipkasa_defterlerarasi;
                    NAME_SHORT = enYazilar.tipkasa_defterlerarasi_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_hesaplarArasi;
                    break;
                case enKasIslTipi.musterilerArasi:
                    NAME = enYazilar.tipkasa_mustlerarasi;
                    NAME_SHORT = enYazilar.tipkasa_mustlerarasi_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_musterilerArasi;
                    break;
                case enKasIslTipi.hrtCkn_Arzanlady:
                    NAME = enYazilar.tipkasa_hrtckn_arzanlady;
                    NAME_SHORT = enYazilar.tipkasa_hrtckn_arzanlady_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_hrtCkn_Arzanlady;
                    break;
                case enKasIslTipi.hrtCkn__BahaUytgedi:
                    NAME = enYazilar.tipkasa_hrtckn_bahauytgedi;
                    NAME_SHORT = NAME;
                    break;
                case enKasIslTipi.hrtCkn_Gymmatlady:
                    NAME = enYazilar.tipkasa_hrtckn_gymmatlady;
                    NAME_SHORT = enYazilar.tipkasa_hrtckn_gymmatlady_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_hrtCkn_Gymmatlady;
                    break;
                case enKasIslTipi.hrtGln_Arzanlady:
                    NAME = enYazilar.tipkasa_hrtgln_arzanlady;
                    NAME_SHORT = enYazilar.tipkasa_hrtgln_arzanlady_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_hrtGln_Arzanlady;
                    break;
                case enKasIslTipi.hrtGln__BahaUytgedi:
                    NAME = enYazilar.tipkasa_hrtgln_bahauytgedi;
                    NAME_SHORT = NAME;
                    break;
                case enKasIslTipi.hrtGln_Gymmatlady:
                    NAME = enYazilar.tipkasa_hrtgln_gymmatlady;
                    NAME_SHORT = enYazilar.tipkasa_hrtgln_gymmatlady_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_hrtGln_Gymmatlady;
                    break;
                case enKasIslTipi.hizmet_Alindi:
                    NAME = enYazilar.tipkasa_hizmet_alindi;
                    NAME_SHORT = enYazilar.tipkasa_hizmet_alindi_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_hizmet_Alindi;
                    break;
                case enKasIslTipi.hizmet__Genel:
                    NAME = enYazilar.tipkasa_hizmet_hepsi;
                    NAME_SHORT = NAME;
                    break;
                case enKasIslTipi.hizmet_Verildi:
                    NAME = enYazilar.tipkasa_hizmet_verildi;
                    NAME_SHORT = enYazilar.tipkasa_hizmet_verildi_kisa;
                    Tutorial_Sample_Itself = enYazilar.tutorial_txTypeKasa_sample_hizmet_Verildi;
                    break;
            }
            #endregion "descKasaIslemi bilgisi ver"
        }

        /// <summary>
        /// Overwrites the id of each unused slot in the record with the matching OrtElz.IdSluj
        /// value: Defter for book slots and Kontragent for customer slots. The ids of used slots
        /// are left as they are. It mutates the argument in place and is called at the start of the
        /// record check above.
        /// </summary>
        public void fnSanitize(KassaHerekedi toEkle)
        {
            if (hesapDan == null) toEkle.id_defter1 = OrtElz.IdSluj.Defter;
            if (hesabA == null) toEkle.id_defter2 = OrtElz.IdSluj.Defter;
            if (musteriDen == null) toEkle.id_must1 = OrtElz.IdSluj.Kontragent;
            if (musteriYe == null) toEkle.id_must2 = OrtElz.IdSluj.Kontragent;
        }
    }
}
