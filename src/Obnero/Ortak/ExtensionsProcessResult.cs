/*
 * Builds a readable error string from a ProcRsltTorrizo. A label chosen by Result comes first,
 * then the separator, then ErrorMessage. The separator defaults to Symb.PROBEL when null.
 */
using Is3;
using Is3.Dil;
using UtilsTorrizo;

namespace Obnero.Ortak
{
    public static class ExtensionsProcessResult 
    {
        public static string doGet_FullErrorMessage(this ProcRsltTorrizo fromThis, string separator = null)
        {
            if (separator == null)
                separator = ConstantsTorrizo.Symb.PROBEL;

            string hata_mesaj = fromThis.ErrorMessage.SafeString();

            // When Result is no_last_error_found and a message exists, the message is returned
            // alone without a label.
            if (fromThis.Result == enOperationResultTorrizo.no_last_error_found && hata_mesaj != ConstantsTorrizo.Symb.BOSH)
                return fromThis.ErrorMessage;

            #region yazi
            string unkn_error = klYazi.ToYazi(enTorrizoWriting.hata);
            // The label falls back to the localized hata text. The value 801 gets "NOT FOUND" and
            // exception gets the localized exception text.
            if (fromThis.Result == enOperationResultTorrizo.no_last_error_found)
                unkn_error = "NO LAST ERROR FOUND";
            else if ((long)fromThis.Result == 801L)
                unkn_error = "NOT FOUND";
            else if (fromThis.Result == enOperationResultTorrizo.exception)
                unkn_error = klYazi.ToYazi(enTorrizoWriting.exception);
            #endregion

            if (hata_mesaj == ConstantsTorrizo.Symb.BOSH)
                return unkn_error;
            // For example, Result exception with message "x" yields the exception label, then the
            // separator, then "x".
            return unkn_error.Anx(separator).Anx(fromThis.ErrorMessage);
        }
    }
}
