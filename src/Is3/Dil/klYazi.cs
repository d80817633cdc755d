/*
 * Turns enum values, counts, weights, balances and message keys into display text for the user
 * interface. Almost every path ends in ToYazi, which looks an enYazilar key up in
 * _klYazi_Inner.dicCurrentLanguage and uses the English dictionary, dicFallbackLanguage, when the
 * current one is unset, when English is forced, or when the key is absent. A few keys return fixed
 * literals and are never looked up. Those dictionaries are built by _fnOlusturDilleri, and
 * fnSetCurrentLanguage then picks one of them, so lookups depend on that loading having run. The
 * remaining methods fill localized templates through string.Format or join localized pieces with
 * separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Is3.Desc;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using ErStr = Obnero.Ortak.OrtElz;

namespace Is3.Dil;

public static partial class klYazi
{
    /// <summary>
    /// Maps the searched entity kind to its singular noun key. The enYazilar overload near the end
    /// of the class then resolves that noun and places it in the no-permission template.
    /// </summary>
    public static string izinTermYok(this neAraniyor neye)
    {
        if (neye == neAraniyor.Musteri)
            return izinTermYok(enYazilar.common_customerSingular);
        if (neye == neAraniyor.Urun)
            return izinTermYok(enYazilar.common_skuProductSingular);

        if (neye == neAraniyor.Hesap)
            return izinTermYok(enYazilar.common_bookSingular);

        if (neye == neAraniyor.Depo)
            return izinTermYok(enYazilar.common_warehouseSingular);

        // Any kind not matched above uses the undefined-category text. Here it is resolved to a
        // string first, so the string overload fills the same template.
        return izinTermYok(klYazi.ToYazi(enYazilar.other_category_undefined));
    }

    /// <summary>
    /// Works like izinTermYok, but each noun key goes to the enYazilar overload that fills the
    /// forbidden-object template.
    /// </summary>
    public static string yasakliObjeMevcut(this neAraniyor neye)
    {
        if (neye == neAraniyor.Musteri)
            return yasakliObjeMevcut(enYazilar.common_customerSingular);
        if (neye == neAraniyor.Urun)
            return yasakliObjeMevcut(enYazilar.common_skuProductSingular);

        if (neye == neAraniyor.Hesap)
            return yasakliObjeMevcut(enYazilar.common_bookSingular);

        if (neye == neAraniyor.Depo)
            return yasakliObjeMevcut(enYazilar.common_warehouseSingular);

        return yasakliObjeMevcut(enYazilar.other_category_undefined);
    }
    
    /// <summary>
    /// Numeric status from storage. Only values defined in enObjeStatusu are cast and converted;
    /// anything else gets the unknown marker "????".
    /// </summary>
    public static string fnObjeStatusuTipi2Str(long tip)
    {
        if (Enum.IsDefined(typeof(enObjeStatusu), tip)
           )
        {
            return fnObjeStatusuTipi2Str((enObjeStatusu)tip);
        }

        return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
    }

    public static string fnObjeStatusuTipi2Str(enObjeStatusu tip)
    {
        enYazilar yaziBu = enYazilar.other_category_qstMarksUnknown;
        // A status with no case here keeps the unknown key, which ToYazi turns into the literal
        // "????" rather than looking it up.
        switch (tip)
        {
            case enObjeStatusu.Aktif:
                yaziBu = enYazilar.objectStatus_type_active;
                break;
            case enObjeStatusu.Deleted:
                yaziBu = enYazilar.objectStatus_type_deleted;
                break;
            case enObjeStatusu.InAktif_Temporarily:
                yaziBu = enYazilar.objectStatus_type_inactive;
                break;
            case enObjeStatusu.Yanlis:
                yaziBu = enYazilar.objectStatus_type_invalid;
                break;
        }

        return yaziBu.ToYazi();
    }

    /// <summary>
    /// Text for the status filter used in searches. It has six cases, and any other value gives
    /// "????".
    /// </summary>
    public static string fnObjeStatusuTipiAramaIcin2Str(enYanlisDogruSoftDelete tip)
    {
        enYazilar yaziBu = enYazilar.other_category_qstMarksUnknown;
        switch (tip)
        {
            case enYanlisDogruSoftDelete.aktifler:
                yaziBu = enYazilar.objectStatus_forSearch_activeOnes;
                break;
            case enYanlisDogruSoftDelete.beraber_aktif_inaktif_yanlis:
                yaziBu = enYazilar.objectStatus_forSearch_regardlessStatus;
                break;
            case enYanlisDogruSoftDelete.beraber_aktif_inaktif:
                yaziBu = enYazilar.objectStatus_forSearch_activeAndInactiveOnes;
                break;
            case enYanlisDogruSoftDelete.yanlislar:
                yaziBu = enYazilar.objectStatus_forSearch_invalidOnes;
                break;
            case enYanlisDogruSoftDelete.silinenler:
                yaziBu = enYazilar.objectStatus_forSearch_deletedOnes;
                break;
            case enYanlisDogruSoftDelete.inaktifler:
                yaziBu = enYazilar.objectStatus_forSearch_inactiveOnes;
                break;
        }

        return yaziBu.ToYazi();
    }

    public static string fnFatKasaYanlisTipiAramaIcin2Str(long tip)
    {
        // Casts without checking. An undefined number matches no case in the enum overload and
        // comes back as the unknown text.
        return fnFatKasaYanlisTipiAramaIcin2Str((enYanlisDogru)tip);
    }

    public static string fnFatKasaYanlisTipiAramaIcin2Str(enYanlisDogru tip)
    {
        var str = enYazilar.other_category_qstMarksUnknown.ToYazi();

        switch (tip)
        {
            case enYanlisDogru.sadeceDogrular:
                str = enYazilar.search_transactions_doShowOnlyValidOnes.ToYazi();
                break;
            case enYanlisDogru.sadeceYanlislar:
                str = enYazilar.search_transactions_doShowOnlyInvalidatedOnes.ToYazi();
                break;
            // The "both" choice joins the valid-only and invalidated-only texts with VIRGUL
            // between them.
            case enYanlisDogru.beraber:
                str = enYazilar.search_transactions_doShowOnlyValidOnes.ToYazi() + ErStr.VIRGUL +
                      enYazilar.search_transactions_doShowOnlyInvalidatedOnes.ToYazi();
                break;
        }

        return str;
    }

    /// <summary>
    /// Names an activity or event type, such as record add, edit or delete, login or logout, or a
    /// session or table being opened or closed. Unlisted types give "????".
    /// </summary>
    public static string fnWakaTipi2Str(enWakaTipi tip)
    {
        var yaziBu = enYazilar.other_category_qstMarksUnknown;
        switch (tip)
        {
            case enWakaTipi.ekd_added:
                yaziBu = enYazilar.wakatipi_ekd_added;
                break;
            case enWakaTipi.ekd_deleted:
                yaziBu = enYazilar.wakatipi_ekd_deleted;
                break;
            case enWakaTipi.ekd_edited:
                yaziBu = enYazilar.wakatipi_ekd_edited;
                break;
            case enWakaTipi.ekd_yanlisisharetlendi:
                yaziBu = enYazilar.wakatipi_ekd_yanlisisaretlendi;
                break;
            case enWakaTipi.imherenow:
                yaziBu = enYazilar.wakatipi_imherenow;
                break;
            case enWakaTipi.raporHesaplandi:
                yaziBu = enYazilar.wakaTipi_raporHesaplandi;
                break;
            case enWakaTipi.tryToLoginIncorrectPassword:
                yaziBu = enYazilar.wakaTipi_tryToLoginIncorrectPassword;
                break;
            
            case enWakaTipi.session_wasClosed:
                yaziBu = enYazilar.wakaTipi_sessionWasClosed;
                break;
            
            case enWakaTipi.session_wasOpened:
                yaziBu = enYazilar.wakaTipi_sessionWasOpened;
                break;
            
            case enWakaTipi.logged_in:
                yaziBu = enYazilar.wakatipi_logged_in;
                break;
            case enWakaTipi.logged_out:
                yaziBu = enYazilar.wakatipi_logged_out;
                break;
            case enWakaTipi.masa_acildi:
                yaziBu = enYazilar.wakatipi_masa_acildi;
                break;
            case enWakaTipi.masa_kapandi:
                yaziBu = enYazilar.wakatipi_masa_kapandi;
                break;
        }

        return yaziBu.ToYazi();
    }

    public static string KasaIslTipi(this long tip, bool kisaOlsun = false)
    {
        return KasaIslTipi((enKasIslTipi)tip, kisaOlsun);
    }

    /// <summary>
    /// Gets the description record for the cash transaction type from GiveDescription and resolves
    /// its short or full name key, depending on kisaOlsun.
    /// </summary>
    public static string KasaIslTipi(this enKasIslTipi tip, bool kisaOlsun = false)
    {
        var klzTipi = GiveDescription.fnDescKasa(tip);
        return kisaOlsun
            ? klzTipi.NAME_SHORT.ToYazi()
            : klzTipi.NAME.ToYazi()
            ;
    }

    /// <summary>
    /// Product kind text. Its four cases are ordinary, produced, service and product group; any
    /// other kind gives "????".
    /// </summary>
    public static string UrunTipi(enUrunTipi tip)
    {
        var yaziBu = enYazilar.other_category_qstMarksUnknown;
        switch (tip)
        {
            case enUrunTipi.Normal:
                yaziBu = enYazilar.UI_Frm_Urun_tipi_ordinary;
                break;
            case enUrunTipi.Uretilen:
                yaziBu = enYazilar.UI_Frm_Urun_tipi_uretilen;
                break;
            case enUrunTipi.Hizmet:
                yaziBu = enYazilar.UI_Frm_Urun_tipi_hizmet;
                break;

            case enUrunTipi.UrunGrubu:
                yaziBu = enYazilar.UI_Frm_Urun_tipi_skuGroup;
                break;
        }

        return yaziBu.ToYazi();
    }

    /// <summary>
    /// The main unit (AnaOlcu) maps to entry 00, and extra units EkOlcu01 to EkOlcu11 map to the
    /// matching numbered entries.
    /// </summary>
    public static string OlcuTipi(enOlcuTipleri tip)
    {
        var yaziBu = enYazilar.other_category_qstMarksUnknown;
        switch (tip)
        {
            // Ölcü tipi
            case enOlcuTipleri.AnaOlcu:
                yaziBu = enYazilar.urunSayisi_olcusu_00;
                break;
            case enOlcuTipleri.EkOlcu01:
                yaziBu = enYazilar.urunSayisi_olcusu_01;
                break;
            case enOlcuTipleri.EkOlcu02:
                yaziBu = enYazilar.urunSayisi_olcusu_02;
                break;
            case enOlcuTipleri.EkOlcu03:
                yaziBu = enYazilar.urunSayisi_olcusu_03;
                break;
            case enOlcuTipleri.EkOlcu04:
                yaziBu = enYazilar.urunSayisi_olcusu_04;
                break;
            case enOlcuTipleri.EkOlcu05:
                yaziBu = enYazilar.urunSayisi_olcusu_05;
                break;
            case enOlcuTipleri.EkOlcu06:
                yaziBu = enYazilar.urunSayisi_olcusu_06;
                break;
            case enOlcuTipleri.EkOlcu07:
                yaziBu = enYazilar.urunSayisi_olcusu_07;
                break;
            case enOlcuTipleri.EkOlcu08:
                yaziBu = enYazilar.urunSayisi_olcusu_08;
                break;
            case enOlcuTipleri.EkOlcu09:
                yaziBu = enYazilar.urunSayisi_olcusu_09;
                break;
            case enOlcuTipleri.EkOlcu10:
                yaziBu = enYazilar.urunSayisi_olcusu_10;
                break;
            case enOlcuTipleri.EkOlcu11:
                yaziBu = enYazilar.urunSayisi_olcusu_11;
                break;
        }

        return yaziBu.ToYazi();
    }

    public static string FatTipi(this long tip, bool kisaOlsun = false)
    {
        return FatTipi((enFatTipi)tip, kisaOlsun);
    }

    /// <summary>
    /// Same pattern as KasaIslTipi, but the record comes from fnDescFat for invoice types.
    /// </summary>
    public static string FatTipi(this enFatTipi tip, bool kisaOlsun = false)
    {
        var klzTipi = GiveDescription.fnDescFat(tip);
        return kisaOlsun
            ? klzTipi.NAME_SHORT.ToYazi()
            : klzTipi.NAME.ToYazi()
            ;
    }

    public static string FatOdemeTipi(long tip, bool isEnglish = false)
    {
        return FatOdemeTipi((enFatTipi_Odemenin)tip, isEnglish);
    }

    /// <summary>
    /// isEnglish is passed to ToYazi as forceEnglishDefault, so when it is true the text always
    /// comes from the English fallback dictionary.
    /// </summary>
    public static string FatOdemeTipi(enFatTipi_Odemenin tip, bool isEnglish = false)
    {
        var yaziBu = enYazilar.other_category_qstMarksUnknown;
        switch (tip)
        {
            case enFatTipi_Odemenin.Hepsi:
                yaziBu = enYazilar.common_allnone_all;
                break;
            case enFatTipi_Odemenin.Parca:
                yaziBu = enYazilar.UI_Frm_Fat_OdemeTipi_NagtDal;
                break;
            case enFatTipi_Odemenin.Nakit:
                yaziBu = enYazilar.UI_Frm_Fat_OdemeTipi_Nagt;
                break;
            case enFatTipi_Odemenin.Veresiye:
                yaziBu = enYazilar.UI_Frm_Fat_OdemeTipi_BolekToleg;
                break;
        }


        return yaziBu.ToYazi(isEnglish);
    }

    public static string toKAgDurumuYaziyla(this decimal miktar, string defter_id
        , bool uzunOlsun = true //verlande falanda nedir kardanmi olursun dyip kisa gosterir , balance bilgi paneli uzun gosterir
        )
    {
        // Starts from the text for a positive balance. A negative balance swaps in the opposite
        // wording, and the sign is then dropped through Math.Abs.
        var str = enYazilar.counteragent_balance_yourDebtToThisPerson.ToYazi();

        Obnero.Ortak.OrtElz.DoIfTrue(miktar < 0, () => { str = enYazilar.counteragent_balance_thisPersonsDebtToYou.ToYazi(); });

        // Adds a colon and the absolute amount, formatted for the currency of defter_id. For
        // example, -250 becomes the "their debt to you" wording, a colon, and 250 in that format.
        str = str.Anx_CLN() + Obnero.Ortak.UzantilarOrtak.ParayiTmParayaCevir(Math.Abs(miktar), defter_id);

        // A zero balance replaces the whole text: the long form shows the no-debt message, and the
        // short form shows only the formatted zero amount.
        if (miktar == 0)
        {
            if (uzunOlsun == true)
            {
                str = enYazilar.counteragent_balance_noDebtOrCredit.ToYazi();
            }
            else
            {
                str = Obnero.Ortak.UzantilarOrtak.ParayiTmParayaCevir(0, defter_id);
            }
        }

        return str;
    }

    /// <summary>
    /// Terminal role text for admin, cashier, seller and warehouse worker; other roles give "????".
    /// </summary>
    public static string fnTerminalTipi2Str(enTerminalTipi tip)
    {
        var yaziBu = enYazilar.other_category_qstMarksUnknown;
        switch (tip)
        {
            case enTerminalTipi.Admin:
                yaziBu = enYazilar.terminal_TipAdmin;
                break;
            case enTerminalTipi.Kassir:
                yaziBu = enYazilar.terminal_TipKassir;
                break;
            case enTerminalTipi.Satici:
                yaziBu = enYazilar.terminal_TipSatici;
                break;
            case enTerminalTipi.DepoIscisi:
                yaziBu = enYazilar.terminal_TipDepoIscisi;
                break;
        }

        return yaziBu.ToYazi();
    }

    /// <summary>
    /// Splits a gram amount into tonnes, kilograms and grams and omits every part that is zero. The
    /// sign is dropped, and zero returns BOSH.
    /// </summary>
    public static string fnAgramWeightToReadableForm(decimal weightInGrams)
    {
        weightInGrams = Math.Abs(weightInGrams);

        if (weightInGrams == 0)
        {
            return ErStr.BOSH;
        }

        // Tonnes and kilograms come from the truncated whole grams, while grm keeps any fraction.
        // For example, 2,345,678.5 gives ton 2, kg 345 and grm 678.5.
        var gram = (long)weightInGrams;
        var ton = (decimal)(int)(gram / 1000000);
        var kg = (decimal)(int)((gram - (ton * 1000000)) / 1000);
        var grm = weightInGrams - (ton * 1000000) - (kg * 1000);

        var hepsi = new List<string>();

        if (ton > 0)
        {
            hepsi.Add(YrdStrFormat.FormatlaGenel(ton, 0).Anx_SPC()
                      + enYazilar.weight_unit_ton.ToYazi()
            );
        }

        if (kg > 0)
        {
            hepsi.Add(YrdStrFormat.FormatlaGenel(kg, 0).Anx_SPC()
                      + enYazilar.weight_unit_kilogram.ToYazi()
            );
        }

        if (grm > 0)
        {
            hepsi.Add(YrdStrFormat.FormatlaGenel(grm, 0).Anx_SPC()
                      + enYazilar.weight_unit_gram.ToYazi()
            );
        }

        // The non-zero parts are joined with PROBEL, so 1,000,000 yields only the tonne part.
        return hepsi.BirlestirToString(ErStr.PROBEL);
    }

    /// <summary>
    /// Label for the custom code fields, numbered 1 to 5; any other number gives "????".
    /// </summary>
    public static string fnOzelKodAdi(long siraNo)
    {
        var str = enYazilar.other_category_qstMarksUnknown;

        switch (siraNo)
        {
            case 1:
                str = enYazilar.UI_Frm_Urun_OzelKod1;
                break;
            case 2:
                str = enYazilar.UI_Frm_Urun_OzelKod2;
                break;
            case 3:
                str = enYazilar.UI_Frm_Urun_OzelKod3;
                break;
            case 4:
                str = enYazilar.UI_Frm_Urun_OzelKod4;
                break;
            case 5:
                str = enYazilar.UI_Frm_Urun_OzelKod5;
                break;
        }

        return str.ToYazi();
    }

    /// <summary>
    /// ornegin hesabin_adi gibi
    /// </summary>
    public static string _guiLabel_Adi<T>()
        where T : _TemelObje_02_Id, _I_AdiVeKoduTxt
    {
        // Passes the localized word for "name" to _guiLabel<T>, which puts it in square brackets
        // after the entity's friendly type name.
        return _guiLabel<T>($"{enYazilar.common_label_name.ToYazi()}");
    }

    /// <summary>
    /// ornegin hesabin_kodu gibi
    /// </summary>
    public static string _guiLabel_Kodu<T>()
        where T : _TemelObje_02_Id, _I_AdiVeKoduTxt
    {
        // Same as _guiLabel_Adi, but uses the localized "code of" word.
        return _guiLabel<T>($"{enYazilar.common_label_codeOf.ToYazi()}");
    }

    /// <summary>
    /// ornegin hesabin + disenli azalan gibi
    /// </summary>
    public static string _guiLabel<T>(string parcaObjenin)
        where T : _TemelObje_02_Id, _I_AdiVeKoduTxt
    {
        // The friendly type name comes from the entity metadata. Types with no metadata, or that
        // are not runtime-cached, throw instead of producing a label.
        var descInfo = BazDbInfo.tryVerEntityInfo(typeof(T));

        if (descInfo == null || descInfo.IsRuntimeCachedType == false)
            throw new Exception("Only runtime cached types are allowed for now");

        return _guiLabel(descInfo.FriendlyTypeName, parcaObjenin);
    }

    /// <summary>
    /// A null weight gives SORAG followed by the gram unit, rather than a number.
    /// </summary>
    public static string toMaxWeightStrng(this decimal? agramInGrams)
    {
        if (agramInGrams.HasValue)
        {
            return toMaxWeightStrng(agramInGrams.Value);
        }

        return ErStr.SORAG + " " + enYazilar.weight_unit_gram.ToYazi();
    }

    /// <summary>
    /// Unlike fnAgramWeightToReadableForm, this keeps the sign and returns a formatted zero with
    /// the gram unit instead of BOSH.
    /// </summary>
    public static string toMaxWeightStrng(this decimal agramInGrams)
    {
        var str = YrdStrFormat.FormatlaGenel(agramInGrams, 0) + " " + enYazilar.weight_unit_gram.ToYazi();

        if (agramInGrams == 0)
        {
            return str;
        }

        // The sign is stored before Math.Abs so it can be added back as a MINUS prefix at the end.
        var isMinus = agramInGrams < 0;
        agramInGrams = Math.Abs(agramInGrams);

        var hepsi = new List<string>();

        decimal ton;
        decimal kg;
        decimal grm;
        ton = kg = grm = default;

        var birTona = 1000000;
        var birKiloyaKac = 1000;

        if (agramInGrams >= birTona)
        {
            // Takes whole tonnes by subtracting the remainder before dividing, then keeps only the
            // remainder. For example, 1,002,500 gives ton 1, kg 2 and grm 500.
            ton = (agramInGrams - agramInGrams % birTona) / birTona;
            agramInGrams %= birTona;

            hepsi.Add(YrdStrFormat.FormatlaGenel(ton, 0) + " " + enYazilar.weight_unit_ton.ToYazi());
        }

        if (agramInGrams >= birKiloyaKac)
        {
            kg = (agramInGrams - agramInGrams % birKiloyaKac) / birKiloyaKac;
            agramInGrams %= birKiloyaKac;
            hepsi.Add(YrdStrFormat.FormatlaGenel(kg, 0) + " " + enYazilar.weight_unit_kilogram.ToYazi());
        }

        // Grams are what is left after tonnes and kilograms are removed. They are added only if
        // non-zero, so 3,000 shows kilograms only.
        grm = agramInGrams;
        if (grm > 0)
        {
            hepsi.Add(YrdStrFormat.FormatlaGenel(grm, 0) + " " + enYazilar.weight_unit_gram.ToYazi());
        }

        // The parts are joined with PLUS wrapped by inProbel, unlike the PROBEL join in
        // fnAgramWeightToReadableForm.
        str = hepsi.BirlestirToString(Obnero.Ortak.OrtElz.inProbel(Obnero.Ortak.OrtElz.PLUS));

        if (isMinus)
        {
            str = Obnero.Ortak.OrtElz.MINUS.Anx_SPC() + str;
        }

        return str;
    }

    /// <summary>
    /// Produces the type name, a PROBEL, then the part name wrapped by inSqBrackets.
    /// </summary>
    public static string _guiLabel(string objeTipi, string parcaAdi)
    {
        return objeTipi.Anx_SPC()
               + ErStr.inSqBrackets(parcaAdi);
    }

    public static string Formatla_Ay_Yil(this DateTime time)
    {
        // The format pattern is itself a localized entry, so the month-and-year layout can differ
        // by language. DateTime.ToString still uses the current culture for month names.
        var wantedCS = enYazilar.format_date_monthNameAndLongYear.ToYazi();
        return time.ToString(wantedCS);
    }

    public static string Ay_Adi(long ay_no, bool longNoIdMeansFullYear = false)
    {
        // With the flag set, LongNoId means the whole year and the four quarter constants give the
        // quarter label followed by its number. These checks run before the DateTime is built.
        if (longNoIdMeansFullYear)
        {
            if (ay_no == Obnero.Ortak.OrtElz.LongNoId)
                return enYazilar.date_generally_year.ToYazi();

            if (ay_no == Obnero.Ortak.OrtElz.quarter1) return enYazilar.common_quarterOfYear.Anx_CLN() + " 1";
            if (ay_no == Obnero.Ortak.OrtElz.quarter2) return enYazilar.common_quarterOfYear.Anx_CLN() + " 2";
            if (ay_no == Obnero.Ortak.OrtElz.quarter3) return enYazilar.common_quarterOfYear.Anx_CLN() + " 3";
            if (ay_no == Obnero.Ortak.OrtElz.quarter4) return enYazilar.common_quarterOfYear.Anx_CLN() + " 4";
        }

        // The fixed year and day only serve to format the month name. A month outside 1 to 12
        // makes the DateTime constructor throw ArgumentOutOfRangeException.
        var maks2 = new DateTime(1983, (int)ay_no, 1);
        var wantedCS = enYazilar.format_date_onlyMonthName.ToYazi();

        var res = maks2.ToString(wantedCS);

        return res;
    }

    public static string toSlujPercentage(this decimal percents)
    {
        // Formats with no decimal places, then adds a PROBEL and YUZDE.
        return YrdStrFormat.FormatlaGenel(percents, 0).Anx_SPC() + Obnero.Ortak.OrtElz.YUZDE;
    }

    /// <summary>
    /// enYazilar degerinden dogru yazili alir
    /// </summary>
    public static string ToYazi(this enYazilar hangisini,
        bool forceEnglishDefault = false
    )
    {
        // The currency name is not stored in the dictionaries. It returns paraAdi once Kesh
        // reports its cache initialized, and BOSH before that.
        if (hangisini == enYazilar.mainCurrencyName)
        {
            if (Kesh.sluj_WasCacheInitialized)
                return Obnero.Ortak.OrtElz.paraAdi;

            return Obnero.Ortak.OrtElz.BOSH;
        }

        // These three keys return fixed literals and are never looked up in any dictionary.
        if (hangisini == enYazilar.other_category_qstMarksUnknown)
        {
            return "????";
        }

        if (hangisini == enYazilar.common_nameOfProhibitedObjectMaskHideInUI)
        {
            return "*****";
        }

        if (hangisini == enYazilar.common_document_type)
        {
            return "$dokuman_tipi";
        }
            

        // Any one of these sends the lookup to the English fallback: no current dictionary, forced
        // English, or the key missing from the current one. The fallback indexer throws
        // KeyNotFoundException if English lacks the key too.
        if (_klYazi_Inner.dicCurrentLanguage == null
            | forceEnglishDefault
            || _klYazi_Inner.dicCurrentLanguage.ContainsKey(hangisini) == false
           )
        {
            return _klYazi_Inner.dicFallbackLanguage[hangisini];
        }

        return _klYazi_Inner.dicCurrentLanguage[hangisini];
    }

    /// <summary>
    /// The UI language code stored in the local settings, passed through SafeString.
    /// </summary>
    public static string CurrentLang => YerliAyar.AyarlarBaska.get_AyarBaska().uiLanguage.SafeString();

    // method aninda cagriliyor ve dic kaydediyor
    public static void fnSetCurrentLanguage()
    {
        // Does nothing outside runtime mode. Otherwise it takes the first loaded dictionary whose
        // __lang_short entry equals CurrentLang; if none matches, the current dictionary is left
        // as it was.
        if (Obnero.Ortak.OrtElz.IsRuntimeMode)
        {
            var currentAyar = CurrentLang;

            var maks = _klYazi_Inner.AllLanguages.Values
                .FirstOrDefault(sozluk => sozluk.ContainsKey(enYazilar.__lang_short)
                                          && sozluk[enYazilar.__lang_short] == currentAyar);

            if (maks != null)
            {
                _klYazi_Inner.dicCurrentLanguage = maks;
            }
        }
    }

    public static string friendlyTypeName(this neAraniyor buTip)
    {
        // Gets the descriptor for the searched kind and returns its friendly type name.
        return BazDbInfo.verDescNeAraniyor(buTip).FriendlyTypeName();
    }

    /// <summary>
    /// The localized text acts as a composite format string, so its {0} and {1} placeholders
    /// receive arg and arg2.
    /// </summary>
    public static string formatla(this enYazilar yaziBu, object arg)
    {
        return string.Format(yaziBu.ToYazi(), arg);
    }

    public static string formatla(this enYazilar yaziBu, object arg, object arg2)
    {
        return string.Format(yaziBu.ToYazi(), arg, arg2);
    }

    /// <summary>
    /// These wrappers resolve the key with ToYazi first, then apply the string wrapper of the same
    /// name.
    /// </summary>
    public static string inProbel(this enYazilar bunu) => bunu.ToYazi().inProbel();
    public static string inBrackets(this enYazilar bunu) => bunu.ToYazi().inBrackets();
    public static string inSqBrackets(this enYazilar bunu) => bunu.ToYazi().inSqBrackets();
    public static string inCurlyBrackets(this enYazilar bunu) => bunu.ToYazi().inCurlyBrackets();
    public static string inAngleBrackets(this enYazilar bunu) => UtilsTorrizo.ExtensionsWrapIn.inAngleBrackets(bunu.ToYazi());
    public static string inStars(this enYazilar bunu) => UtilsTorrizo.ExtensionsWrapIn.inStars(bunu.ToYazi());


    /// <summary>
    /// Gives the failed-to-calculate text, a colon, then the resolved text of the given key
    /// appended directly.
    /// </summary>
    public static string hasaplamakBashartmady(this enYazilar yaziHaliyleTipin) =>
        enYazilar.common_error_failedToCalculate.Anx_CLN().Anx(yaziHaliyleTipin);

    public static string bazadaTapylmady(this enYazilar yaziBu) =>
        enYazilar.common_error_notFoundInDatabase.Anx_CLN().Anx(yaziBu);

    public static string yerlibazadaTapylmady(this enYazilar yaziBu) =>
        enYazilar.common_error_notFoundInLocalDatabase.Anx_CLN().Anx(yaziBu);

    public static string ayniOlmamali(this enYazilar yaziBu, enYazilar bununla, bool inBrackets = false)
    {
        // With inBrackets, each of the two resolved names is wrapped in square brackets before it
        // fills the not-the-same template.
        if (inBrackets)
            return enYazilar.common_template_thisAndThatShouldNotBeSame.formatla(yaziBu.inSqBrackets(),
                bununla.inSqBrackets());

        return enYazilar.common_template_thisAndThatShouldNotBeSame.formatla(yaziBu.ToYazi(), bununla.ToYazi());
    }

    public static string izinTermYokHicbirine(this string neye) =>
        enYazilar.common_template_error_youHaveNoPermissionForAnyOf.formatla(neye);

    public static string yasakliObjeMevcut(this enYazilar neye) =>
        enYazilar.common_template_thereIsObjectForbiddenToYou.formatla(neye.ToYazi());

    public static string noldanUlyBolmaly(this enYazilar yaziBu, bool inBrackets)
    {
        // Puts the resolved name, optionally in square brackets, into the
        // must-be-greater-than-zero template.
        if (inBrackets)
            return enYazilar.common_template_shouldBeGreaterThan0.formatla(yaziBu.inSqBrackets());

        return enYazilar.common_template_shouldBeGreaterThan0.formatla(yaziBu.ToYazi());
    }

    public static string nolYaNoldanUlyBolmaly(this enYazilar yaziBu, bool inBrackets)
    {
        // Resolves the template to a string first and then uses the string formatla. The result
        // matches the enYazilar path used by noldanUlyBolmaly.
        if (inBrackets)
            return enYazilar.common_template_shouldBe0orGreater.ToYazi().formatla(yaziBu.inSqBrackets());

        return enYazilar.common_template_shouldBe0orGreater.ToYazi().formatla(yaziBu.ToYazi());
    }


    /// <summary>
    /// 'once... seciniz'i yakl... ver
    /// </summary>
    public static string ilkBilenSaylan(this neAraniyor buTipi) =>
        ilkBilenSaylan(buTipi.friendlyTypeName());

    /// <summary>
    /// 'once... seciniz'i yakl... ver
    /// </summary>
    public static string ilkBilenSaylan(this string yaziHaliyleTipin) =>
        string.Format(enYazilar.common_error_pleaseFirstSelect.ToYazi(), yaziHaliyleTipin);

    /// <summary>
    /// 'once... seciniz'i yakl... ver
    /// </summary>
    public static string ilkBilenSaylan(this enYazilar bunu) =>
        string.Format(enYazilar.common_error_pleaseFirstSelect.ToYazi(), bunu.ToYazi());

    /// <summary>
    /// 'db den otkunamadi'yi yakl... ver
    /// </summary>
    public static string dbDenOkunamadi(this neAraniyor buTipi) =>
        dbDenOkunamadi(buTipi.friendlyTypeName());

    /// <summary>
    /// 'db den otkunamadi'yi yakl... ver
    /// </summary>
    public static string dbDenOkunamadi(this string yaziHaliyleTipin) =>
        enYazilar.common_error_couldNotReadFromDb.Anx_CLN() + yaziHaliyleTipin;

    public static string dbDenOkunamadi(this enYazilar bu)
    {
        // Adds the resolved text straight after the colon, with no space, like the string
        // overload.
        return enYazilar.common_error_couldNotReadFromDb.Anx_CLN() + bu.ToYazi();
    }

    /// <summary>
    /// tercume ederken bu method enYazilar seklinde parametr olarak geciryorsun siz
    /// </summary>
    public static string Anx(this string buna, enYazilar bunu)
    {
        // Resolves the key and passes it to the string Anx, so translation happens at the moment
        // of joining.
        return buna.Anx(bunu.ToYazi());
    }

    public static string Anx(this enYazilar buna, string bunu)
    {
        return buna.ToYazi().Anx(bunu);
    }

    public static string Anx(this enYazilar buna, enYazilar bunu)
    {
        return buna.ToYazi().Anx(bunu.ToYazi());
    }

    public static string Anx_NL(this enYazilar buna)
    {
        // Resolves the key, then adds NEWLINE, COLON or PROBEL, in the same way as the string
        // helpers.
        return buna.ToYazi().Anx(Obnero.Ortak.OrtElz.NEWLINE);
    }

    public static string Anx_CLN(this enYazilar buna)
    {
        return buna.ToYazi().Anx(Obnero.Ortak.OrtElz.COLON);
    }

    public static string Anx_SPC(this enYazilar buna)
    {
        return buna.ToYazi().Anx(Obnero.Ortak.OrtElz.PROBEL);
    }


    /// <summary>
    /// These overloads resolve any enYazilar argument and then use the string from_to_strelka,
    /// which puts an arrow between the two texts.
    /// </summary>
    public static string from_to_strelka(this enYazilar yaziBu, string buna)
    {
        return yaziBu.ToYazi().from_to_strelka(buna);
    }

    public static string from_to_strelka(this enYazilar yaziBu, enYazilar buna)
    {
        return yaziBu.ToYazi().from_to_strelka(buna.ToYazi());
    }

    public static string from_to_strelka(this string yaziBu, enYazilar buna)
    {
        return yaziBu.from_to_strelka(buna.ToYazi());
    }

    public static string dbdeYok(this enYazilar buTipi)
    {
        return buTipi.ToYazi().dbdeYok();
    }

    public static string dbdeYok(this string yaziHaliyleTipin)
    {
        // Puts the given text into the does-not-exist-in-database template.
        return enYazilar.common_template_error_doesNotExistInDb.formatla(yaziHaliyleTipin);
    }


    public static string colonEkle(this enYazilar yaziBu)
    {
        // Resolves the key, then adds a colon and a PROBEL through the string colonEkle.
        return yaziBu.ToYazi().colonEkle();
    }

    public static string bosOlmamali(this string yaziBu)
    {
        // Puts the given field name into the cannot-be-blank template; the enYazilar overload
        // resolves the key first.
        return enYazilar.common_template_error_canNotBeBlank.formatla(yaziBu);
    }

    public static string bosOlmamali(this enYazilar yaziBu)
    {
        return yaziBu.ToYazi().bosOlmamali();
    }

    public static string belirtiniz(this string yaziBu)
    {
        // Puts the given text into the please-specify template.
        return string.Format(enYazilar.common_template_pleaseSpecify.ToYazi(), yaziBu);
    }

    public static string belirtiniz(this enYazilar yaziBu)
    {
        return yaziBu.ToYazi().belirtiniz();
    }

    public static string izinTermYok(this string neye)
    {
        // Puts the given name into the no-permission template. Every other izinTermYok overload
        // ends here.
        return string.Format(enYazilar.common_template_error_youHaveNoPermissionForThis.ToYazi(), neye);
    }

    public static string izinTermYok(this enYazilar neye)
    {
        return neye.ToYazi().izinTermYok();
    }

    public static string dokumanFieldIsMissing(this string buField)
    {
        // Puts the field name into the field-missing-from-document template.
        return string.Format(enYazilar.document_thisFieldIsMissingFromDocument.ToYazi(), buField);
    }

    /// <summary>
    /// Resolves the key, then replaces each PROBEL with NEWLINE so that every word is on its own
    /// line.
    /// </summary>
    public static string toAyriSatirlara(this enYazilar bunu) => bunu.ToYazi().toAyriSatirlara();
}
