/*
 * Implements a small numeric-entry dialog. Keyboard presses and on-screen buttons both go through
 * fnBilgiGirildi, which edits the text in YaziHali. Return or the "=" token calls
 * onTiklandiEsittir, which closes the dialog, parses the text with verNetijeyi and passes the
 * value on. The constructor used decides where the value goes: a callback, a named property of a
 * Fatura or FaturaKalemi set by reflection, or the unit and ekOlcu_Sayisi of a FaturaKalemi. Every
 * overload chains to the parameterless constructor, so key handling and the initial "0" are always
 * set up.
 */
using Avalonia.Controls;
using Is3;
using Is3.Converters;
using Is3.Input;
using Is3.Islemler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using static Obnero.Ortak.Uzantilar_String;
using cyrivio;

namespace Is3
{
    public partial class bskWnd_Calc : MyDialogPresenter
    {
        /// <summary>
        /// When set, the result goes only to this callback. onTiklandiEsittir writes to an object
        /// only when this is null.
        /// </summary>
        private Action<decimal?> OnEsittirTiklandi;
        private Fatura myFatura;
        private string myPropertyName;
        private FaturaKalemi myKalemBu;
        /// <summary>
        /// A JSON deep copy of myKalemBu used as scratch, so a unit picked in the dialog reaches
        /// the real line only when equals is pressed.
        /// </summary>
        private FaturaKalemi myKalemBuKopya;

        /// <summary>
        /// The setter also writes lbl_yaziHali, so every edit shows at once. It must not run before
        /// InitializeComponent has created the label.
        /// </summary>
        public string YaziHali { get => _YaziHali; set { _YaziHali = value; lbl_yaziHali.Text = value; } }
        private string _YaziHali = OrtElz.BOSH;

        public bskWnd_Calc()
        {
            InitializeComponent();
            DoCloseOnEscape = true;
            IsLightDismissEnabled = true;
            AllowManualResizing = false;
            DesiredStartupLocation = () => MyDialogPresenter.LastPointerReleasedCoordinates?.Position;

            // Top-row and numpad keys map to the same digit, so either key set types the same
            // value.
            var digits = new Dictionary<Input.Key, int>
            {
                { Key.D0, 0 },
                { Key.NumPad0, 0 },
                { Key.D1, 1 },
                { Key.NumPad1, 1 },
                { Key.D2, 2 },
                { Key.NumPad2, 2 },
                { Key.D3, 3 },
                { Key.NumPad3, 3 },
                { Key.D4, 4 },
                { Key.NumPad4, 4 },
                { Key.D5, 5 },
                { Key.NumPad5, 5 },
                { Key.D6, 6 },
                { Key.NumPad6, 6 },
                { Key.D7, 7 },
                { Key.NumPad7, 7 },
                { Key.D8, 8 },
                { Key.NumPad8, 8 },
                { Key.D9, 9 },
                { Key.NumPad9, 9 }
            };
            // Return is checked outside the else chain: it evaluates and closes, then falls
            // through the remaining checks without matching any. Period, comma and the numpad
            // decimal key all insert ".", which verNetijeyi later swaps for the culture separator.
            OnKeyboardPreview = (e) =>
            {
                if (e.Key == Key.Return)
                {
                    e.SetWasHandled?.Invoke(true);
                    onTiklandiEsittir();
                }

                if (digits.ContainsKey(e.Key))
                {
                    e.SetWasHandled?.Invoke(true);
                    fnBilgiGirildi(digits[e.Key].ToString());
                }
                else if (e.Key == Key.OemPeriod || e.Key == Key.OemComma || e.Key == Key.Decimal)
                {
                    e.SetWasHandled?.Invoke(true);
                    fnBilgiGirildi(".");
                }
                else if (e.Key == Key.Back)
                {
                    e.SetWasHandled?.Invoke(true);
                    fnBilgiGirildi("BACKSPACE");
                }
                else if (e.Key == Key.C)
                {
                    e.SetWasHandled?.Invoke(true);
                    fnBilgiGirildi("C");
                }
            };

            Loaded += (s, e) =>
            {
                // Entry starts at "0", the same state that "C" and backspacing the last character
                // restore.
                YaziHali = 0.ToString();
            };
        }

        public bskWnd_Calc(Fatura fat, string propertyName) : this()
        {
            myFatura = fat;
            myPropertyName = propertyName;
        }
        public bskWnd_Calc(FaturaKalemi kalem, string propertyName) : this()
        {
            Title = kalem.slujUrunBu.Adi.SafeString();
            myKalemBu = kalem;
            myPropertyName = propertyName;
        }
        public bskWnd_Calc(FaturaKalemi kalem) : this()
        {
            Title = kalem.slujUrunBu.Adi.SafeString();
            myKalemBu = kalem;
            myKalemBuKopya = myKalemBu.DerinKopyaJson();
            myKalemBuKopya.sluj_fSuppressCascadingChanges = false;

            var olculer = myKalemBuKopya.slujUrunBu.lstOlculerHepsi;
            // The unit picker is shown only when the product has more than one unit.
            if (olculer.isVarElemanBunda() && olculer.Count > 1)
            {
                btn_OlcuSec.Content = Kesh.Get._iSlujAdi<Olcu_Birimi>(myKalemBuKopya.Id_ekOlcu);
                btn_OlcuSec.IsVisible = true;
                btn_OlcuSec.Click += async (s, e) =>
                {
                    // A null result, such as a cancelled search, leaves the unit unchanged. A
                    // chosen unit resets the typed number to "0".
                    var secileni = await Helper_Arama.fnBasitArama_ValsGeneric(olculer, birTanesi => birTanesi.I_sluj_Adi);
                    if (secileni != null)
                    {
                        myKalemBuKopya.Id_ekOlcu = secileni.I_sluj_Id;
                        btn_OlcuSec.Content = secileni.I_sluj_Adi;
                        YaziHali = 0.ToString();
                    }
                };
            }
        }
        public bskWnd_Calc(Action<decimal?> OnEqualsClicked) : this()
        {
            OnEsittirTiklandi = OnEqualsClicked;
        }

        /// <summary>
        /// A trailing "." is dropped, so "12." parses as 12. Then "." becomes the current culture's
        /// separator, so "3.5" turns into "3,5" where the separator is ",". The parsed value is
        /// rounded to 4 places, so "1.234567" gives 1.2346. Unparsable text yields null.
        /// </summary>
        public decimal? verNetijeyi()
        {
            decimal? donecek = null;
            var netice = YaziHali;
            if ((netice.EndsWith(".")))
            {
                netice = netice.Substring(0, YaziHali.Length - 1);
            }

            //ondalik ayiraci degisirdi:
            var decSep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            netice = netice.Replace(".", decSep);

            if (decimal.TryParse(netice, out decimal fiyat))
            {
                donecek = Math.Round(fiyat, 4);
            }

            return donecek;
        }

        private void onTiklandiEsittir()
        {
            // The dialog is closed first, but YaziHali still holds the text, so the result can
            // still be read after closing.
            this.Close();

            var simdikiNetice = verNetijeyi();
            // The callback receives the value even when it is null or negative. Only direct writes
            // filter those out.
            OnEsittirTiklandi?.Invoke(simdikiNetice);

            if (simdikiNetice != null && simdikiNetice >= 0 && OnEsittirTiklandi == null)
            {
                if (myFatura != null)
                {
                    // The property is looked up by name, so myPropertyName must name a Fatura
                    // property that accepts a decimal.
                    typeof(Fatura).GetProperty(myPropertyName).SetValue(myFatura, simdikiNetice.Value);
                }
                else if (myKalemBu != null)
                {
                    if (myPropertyName != null)
                    {
                        typeof(FaturaKalemi).GetProperty(myPropertyName).SetValue(myKalemBu, simdikiNetice.Value);
                    }
                    else
                    {
                        // This branch serves the constructor that takes only a line. The unit
                        // chosen on the copy is copied back, then the count. Each is assigned only
                        // when it differs.
                        var secilen_olcu = myKalemBuKopya.Id_ekOlcu;
                        if (myKalemBu.Id_ekOlcu != secilen_olcu)
                        {
                            myKalemBu.Id_ekOlcu = secilen_olcu;
                        }
                        if (myKalemBu.ekOlcu_Sayisi != simdikiNetice.Value)
                        {
                            myKalemBu.ekOlcu_Sayisi = simdikiNetice.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A single remaining character becomes "0" rather than empty, so "12" becomes "1" and "7"
        /// becomes "0".
        /// </summary>
        void fnBackSpace()
        {
            var bilgiTemp = YaziHali.SafeString();
            if (bilgiTemp.Length < 1)
            {
                return;
            }
            else if (bilgiTemp.Length == 1)
            {
                YaziHali = 0.ToString();
                return;
            }

            YaziHali = YaziHali.Substring(0, YaziHali.Length - 1);
        }

        void fnBilgiGirildi(string bilgi)
        {
            // Upper-casing lets "c" clear the same as "C". Empty and unknown tokens do nothing.
            var eleman = bilgi.SafeString().ToUpper();
            if (eleman.Length < 1) return;

            switch (eleman)
            {
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                    // A digit replaces a lone "0", so typing "0" then "5" gives "5", not "05".
                    if (YaziHali == "0")
                    {
                        YaziHali = eleman;
                        return;
                    }

                    YaziHali += eleman;
                    return;
                case ".":
                    // A second "." is ignored. Typing "." on "0" gives "0.", which verNetijeyi
                    // reads as 0.
                    if (YaziHali.Contains("."))
                    {
                        return;
                    }
                    YaziHali += ".";
                    return;
                case "C":
                    YaziHali = "0";
                    break;
                case "=":
                    onTiklandiEsittir();
                    return;
                case "BACKSPACE":
                    fnBackSpace();
                    break;
            }
        }

        private void ButtonClicked(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {

            // Each button's Tag carries its token, such as "7", ".", "C", "=" or "BACKSPACE".
            fnBilgiGirildi(OrtElz.FromTag<string>(sender).SafeString());
        }
    }
}
