/*
 * A user control for editing one Kontragent record through a vmKAgent view model, whose current
 * object every handler reads or writes. Picker buttons offer existing values, mostly gathered from
 * all cached Kontragent records, and copy the chosen string into the matching field. Other
 * handlers open a transaction report or a single invoice or cash transaction, each gated by
 * terminal permissions. Further handlers generate a code, recalculate the balance and copy GPS
 * coordinates from a locally stored draft invoice.
 */
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Interactivity;
using SQLite;
using System;
using System.Linq;
using System.Linq.Expressions;
using static Is3.Converters.RenkCevirici;
using static Obnero.Ortak.OrtElz;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Is3.Dil;
using Is3.VMler;
using Obnero.Ortak;
using AvaCommon;
using static Is3.Islemler.YerliDb;

namespace Is3
{
    public partial class ucKAgent : UserControl
    {
        /// <summary>
        /// Shared by all handlers; they act on buModel.gecerliObje, the record being edited.
        /// </summary>
        vmKAgent buModel;

        public ucKAgent()
        {
            InitializeComponent();

            // The view model is created before it is set as DataContext so that bindings resolve
            // against it.
            buModel = new vmKAgent();
            this.DataContext = buModel;

            // Each list item of type _rprMust_HareketTek is built by fnGetLayoutForHareketer.
            this.lb_last_transactions.ItemTemplate = new FuncDataTemplate<_rprMust_HareketTek>(fnGetLayoutForHareketer);
        }

        async void TiklandiTekBirininHareketleri(object sender, RoutedEventArgs e)
        {
            // The report opens only when all three checks pass: the report permission is set, the
            // form is not in preview mode, and _isSlujOrNoId rejects the current Id.
            if (terminalCur.izinler_Genel.Rapor_Must_TekMustHareketleri && !buModel.isPreviewMode && !_isSlujOrNoId(buModel.gecerliObje.Id))
            {
                await ucRprTek.fnOpenTekMustHarekets(buModel.gecerliObje.Id, CouchNoId, false);
            }
        }

        static void fnShowTransactions(object sender)
        {
            // The row is taken from the sender's data context, and the callback runs through
            // DoIfNotNull with it.
            DoIfNotNull(sender.FromDataContext<_rprMust_HareketTek>(), async (beh) =>
            {
                // Invoices and cash transactions are opened by the same Id but under separate
                // permissions; when a permission is missing, an error naming that permission is
                // shown instead.
                if (beh.IsFatura)
                {
                    if (terminalCur.izinler_Genel.izin_MustKarti_Hyperlink_acabilirFaturayi)
                    {
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), beh.Id);
                    }
                    else
                    {
                        await _IslemSonucu.fnCiktiHata(klYazi.izinTermYok(enYazilar.userPermissions_general_counterAgentDirectory_allowPreviewOpening_invoice)).
                            isHaltProcessingNeeded();
                    }
                }
                else
                {
                    if (terminalCur.izinler_Genel.izin_MustKarti_Hyperlink_acabilirKasaIslemini)
                    {
                        await _HyperlinkTiklandi.JenerikTiklama(typeof(KassaHerekedi), beh.Id);
                    }
                    else
                    {
                        await _IslemSonucu.fnCiktiHata(klYazi.izinTermYok(enYazilar.userPermissions_general_counterAgentDirectory_allowPreviewOpening_cashtx)).
                            isHaltProcessingNeeded();
                    }
                }

            });
        }
        async void RayonEkleVarOlani_Click(object sender, RoutedEventArgs e)
        {
            // Shows a simple search over the cached rayon list; NetijeyleDo passes the search
            // result to the callback, which stores TekSonuc_Yen in the field.
            await NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(Kesh.kagent_baska.lst_Rayonlar), (gzl) =>
            {
                buModel.gecerliObje.rayon_ozi = gzl.TekSonuc_Yen;
            });
        }
        async void SynpyEkleVarOlani_Click(object sender, RoutedEventArgs e)
        {
            // Candidates are the customer_class of each cached Kontragent, passed through
            // _fnMakeUniqueAndSort.
            await NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(Kesh.Core.ver_LST_yi<Kontragent>().Select((bir) => bir.customer_class)._fnMakeUniqueAndSort()), (gzl) =>
            {
                buModel.gecerliObje.customer_class = gzl.TekSonuc_Yen;
            });
        }
        async void Tiklandi_AddSampleClass(object sender, RoutedEventArgs e)
        {
            // Writes the same customer_class field as the previous handler but offers the static
            // list vmKAgent.sluj_lstVarOlanSiniflar.
            await NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(vmKAgent.sluj_lstVarOlanSiniflar), (gzl) =>
            {
                buModel.gecerliObje.customer_class = gzl.TekSonuc_Yen;
            });
        }
        async void tiklandiGozle_varOlanAdres_Welayat(object sender, RoutedEventArgs e)
        {
            // The address pickers below follow one pattern: collect one field from all cached
            // Kontragent records, then write the choice back to that field.
            await NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(Kesh.Core.ver_LST_yi<Kontragent>().Select((bir) => bir.zenvelix_adres_welayat)._fnMakeUniqueAndSort()), (gzl) =>
            {
                buModel.gecerliObje.zenvelix_adres_welayat = gzl.TekSonuc_Yen;
            });
        }
        async void tiklandiGozle_varOlanAdres_Shaher(object sender, RoutedEventArgs e)
        {
            await NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(Kesh.Core.ver_LST_yi<Kontragent>().Select((bir) => bir.zenvelix_adres_shaher)._fnMakeUniqueAndSort()), (gzl) =>
            {
                buModel.gecerliObje.zenvelix_adres_shaher = gzl.TekSonuc_Yen;
            });
        }
        async void tiklandiGozle_varOlanAdres_Oba(object sender, RoutedEventArgs e)
        {
            await NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(Kesh.Core.ver_LST_yi<Kontragent>().Select((bir) => bir.zenvelix_adres_oba)._fnMakeUniqueAndSort()), (gzl) =>
            {
                buModel.gecerliObje.zenvelix_adres_oba = gzl.TekSonuc_Yen;
            });
        }
        async void tiklandiGozle_varOlanAdres_Koce(object sender, RoutedEventArgs e)
        {
            await NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(Kesh.Core.ver_LST_yi<Kontragent>().Select((bir) => bir.Adres_Koce)._fnMakeUniqueAndSort()), (gzl) =>
            {
                buModel.gecerliObje.Adres_Koce = gzl.TekSonuc_Yen;
            });
        }
        async void Tiklandi_KoduTxtYeni(object sender, RoutedEventArgs e)
        {
            await vmKAgent.fn_yeni_kod(buModel.gecerliObje);
        }
        async void Tiklandi_CalculateBalance(object sender, RoutedEventArgs e)
        {
            // The wait window is started before the transactions are read; the returned result
            // then goes through isHaltProcessingNeeded, which handles any error.
            await OnZalsafenPlatform.fnBeklePenceresi_Start();
            await (await buModel.fnOkuTransactions()).isHaltProcessingNeeded();
        }
        async void TiklandiGpsCoordinatesFromGaralamaFaktura(object? sender, RoutedEventArgs e)
        {
            await NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura_Garalama),async (gzl) =>
            {
                // When SafeString yields BOSH, the database is not queried, kyt stays null and the
                // error branch runs.
                var idKayitliGaralama = gzl.TekSonuc_Yen.SafeString();
                KayitliGaralama? kyt=null;
                if (idKayitliGaralama!=BOSH)
                {
                    YerliDb.DoDatabaseJob(dcon =>
                    {
                        // Matches the chosen search value against IdInCouchdb; the lambda assigns
                        // the captured kyt.
                        kyt = dcon.Table<KayitliGaralama>().FirstOrDefault(bir => bir.IdInCouchdb == idKayitliGaralama);
                    });
                }

                if (kyt==null)
                {
                    await _IslemSonucu.fnCiktiHata(klYazi.dbdeYok(enYazilar.common_draft_invoice_generally)).isHaltProcessingNeeded();
                    return;
                }

                // Rebuilds the invoice from the stored JSON; when this fails, the coordinates are
                // left unchanged without a message.
                var rSonuc= Isl_Garalama.verFaturayiFromKayitliGaralama(idKayitliGaralama,kyt.objeJson);
                if (rSonuc.IsSuccess)
                {
                    var fat= rSonuc.fnGetTag<Fatura>();
                    // Both coordinates are copied only when the invoice and its GpsLocation exist,
                    // cast to decimal for the record's fields.
                    if (fat!=null && fat.GpsLocation!=null)
                    {
                        buModel.gecerliObje.gps_latitude = (decimal)fat.GpsLocation.Latitude;
                        buModel.gecerliObje.gps_longitude = (decimal)fat.GpsLocation.Longitude;
                    }
                }
            });
        }
    }
}
