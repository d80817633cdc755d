/*
 * Rejects a cash or invoice date already used by a stored record, but only in the standalone
 * version, where the local SQLite database is queried. In every other version the result is
 * positive. The query runs inside a database-job delegate that replaces the positive result when a
 * match is found.
 */
using Obnero.Ortak;
using static Is3.Islemler.Kesh;
using SQLite;
using System;
using System.Linq;

namespace Is3.Islemler
{
 public static class clsWasSeenBeforeZarf
 {
  public static _IslemSonucu fnKasa_Date(DateTime tarih)
  {
   _IslemSonucu cevap = _IslemSonucu.verOlumluCevap();

   if (OrtElz.isStandaloneVersion)
   {
    YerliDb.DoDatabaseJob(delegate (SQLiteConnection ses)
    {
     // The comparison is exact equality, so a match needs the same date and the same time.
     var zatenVar = ses.Table<KassaHerekedi>().Where(bir => bir.Tarihi == tarih).FirstOrDefault();
     if (zatenVar != null)
     {
      cevap = OrtElz.fnCiktiHata(enYazilar.uniq_olmali_kasa_tarihi);
     }
    });
   }
   return cevap;
  }

  public static _IslemSonucu fnFatura_Date(DateTime tarih)
  {
   _IslemSonucu cevap = _IslemSonucu.verOlumluCevap();

   if (OrtElz.isStandaloneVersion)
   {
    YerliDb.DoDatabaseJob(delegate (SQLiteConnection ses)
    {
     var zatenVar = ses.Table<Fatura>().Where(bir => bir.Tarihi == tarih).FirstOrDefault();
     if (zatenVar != null)
     {
      cevap = OrtElz.fnCiktiHata(enYazilar.uniq_olmali_fat_tarihi);
     }
    });
   }
   return cevap;
  }
 }
}
