/*
 * Generates the requested number of distinct random full names for mock data. Each pass picks male
 * or female with equal odds, a first name from that gender's combined pool, a family stem and a
 * suffix for that gender. It then adds "First StemSuffix" to a set until enough unique names
 * exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Obnero.Ortak
{

  public static class Helper_Moq
  {
    public static List<string> GenerateUniqueNames (int count)
    {
      string[] turkStam =
      [
        "Alp","Aras","Arslan","Aslan","Ayaz","Azat","Bahadur","Baran","Batuhan","Batu",
        "Batyr","Begench","Bekzat","Bora","Can","Cengiz","Davlat","Demir","Deniz","Ege",
        "Emir","Emre","Eren","Erlan","Fatih","Ferhat","Guvanch","Hakan","Halil","Ilyas",
        "Iskandar","Javlon","Kamil","Karim","Kazan","Kenan","Kerem","Kubat","Kubilay","Marat",
        "Mekan","Merdan","Mirza","Murat","Mustafa","Nadir","Nezir","Numan","Oktay","Orhan",
        "Ozan","Polat","Rasul","Recep","Rinat","Ruslan","Rustam","Sahin","Sardar","Selim",
        "Tahir","Talas","Taner","Temir","Turan","Umid","Umut","Yasin","Yavuz","Yunus",
        "Yusuf","Zafar","Zaki","Zayn","Ziyad"
      ];

      string[] ruskiStamMale =
      [
        "Afanasiy", "Andrei", "Anton", "Artem", "Boris", "Dmitry", "Daniil", "Fyodor", "Gleb", "Grigory",
        "Igor", "Ivan", "Kirill", "Konstantin", "Leonid", "Maksim", "Mikhail", "Nikita", "Nikolay", "Oleg",
        "Pavel", "Piotr", "Roman", "Sergey", "Stepan", "Svyatoslav", "Tikhon", "Vadim", "Valery", "Vasily",
        "Victor", "Vilen", "Vitaly", "Vladimir", "Vyacheslav", "Yakov", "Yaroslav", "Yegor", "Yevgeny", "Yury",
        "Zakhar"
      ];

      string[] turkStamZenana =
      [
        "Ada","Ahu","Aisha","Alina","Almagul","Alya","Asel","Ayana","Ayça","Aygun",
        "Aylin","Ayşe","Azra","Bahar","Banu","Beril","Ceren","Defne","Dilara","Ece",
        "Elif","Emel","Emine","Emira","Esma","Firuza","Gamze","Gulnaz","Gulsar","Hale",
        "Handan","Ilayda","Ipek","Irina","Jale","Jennet","Jeren","Kamila","Keyik","Kubra",
        "Lala","Lara","Leyla","Leyli","Lina","Lunara","Melek","Melike","Meltem","Miray",
        "Muhabbat","Nadia","Nazli","Nese","Nigora","Nuray","Oya","Ozge","Pinar","Rabia",
        "Rana","Reyhan","Safiye","Samira","Seda","Selin","Sema","Sevil","Shirin","Sitora",
        "Tansu","Tuba","Ulker","Yelda","Zeynep"
      ];

      string[] ruskiStamFemale =
      [
        "Aleksandra", "Alina", "Anastasia", "Anna", "Daria", "Elena", "Galina", "Ksenia", "Larisa", "Lidiya",
        "Ludmila", "Marina", "Mila", "Natalya", "Nadezhda", "Nina", "Olga", "Polina", "Sasha", "Sofiya",
        "Svetlana", "Tatiana", "Valentina", "Vera", "Victoria", "Yana", "Yelena", "Yulia", "Zoya", "Zhanna"
      ];

      string[] ortaAsyaStamlar =
      [
        "Ak", "Sar", "Kar", "Kaya", "Demir", "Aslan", "Şahin", "Yıldız", "Kurt", "Ulus", "Er", "Öz", "Gök", "Bulut", "Dağ", "Deniz", "Aydin", "Yılmaz", "Çetin", 
        "Pasa", "Bey", "Han", "Sultan", "Kerim", "Niyaz", "Rakhim", "Aman", "Mus", "Tursun", "Bobo", "Gaz", "Sap", "Zhuma", "Ismoil",
        "Volk", "Smirn", "Kuznets", "Sokol", "Lebed", "Moroz", "Fed", "Vasil", "Makar", "Petr", "Sidor", "Pavlov", "Semen", "Mikhail", "Roman",
        "Arif", "Hasan", "Ali", "Yakup", "Kurban", "Guseyn", "Bakhsh", "Zakir", "Zahid", "Maksud", "Adil", "Jamal", "Ibrahim", "Tamer","Altın","Kılıç", "Ekin"
      ];

      string[] ruskiStamujqalary =
      [
        "ov", "ev", "oğlu", "li", "zade", "skiy", "ovich", "yan", "bek", "iy", "idze"
      ];
      string[] ruskiStamMemiqalary =
      [
        "ova", "eva", "zade", "li", "skaya", "ovna", "bekova", "iyeva", "ova", "idze"
      ];
 
      // Female first names are the Turkic and Russian female lists joined; the male pool joins the
      // other two lists; stems are shared by both genders.
      string[] allZenana = turkStamZenana.Concat(ruskiStamFemale).ToArray();
      string[] allNatsiya = turkStam.Concat(ruskiStamMale).ToArray();
      string[] allFamily = ortaAsyaStamlar;
      string[] allSuffixZenana = ruskiStamMemiqalary;
      string[] allSuffixNatsiya = ruskiStamujqalary;

      HashSet<string> names = new HashSet<string>();

      // Calculate theoretical max combinations to prevent infinite loop
      int maxCombinations =
        allNatsiya.Distinct().Count() * allFamily.SelectMany(f => allSuffixNatsiya, (f, s) => f + s).Distinct().Count() +
        allZenana.Distinct().Count() * allFamily.SelectMany(f => allSuffixZenana, (f, s) => f + s).Distinct().Count();

      // For example, 3 distinct male names times 4 distinct stem+suffix forms plus 2 female names
      // times 5 forms caps a request of 30 at 22.
      if (count > maxCombinations)
      {
        Console.WriteLine($"Warning: Requested count ({count}) exceeds Max Combinations ({maxCombinations}). Capping at max.");
        count = maxCombinations;
      }

      // No seed is given, so each run yields a different set of names.
      Random rnd = Random.Shared;

      // A zero or negative count skips the loop and returns an empty list; repeated picks only
      // cost extra iterations because the set ignores them.
      while (names.Count < count)
      {
        // Decide if male or female for this pair
        bool isFemale = rnd.NextDouble() < 0.5;

        // Get First Name
        string pickFirstFrom = isFemale ? allZenana[rnd.Next(allZenana.Length)] : allNatsiya[rnd.Next(allNatsiya.Length)];

        string pickFamily = allFamily[rnd.Next(allFamily.Length)];

        // Get surname suffix
        string suffix = isFemale ? allSuffixZenana[rnd.Next(allSuffixZenana.Length)] : allSuffixNatsiya[rnd.Next(allSuffixNatsiya.Length)];

        string lastComposed;
        if (suffix.EndsWith("oğlu") || suffix.EndsWith("zade") || suffix.EndsWith("li") || suffix.EndsWith("yan") || (suffix.EndsWith("idze")))
        {
          lastComposed = pickFamily + suffix;
        }
        else
        {
          lastComposed = pickFamily + suffix;
        }

        // Combine: FirstName LastName
        string fullname = pickFirstFrom + " " + lastComposed;

        // Add to set (handles duplicates automatically)
        names.Add(fullname);
      }

      // The order follows the set's enumeration, so it is not the order in which the names were
      // generated.
      return names.ToList();
    }
  }

} // namespace Obnero.Ortak
