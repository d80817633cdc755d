/*
 * Cash-transaction search parameters held in the DataContext are filled by two click handlers. One
 * picks a transaction type from a fixed list; the other loads the subtypes stored for the current
 * type, lets the user choose among them and saves the choice back into the same parameters.
 */
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;

using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using static Is3.Islemler.Helper_Arama;
using static Obnero.Ortak.OrtElz;
using static Obnero.Ortak.UzantilarOrtak;

namespace Is3
{

    public partial class wndArama_par_Kasa : UserControl
    {
        /// <summary>
        /// If DataContext is not this parameter type, this yields null and the handlers fail on
        /// first access.
        /// </summary>
        private _AraPar_OrtakFatKasa par => (DataContext as _AraPar_OrtakFatKasa)!;
        public wndArama_par_Kasa()
        {
            InitializeComponent();
        }

        private async void TiklandiSearchTipi(object sender, System.EventArgs e)
        {
            (await fnBasitArama_ValsGeneric(
                TiplerCols.oc_KasaIslemi_Tipleri_Hepsi,
                _ => _.Yazi
                )).DoIfNotNull(gzl =>
                {
                    // Compare before assigning so a subtype selection survives re-picking the same
                    // type but is dropped when the type changes.
                    if (par.fatKasaTipi != gzl.Id) par.tapylan_subtypes = null;
                    par.fatKasaTipi = gzl.Id;
                });

        }
        private async void TiklandiSearchSubtype(object sender, System.EventArgs e)
        {
            List<string> liste = Helper_Sqlite.Query_KassaSubtypes(par.fatKasaTipi, (enYanlisDogru)par.gostYanl);
            // A null or empty result shows an error message instead of opening the picker.
            bool deger = (liste != null && liste.isVarElemanBunda());

            if (deger)
            {
                // Each subtype string serves as both key and displayed text.
                List<Ikili<string, string>> yenListe = liste.Select(bir => new Ikili<string, string>(bir, bir)).ToList();
                (await Helper_Arama.fnBasitAramaYap(neAraniyor.arbitraryIkili,
                    true,
                    fnModifyParams: innerPar => innerPar.fnConvertTo<AraPar_JenerikFromIkiliList>().lstPossibleVals = yenListe
                ))
                .DoIfNotNull(gzl =>
                {
                    mySubtypeGozleme.ItemsSource = liste;
                    // On "all selected", store the full queried list rather than the dialog's
                    // result list.
                    if (gzl.sonucTipi == enAramaSonucu.hepsiSecildi)
                        par.tapylan_subtypes =
                            new Bulunanlar<AraPar_JenerikFromIkiliList>()
                                .fnSetCokluSecim(liste);
                    else
                        par.tapylan_subtypes = new Bulunanlar<AraPar_JenerikFromIkiliList>()
                                .fnSetCokluSecim(gzl.GenelSonucListesi);
                });
            }
            else
                await OnZalsafenPlatform.MsgBox_Hata(enYazilar.zarf_buTipeAitSubtypeBulunamadi);

        }

    }//cls
}
