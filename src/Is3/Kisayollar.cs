/*
 * Turns key presses into command codes and runs them on the given command-handling view model. A
 * key goes through these steps in order: a busy check, then F10, then a table lookup for keys
 * pressed without modifiers, then Ctrl+Q, and last some keys that only work when the target is a
 * vmFatura. Each matched key marks the event handled and awaits the command before returning.
 */
using Avalonia.Interactivity;
using Avalonia.Input;
using System.Linq;
using System.Threading.Tasks;
using Is3.Desc;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using static Obnero.Ortak.OrtElz;

namespace Is3
{
    public static class Kisayollar
    {
        public static async Task fnKisayoluIsle(vmBase buKomutIslet, KeyEventArgs e)
        {
            // While the app is busy, every key is swallowed and a wait message is added, even with
            // a null view model, because this check runs before the null test.
            if (OrtElzNonStatic.Instance.IsAppBusy == true)
            {
                e.Handled = true;
                HataBelirsiz.fnMesajEkle(enYazilar.common_error_waitLittleAsAppIsBusyForCrudNow);
                return;
            }
            if (buKomutIslet == null) return;

            // F10 is checked before the lookup and ignores modifiers, so Shift+F10 also clears.
            if(e.Key == Key.F10)
            {
                e.Handled = true;
                await buKomutIslet.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
                return;
            }

            // Only unmodified keys use the table; a key with no entry falls through to the checks
            // below.
            if (e.KeyModifiers == KeyModifiers.None)
            {
                var btn = fnKomutuVer(e.Key);
                if (btn != enKomutIslet.xSluj_DoNothing)
                {
                    e.Handled = true;
                    // The pre-command hook runs before the command itself.
                    OnZalsafenPlatform.fnBeforeEkdKomutlari(btn);
                    await buKomutIslet.I_KomutIslet_Islet(btn);
                    return;
                }
            }

            if (e.Key == Key.Q && e.KeyModifiers == KeyModifiers.Control) //open cashdrawer
            {
                await buKomutIslet.I_KomutIslet_Islet(enKomutIslet.OpenCashDrawer);
                e.Handled = true;
                return;
            }
            else if (buKomutIslet is vmFatura)
            {
                // These branches don't check modifiers, so Shift+PageUp also moves focus; an
                // unmodified key the table already maps never gets here.
                if (e.Key == Key.RightShift)
                {
                    await buKomutIslet.I_KomutIslet_Islet(enKomutIslet.Fatura_SetFocus_Barcode);
                    e.Handled = true;
                    return;
                }
                else if (e.Key == Key.PageUp)
                {
                    await buKomutIslet.I_KomutIslet_Islet(enKomutIslet.Fatura_SetFocus_UrunArama);
                    e.Handled = true;
                    return;
                }
                else if (e.Key == Key.PageDown)
                {
                    await buKomutIslet.I_KomutIslet_Islet(enKomutIslet.Fatura_SetFocus_KalemEditCurrent);
                    e.Handled = true;
                    return;
                }
                else if (e.Key == Key.G && e.KeyModifiers == KeyModifiers.Control)
                {
                    await buKomutIslet.I_KomutIslet_Islet(enKomutIslet.Fatura_GaralamaFatura_Download);
                    e.Handled = true;
                    return;
                }
                else if (e.Key == Key.OemTilde)
                {
                    await buKomutIslet.I_KomutIslet_Islet(enKomutIslet.Fatura_GaralamaFatura_BirinjisiniAc);
                    e.Handled = true;
                    return;
                }
            }
        }

        private static enKomutIslet fnKomutuVer(Key key)
        {
            // The enum name, e.g. "F5" for Key.F5, is compared with KeyboardShortcut, and the
            // first match wins; no match gives xSluj_DoNothing, which the caller reads as "not a
            // shortcut".
            var searchKey = key.ToString();
            if (searchKey.isBosh(true) == false)
            {
                var fnDesc = descKomutTipi.lstAllCommands.FirstOrDefault(bir => bir.KeyboardShortcut == searchKey);
                if (fnDesc != null) return fnDesc.KomutTipi;
            }
            return enKomutIslet.xSluj_DoNothing;
        }
    }
}
