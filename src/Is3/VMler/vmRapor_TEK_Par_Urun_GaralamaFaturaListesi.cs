/*
 * Lets the user pick stored Garalama invoices and rebuilds them for a report. The command handler
 * fills Faturalar from a neAraniyor.Fatura_Garalama search. fnHesapla reads the matching
 * KayitliGaralama rows from the local SQLite store, turns each stored JSON back into a Fatura and
 * returns them newest first. fnIsHesaplanabilir requires a selection to exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json;
using SQLite;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Urun_GaralamaFaturaListesi : vmRapor_Base
    {
        Bulunanlar<AraPar_GaralamaFaktura> _Faturalar;
        [JsonProperty]
        public Bulunanlar<AraPar_GaralamaFaktura> Faturalar { get { return _Faturalar; } set { _Faturalar = value; OnPropertyChanged("Faturalar"); } }
                                                        
        public vmRapor_TEK_Par_Urun_GaralamaFaturaListesi()
        {
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.Ara_Fatura)
            {
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura_Garalama), gzl => Faturalar = (Bulunanlar<AraPar_GaralamaFaktura>)gzl);
            }
        }

        public async static Task<List<Fatura>> fnHesapla(vmRapor_TEK_Par_Urun_GaralamaFaturaListesi par)
        {
            List<Fatura> netije = new List<Fatura>();
            List<YerliDb.KayitliGaralama> araSonuc = new List<YerliDb.KayitliGaralama>();

            // No selection gives an empty list, not an error.
            if (par.Faturalar == null)
                return netije;

            List<string> liste = par.Faturalar.GenelSonucListesi;

            YerliDb.DoDatabaseJob(ses =>
            {
                // The ids are split by DoPartition(300) and queried chunk by chunk, which keeps
                // each Contains filter to one chunk; rows from all chunks are appended to
                // araSonuc.
                List<string>[] parts = liste.DoPartition(300);
                foreach (List<string> tekParca in parts)
                {
                    araSonuc.AddRange(ses .Table<YerliDb.KayitliGaralama>().Where(bir => tekParca.Contains(bir.IdInCouchdb)).ToList());
                }
            });

            // araSonuc is read right after DoDatabaseJob returns, so it holds whatever rows the
            // job had added by then.
            foreach (var bir in araSonuc)
            {
                _IslemSonucu islemSonucu = Isl_Garalama.verFaturayiFromKayitliGaralama(bir.IdInCouchdb, bir.objeJson);
                // A row that fails to convert is passed to isHaltProcessingNeeded and skipped; the
                // remaining rows are still processed.
                if (islemSonucu.IsFailure)
                {
                    await islemSonucu.isHaltProcessingNeeded();
                    continue;
                }


                netije.Add(islemSonucu.fnGetTag<Fatura>());
            }

            // Newest Tarihi first, whatever order the database returned the rows in.
            return netije.OrderByDescending(bir=>bir.Tarihi).ToList();
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            // Only null is rejected; an empty selection still passes.
            if (Faturalar != null)
                return _IslemSonucu.verOlumluCevap();

            return _IslemSonucu.fnCiktiHata(klYazi.ilkBilenSaylan(enYazilar.common_draft_invoice_generally));
        }
    }
}
