using System;
using System.Text;
using Avalonia.Input;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Text helpers of NumberEditor. The "value" is the shown Text reduced to its digits and one
    /// '.' in place of the culture's decimal separator (group separators and the sign dropped), so
    /// "-1,234.50" has the value "1234.50"; positions in the value count only those characters.
    /// </summary>
    internal static class StringUtility
    {
        static bool IsSeparatorAt(string text, int index, string separator)
        {
            return !string.IsNullOrEmpty(separator) && string.CompareOrdinal(text, index, separator, 0, separator.Length) == 0;
        }

        /// <summary>
        /// Digits of the text, and the first decimal separator as '.' when hasSeparator is set. An
        /// empty text (an editor not yet showing a value) gives "0", as an emptied value does.
        /// </summary>
        public static string GetValueString(string text, string separator, bool hasSeparator)
        {
            if (string.IsNullOrEmpty(text))
                return "0";
            var sb = new StringBuilder();
            bool separatorSeen = false;
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsDigit(text[i]))
                {
                    sb.Append(text[i]);
                }
                else if (hasSeparator && !separatorSeen && IsSeparatorAt(text, i, separator))
                {
                    sb.Append('.');
                    separatorSeen = true;
                    i += separator.Length - 1;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The digit a digit key (top row or number pad) types, or null for any other key.
        /// </summary>
        public static string GetCharToInsert(KeyEventArgs e)
        {
            if (e.Key >= Key.D0 && e.Key <= Key.D9)
                return (e.Key - Key.D0).ToString();
            if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
                return (e.Key - Key.NumPad0).ToString();
            return null;
        }

        public static int GetSeparatorPositionInText(string separator, string text)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(separator))
                return -1;
            return text.IndexOf(separator, StringComparison.Ordinal);
        }

        /// <summary>
        /// Digits from start up to the '.' of the value, or to its end.
        /// </summary>
        public static int GetDigitsToSeparator(int start, string valueString)
        {
            int count = 0;
            for (int i = Math.Max(0, start); i < valueString.Length && valueString[i] != '.'; i++)
            {
                if (char.IsDigit(valueString[i]))
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Value characters in text[from, to): digits, and the separator when it counts.
        /// </summary>
        static int CountValueChars(string text, int from, int to, string separator, bool hasSeparator)
        {
            int count = 0;
            text ??= string.Empty;
            to = Math.Min(to, text.Length);
            for (int i = Math.Max(0, from); i < to; i++)
            {
                if (char.IsDigit(text[i]))
                {
                    count++;
                }
                else if (hasSeparator && IsSeparatorAt(text, i, separator))
                {
                    count++;
                    i += separator.Length - 1;
                }
            }
            return count;
        }

        /// <summary>
        /// The caret position in Text turned into a position in the value.
        /// </summary>
        public static int GetSelectionInValue(int selectionStart, string text, string separator, bool hasSeparator)
        {
            return CountValueChars(text, 0, selectionStart, separator, hasSeparator);
        }

        public static int GetSelectionLengthInValue(int selectionStart, int selectionLength, string text, string separator)
        {
            return CountValueChars(text, selectionStart, selectionStart + selectionLength, separator, true);
        }

        /// <summary>
        /// A position at or before the value's '.' inserts in the integer part; past it, in the
        /// decimals. Without a separator every position is in the integer part.
        /// </summary>
        public static InsertType GetInsertTypeByPositionInValue(int position, string separator, string text, bool hasSeparator)
        {
            if (!hasSeparator)
                return InsertType.BeforeSeparator;
            int separatorInValue = GetValueString(text, separator, true).IndexOf('.');
            if (separatorInValue < 0 || position <= separatorInValue)
                return InsertType.BeforeSeparator;
            return InsertType.AfterSeparator;
        }

        /// <summary>
        /// The Text position right after the valuePosition-th value character, the reverse of
        /// GetSelectionInValue; past the last one it is the end of Text.
        /// </summary>
        public static int GetSelectionPositionFromValuePosition(int valuePosition, string text, string separator, bool hasSeparator)
        {
            text ??= string.Empty;
            if (valuePosition <= 0)
                return 0;
            for (int i = 1; i <= text.Length; i++)
            {
                if (CountValueChars(text, 0, i, separator, hasSeparator) >= valuePosition)
                    return i;
            }
            return text.Length;
        }
    }
}
