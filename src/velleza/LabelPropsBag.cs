using System;
using System.Collections.Generic;
using System.Globalization;

namespace velleza;

/// <summary>
/// The props bag of a label or an element: every value is kept as invariant text under its key.
/// </summary>
public static class LabelPropsBag
{
   public static void doTorrizoSet<T>(this Dictionary<string, string> bag, string key, T value)
   {
      bag[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
   }

   /// <summary>
   /// False when the key is absent or its text does not read as T.
   /// </summary>
   public static bool tryTorrizoParse<T>(this Dictionary<string, string> bag, string key, out T value)
   {
      value = default;
      if (bag == null || key == null || !bag.TryGetValue(key, out var text))
         return false;
      if (typeof(T) == typeof(string))
      {
         value = (T)(object)text;
         return true;
      }
      try
      {
         var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
         value = (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
         return true;
      }
      catch (Exception)
      {
         return false;
      }
   }
}
