/*
 * Builds a list of show/hide toggles for optional controls of the invoice form on each click, and
 * hands it to HelperDataGrid.fnPromptShowHide for the user to edit. Each entry pairs a label with
 * that control's visibility flag, read once from AyarlarBaska.get_AyarBaska(), and with a setter.
 * The setter flips the same flag through AyarlarBaska.set_AyarBaska and then clears
 * buModel.bskAyar. OrtElz.IsAppMode_Full decides which entries appear: full mode gets 17
 * form-specific entries and any other mode gets 10. Both then end with the same two input-field
 * entries, giving 19 or 12 in all. Flags change only when a setter runs, and this method itself
 * invokes none.
 */
using Avalonia.Interactivity;
using Is3.Dil;
using static Is3.Islemler.YerliAyar;
using static Obnero.Helper_AnaMenu;
using Obnero.Ortak;

namespace Is3;

public partial class ucFatura : BaseUserControl
{
    /// <summary>
    /// This is a click handler, so it is async void and takes the RoutedEventArgs signature;
    /// neither sender nor e is read. It awaits only the final prompt, so every entry is built
    /// synchronously before anything is shown.
    /// </summary>
    async void Tiklandi_HideShow_CircularButtons(object? sender, RoutedEventArgs e)
    {
        // This snapshot supplies only the starting isChecked states. The setters never read value;
        // they toggle whatever object set_AyarBaska hands them. So a change made elsewhere after
        // this call reaches the setters but not these starting checkmarks.
        kayitli_baskaAyars? value = AyarlarBaska.get_AyarBaska();
        // List keeps insertion order, so moving an Add block changes that entry's position in the
        // list passed to fnPromptShowHide.
        List<ItemTek> clsItems = new List<ItemTek>();
        // One variable is reused for every entry. Each Add stores the current instance before the
        // variable is reassigned, so the list holds distinct entries.
        ItemTek itemTek;

        // Full mode adds seven entries the other branch lacks: RenkBuyrugun, PrintCount,
        // FatJemlapCapEtFatlary, Diff, DuzumdenGaralama, GozleGornushFaktura and
        // GozleGornushTolegiFakturanyn. The remaining ten use the same keys and flags in both
        // branches.
        if (OrtElz.IsAppMode_Full)
        {
            // fromShowHide takes the label, the starting state and a setter. The label text comes
            // from klYazi.ToYazi for an enYazilar key, so the shown wording depends on that lookup
            // rather than on this handler.
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.action_do_saveNewItem), isChecked: value.isVisible_FatCircularButtons_EKD_Ekle,
                setter: (bool dgr) =>
                {
                    // The setter's bool argument dgr is ignored: the flag is inverted instead of
                    // being set to dgr. For example, a stored true becomes false after one call
                    // and true again after a second, whatever dgr was. The stored value therefore
                    // tracks the prompt only if the setter runs exactly once per real change.
                    AyarlarBaska.set_AyarBaska(tek =>
                    {
                        // The lambda reads and writes the same flag on tek, the object
                        // set_AyarBaska supplies. The flip is therefore computed from that
                        // object's current value, not from the snapshot in value.
                        tek.isVisible_FatCircularButtons_EKD_Ekle = !tek.isVisible_FatCircularButtons_EKD_Ekle;
                    });
                    // This runs after set_AyarBaska returns, so buModel drops the bskAyar
                    // reference it held before the change. Every setter in this handler repeats
                    // this write-then-clear pair in this order.
                    buModel.bskAyar = null;
                    return;
                });
            clsItems.Add(itemTek);

            // From here on, each block differs only in its enYazilar key and in the flag it reads
            // for isChecked and flips in the setter. Those two must name the same flag, or the
            // starting checkmark and the toggle act on different settings.
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_buyrukRenkiHarytTayynlamakUcin)
           , isChecked: value.isVisible_FatCircularButtons_RenkBuyrugun
           , setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_RenkBuyrugun = !tek.isVisible_FatCircularButtons_RenkBuyrugun;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);

            // PrintCount is offered only in full mode, so outside it this flag keeps whatever
            // value it already has.
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_printCekNumberOfCopies), isChecked: value.isVisible_FatCircularButtons_PrintCount,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_PrintCount = !tek.isVisible_FatCircularButtons_PrintCount;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);

            // This flag name lacks the CircularButtons part (isVisible_FatJemlapCapEtFatlary), but
            // it is read and toggled in exactly the same way as the others.
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_jemlapCapEtFatlary), isChecked: value.isVisible_FatJemlapCapEtFatlary,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatJemlapCapEtFatlary = !tek.isVisible_FatJemlapCapEtFatlary;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);

            // The Bekleyen upload and download entries come as a pair in both branches, and each
            // has its own flag, so one can be hidden while the other stays visible.
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_yygnalanFaktura_upload), isChecked: value.isVisible_FatCircularButtons_Bekleyen_Upload,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_Bekleyen_Upload = !tek.isVisible_FatCircularButtons_Bekleyen_Upload;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_yygnalanFaktura_search), isChecked: value.isVisible_FatCircularButtons_Bekleyen_Download,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_Bekleyen_Download = !tek.isVisible_FatCircularButtons_Bekleyen_Download;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);

            // The Diff entry exists only in full mode, so it is never listed otherwise.
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_diffEtTapylanBilenShuwagtkyny), isChecked: value.isVisible_FatCircularButtons_Diff,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_Diff = !tek.isVisible_FatCircularButtons_Diff;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);

            // garalama upload download
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_garalamaFaktura_upload), isChecked: value.isVisible_FatCircularButtons_Garalama_Upload,
             setter: (bool dgr) =>
             {
                 AyarlarBaska.set_AyarBaska(tek =>
                 {
                     tek.isVisible_FatCircularButtons_Garalama_Upload = !tek.isVisible_FatCircularButtons_Garalama_Upload;
                 });
                 buModel.bskAyar = null;
                 return;
             });
            clsItems.Add(itemTek);
            // This pairs with the Garalama upload entry just above. Here and in the Bekleyen pair,
            // the label key ends in _search while the flag ends in _Download.
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_garalamaFaktura_search), isChecked: value.isVisible_FatCircularButtons_Garalama_Download,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_Garalama_Download = !tek.isVisible_FatCircularButtons_Garalama_Download;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);

            // varolanlar
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_kopUlanylyanHarytlaryGozle), isChecked: value.isVisible_FatCircularButtons_CokKullanilanUrunler,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_CokKullanilanUrunler = !tek.isVisible_FatCircularButtons_CokKullanilanUrunler;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_gozleShuFakturanynHarytlarynda), isChecked: value.isVisible_FatCircularButtons_VarOlanUrunlerdeSearch,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_VarOlanUrunlerdeSearch = !tek.isVisible_FatCircularButtons_VarOlanUrunlerdeSearch;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);

            // duzumden garalamalar
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_harydynDuzumineGoraGaralamalarEmeleGetir), isChecked: value.isVisible_FatCircularButtons_DuzumdenGaralama,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_DuzumdenGaralama = !tek.isVisible_FatCircularButtons_DuzumdenGaralama;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_gozleHaryt), isChecked: value.isVisible_FatCircularButtons_GozleHaryt,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_GozleHaryt = !tek.isVisible_FatCircularButtons_GozleHaryt;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_gozleMusderi), isChecked: value.isVisible_FatCircularButtons_GozleMusderi,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_GozleMusderi = !tek.isVisible_FatCircularButtons_GozleMusderi;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_gozleDepder), isChecked: value.isVisible_FatCircularButtons_GozleDepder,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_GozleDepder = !tek.isVisible_FatCircularButtons_GozleDepder;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);

            // GozleGornushFaktura and the following GozleGornushTolegiFakturanyn are the last
            // full-mode entries and have no counterpart in the else branch.
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_gozleGornushFaktura), isChecked: value.isVisible_FatCircularButtons_GozleGornushFaktura,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_GozleGornushFaktura = !tek.isVisible_FatCircularButtons_GozleGornushFaktura;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);

            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_gozleTolegGornushFat), isChecked: value.isVisible_FatCircularButtons_GozleGornushTolegiFakturanyn,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_GozleGornushTolegiFakturanyn = !tek.isVisible_FatCircularButtons_GozleGornushTolegiFakturanyn;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);
        }
        else
        {

            // In non-full mode, the shared entries keep the same relative order and are built from
            // the same keys and flags as in full mode. Both modes therefore read and flip the same
            // stored flags.
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.action_do_saveNewItem), isChecked: value.isVisible_FatCircularButtons_EKD_Ekle,
                setter: (bool dgr) =>
                {
                    AyarlarBaska.set_AyarBaska(tek =>
                    {
                        tek.isVisible_FatCircularButtons_EKD_Ekle = !tek.isVisible_FatCircularButtons_EKD_Ekle;
                    });
                    buModel.bskAyar = null;
                    return;
                });
            clsItems.Add(itemTek);

            // RenkBuyrugun, PrintCount and FatJemlapCapEtFatlary are not offered before this entry
            // in this mode, so their flags keep their current values; nothing in this handler
            // resets them.
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_yygnalanFaktura_upload), isChecked: value.isVisible_FatCircularButtons_Bekleyen_Upload,
                setter: (bool dgr) =>
                {
                    AyarlarBaska.set_AyarBaska(tek =>
                    {
                        tek.isVisible_FatCircularButtons_Bekleyen_Upload = !tek.isVisible_FatCircularButtons_Bekleyen_Upload;
                    });
                    buModel.bskAyar = null;
                    return;
                });
            clsItems.Add(itemTek);
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_yygnalanFaktura_search), isChecked: value.isVisible_FatCircularButtons_Bekleyen_Download,
                setter: (bool dgr) =>
                {
                    AyarlarBaska.set_AyarBaska(tek =>
                    {
                        tek.isVisible_FatCircularButtons_Bekleyen_Download = !tek.isVisible_FatCircularButtons_Bekleyen_Download;
                    });
                    buModel.bskAyar = null;
                    return;
                });
            clsItems.Add(itemTek);
            // garalama upload and download
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_garalamaFaktura_upload), isChecked: value.isVisible_FatCircularButtons_Garalama_Upload,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_Garalama_Upload = !tek.isVisible_FatCircularButtons_Garalama_Upload;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_garalamaFaktura_search), isChecked: value.isVisible_FatCircularButtons_Garalama_Download,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_Garalama_Download = !tek.isVisible_FatCircularButtons_Garalama_Download;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);

            // varolanlar
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_kopUlanylyanHarytlaryGozle), isChecked: value.isVisible_FatCircularButtons_CokKullanilanUrunler,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_CokKullanilanUrunler = !tek.isVisible_FatCircularButtons_CokKullanilanUrunler;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_gozleShuFakturanynHarytlarynda), isChecked: value.isVisible_FatCircularButtons_VarOlanUrunlerdeSearch,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_VarOlanUrunlerdeSearch = !tek.isVisible_FatCircularButtons_VarOlanUrunlerdeSearch;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);
            // DuzumdenGaralama, which full mode places before GozleHaryt, is left out here, and so
            // are the two GozleGornush entries that come after GozleDepder there.
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_gozleHaryt), isChecked: value.isVisible_FatCircularButtons_GozleHaryt,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_GozleHaryt = !tek.isVisible_FatCircularButtons_GozleHaryt;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_gozleMusderi), isChecked: value.isVisible_FatCircularButtons_GozleMusderi,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_GozleMusderi = !tek.isVisible_FatCircularButtons_GozleMusderi;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);
            itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_gozleDepder), isChecked: value.isVisible_FatCircularButtons_GozleDepder,
            setter: (bool dgr) =>
            {
                AyarlarBaska.set_AyarBaska(tek =>
                {
                    tek.isVisible_FatCircularButtons_GozleDepder = !tek.isVisible_FatCircularButtons_GozleDepder;
                });
                buModel.bskAyar = null;
                return;
            });
            clsItems.Add(itemTek);

        }
        // These two entries are added after either branch, so both modes end with the
        // barcode-field flag isVisible_FatBarkodGirdisi and then isVisible_AutoBoxUrun. Like
        // FatJemlapCapEtFatlary, their flag names lack the CircularButtons part.
        itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_barcodeInputField), isChecked: value.isVisible_FatBarkodGirdisi,
        setter: (bool dgr) =>
        {
            AyarlarBaska.set_AyarBaska(tek =>
            {
                tek.isVisible_FatBarkodGirdisi = !tek.isVisible_FatBarkodGirdisi;
            });
            buModel.bskAyar = null;
            return;
        });
        clsItems.Add(itemTek);
        // isVisible_AutoBoxUrun is the last entry added, so it sits at the end of the list in both
        // modes.
        itemTek = ItemTek.fromShowHide(klYazi.ToYazi(enYazilar.UI_Frm_Fat_autoBoxUrunInputField), isChecked: value.isVisible_AutoBoxUrun,
        setter: (bool dgr) =>
        {
            AyarlarBaska.set_AyarBaska(tek =>
            {
                tek.isVisible_AutoBoxUrun = !tek.isVisible_AutoBoxUrun;
            });
            buModel.bskAyar = null;
            return;
        });
        clsItems.Add(itemTek);
        // This awaits the prompt with all 19 or 12 entries; any setter calls happen through the
        // items passed here. Because the handler is async void, an exception from this await is
        // raised on the UI synchronization context rather than returned to whatever raised the
        // click.
        await HelperDataGrid.fnPromptShowHide(clsItems);
    }
}
