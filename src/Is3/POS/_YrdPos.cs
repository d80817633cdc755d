/*
 * Keeps the settings for the cash drawer, pole display and receipt printer, each as a static
 * cached value backed by its own file. Each getter rereads and deserializes its file on every
 * access, or returns a fresh default object when the file is missing, without writing it. Each
 * setter caches the value, writes it to the file when it is not null, and then calls the matching
 * change hook with the previous and new values. Changes made to a returned object persist only
 * after it is assigned back through the setter.
 */
using Obnero.Ortak;
using System.CodeDom;
using System.Data.Common;
using System.IO;
using System.Management;
using System.Net.Http;
using System.Net.Sockets;

namespace Is3.POS
{
    public static class _YrdPos
    {
        static Ayar_CashDrawer _nfo_CashDrawer;
        static Ayar_PoleDisplay _nfo_PoleDisplay;
        static Ayar_ReceiptPrinter _nfo_ReceiptPrinter;

        public static Ayar_CashDrawer nfo_CashDrawer
        {
            get
            {
                // The default is not saved, so a new one is built on each read until a setter
                // writes the file.
                if (!File.Exists(Yollar.yol_POS_CashDrawer))
                {
                    _nfo_CashDrawer = new Ayar_CashDrawer();
                    return _nfo_CashDrawer;
                }

                // The cache is overwritten by every read, so esk in the setter is the last value
                // read or set, not necessarily what the file holds.
                _nfo_CashDrawer = Obnero.Ortak.HelperYAX.DeSerialize<Ayar_CashDrawer>(Is3.Islemler.Helper_File.fnReadAllText(Yollar.yol_POS_CashDrawer));

                return _nfo_CashDrawer;
            }
            set
            {
                var esk = _nfo_CashDrawer;

                _nfo_CashDrawer = value;

                // Assigning null clears the cache but leaves the file, so the next read returns
                // the stored settings again.
                if (value != null)
                {
                    var s = Obnero.Ortak.HelperYAX.Serialize(value);
                    File.WriteAllText(Yollar.yol_POS_CashDrawer, s);
                }

                fnDegisti_CashDrawer(esk, value);
            }
        }
        public static Ayar_PoleDisplay nfo_PoleDisplay
        {
            get
            {
                if (!File.Exists(Yollar.yol_POS_PoleDisplay))
                {
                    _nfo_PoleDisplay = new Ayar_PoleDisplay();
                    return _nfo_PoleDisplay;
                }
                _nfo_PoleDisplay = Obnero.Ortak.HelperYAX.DeSerialize<Ayar_PoleDisplay>(Is3.Islemler.Helper_File.fnReadAllText(Yollar.yol_POS_PoleDisplay));
                return _nfo_PoleDisplay;
            }
            set
            {
                var esk = _nfo_PoleDisplay;

                _nfo_PoleDisplay = value;

                if (value != null)
                {
                    var s = Obnero.Ortak.HelperYAX.Serialize(value);
                    File.WriteAllText(Yollar.yol_POS_PoleDisplay, s);
                }

                fnDegisti_PoleDisplay(esk, value);
            }
        }
        public static Ayar_ReceiptPrinter nfo_ReceiptPrinter
        {
            get
            {
                if (!File.Exists(Yollar.yol_POS_ReceiptPrinter))
                {
                    _nfo_ReceiptPrinter = new Ayar_ReceiptPrinter();
                    return _nfo_ReceiptPrinter;
                }
                
                _nfo_ReceiptPrinter = Obnero.Ortak.HelperYAX.DeSerialize<Ayar_ReceiptPrinter>(Is3.Islemler.Helper_File.fnReadAllText(Yollar.yol_POS_ReceiptPrinter));

                return _nfo_ReceiptPrinter;
            }
            set
            {
                var esk = _nfo_ReceiptPrinter;

                _nfo_ReceiptPrinter = value;

                if (value != null)
                {
                    var s = Obnero.Ortak.HelperYAX.Serialize(value);
                    File.WriteAllText(Yollar.yol_POS_ReceiptPrinter, s);
                }

                fnDegisti_ReceiptPrinter(esk, value);
            }
        }

        static void fnDegisti_CashDrawer(Ayar_CashDrawer esk, Ayar_CashDrawer yen)
        {
        }
        static void fnDegisti_PoleDisplay(Ayar_PoleDisplay esk, Ayar_PoleDisplay yen)
        {
        }
        static void fnDegisti_ReceiptPrinter(Ayar_ReceiptPrinter esk, Ayar_ReceiptPrinter yen)
        {
        }
    }
}
