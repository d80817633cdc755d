/*
 * Describes each enKomutIslet command for the UI: its text key, function-key shortcut, colour and
 * category. The constructor fills every descriptor from one switch, starting from neutral defaults
 * that each case overrides only where it needs to. Static lists choose which commands the current
 * app mode offers, and lstAllCommands builds a fresh descriptor for every enum member through
 * GiveDescription.KomutIslet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Is3.Controls;
using Is3.Dil;
using Is3.Islemler;
using Avalonia.Media;
using Is3.Tipler;

namespace Is3.Desc
{
    public class descKomutTipi
    {
        /// <summary>
        /// Re-evaluated on each access, so a change of OrtElz.IsAppMode_Full switches between the
        /// full and draft lists at once; both lists are mutable and shared by all callers.
        /// </summary>
        public static List<enKomutIslet> lstKomutlar => Obnero.Ortak.OrtElz.IsAppMode_Full ? lstKomutlar_Full : lstKomutlar_Draft;
        /// <summary>
        /// EKD_Sil has a case in the constructor but is not listed here or in the draft list, so it
        /// is offered in neither mode.
        /// </summary>
        public static List<enKomutIslet> lstKomutlar_Full { get; private set; } = new List<enKomutIslet>()
        {
            enKomutIslet.Ara_Urun,
            enKomutIslet.Ara_Musteri,
            enKomutIslet.Ara_Terminal,
            enKomutIslet.Ara_Fatura,
            enKomutIslet.Ara_KasaIslemi,
            enKomutIslet.EKD_Ekle,
            enKomutIslet.EKD_Degistir,
            enKomutIslet.EKD_YanlisOlaraIsaretle,
            enKomutIslet.Baska_Temizle,
            enKomutIslet.Baska_ExceleExport,
            enKomutIslet.Baska_Print,
            enKomutIslet.Baska_ForceRefreshCache,
            enKomutIslet.EKD_YanlisOlaraIsaretleZorla,
        };

        /// <summary>
        /// Draft mode offers only product and customer search plus cache refresh.
        /// </summary>
        public static List<enKomutIslet> lstKomutlar_Draft { get; private set; } = new List<enKomutIslet>()
        {
            enKomutIslet.Ara_Urun,
            enKomutIslet.Ara_Musteri,
            enKomutIslet.Baska_ForceRefreshCache,
        };

        /// <summary>
        /// Holds an enYazilar value rather than a resolved string.
        /// </summary>
        public enYazilar NAME { get; private set; }
        public String KeyboardShortcut { get; private set; }
        public enKomutIslet KomutTipi { get; private set; }
        public enRenk Renk { get; private set; }

        public enum enKategoriKomutun
        {
            other, search, crud, clear, excelOrPrint
        }

        /// <summary>
        /// Builds a new list and a new descriptor per enum member on each access, including members
        /// absent from both mode lists, such as EKD_Sil.
        /// </summary>
        public static List<descKomutTipi> lstAllCommands => Enum.GetValues(typeof(enKomutIslet)).Cast<enKomutIslet>().Select(tip => GiveDescription.KomutIslet(tip)).ToList();

        public enKategoriKomutun Kategorisi { get; private set; }

        public descKomutTipi(enKomutIslet tip)
        {
            this.KomutTipi = tip;

            // These defaults stay for commands whose case sets none of them:
            // EKD_YanlisOlaraIsaretleZorla keeps no shortcut, and Baska_ForceRefreshCache keeps no
            // shortcut and stays in the other category.
            this.KeyboardShortcut = Obnero.Ortak.OrtElz.BOSH;
            this.Renk = enRenk.Default;
            this.Kategorisi = enKategoriKomutun.other;


            // Shortcuts run F1 to F12 in case order; only EKD_Ekle is coloured green and only
            // EKD_YanlisOlaraIsaretle red, the rest keeping Default.
            switch (tip)
            {
                case enKomutIslet.Ara_Urun:
                    NAME = enYazilar.commandsGlobal_command_search_sku;
                    KeyboardShortcut = "F1";
                    Kategorisi = enKategoriKomutun.search;
                    break;
                case enKomutIslet.Ara_Musteri:
                    NAME = enYazilar.commandsGlobal_command_search_customer;
                    KeyboardShortcut = "F2";
                    Kategorisi = enKategoriKomutun.search;
                    break;
                case enKomutIslet.Ara_Terminal:
                    NAME = enYazilar.commandsGlobal_command_search_user;
                    KeyboardShortcut = "F3";
                    Kategorisi = enKategoriKomutun.search;
                    break;
                case enKomutIslet.Ara_Fatura:
                    NAME = enYazilar.commandsGlobal_command_search_invoice;
                    KeyboardShortcut = "F4";
                    Kategorisi = enKategoriKomutun.search;
                    break;
                case enKomutIslet.Ara_KasaIslemi:
                    NAME = enYazilar.commandsGlobal_command_search_cashTransaction;
                    KeyboardShortcut = "F5";
                    Kategorisi = enKategoriKomutun.search;
                    break;

                case enKomutIslet.EKD_Ekle:
                    NAME = enYazilar.commandsGlobal_command_crud_addSaveNewObject;
                    KeyboardShortcut = "F6";
                    Renk = enRenk.Green;
                    Kategorisi = enKategoriKomutun.crud;
                    break;
                case enKomutIslet.EKD_Degistir:
                    NAME = enYazilar.commandsGlobal_command_crud_modifyExistingSaveEdits;
                    KeyboardShortcut = "F7";
                    Kategorisi = enKategoriKomutun.crud;
                    break;
                case enKomutIslet.EKD_Sil:
                    NAME = enYazilar.commandsGlobal_command_crud_delete;
                    KeyboardShortcut = "F8";
                    Kategorisi = enKategoriKomutun.crud;
                    break;
                case enKomutIslet.EKD_YanlisOlaraIsaretle:
                    NAME = enYazilar.commandsGlobal_command_crud_markAsInvalid;
                    KeyboardShortcut = "F9";
                    Renk = enRenk.Red;
                    Kategorisi = enKategoriKomutun.crud;
                    break;
                // Unlike the plain mark-as-invalid command, this one gets no colour and no
                // shortcut.
                case enKomutIslet.EKD_YanlisOlaraIsaretleZorla:
                    NAME = enYazilar.zarf_forceMarkAsInvalid;
                    Kategorisi = enKategoriKomutun.crud;
                    break;

                case enKomutIslet.Baska_Temizle:
                    NAME = enYazilar.commandsGlobal_command_clear;
                    KeyboardShortcut = "F10";
                    Kategorisi = enKategoriKomutun.clear;
                    break;
                case enKomutIslet.Baska_ExceleExport:
                    NAME = enYazilar.commandsGlobal_command_saveToAnExcelFile;
                    KeyboardShortcut = "F11";
                    Kategorisi = enKategoriKomutun.excelOrPrint;
                    break;
                case enKomutIslet.Baska_Print:
                    NAME = enYazilar.commandsGlobal_command_print;
                    KeyboardShortcut = "F12";
                    Kategorisi = enKategoriKomutun.excelOrPrint;
                    break;

                // Left in the other category, so it is not grouped with the search, crud, clear or
                // export commands.
                case enKomutIslet.Baska_ForceRefreshCache:
                    NAME = enYazilar.commandsGlobal_command_forceRefreshCache;
                    break;
                // An enum member with no case here still gets a descriptor, named with the
                // unknown-text key, instead of failing.
                default:
                    NAME = enYazilar.other_category_qstMarksUnknown;
                    break;
            }
        }
    }
}
