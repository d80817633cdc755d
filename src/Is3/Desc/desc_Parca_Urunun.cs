/*
 * Describes each product field (_enParca_Urun) with a caption and flags, and reads that field's
 * value from an Urun. The constructor clears every flag, then a switch turns on the external,
 * sortable or decimal flag and picks a localized caption per field, throwing for a field it does
 * not know. tipler_hepsi caches the field list without m06, slujFn_verTipler_Internal narrows it
 * to fields that are not external, and getDeger_Object maps those same fields to Urun members,
 * rejecting the two external ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Is3.Controls;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.Desc
{
    public class desc_Parca_Urunun : _I_IdAdi<long>
    {
        public _enParca_Urun TipParcanin { get; private set; }
        /// <summary>
        /// True only for m00 and m99; getDeger_Object throws for both and slujFn_verTipler_Internal
        /// leaves them out.
        /// </summary>
        public Boolean IsExternalProperty { get; private set; }
        public Boolean IsSortableByProperty { get; private set; }
        /// <summary>
        /// Set for m01 and for the price fields m05 to m08.
        /// </summary>
        public Boolean IsDecimalProperty { get; private set; }
        public string Caption { get; private set; }
        /// <summary>The group the label designer lists the field under; every product field stands in one group.</summary>
        public string GroupOfProperty => string.Empty;

        /// <summary>
        /// Builds a new descriptor on each call; the long overload casts without a range check, so
        /// an undefined number reaches the constructor's default branch and throws.
        /// </summary>
        public static desc_Parca_Urunun verDesc(_enParca_Urun bundan) => new desc_Parca_Urunun(bundan);

        public static desc_Parca_Urunun verDesc(long bundan) => verDesc((_enParca_Urun)bundan);
        

        public desc_Parca_Urunun(_enParca_Urun parcaTipi)
        {
            TipParcanin = parcaTipi;
            IsExternalProperty = false;
            IsSortableByProperty = false;
            IsDecimalProperty = false;

            switch (parcaTipi)
            {
                case _enParca_Urun.m00_SiraNo_OzelParca:
                    IsExternalProperty = true;
                    Caption = klYazi.ToYazi(enYazilar.common_sequenceNumber_generally);
                    break;
                case _enParca_Urun.m01_ToparSiraNo:
                    IsSortableByProperty = true;
                    IsDecimalProperty = true;
                    Caption = klYazi.ToYazi(enYazilar.UI_Frm_Urun_tertipNomeri);
                    break;
                case _enParca_Urun.m02_KoduTxt:
                    IsSortableByProperty = true;
                    Caption = klYazi.ToYazi(enYazilar.common_label_codeOf);
                    break;
                case _enParca_Urun.m03_Adi:
                    IsSortableByProperty = true;
                    Caption = klYazi.ToYazi(enYazilar.UI_Frm_Urun_Adi);
                    break;
                case _enParca_Urun.m04_OlcAna:
                    Caption = klYazi.ToYazi(enYazilar.UI_Frm_Urun_OlcuBirimi_EsasOlcuBirimi);
                    break;
                case _enParca_Urun.m05_Fiyat_Satis_Ana:
                // m06 falls through to m05 and gets the same caption; tipler_hepsi omits it, so
                // only direct callers ever see it.
                case _enParca_Urun.m06_Fiyat_Satis_Ek1:
                    IsDecimalProperty = true;
                    Caption = klYazi.ToYazi(enYazilar.price_skuCard_type_mainSalePrice);
                    break;
                case _enParca_Urun.m08_Fiyat_Satis_Minimum:
                    IsDecimalProperty = true;
                    Caption = klYazi.ToYazi(enYazilar.price_skuCard_type_minimumSalePrice);
                    break;
                case _enParca_Urun.m07_Fiyat_Alis_Ana:
                    IsDecimalProperty = true;
                    Caption = klYazi.ToYazi(enYazilar.price_skuCard_type_mainPurchasePrice);
                    break;
                case _enParca_Urun.m11_OzelKod_1:
                    Caption = klYazi.ToYazi(enYazilar.UI_Frm_Urun_OzelKod1);
                    break;
                case _enParca_Urun.m12_OzelKod_2:
                    Caption = klYazi.ToYazi(enYazilar.UI_Frm_Urun_OzelKod2);
                    break;
                case _enParca_Urun.m13_OzelKod_3:
                    Caption = klYazi.ToYazi(enYazilar.UI_Frm_Urun_OzelKod3);
                    break;
                case _enParca_Urun.m14_OzelKod_4:
                    Caption = klYazi.ToYazi(enYazilar.UI_Frm_Urun_OzelKod4);
                    break;
                case _enParca_Urun.m15_OzelKod_5:
                    Caption = klYazi.ToYazi(enYazilar.UI_Frm_Urun_OzelKod5);
                    break;
                case _enParca_Urun.m20_Barkod_Bir:
                    Caption = klYazi.ToYazi(enYazilar.UI_Frm_Urun_1njiBarkod);
                    break;
                case _enParca_Urun.m21_Barkod_Hepsi:
                    Caption = klYazi.ToYazi(enYazilar.UI_Frm_Urun_barkodlarinHepsi);
                    break;
                case _enParca_Urun.m99_StaticField:
                    IsExternalProperty = true;
                    Caption = klYazi.ToYazi(enYazilar.other_data_static);
                    break;

                // Any unlisted field throws with the field's name prefixed to a localized
                // not-recognized message.
                default:
                    throw new Exception(klYazi.Anx_CLN(parcaTipi.ToString()) + klYazi.ToYazi(enYazilar.other_urunParcasi_innerHata_buParcaTaninamadi));
            }
        }

        /// <summary>
        /// The id is derived from the field through YrdStrFormat.Degeri, and the name given to
        /// _I_IdAdi consumers is Caption.
        /// </summary>
        public long I_sluj_Id => YrdStrFormat.Degeri(TipParcanin);

        public string I_sluj_Adi => Caption;

        #region static 
        
        /// <summary>
        /// Returns a fresh copy of the cached list, so callers may change it without touching the
        /// cache.
        /// </summary>
        public static IEnumerable<_enParca_Urun> slujFn_verTipler_Hepsini() => tipler_hepsi.ToList();

        private static System.Collections.ObjectModel.ReadOnlyCollection<_enParca_Urun> _tipler_hepsi;
        public static System.Collections.ObjectModel.ReadOnlyCollection<_enParca_Urun> tipler_hepsi
        {
            get
            {
                // Built once on first use from every enum member except m06, and wrapped read-only
                // so the cached list cannot be edited.
                if (_tipler_hepsi == null)
                    _tipler_hepsi = new System.Collections.ObjectModel.ReadOnlyCollection<_enParca_Urun>(Enum.GetValues<_enParca_Urun>().Where(bir => bir != _enParca_Urun.m06_Fiyat_Satis_Ek1).ToList());
                return _tipler_hepsi;
            }
        }

        /// <summary>
        /// Constructs a throwaway descriptor per field only to read IsExternalProperty, which
        /// leaves the list minus m00 and m99; an enum member missing from the constructor's switch
        /// would make this throw.
        /// </summary>
        public static IEnumerable<_enParca_Urun> slujFn_verTipler_Internal() => tipler_hepsi
            .Select(uno => new desc_Parca_Urunun(uno))
            .Where(uno => !uno.IsExternalProperty)
            .Select(uno => uno.TipParcanin)
            .ToList();

        /// <summary>
        /// Formats the value returned by getDeger_Object through SafeString; fields that
        /// getDeger_Object rejects throw here too.
        /// </summary>
        public static string getDeger_String(Urun obje, _enParca_Urun hangiParcanin) => getDeger_Object(obje, hangiParcanin).SafeString();

        /// <summary>
        /// Mirrors the constructor's switch: each non-external field maps to one Urun member, and
        /// m06 returns the same main sale price as m05. Numeric fields come back boxed as they are,
        /// text fields go through SafeString, and the unit of measure comes back as its name from
        /// the Kesh cache.
        /// </summary>
        public static Object getDeger_Object(Urun obje, _enParca_Urun hangiParcanin)
        {
            switch (hangiParcanin)
            {
                case _enParca_Urun.m01_ToparSiraNo:
                    return obje.toparFakturaSiraNo;
                case _enParca_Urun.m02_KoduTxt:
                    return obje.KoduTxt.SafeString();
                case _enParca_Urun.m03_Adi:
                    return obje.Adi.SafeString();
                case _enParca_Urun.m04_OlcAna:
                    return Kesh.Get._name<Olcu_Birimi>(obje.OlcuBirimi);
                case _enParca_Urun.m05_Fiyat_Satis_Ana:
                case _enParca_Urun.m06_Fiyat_Satis_Ek1:
                    return obje.temelSatisFiyati;
                case _enParca_Urun.m08_Fiyat_Satis_Minimum:
                    return obje.minimumSatisFiyati;
                case _enParca_Urun.m07_Fiyat_Alis_Ana:
                    return obje.temelAlisFiyati;
                case _enParca_Urun.m11_OzelKod_1:
                    // The special-code fields pass slot numbers 1 to 5 to slujFn_verOz, one per
                    // field from m11 to m15.
                    return obje.slujFn_verOz(1);
                case _enParca_Urun.m12_OzelKod_2:
                    return obje.slujFn_verOz(2);
                case _enParca_Urun.m13_OzelKod_3:
                    return obje.slujFn_verOz(3);
                case _enParca_Urun.m14_OzelKod_4:
                    return obje.slujFn_verOz(4);
                case _enParca_Urun.m15_OzelKod_5:
                    return obje.slujFn_verOz(5);
                case _enParca_Urun.m20_Barkod_Bir:
                    return obje.lst_Barkodlar.tryGetAt(1);
                case _enParca_Urun.m21_Barkod_Hepsi:
                    // All barcodes are joined with OrtElz.SEMICOLON into one string; an empty list
                    // yields an empty string.
                    return string.Join(Obnero.Ortak.OrtElz.SEMICOLON, obje.lst_Barkodlar);

                // The external fields have no product member to read, so they are rejected with
                // the same not-recognized error as unknown fields.
                case _enParca_Urun.m00_SiraNo_OzelParca:
                case _enParca_Urun.m99_StaticField:
                default:
                    throw new Exception(klYazi.Anx_CLN(hangiParcanin.ToString()) + klYazi.ToYazi(enYazilar.other_urunParcasi_innerHata_buParcaTaninamadi));
            }
        }

        #endregion
    }
}
