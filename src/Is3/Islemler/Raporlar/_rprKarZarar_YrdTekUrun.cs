/*
 * Collects one product's incoming and outgoing movements in two lists and stores its final stock
 * in Ostatok_Son. Each add sets the movement's sluj_RunTotal to the running total of effective
 * quantity within its list, so movements must be added in accumulation order.
 */
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Tipler;
using Obnero.Ortak;
using System.Collections.Generic;
using System.Linq;

namespace Is3.Islemler.Raporlar
  {
  public class _rprKarZarar_YrdTekUrun
    {
    public List<vwHarytHereketi> lstPrihodlar { get; set; }
    public List<vwHarytHereketi> lstRashodlar { get; set; }
    public decimal Ostatok_Son { get; set; }
    public string UrunId { get; set; }

    public _rprKarZarar_YrdTekUrun(string idUrun, decimal stokdaEnSon)
      {
      UrunId = idUrun;
      lstPrihodlar = new List<vwHarytHereketi>();
      lstRashodlar = new List<vwHarytHereketi>();
      Ostatok_Son = stokdaEnSon;
      }

    /// <summary>
    /// E.g. effective quantities 5 then 3 give running totals 5 then 8.
    /// </summary>
    private static void _fnEkleHareket_Jenerik(vwHarytHereketi tek, List<vwHarytHereketi> liste)
      {
      tek.sluj_RunTotal = tek.x_effectiveSany.Value;
      if (liste.isVarElemanBunda())
        {
        tek.sluj_RunTotal = tek.sluj_RunTotal += liste.Last().sluj_RunTotal;
        }
      liste.Add(tek);
      }

    public void _fnEkleHareket_Rashod(vwHarytHereketi tek)
      {
      // Expense-type outgoing movements have their unit price zeroed on the passed object itself.
      if (tek.FaturaTipi == enFatTipi.CIKAN_MASRAF.Degeri())
        {
        tek.esasOlcu_FiyatBiri = 0;
        }

      _fnEkleHareket_Jenerik(tek, lstRashodlar);
      }

    public void _fnEkleHareket_Prihod(vwHarytHereketi tek)
      {
      _fnEkleHareket_Jenerik(tek, lstPrihodlar);
      }
    }

  }
