/*
 * Extension helpers for entity descriptions, currency amounts and y_Zarf envelopes. The amount
 * helpers treat a null amount as zero. The ListOf_ methods gather distinct ids into a HashSet.
 * Whenever lst_fatura has elements, lst_kasa is ignored, and only the first cash entry is read.
 */
using System.Linq;
using System.Collections.Generic;
using Is3.Islemler;
using Is3;
using Ord = Obnero.Ortak.OrtElz;
using Is3.Desc;
using System.Linq.Expressions;



namespace Obnero.Ortak
{
         public static class Uzantilar_Biznes
        {
         
       /// <summary>
       /// A null description counts as enEtki.NoChange, so callers need no null check.
       /// </summary>
       public static enEtki NasilEtkileniyor(this EntityDescription bu)
        {
            if (bu == null)
                return enEtki.NoChange;
            else
                return bu.NasilEtkileniyor;
        }

        public static decimal toDovuzAna (this decimal? miktarEkWalyuta, decimal conversionRateFromEkWalyutaToAnaWalyuta)
        {
            if (miktarEkWalyuta == null)
                return decimal.Zero;
            else
                return miktarEkWalyuta.Value.toDovuzAna(conversionRateFromEkWalyutaToAnaWalyuta);
        }

                   /// <summary>
                   /// Multiplies by the rate, so 100 at a rate of 0.5 gives 50; a rate of exactly
                   /// one returns the amount unchanged without multiplying.
                   /// </summary>
                   public static decimal fromDovuzAna (this decimal miktarAnaWalyuta, decimal conversionRateFromEkWalyutaToAnaWalyuta)
        {
            if (conversionRateFromEkWalyutaToAnaWalyuta == decimal.One)
                return miktarAnaWalyuta;
            else
                return miktarAnaWalyuta * conversionRateFromEkWalyutaToAnaWalyuta;
        }

                   /// <summary>
                   /// A null amount gives zero; otherwise the non-nullable overload above is
                   /// applied.
                   /// </summary>
                   public static decimal fromDovuzAna(this decimal? miktarAnaWalyuta, decimal conversionRateFromEkWalyutaToAnaWalyuta)
        {
            if (miktarAnaWalyuta == null)
                return decimal.Zero;
            else
                return miktarAnaWalyuta.Value.fromDovuzAna(conversionRateFromEkWalyutaToAnaWalyuta);
        }

         /// <summary>
         /// Takes id_must1 from every invoice, or both ids from the first cash entry, then removes
         /// Ord.CouchNoId and Ord.IdSluj.Kontragent so neither ever appears in the result.
         /// </summary>
         public static HashSet<string> ListOf_Musts(this y_Zarf bundan)
        {
            var sonuc = new HashSet<string>();
            if (bundan.lst_fatura.isVarElemanBunda())
            {
                foreach (var item in bundan.lst_fatura)
                {
                    sonuc.Add(item.id_must1);
                }
            }
            else if (bundan.lst_kasa.isVarElemanBunda())
            {
                var kasahereketi = bundan.lst_kasa.First();
                sonuc.Add(kasahereketi.id_must1);
                sonuc.Add(kasahereketi.id_must2);
            }//else if (bundan.lst_kasa.isVarElemanBunda())
            sonuc.Remove(Ord.CouchNoId);
            sonuc.Remove(Ord.IdSluj.Kontragent);

            return sonuc;
        }//public static HashSet<string> ListOf_Musts(this y_Zarf bundan)

        /// <summary>
        /// Adds id_defter for each invoice. For cash, id_defter1 is always added, but id_defter2
        /// only when the cash-type description has a non-null hesabA. Ord.CouchNoId is removed at
        /// the end.
        /// </summary>
        public static HashSet<string> ListOf_Hesaps(this y_Zarf bundan)
        {
            var sonuc = new HashSet<string>();
            if (bundan.lst_fatura.isVarElemanBunda())
            {
                foreach (var item in bundan.lst_fatura)
                {
                    sonuc.Add(item.id_defter);
                }
            }
            else if (bundan.lst_kasa.isVarElemanBunda())
            {
                var kasahereketi = bundan.lst_kasa.First();
                sonuc.Add(kasahereketi.id_defter1);
                var desc = GiveDescription.fnDescKasa(kasahereketi.Tipi);
                if (desc.hesabA != null)
                    sonuc.Add(kasahereketi.id_defter2);
            }//else if (bundan.lst_kasa.isVarElemanBunda())
            sonuc.Remove(Ord.CouchNoId);

            return sonuc;
        }//public static HashSet<string> ListOf_Hesaps(this y_Zarf bundan)

        /// <summary>
        /// Only invoices contribute. Each adds id_depo1, and id_depo2 only when its type
        /// description has a non-null depoYa. A cash-only envelope returns an empty set.
        /// </summary>
        public static HashSet<string> ListOf_Depos(this y_Zarf bundan)
        {
            var sonuc = new HashSet<string>();
            if (bundan.lst_fatura.isVarElemanBunda())
            {
                foreach (var item in bundan.lst_fatura)
                {
                    var fatdesc = GiveDescription.fnDescFat(item.Tipi);
                    sonuc.Add(item.id_depo1);
                    if (fatdesc.depoYa != null)
                        sonuc.Add(item.id_depo2);
                }
            }
            sonuc.Remove(Ord.CouchNoId);

            return sonuc;
        }//public static HashSet<string> ListOf_Depos(this y_Zarf bundan)

         /// <summary>
         /// Collects Id_Urun from every line of every invoice; unlike the other lists,
         /// Ord.CouchNoId is not removed here.
         /// </summary>
         public static HashSet<string> ListOf_Uruns(this y_Zarf bundan)
        {
            var sonuc = new HashSet<string>();
            if (bundan.lst_fatura.isVarElemanBunda())
            {
                foreach (var item in bundan.lst_fatura)
                {
                    foreach (var item1 in item.lstKalems)
                    {
                        sonuc.Add(item1.Id_Urun);
                    }
                }
            }

            return sonuc;
        }//public static HashSet<string> ListOf_Uruns(this y_Zarf bundan)
    }
}
