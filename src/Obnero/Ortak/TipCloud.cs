/*
 * Supplies fixed text keys and numeric codes through get-only static properties of one static
 * class. Most keys are paired with a long_ property just below that holds a code. All defined
 * codes are distinct, so each code identifies one key, while several keys have no code at all.
 * Some key texts differ from their property names, so stored values should be matched against the
 * getters, not against names.
 */
namespace Obnero.Ortak
{
    public static class TipCloud
    {
        /// <summary>
        /// The getter builds nothing and returns the same literal on every call, so it is cheap to
        /// call in loops.
        /// </summary>
        public static string olcu
        {
            get
            {
                return "olc_umum";
            }
        }
        /// <summary>
        /// 101 starts a run of consecutive codes that climbs by one per pair, down to 116 at
        /// long_kilit.
        /// </summary>
        public static long long_olcu
        {
            get
            {
                return 101;
            }
        }

        public static string printer
        {
            get
            {
                return "printer_umum";
            }
        }
        public static long long_printer
        {
            get
            {
                return 102;
            }
        }

        /// <summary>
        /// The z_ prefix is part of the key text itself, so it must be kept whenever this value is
        /// written or compared.
        /// </summary>
        public static string walyuta
        {
            get
            {
                return "z_walyuta";
            }
        }
        public static long long_walyuta
        {
            get
            {
                return 103;
            }
        }

        public static string kursWalyuta
        {
            get
            {
                return "z_kurs_walyuta";
            }
        }
        public static long long_kursWalyuta
        {
            get
            {
                return 104;
            }
        }


        public static string defter
        {
            get
            {
                return "defter";
            }
        }
        public static long long_defter
        {
            get
            {
                return 105;
            }
        }

        public static string urun
        {
            get
            {
                return "urun";
            }
        }
        public static long long_urun
        {
            get
            {
                return 106;
            }
        }

        public static string skuExtender
        {
            get
            {
                return "sku_extender";
            }
        }
        /// <summary>
        /// 1061 falls outside the 101 to 116 run even though its key is declared inside it, so a
        /// range check over that run does not include it.
        /// </summary>
        public static long long_skuExtender
        {
            get
            {
                return 1061;
            }
        }

        /// <summary>
        /// The key text "depo" differs from the property name, so the name gives no hint of the
        /// stored value.
        /// </summary>
        public static string ambar
        {
            get
            {
                return "depo";
            }
        }
        public static long long_ambar
        {
            get
            {
                return 107;
            }
        }

        public static string kagent
        {
            get
            {
                return "kagent";
            }
        }
        public static long long_kagent
        {
            get
            {
                return 108;
            }
        }

        public static string terminal
        {
            get
            {
                return "terminal";
            }
        }
        public static long long_terminal
        {
            get
            {
                return 109;
            }
        }

        /// <summary>
        /// Several keys end in _umum although their property names do not, as here with ayarGenel.
        /// </summary>
        public static string ayarGenel
        {
            get
            {
                return "ayar_umum";
            }
        }
        public static long long_ayarGenel
        {
            get
            {
                return 110;
            }
        }


        public static string edara
        {
            get
            {
                return "edara";
            }
        }
        public static long long_edara
        {
            get
            {
                return 111;
            }
        }




        public static string promo
        {
            get
            {
                return "promo_umum";
            }
        }
        public static long long_promo
        {
            get
            {
                return 112;
            }
        }

        public static string iskogenel
        {
            get
            {
                return "isko_umum";
            }
        }
        public static long long_iskogenel
        {
            get
            {
                return 113;
            }
        }

        public static string kimlikTsennik
        {
            get
            {
                return "kimlik_umum";
            }
        }
        public static long long_kimlikTsennik
        {
            get
            {
                return 114;
            }
        }

        public static string ozelRapor
        {
            get
            {
                return "rapor_ozel";
            }
        }
        public static long long_ozelRapor
        {
            get
            {
                return 115;
            }
        }
        /// <summary>
        /// The key text "swerka_gulp" shares nothing with the property name, and its code 116
        /// closes the consecutive run.
        /// </summary>
        public static string kilit
        {
            get
            {
                return "swerka_gulp";
            }
        }
        public static long long_kilit
        {
            get
            {
                return 116;
            }
        }

        /// <summary>
        /// The key text "zarf" differs from the property name.
        /// </summary>
        public static string konwert
        {
            get
            {
                return "zarf";
            }
        }
        /// <summary>
        /// 200 starts the codes that lie beyond the consecutive run, together with 210, 211, 220,
        /// 300 and 400 declared further down.
        /// </summary>
        public static long long_konwert
        {
            get
            {
                return 200;
            }
        }



        //Alma Satum
        public static string waka
        {
            get
            {
                return "z_waka";
            }
        }
        /// <summary>
        /// 100 is the lowest code in the class even though it is declared after 200, so declaration
        /// order is not code order.
        /// </summary>
        public static long long_waka
        {
            get
            {
                return 100;
            }
        }

        public static string fat
        {
            get
            {
                return "fatura";
            }
        }
        public static long long_fat
        {
            get
            {
                return 210;
            }
        }

        public static string fatKalemi
        {
            get
            {
                return "fatura_kalemi";
            }
        }
        /// <summary>
        /// 210 and 211 are adjacent codes for the keys fatura and fatura_kalemi.
        /// </summary>
        public static long long_fatKalemi
        {
            get
            {
                return 211;
            }
        }

        public static string kasa
        {
            get
            {
                return "kasa_islemi";
            }
        }
        /// <summary>
        /// From here on, codes step by larger amounts: 220, then 300, then 400.
        /// </summary>
        public static long long_kasa
        {
            get
            {
                return 220;
            }
        }

        public static string garalama
        {
            get
            {
                return "z_garalama";
            }
        }
        public static long long_garalama
        {
            get
            {
                return 300;
            }
        }


        /// <summary>
        /// From this key on, only buyrukUrunHazirla has a numeric partner; every other key below is
        /// available as a string only.
        /// </summary>
        public static string legacyCustomExportUrun
        {
            get
            {
                return "exp_custom_urn";
            }
        }



        public static string legacyGirisCikisTerminale
        {
            get
            {
                return "z_takibat_terminal_giris_cikis";
            }
        }

        public static string buyrukUrunHazirla
        {
            get
            {
                return "z_buyruk_urun_hazirla";
            }
        }
        public static long long_buyrukUrunHazirla
        {
            get
            {
                // 400 is the highest three-digit code; only long_skuExtender at 1061 is larger.
                return 400;
            }
        }






        public static string infoOnemli
        {
            get
            {
                return "info_onemli";
            }
        }

        public static string kisaLisans
        {
            get
            {
                return "kisa_lisans";
            }
        }


        public static string wpfAutoUpdate
        {
            get
            {
                return "yeni_versiyon_auto_update";
            }
        }



        public static string wpfAutoUpdateInfo
        {
            get
            {
                return "info_auto_update";
            }
        }

        /// <summary>
        /// The key text here is "terminal_loginout", unlike the property name, so lookups must go
        /// through this getter.
        /// </summary>
        public static string sessiyaAcykYapyk
        {
            get
            {
                return "terminal_loginout";
            }
        }


        public static string chatSingleMessage
        {
            get
            {
                return "z_chat_tek_msj";
            }
        }


        public static string aylikAnahtarIzin
        {
            get
            {
                return "aylik_acar_izin_verilen_cihaz";
            }
        }

        public static string aylikAnahtarVerilenAnahtar
        {
            get
            {
                return "aylik_acar_verilen_anahtar";
            }
        }


        /// <summary>
        /// Only its text is defined here; no other member of the class refers to it.
        /// </summary>
        public static string x_toProhibitUnencrypted
        {
            get
            {
                return "zzzprohibitlegacy";
            }
        }





    }
}
