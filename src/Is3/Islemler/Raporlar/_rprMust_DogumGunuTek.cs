/*
 * Lists customers whose next birthday falls within a chosen number of days. fnHesapla takes the
 * cached customers and applies the permitted customer filter. It then computes each customer's
 * next birthday and the days until it, returning one row per match. For JSON a row keeps only the
 * customer id, day count and reference date, while name, code and birthday are looked up in the
 * cache on each read.
 */
using Is3.Dil;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using YAXLib;

namespace Is3.Islemler.Raporlar
  {
  [JsonObject(MemberSerialization.OptIn)]
  public class _rprMust_DogumGunuTek : I_UniqueId
    {

    [JsonProperty] public string mustId { get; set; }

    public string Name { get => Kesh.Get._name<Kontragent>(mustId); }
    public string Code { get => Kesh.Get._code<Kontragent>(mustId); }
    public DateTime? Birthday { get => Kesh.Get.Tek<Kontragent>(mustId)?.sluj_birthday; }

    [JsonProperty] public int DaysToBirthday { get; set; }

    [JsonProperty] public DateTime DateToday { get; set; }

    /// <summary>
    /// Not marked for JSON, so a deserialized row gets a new value.
    /// </summary>
    public Guid UniqueId { get; } = Guid.NewGuid();

    public _rprMust_DogumGunuTek()
      {

      mustId = OrtElz.CouchNoId;
      // -1 means unknown; slujDaysToBirthday shows the unknown text for any negative value.
      DaysToBirthday = -1;
      DateToday = DateTime.Today;

      }

    public string slujBirthday
      {
      get
        {
        if (Birthday.HasValue == false) return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
        return Birthday.Value.FormatlaTarihi();
        }
      }

    public string slujDaysToBirthday
      {
      get
        {
        if (DaysToBirthday < 0) return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
        return DaysToBirthday.ToString();
        }
      }

    public static List<_rprMust_DogumGunuTek> fnHesapla(vmRapor_TEK_Par_Must_DogumGunler par)
      {
      var lstRet = new List<_rprMust_DogumGunuTek>();

      var musts = Kesh.Core.ver_LST_yi<Kontragent>().DerinKopyaJson_PagedListMethod(300);
        {
        var filtre = Terminal.fnVer_izinliListeyi(neAraniyor.Musteri, par.Musderiler);
        // Only applied when the permitted list has elements; otherwise all customers stay.
        if (filtre.isVarElemanBunda()) musts = musts.Where(bir => filtre.Contains(bir.Id)).ToList();
        }
      var today = DateTime.Today.Date;
      var count = par.kacGundenIcindeDogumGunuYetiyor;

      if (musts.isVarElemanBunda())
        {
        foreach (var tekMust in musts)
          {
          // Customers without a birthday are left out of the report.
          if (tekMust.sluj_birthday == null) continue;
          // Clamps the day to the month's length, e.g. 29 February becomes 28 February in a
          // non-leap year.
          var gun = Math.Min(tekMust.sluj_birthday.Value.Day, DateTime.DaysInMonth(today.Year, tekMust.sluj_birthday.Value.Month));
          var sonrakiDogumGunu = new DateTime(today.Year, tekMust.sluj_birthday.Value.Month, gun).Date;
          // Birthdays already past this year are moved to next year, so the search window can
          // cross the new year.
          if (sonrakiDogumGunu < today) sonrakiDogumGunu = new DateTime(today.Year + 1, tekMust.sluj_birthday.Value.Month, Math.Min(tekMust.sluj_birthday.Value.Day, DateTime.DaysInMonth(today.Year + 1, tekMust.sluj_birthday.Value.Month))).Date;
          // Whole days from today; 0 means the birthday is today.
          var farkDays = (int)(sonrakiDogumGunu - today).TotalDays;
          // The limit is inclusive: with 7, a birthday exactly 7 days away is kept.
          if (farkDays > count) continue;
          _rprMust_DogumGunuTek tek = new _rprMust_DogumGunuTek()
            {
            mustId = tekMust.Id,
            DateToday = today,
            DaysToBirthday = farkDays,
            };
          lstRet.Add(tek);
          }
        }

      return lstRet;

      }



    }
  }
