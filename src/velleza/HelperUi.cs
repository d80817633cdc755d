/*
 * Turns operation results into user-facing feedback and builds localized text.
 * isHaltProcessingNeeded closes the wait window, shows an error box for most failures, and tells
 * the caller whether to stop. doGet_FullErrorMessage builds that error text. doSelect_FromList
 * shows a context menu and returns the clicked pair. Every enTorrizoWriting extension first
 * resolves its text through ToYazi in the current language, then delegates to the matching string
 * helper. fnFormatUnitDimension formats decimal sizes with a fixed precision and a localized unit
 * suffix.
 */
using cyrivio;
using Avalonia.Controls;
using Avalonia.Media;
using Is3;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using UtilsTorrizo;
using Evletec;

namespace velleza;



internal static class HelperUi {
   /// <summary>
   /// Always returns netije.IsFailure, so the caller stops exactly when the operation failed; the
   /// branches below only decide what the user sees first.
   /// </summary>
   public static async Task<bool> isHaltProcessingNeeded<T>(T netije, bool hideBeklePenceresiIfSuccess = true) where T : ProcRsltTorrizo {
      // On failure the wait window is always stopped, so an error box is never left behind it; on
      // success it is stopped only when hideBeklePenceresiIfSuccess is true.
      if (netije.IsFailure) {
         await Helper_LabelDesigner.fnGetInnerPlatform().fnBeklePenceresi_Stop();
      } else if (hideBeklePenceresiIfSuccess) {
         await Helper_LabelDesigner.fnGetInnerPlatform().fnBeklePenceresi_Stop();
      }

      // A cancelled operation returns before any message box is shown, whatever IsFailure says.
      if (netije.Result == enOperationResultTorrizo.UserCanceledOperation) {
         return netije.IsFailure;
      }

      // Likewise, ErrIsAlreadyDone returns early with no message box.
      if (netije.Result == enOperationResultTorrizo.ErrIsAlreadyDone) {
         return netije.IsFailure;
      }


      // Only failures that reached this point show the combined text from doGet_FullErrorMessage.
      if (netije.IsFailure) {
         var fullErrorMessage = HelperUi.doGet_FullErrorMessage(netije);
         await Helper_LabelDesigner.fnGetInnerPlatform().MsgBox_Hata(fullErrorMessage);
      }

      return netije.IsFailure;
   }

   /// <summary>
   /// Combines a status label with ErrorMessage; for example, UserCanceledOperation with message
   /// "x" gives the localized User_Canceled_Operation text, the separator, then "x".
   /// </summary>
   public static string doGet_FullErrorMessage(ProcRsltTorrizo fromThis, string separator = null!) {
      // A null separator falls back to ConstantsTorrizo.Symb.PROBEL.
      if (separator == null) {
         separator = ConstantsTorrizo.Symb.PROBEL;
      }

      // SafeString is applied so the comparisons with BOSH below can run even when ErrorMessage is
      // null.
      var sb_custom_message = fromThis.ErrorMessage.SafeString();

      // For OperationFailed, a message that differs from BOSH is returned alone, with no label.
      if (fromThis.Result == enOperationResultTorrizo.OperationFailed) {
         if (sb_custom_message != ConstantsTorrizo.Symb.BOSH) {
            return fromThis.ErrorMessage;
         }
      }

      var lbERROR = HelperUi.ToYazi(enTorrizoWriting.ERROR);

      // This OperationFailed label is reached only when the message equals BOSH, because any other
      // message returned above.
      if (fromThis.Result == enOperationResultTorrizo.OperationFailed) {
         lbERROR = "NO LAST ERROR FOUND";
      } else if ((long)fromThis.Result == 801) {
         lbERROR = "NOT FOUND";
      } else if (fromThis.Result == enOperationResultTorrizo.UserCanceledOperation) {
         lbERROR = HelperUi.ToYazi(enTorrizoWriting.User_Canceled_Operation);
      }

      // When the message equals BOSH, only the label is returned, with no trailing separator.
      if (sb_custom_message == ConstantsTorrizo.Symb.BOSH) {
         return lbERROR;
      } else {
         return lbERROR.Anx(separator).Anx(fromThis.ErrorMessage);
      }
   }

   /// <summary>
   /// Each pair becomes a menu entry whose text is Value.ToString(), so a null Value throws here.
   /// The pair is kept in Tag so the click handler can return it.
   /// </summary>
   public static async Task<PairTorrizo<TKey, TValue>> doSelect_FromList<TKey, TValue>(List<PairTorrizo<TKey, TValue>> possible_values) {
      List<MenuEntry> contextMenuItems = new List<MenuEntry>();
      PairTorrizo<TKey, TValue> wasSelected = null!;

      foreach (var item in possible_values) {
         var lbl = item.Value.ToString();

         var menu_entry = new MenuEntry() {
            HeaderText = lbl,
            Tag = item
         };

         // The handler writes to the captured local, which is the only way the chosen pair leaves
         // the menu.
         menu_entry.OnClick = (akisi_veren) => {
            wasSelected = (PairTorrizo<TKey, TValue>)akisi_veren.Tag;
         };

         contextMenuItems.Add(menu_entry);
      }

      await vmContextMenu.fnPopup_ContextMenu(contextMenuItems);

      // wasSelected is read only after the popup task and a 20 ms delay finish. If no entry's
      // OnClick ran by then, null is returned.
      await Task.Delay(20);
      return wasSelected;
   }


   /// <summary>
   /// Uses the localized template as the format string, so its placeholders must match the argument
   /// count or string.Format throws FormatException.
   /// </summary>
   internal static string doFormat(this enTorrizoWriting yaziBu, object? arg) {
      var yaziKalip = yaziBu.ToYazi();

      return string.Format(yaziKalip, arg);
   }

   internal static string doFormat(this enTorrizoWriting yaziBu, object? arg, object? arg2) {
      var yaziKalip = yaziBu.ToYazi();

      return string.Format(yaziKalip, arg, arg2);
   }

   /// <summary>
   /// The language is read on every call, so the returned text follows the current language at call
   /// time rather than at startup.
   /// </summary>
   internal static string ToYazi(this enTorrizoWriting hangisini) {
      var lang = cyrivio.Helpers.DlgUtils.fnGetCurrentLang();

      var uret = PriroTo.clWritingTorrizo.ToYazi(hangisini, lang);

      return uret;
   }

   /// <summary>
   /// These overloads localize each enTorrizoWriting operand with ToYazi and then reuse the string
   /// Anx, so mixed string and enum joins behave the same as plain strings.
   /// </summary>
   internal static string Anx(this string buna, enTorrizoWriting bunu) {
      return buna.Anx(bunu.ToYazi());
   }

   internal static string Anx(this enTorrizoWriting buna, string bunu) {
      return buna.ToYazi().Anx(bunu);
   }

   internal static string Anx(this enTorrizoWriting buna, enTorrizoWriting bunu) {
      return buna.ToYazi().Anx(bunu.ToYazi());
   }

   /// <summary>
   /// Wrapper extensions like the ones below localize first, then apply the string helper of the
   /// same name to the translated text.
   /// </summary>
   internal static string Anx_NL(this enTorrizoWriting buna) {
      return buna.ToYazi().Anx_NL();
   }

   internal static string Anx_CLN(this enTorrizoWriting buna) {
      return buna.ToYazi().Anx_CLN(true);
   }

   internal static string Anx_SPC(this enTorrizoWriting buna) {
      return buna.ToYazi().Anx_SPC();
   }

   internal static string inSpace(this enTorrizoWriting bunu) {
      return bunu.ToYazi().inSpace();
   }

   internal static string inBrackets(this enTorrizoWriting bunu) {
      return bunu.ToYazi().inBrackets();
   }

   internal static string inSqBrackets(this enTorrizoWriting bunu) {
      return bunu.ToYazi().inSqBrackets();
   }

   internal static string inCurlyBrackets(this enTorrizoWriting bunu) {
      return bunu.ToYazi().inCurlyBrackets();
   }

   internal static string inAngleBrackets(this enTorrizoWriting bunu) {
      return bunu.ToYazi().inAngleBrackets();
   }

   internal static string inStars(this enTorrizoWriting bunu) {
      return bunu.ToYazi().inStars();
   }

   /// <summary>
   /// Puts the given text into the localized param1_cant_be_empty template; the enum overload below
   /// localizes its value first and then comes here.
   /// </summary>
   internal static string cantBeEmpty(this string yaziBu) {
      return enTorrizoWriting.param1_cant_be_empty.doFormat(yaziBu);
   }

   internal static string cantBeEmpty(this enTorrizoWriting yaziBu) {
      return yaziBu.ToYazi().cantBeEmpty();
   }

   /// <summary>
   /// Same pattern with the Please_Specify_param1 template, formatted directly instead of through
   /// doFormat.
   /// </summary>
   internal static string pleaseSpecify(this string yaziBu) {
      string yaziKalip = enTorrizoWriting.Please_Specify_param1.ToYazi();

      return string.Format(yaziKalip, yaziBu);
   }

   internal static string pleaseSpecify(this enTorrizoWriting yaziBu) { 
      return yaziBu.ToYazi().pleaseSpecify();
   }



   /// <summary>
   /// SafeString runs before wrapping, so a null address still yields a bracketed result.
   /// </summary>
   public static string fnBindingIndicator(string data_address) {
      return data_address.SafeString().inCurlyBrackets();
   }

   /// <summary>
   /// Precision must be 0 to 4, otherwise this throws. Without literal precision, whole values drop
   /// their decimals: 12.00m at precision 2 gives "12", while 12.3456m gives "12.35".
   /// </summary>
   public static string fnFormatUnitDimension(this decimal value, int precision, bool use_literal_precision = false) {
      if (precision < 0 || precision > 4) {
         throw new ArgumentOutOfRangeException(nameof(precision), "Precision must be between 0 and 4.");
      }

      // With use_literal_precision true, the fixed pattern is kept: 12m at precision 2 gives
      // "12.00". Precision 0 always rounds to an integer, e.g. 2.7m gives "3".
      if (use_literal_precision == false || precision == 0) {
         if(precision == 0 || value % 1m == 0) {
            return value.ToString("0", CultureInfo.InvariantCulture);
         }
      }

      // Maps the precision to a pattern with that many fixed decimals, formatted with the
      // invariant culture so the decimal point does not depend on the user's locale.
      var format = "" switch {
         "" when precision == 1 => "0.0",
         "" when precision == 2 => "0.00",
         "" when precision == 3 => "0.000",
         "" when precision == 4 => "0.0000",
         _ => "0"
      };

      return value.ToString(format, CultureInfo.InvariantCulture);
   }

   /// <summary>
   /// Picks the precision per unit and appends a space plus the unit's localized text; for example,
   /// 10m in millimeters gives "10", a space and the Not_Localized_1251 text, and 25.4m in inches
   /// gives "25.400" plus a suffix.
   /// </summary>
   public static string fnFormatUnitDimension(this decimal value, enSizeUnit unit) {
      string uret;
      switch (unit) {
         case enSizeUnit.no_unit:
            uret = value.fnFormatUnitDimension(precision: 2);
            break;
         case enSizeUnit.millimeters:
            uret = value.fnFormatUnitDimension(precision: 2).Anx_SPC().Anx(enTorrizoWriting.Not_Localized_1251.ToYazi());
            break;
         case enSizeUnit.inches:
            uret = value.fnFormatUnitDimension(precision: 3).Anx_SPC().Anx(enTorrizoWriting.Not_Localized_1252.ToYazi());
            break;
         case enSizeUnit.points:
            uret = value.fnFormatUnitDimension(precision: 2).Anx_SPC().Anx(enTorrizoWriting.Not_Localized_1253.ToYazi());
            break;
         // Any unit not listed above, including a future enum member, throws instead of formatting
         // without a suffix.
         default:
            throw new Exception("Not supported unit size for formatting");
      }

      return uret;
   }


}
