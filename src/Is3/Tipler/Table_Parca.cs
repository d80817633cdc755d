/*
 * Declares the numbered member tables _enParca_Urun and _enParca_Objenin, plus smaller status,
 * stretch, filter and format enums. All of them are long-backed with explicit starting values.
 */
using Is3.Islemler;





namespace Is3.Tipler
{
    /// <summary>
    /// Each member's mNN prefix equals its value, e.g. m20_Barkod_Bir = 20. The numbers 9 to 10, 16
    /// to 19 and 22 to 98 are not assigned, and m99_StaticField sits apart at 99.
    /// </summary>
    public enum _enParca_Urun : long { m00_SiraNo_OzelParca = 0
        , m01_ToparSiraNo = 1, m02_KoduTxt = 2, m03_Adi = 3, m04_OlcAna = 4, m05_Fiyat_Satis_Ana = 5, m06_Fiyat_Satis_Ek1 = 6, m07_Fiyat_Alis_Ana = 7, m08_Fiyat_Satis_Minimum = 8
        , m11_OzelKod_1 = 11, m12_OzelKod_2 = 12, m13_OzelKod_3 = 13, m14_OzelKod_4 = 14, m15_OzelKod_5 = 15
        , m20_Barkod_Bir = 20, m21_Barkod_Hepsi = 21
        , m99_StaticField = 99
    }
    /// <summary>
    /// Each source line starts with an explicit value, and the members after it count up
    /// implicitly. Every explicit value is exactly one more than the last implicit value on the
    /// line before, so the whole table runs from 0 to 192 with no gaps or repeats. Example:
    /// fat_is_grupta_ilk = 164 makes fat_lst_kalems 165 and fat_sluj_buyruk_rengi 168, and the next
    /// line restarts at kasa_id_must_1 = 169. Adding a member mid-line shifts the rest of that line
    /// onto the next line's explicit value, which creates duplicate numbers.
    /// </summary>
    public enum _enParca_Objenin : long { _jenerikParca = 0
        , ortak_id = 1, common_label_name, common_label_codeOf, common_noteSingular_generally, ortak_aktifStatus, ortak_lst_barkodlar, common_type_generally
        , ortak_adres = 8, ortak_tel, ortak_ceptel, ortak_email
        , ortak_uytgeme_terminal = 12, ortak_uytgeme_device, ortak_uytgeme_tarih, ortak_uytgeme_baza, ortak_priority, ortak_arbitrary_props
        , swerka_gulplar_acyk = 18, swerka_gulplar_yapyk
        , umumyprinter_path = 20, umumyprinter_settings
        , urun_kodutxt = 22, urun_lst_duzumi, urun_olcu_birimi, urun_fiyat_temel_satish, urun_fiyat_temel_alish, urun_fiyat_satish_minimum, urun_fiyat_4th
        , urun_ozel_kod1 = 29, urun_ozel_kod2, urun_ozel_kod3, urun_ozel_kod4, urun_ozel_kod5
        , urun_is_var_sonkt = 34, urun_renki, urun_printertosendorder, urun_stokda_enaz, urun_depodakiYeri, urun_is_satishda_duzumi_gorunsin, urun_lst_ekolculer
        , urun_is_giristen_ucuz_satilabilir = 41, urun_is_eksiye_gidebilir, urun_dostawka_prosent, urun_topar_faktura_sirano, urun_is_promo
        , urun_hazirlansin_bu_terminal_tarafindan = 46, urun_agramyGramda1esasyOlcegin, urun_kdv, urun_fiyatWalyutasy
        , kagent_kodutxt = 50, kagent_vazifesi, kagent_maasi, kagent_printertosendorder, kagent_is_genelhesabietkiliyor, kagent_kac_gun_vadeyle_urun_aliyor
        , kagent_kredi_limiti = 56, kagent_is_sadece_nakit_satin_alabilir
        , kagent_adres_koce = 58, kagent_adres_jay, kagent_adres_korpus, kagent_adres_kwartira
        , kagent_zenvelix_adres_welayat = 62, kagent_zenvelix_adres_city, kagent_zenvelix_adres_oba
        , kagent_customer_class = 65, kagent_lst_ozler, kagent_rayonu_ozunin, kagent_rayon_marsrut_no
        , kagent_gps_latitude = 69, kagent_gps_longitude, kagent_topar_faktura_sirano
        , defter_limiti_borcda = 72, defter_grubu, defter_walyutasy
        , terminal_satici_id = 75, terminal_password, terminal_tipi, terminal_printerler_bunun, terminal_fatura_icin_onek
        , terminal_ayr_izin_acilabilen_yerler = 80, terminal_ayr_izin_urun, terminal_ayr_izin_kagent, terminal_ayr_izin_depo, terminal_ayr_izin_defter
        , terminal_sluj_garalama_shert = 85, terminal_sluj_lst_usb_anahtarlar
        , terminal_izinler_genel = 87, terminal_izinler_fatura, terminal_izinler_kasa, terminal_lst_hddleri
        , promourunun_tarih_bas = 91, promourunun_tarih_son, promourunun_is_tirkeshik_ayari, promourunun_sluj_kendisi
        , umumyskidka_tarih_bas = 95, umumyskidka_tarih_son, umumyskidka_f_garamazdan_kagent, umumyskidka_f_garamazdan_terminal, umumyskidka_fiyat_tipi, umumyskidka_yuzde_veya_miktar
        , umumyskidka_izinli_urun = 101, umumyskidka_yasakli_urun, umumyskidka_izinli_must, umumyskidka_izinli_terminal
        , depo_sorumlu_terminal = 105, depo_ayr_izin_urun
        , barkodsablon_sablon = 107
        , ozelrpr_jsonrapor = 108
        , edara_izinli_defter = 109, edara_izinli_urun, edara_izinli_kagent, edara_izinli_depo
        , ayargenel_ayr_barkod_okuyucu = 113, ayargenel_lst_cok_kullanilan_urunler, ayargenel_sablon_must_cek_icin, ayargenel_tarih_bas, ayargenel_tarih_son
        , ayargenel_sirket_adi = 118, ayargenel_baslik_adi, ayargenel_telefon, ayargenel_fax, ayargenel_adres, ayargenel_para_adi, ayargenel_para_adi_tenne
        , ayargenel_is_var_sonkt = 125, ayargenel_dowlet_tutumy, ayargenel_salgydyn_ady
        , ayargenel_izin_verilen_tarihler_gunluk_olarak_serverden_alinsin = 128, ayargenel_f_musterilere_nakit_satilamaz, ayargenel_is_urunler_giristen_ucuz_satilabilir
        , ayargenel_is_terminale_girishte_select_from_list_yasak = 131, ayargenel_urunler_girishten_ucuz_satilma_ayari, ayargenel_gelir_gider_girish_fiyati_neye_gore
        , ayargenel_tip_kagent_barkodu = 134, ayargenel_is_faturada_depo_kontrolu_yapilmasin, ayargenel_lst_terazi_barkodlari, ayargenel_logo
        , ayargenel_isim_renk_yeshil = 138, ayargenel_isim_renk_sari, ayargenel_isim_renk_mavi, ayargenel_isim_renk_kirmizi
        , fatkasa_satici_id = 142, fatkasa_is_yanlis, fatkasa_yln_bellik, fatkasa_hangi_terminalden_yapildi, fatkasa_yln_tarihi, fatkasa_yln_isci, fatkasa_yln_terminal
        , fatkasa_tarihi = 149, fatkasa_conversionRate
        , fat_kodutxt = 151, fat_id_depo_1, fat_id_depo_2, fat_id_defter, fat_id_must_1, fat_id_must_2, fat_tipi
        , fat_toplam_para = 158, fat_toplam_para_iskosuz, fat_iskonto, fat_odeme_tipi, fat_dowlet_tutumy, fat_gaytargy
        , fat_is_grupta_ilk = 164, fat_lst_kalems, fat_is_grup_parcasi, fat_sluj_alinan_para, fat_sluj_buyruk_rengi
        , kasa_id_must_1 = 169, kasa_id_must_2, kasa_id_defter_1, kasa_id_defter_2, kasa_tipi, kasa_miktari
        , kasa_is_kilitli = 175, kasa_locked_color, kasa_operasyonelGider, kasa_miktarVaranHesaba
        , zarf_lst_fatura = 179, zarf_lst_kasa, zarf_topar_fat_sira_must, zarf_topar_fat_sira_urun
        , zarf_ypn_terminal = 183, zarf_ypn_isci, zarf_yln_terminal, zarf_yln_isci, zarf_yln_tarihi, zarf_yln_tarih
        , zarf_tasdik_terminal = 189, zarf_tasdik_isci, zarf_tasdik_bellik, zarf_tasdik_tarihi
    }
    /// <summary>
    /// TopardaTassyklanmadyk is 11, apart from the 0 and 1 pair.
    /// </summary>
    public enum enStatusFatKasa : long { Dogry = 0, Yalnys = 1, TopardaTassyklanmadyk = 11 }
    /// <summary>
    /// Values start at 1, so the default 0 matches no member.
    /// </summary>
    public enum enStretch : long { Fill = 1, None = 2, Uniform = 3, UniformToFill = 4 }
    /// <summary>
    /// Hepsi is -1, which leaves 0 to FarkliOlanlarSifirdan as an ordinary choice.
    /// </summary>
    public enum _enDurumTipiFiltre : long { Hepsi = -1, FarkliOlanlarSifirdan = 0, SifirOlanlar = 1, BuyukOlanlarSifirdan = 2, KucukOlanlarSifirdan = 3 }
    /// <summary>
    /// Values run 0 to 2, and the default is NoMedianUnitPrice.
    /// </summary>
    public enum enMalAkisi_MedianUnitPrice : long { NoMedianUnitPrice = 0, AllFlowMedianUnitPrice = 1, MedianUniPriceWithoutPromos = 2 }
    public enum _enSkuSearch_VirtualConcrete : long { All = 0, Concrete = 1, Virtual = 2 }
    /// <summary>
    /// Values run 0 to 5, and the default 0 is _Belirsiz.
    /// </summary>
    public enum _enCellDataFormat : long { _Belirsiz = 0, Date_dd_MM_yyyy = 1, Date_dd_MM_yyyy_HH_mm = 2, Time_HH_mm = 3, Decimal_2decimals = 4, Text = 5}
    /// <summary>
    /// significantOnly is -1, below none (0) and all (1).
    /// </summary>
    public enum _enExportCokMustTekMustHangiHerekets : long { significantOnly = -1, none = 0, all = 1 }
}
