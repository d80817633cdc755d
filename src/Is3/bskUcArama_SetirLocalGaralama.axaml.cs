/*
 * Shows a popup context menu of actions for a single locally saved search result when the pointer
 * is released on it. The handler walks up to the hosting wndArama window and acts only when its
 * vmArama's current parameter is AraPar_LocalSlujFatKasa. Local functions add open, send and
 * delete items, and each click lambda captures the result row and view model.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Is3.Converters;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Obnero;
using static Obnero.Helper_AnaMenu;
using Obnero.Ortak;
using System.Collections.Generic;

namespace Is3;

public partial class bskUcArama_SetirLocalGaralama : UserControl
{
    public bskUcArama_SetirLocalGaralama() { InitializeComponent(); }

    async void tiklandi_tek_item(object? sender, PointerReleasedEventArgs e)
    {
        // Each guard returns silently, so a click outside that context shows no menu at all.
        if (sender is not Control c) return;
        var netije = c.DataContext as Obnero.Ortak.Arama.AramaNetije_TekSatir;
        if (netije is null) return;
        var wnd = OrtElz.FindParentOfType<wndArama>(this);
        if (wnd == null) return;
        if (wnd.DataContext is not Is3.VMler.vmArama aramaModeli) return;
        if (aramaModeli.parGecerli is not AraPar_LocalSlujFatKasa) return;

        // The local functions append to this list, so their call order sets the menu order.
        List<ItemTek> menu = [];
        menu_AC();
        menu_IsEmriyleAktar();
        menu_Sil();

        await Obnero.Helper_AnaMenu.fnPopup_ContextMenu(menu);


        #region FONKSIYONLAR GEREKLI
        void menu_AC()
        {
            ItemTek item = new ItemTek
            {
                hat = klYazi.ToYazi(enYazilar.slujLocalGaralama_open, false),
                FontIkonAilesi = IkonFont.FONT_MATERIAL,
                FontIkonSize = 72,
                FontIkonValue = IkonFont.mdi_folder_open_outline,
                renkIkonun = RenkCevirici.BrBlue,
            };
            item.OnClick = (x) =>
            {
                // The null-conditional call makes this item do nothing when the view model has no
                // handler set.
                aramaModeli.onTiklandiResult_Ok?.Invoke();
            };
            menu.Add(item);
        }
        void menu_IsEmriyleAktar()
        {
            // When not connected this item is skipped, leaving only the open and delete entries.
            if (!OrtElz.isAppRun_Connected) return;
            ItemTek item = new ItemTek
            {
                hat = klYazi.ToYazi(enYazilar.slujLocalGaralama_ugrat, false),
                FontIkonAilesi = IkonFont.FONT_MATERIAL,
                FontIkonSize = 72,
                FontIkonValue = IkonFont.mdi_send,
                renkIkonun = RenkCevirici.BrBlue,
            };
            item.OnClick = async (x) =>
            {
                await VMler.vmFatura.LocalSlujFat.UgratGaralama_FromLocalSave(netije.Id);
            };
            menu.Add(item);
        }
        void menu_Sil()
        {
            ItemTek item = new ItemTek
            {
                hat = klYazi.ToYazi(enYazilar.slujLocalGaralama_delete, false),
                FontIkonAilesi = IkonFont.FONT_ENTYPO,
                FontIkonValue = IkonFont.ep_circle_with_cross,
                renkIkonun = RenkCevirici.BrRed,
                FontIkonSize = 72,
            };
            item.OnClick = (x) =>
            {
                // netije.Id is a string here; long.Parse throws if it is not numeric, and a
                // missing draft ends the click quietly.
                var f_silinecek = YerliDb.GetBy.LocalDraft(long.Parse(netije.Id));
                if (f_silinecek == null) return;

                var soResult = YerliDb.fnSluj_LocalTempFatura_Sil(f_silinecek);
                // The search is refreshed only on success, so a failed delete leaves the list
                // unchanged with no message from this code.
                if (soResult.IsSuccess)
                {
                    aramaModeli.fnAramayiYenile?.Invoke();
                }
            };
            menu.Add(item);
        }

        #endregion

    }



}
