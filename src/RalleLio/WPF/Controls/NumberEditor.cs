/*
 * Turns an Avalonia TextBox into an editor for a single decimal number whose keystrokes are
 * handled by the control itself, not by the TextBox. Keys tunnel into DoKeyDown, which dispatches
 * to Insert, Delete, Backspace, clipboard and undo helpers. Those helpers take a '.'-separated
 * digit string from Text through fnGetSadeceSayilarVeNokta and map caret positions between the two
 * with StringUtility. They then assign ValueString. The ValueString and Value setters keep each
 * other in step through the _isMyInternalValueChangeLogic guard, and ParseValue rewrites Text in
 * the editor culture. UndoRedoManager holds snapshots of value and selection, and Minimum/Maximum
 * are enforced through validation errors and on focus loss.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Input.Platform;
using Avalonia.Input.TextInput;
using Avalonia.Interactivity;
using Avalonia.Media;

namespace RalleLio.WPF.Controls
{
    public class NumberEditor : TextBox, INotifyPropertyChanged
    {
        /// <summary>
        /// Set to true around the Delete calls made by Backspace and CtrlV; while true,
        /// Delete(bool) leaves the caret where it is instead of stepping it right in the fractional
        /// part.
        /// </summary>
        private bool isBackSpace = false;

        /// <summary>
        /// Used only for display (Text formatting and SeparatorChar); ValueString is always parsed
        /// with the invariant culture.
        /// </summary>
        protected CultureInfo cultureInfo;

        /// <summary>
        /// Direct property whose setter goes through DecimalPlaces, so bindings get the same range
        /// checks as code.
        /// </summary>
        public static readonly DirectProperty<NumberEditor, int> DecimalPlacesProperty =
            AvaloniaProperty.RegisterDirect<NumberEditor, int>(
                nameof(DecimalPlaces),
                o => o.DecimalPlaces,
                (o, v) => o.DecimalPlaces = v);

        private int _DecimalPlaces = 2;

        public IFormatProvider InVariant => CultureInfo.InvariantCulture;

        /// <summary>
        /// Invariant digit string with '.' as separator; the ValueString setter and ParseValue
        /// negate the parsed number when _isLessThanZero is set.
        /// </summary>
        protected string _valueString = "0";

        /// <summary>
        /// Updated by the Value setter from each value assigned from outside; it decides the sign
        /// whenever ValueString is parsed back.
        /// </summary>
        internal bool _isLessThanZero = false;

        protected decimal _Value = 0m;

        /// <summary>
        /// Length limit for ValueString: ParseValue rejects strings this long, and RemoveRange and
        /// InsertDigit start overwriting digits once ValueString is one character shorter.
        /// </summary>
        protected int _decimalPossibleChars = 27;

        /// <summary>
        /// Reuses the TextBox style and template instead of looking for NumberEditor styles.
        /// </summary>
        protected override Type StyleKeyOverride => typeof(TextBox);
        
        /// <summary>
        /// One history per editor; Insert and Delete push snapshots, and Undo/Redo move through
        /// them.
        /// </summary>
        protected UndoRedoManager manager = new UndoRedoManager();

        /// <summary>
        /// Standard numeric format, e.g. DecimalPlaces 2 gives "N2", so 1234.5 shows as "1,234.50"
        /// under an English culture.
        /// </summary>
        protected string _formatString
        {
            get { return "N" + DecimalPlaces.ToString(); }
        }

        /// <summary>
        /// Treats a null or empty selection as length 0, so callers can do arithmetic on it
        /// directly.
        /// </summary>
        internal int getSelectionLength()
        {
            if (string.IsNullOrEmpty(SelectedText))
                return 0;
            else
                return SelectedText.Length;
        }

        public NumberEditor()
        {
            // The culture is taken once at construction; a later change of the thread culture has
            // no effect unless CultureInfo is assigned.
            cultureInfo = CultureInfo.CurrentCulture;
            TextAlignment = TextAlignment.Right;

            // Tunnel routing lets DoKeyDown see keys before the TextBox's own handling, which it
            // then suppresses for most keys.
            this.AddHandler(KeyDownEvent, (s, e) => DoKeyDown(e), RoutingStrategies.Tunnel);

            this.AddHandler(InputElement.TextInputEvent, (s,e) =>
            {
                // Every text input is swallowed so typed characters never reach Text directly;
                // digits are inserted from key-down through Insert instead.
                e.Handled = true;
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    // Mobile keyboards deliver the separator as text, not as a key, so it is
                    // mapped here to the caret jump DoKeyDown uses for separator keys.
                    if(e.Text == "." || e.Text == ",")
                    {
                        DoSeparatorDown();
                    }
                }
                
            }, RoutingStrategies.Tunnel);

            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                // Asks the on-screen keyboard for its numeric layout.
                SetValue(TextInputOptions.ContentTypeProperty, TextInputContentType.Number);
            }

            if (OperatingSystem.IsMacOS())
            {
                InputMethod.SetIsInputMethodEnabled(this, false);
            }

            GotFocus += (s, e) =>
            {
                
                // On mobile the whole text is always selected on focus, whatever
                // DoSelectAllOnFocus says.
                var isDeviceMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

                if(DoSelectAllOnFocus || isDeviceMobile)
                {
                    SelectAll();
                }
            };
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Pulls Value back into Minimum..Maximum before the base handling runs; the assignment
            // goes through the Value setter, which clears the range error and reformats Text.
            if(Value < Minimum)
            {
                Value = Minimum;
            }
            else if (Value > Maximum)
            {
                Value = Maximum;
            }
            base.OnLostFocus(e);
        }

        [Category("Behavior")]
        [Description("Gets or sets editor's decimal places.")]
        public int DecimalPlaces
        {
            get { return _DecimalPlaces; }
            set
            {
                // Same value, negative values and values of 20 or more are ignored without notice.
                if (_DecimalPlaces == value || value < 0 || value >= 20)
                    return;

                // The new value is stored first, because HasSeparator and _formatString read it in
                // the two calls below.
                SetAndRaise(DecimalPlacesProperty, ref _DecimalPlaces, value);

                // Rebuilds ValueString from the current Text under the new setting; its setter
                // reparses Value, and ParseValue then reformats Text with the new "N" format.
                ValueString = fnGetSadeceSayilarVeNokta();

                ParseValue();
            }
        }

        [Category("Behavior")]
        [Description("Gets or sets editor's culture information.")]
        public CultureInfo CultureInfo
        {
            get { return cultureInfo; }
            set
            {
                // Only the display changes: ParseValue reformats Text with the new culture's
                // separators, while ValueString stays invariant.
                cultureInfo = value;
                ParseValue();
            }
        }

        [Category("Behavior")]
        public string SeparatorChar
        {
            // Separator as it appears in Text, e.g. "," under de-DE; ValueString always uses "."
            // instead.
            get { return CultureInfo.NumberFormat.NumberDecimalSeparator; }
        }

        public static readonly DirectProperty<NumberEditor, decimal> MinimumProperty =
            AvaloniaProperty.RegisterDirect<NumberEditor, decimal>(
                nameof(Minimum),
                o => o.Minimum,
                (o, v) => o.Minimum = v);

        protected decimal _minimum = new decimal(new int[] { -469762049, -590869294, 5421010, -2147483648 });

        [Description("Gets or sets editor's Minimum value.")]
        [Category("Behavior")]
        public decimal Minimum
        {
            get { return _minimum; }
            set
            {
                // A Minimum above the current Maximum is dropped silently, so to move bounds
                // upward set Maximum first (0..10 to 20..30: Minimum = 20 would be refused).
                // Changing a bound does not recheck Value.
                if (value > Maximum) return;
                SetAndRaise(MinimumProperty, ref _minimum, value);
            }
        }

        public static readonly DirectProperty<NumberEditor, decimal> MaximumProperty =
            AvaloniaProperty.RegisterDirect<NumberEditor, decimal>(
                nameof(Maximum),
                o => o.Maximum,
                (o, v) => o.Maximum = v);

        protected decimal _maximum = new decimal(new int[] { -469762049, -590869294, 5421010, 0 });

        [Description("Gets or sets editor's Maximum value.")]
        [Category("Behavior")]
        public decimal Maximum
        {
            get { return _maximum; }
            set
            {
                // Mirror rule: a Maximum below Minimum is dropped, so lower Minimum before
                // lowering Maximum.
                if (value < Minimum) return;
                SetAndRaise(MaximumProperty, ref _maximum, value);
            }
        }

        private void fnSetError(string? error = null)
        {
            // Null clears the control's validation errors; otherwise a single message is attached
            // and shown by the template.
            if(error is null)
            {
                DataValidationErrors.SetErrors(this, null);
            }
            else
            {
                DataValidationErrors.SetErrors(this, new List<string> { error });
            }
        }

        [Description("Gets or sets editor's value.")]
        [Category("Behavior")]
        public decimal Value
        {
            get { return _Value; }
            set
            {
                var internalValue = value;

                // An out-of-range value is still shown: its digits go into ValueString and Text
                // and an error is set, but _Value and ValueProperty keep the previous in-range
                // value.
                if (value > Maximum || value < Minimum)
                {
                    string err = $"Minimum is {Minimum}";
                    if(value > Maximum)
                    {
                        err = $"Maximum is {Maximum}";
                    }

                    _fnSetValueStringInternal(value);

                    fnSetError(err);
                    return;
                }
                else
                {
                    fnSetError();
                }

                // When reached from the ValueString setter the guard flag is set, so the sign flag
                // and ValueString are left alone to avoid a setter loop.
                if (!_isMyInternalValueChangeLogic)
                {
                    _isLessThanZero = (internalValue) < 0m;

                    _fnSetValueStringInternal(internalValue);
                }

                // The flag is cleared during SetAndRaise so a binding that writes Value back from
                // the change notification updates the text but raises no second notification.
                if (_isDoRespectValueChanged)
                {
                    _isDoRespectValueChanged = false;
                    if (_Value != internalValue)
                        SetAndRaise(ValueProperty, ref _Value, internalValue);
                    _isDoRespectValueChanged = true;
                }
                // Every assignment ends by reformatting Text from ValueString.
                ParseValue();
            }
        }

        /// <summary>
        /// Data validation is enabled so errors from a binding on Value are shown on the control.
        /// </summary>
        public static readonly DirectProperty<NumberEditor, decimal> ValueProperty =
            AvaloniaProperty.RegisterDirect<NumberEditor, decimal>(
                nameof(Value),
                o => o.Value,
                (o, v) => o.Value = v, 
                enableDataValidation:true);

        /// <summary>
        /// Cleared only while ValueProperty is being raised in the Value setter.
        /// </summary>
        private bool _isDoRespectValueChanged = true;

        public static readonly StyledProperty<bool> DoSelectAllOnFocusProperty =
            AvaloniaProperty.Register<NumberEditor, bool>(nameof(DoSelectAllOnFocus), defaultValue: false);


        public bool DoSelectAllOnFocus
        {
            get { return GetValue(DoSelectAllOnFocusProperty); }
            set { SetValue(DoSelectAllOnFocusProperty, value); }
        }

        /// <summary>
        /// Exact modifier comparison: Ctrl+Shift counts as neither Ctrl nor Shift.
        /// </summary>
        static bool IsCtrlDown(KeyEventArgs e) => e.KeyModifiers == KeyModifiers.Control;
        static bool IsShiftDown(KeyEventArgs e) => e.KeyModifiers == KeyModifiers.Shift;

        /// <summary>
        /// Re-entrancy guard shared by the Value and ValueString setters; it is set only while
        /// ValueString is parsing into Value.
        /// </summary>
        bool _isMyInternalValueChangeLogic = false;

        private void _fnSetValueStringInternal(decimal internalValue)
        {
            // With no decimal places the number is formatted with zero decimals, e.g. 1234.56
            // gives "1,235" from the invariant "n0" format before StringUtility.GetValueString
            // processes it.
            var decm = DecimalPlaces;
            if(!HasSeparator)
            {
                decm = 0;
            }
            ValueString = StringUtility.GetValueString(internalValue.ToString("n" + decm.ToString(), InVariant), ".", HasSeparator);
        }

        protected void DoKeyDown(KeyEventArgs e)
        {
            // Read-only editing and Left, Right and Tab keep the base TextBox behaviour, including
            // Shift+arrow selection, because they return before the Shift check below.
            if (IsReadOnly || e.Key == Key.Left
                || e.Key == Key.Right || e.Key == Key.Tab)
            {
                base.OnKeyDown(e);
                return;
            }

            // Any other Shift combination except Shift+Delete and Shift+Backspace is swallowed,
            // which blocks Shift+digit symbols from reaching Insert.
            if (IsShiftDown(e) && e.Key != Key.Delete && e.Key != Key.Back)
            {
                e.Handled = true;
                return;
            }
            
            // Ctrl shortcuts are checked before the switch so that Ctrl+V, Ctrl+X, Ctrl+Z, Ctrl+Y
            // and Ctrl+C never fall through to digit insertion.
            if (IsCtrlDown(e) && e.Key == Key.A)
            {
                base.OnKeyDown(e);
                SelectAll();
                return;
            }

            if (IsCtrlDown(e) && e.Key == Key.V)
            {
                CtrlV();
                e.Handled = true;
                return;
            }

            if (IsCtrlDown(e) && e.Key == Key.X)
            {
                CtrlX();
                e.Handled = true;
                return;
            }

            if (IsCtrlDown(e) && e.Key == Key.Z)
            {
                Undo();
                e.Handled = true;
                return;
            }

            if (IsCtrlDown(e) && e.Key == Key.Y)
            {
                Redo();
                e.Handled = true;
                return;
            }

            if (IsCtrlDown(e) && e.Key == Key.C)
            {
                CtrlC();
                e.Handled = true;
                return;
            }

            // Editing and navigation keys; Up and Down go to virtual hooks that derived editors
            // can override, and F2 is swallowed.
            switch (e.Key)
            {
                case Key.Back:
                    Backspace();
                    e.Handled = true;
                    break;
                case Key.End:
                    if (!IsShiftDown(e))
                    {
                        EndKey();
                        e.Handled = true;
                    }
                    break;
                case Key.Home:
                    if (!IsShiftDown(e))
                    {
                        HomeKey();
                        e.Handled = true;
                    }
                    break;
                case Key.Up:
                    UpKey();
                    e.Handled = true;
                    break;
                case Key.Down:
                    DownKey();
                    e.Handled = true;
                    break;
                case Key.Delete:
                    Delete();
                    e.Handled = true;
                    break;
                case (Key.F2):
                    e.Handled = true;
                    break;
            }


            if (e.Key == Key.OemComma || e.Key == Key.Decimal || e.Key == Key.OemPeriod)
            {
                // Separator keys do not insert a character; they move the caret to the first
                // fractional digit.
                DoSeparatorDown();
            }

            if(e.Key == Key.OemMinus)
            {
                // Minus flips the sign of the whole value, e.g. 12.50 becomes -12.50, and the
                // caret goes to the start.
                Value = -Value;
                ParseValue();
                SelectionStart = 0;
                ResetSelectionEnd();
                e.Handled = true;
            }

            if (e.Key == Key.C || e.KeyModifiers == KeyModifiers.Shift)
                return;

            // StringUtility.GetCharToInsert turns the key into text or null; Insert ignores
            // anything that is not all digits.
            string insertion = StringUtility.GetCharToInsert(e);

            if (insertion != null)
            {
                Insert(insertion);
            }

            // Enter and Escape go to the base handling; every other key is marked handled so the
            // TextBox does not act on it.
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            { base.OnKeyDown(e); }
            else
                e.Handled = true;
        }

        private void DoSeparatorDown()
        {
            // Example: Text "1,234.50" with separator "." at index 5 puts the caret at 6; if the
            // separator is missing or last, the caret stays and the selection is collapsed.
            int separatorPos = StringUtility.GetSeparatorPositionInText(SeparatorChar, Text);
            if (separatorPos >= 0 && separatorPos + 1 < Text.Length)
            {
                SelectionStart = separatorPos + 1;
            }
            ResetSelectionEnd();
            return;
        }

        protected internal bool HasSeparator
        {
            // Whether the value has a fractional part is decided only by DecimalPlaces being above
            // zero.
            get
            { return (DecimalPlaces > 0); }
        }

        /// <summary>Gets a String that is equal to a given String but with a given range of characters removed.</summary>
        /// <param name="start">The start index of the range.</param>
        /// <param name="length">The length of the range.</param>
        protected string RemoveRange(int start, int length, string text, string separatorChar)
        {
            int currentSelectionStart = start;
            int currentSelectionLength = length;
            int currentIntDigits = 0;
            string newText = "";
            decimal tempV = Value;

            // Caret without a selection removes nothing unless ValueString has reached the
            // overwrite length, where one digit is removed to make room.
            if (currentSelectionLength == 0 && ValueString.Length < _decimalPossibleChars - 1)
                return text;

            int separatorPos = StringUtility.GetSeparatorPositionInText(".", text);

            // For integer-only text of two or more characters every position is treated as part of
            // the integer.
            if (separatorPos < 0 && !HasSeparator && text.Length > 1)
                separatorPos = text.Length;

            // At the overwrite length a caret left of the separator removes the digit under it, so
            // the following insertion replaces that digit instead of growing the string.
            if (ValueString.Length == _decimalPossibleChars - 1)
            {
                if (start + length < separatorPos)
                {
                    if (length == 0)
                        currentSelectionLength++;
                }
            }

            // Inside the range the separator is kept, fractional digits become "0" so the decimal
            // count stays fixed, and integer digits are dropped; e.g. "123.45" with start 2 and
            // length 3 gives "12.05".
            for (int i = 0; i < text.Length; i++)
            {
                if (i >= currentSelectionStart && i < currentSelectionStart + currentSelectionLength)
                {
                    if (text[i].ToString().Equals(separatorChar))
                    {
                        newText += separatorChar;
                    }
                    else if (i > separatorPos)
                    {
                        // A single-character text without separator has separatorPos -1, so its
                        // digit becomes "0", e.g. "7" gives "0".
                        newText += "0";
                    }
                    else if (Char.IsDigit(text[i]))
                    {
                        currentIntDigits++;
                    }
                }
                else
                {
                    newText += text[i];
                }
            }

            // Removing every integer digit of an integer-only text leaves "" and becomes "0", so
            // ValueString always stays parseable.
            if (newText.Length == 0)
                newText = "0";

            return newText;
        }

        internal string ValueString
        {
            get { return _valueString; }
            set
            {
                _valueString = value;




                // Outside the guard the string is parsed, signed from _isLessThanZero, pushed into
                // Value, then re-normalised; the nested ValueString assignment runs with the guard
                // set and only stores and reformats.
                if (!_isMyInternalValueChangeLogic)
                {
                    _isMyInternalValueChangeLogic = true;
                    // Uses decimal.Parse, which throws on text that is not an invariant number, so
                    // callers must assign digit strings only.
                    decimal tempVal = decimal.Parse(value, InVariant);
                    if (_isLessThanZero)
                        tempVal = -tempVal;
                    Value = tempVal;
                    _fnSetValueStringInternal(tempVal);

                    _isMyInternalValueChangeLogic = false;
                }
                

                ParseValue();
            }
        }

        protected internal decimal? ParseValue()
        {
            decimal? res = null;

            bool isParseable = decimal.TryParse(ValueString, NumberStyles.Any, InVariant, out _);
            if(isParseable)
            {
                var digitsBeforeSeparator = StringUtility.GetDigitsToSeparator(0, ValueString);
                // The condition reduces to ValueString.Length >= _decimalPossibleChars, so a
                // string that long yields null and Text is left as it was.
                var maxPossibleDigitsBeforeSeparator = _decimalPossibleChars - ValueString.Length + digitsBeforeSeparator;
                if (digitsBeforeSeparator >= maxPossibleDigitsBeforeSeparator)
                {
                    isParseable = false;
                }
            }

            if (isParseable)
            {
                if (string.IsNullOrEmpty(ValueString))
                    return res;

                try
                {
                    res = decimal.Parse(ValueString, InVariant);

                    if (_isLessThanZero)
                        res = -res;

                    // Example: "1234.50" with N2 under de-DE becomes "1.234,50".
                    Text = string.Format(CultureInfo, "{0:" + _formatString + "}", res);

                }
                catch (Exception)
                {
                    // A formatting or parsing failure falls back to the previous undo snapshot.
                    Undo();
                }
            }
            return res;
        }

        /// <summary>Inserts a given String at current caret index, and replaces selected text.</summary>
        /// <param name="insertion">String to insert.</param>
        public void Insert(string insertion)
        {
            // With decimal places, a caret after the last fractional digit accepts no input.
            if (SelectionStart == Text.Length && DecimalPlaces > 0) return;
            // "-" only reformats; the sign is toggled by the minus key in DoKeyDown instead.
            if(insertion.Equals("-"))
            {
                ParseValue();
                return;
            }
            // The first edit saves the state before it, so that edit can be undone.
            if (manager.GetState() == null)
                fnUndoRedoSaveChanges(EditorStateType.Insert);

            for (int i = 0; i < insertion.Length; i++)
            {
                // A non-digit anywhere aborts the whole insertion, leaving the text unchanged.
                if (Char.IsDigit(insertion[i]) == false)
                {
                    return;
                }
            }

            var sel1 = fnGetSadeceSayilarVeNokta();

            // Display positions in Text, which include group separators, are mapped to positions
            // in sel1, which holds only digits and '.'.
            int currentValSelStart = StringUtility.GetSelectionInValue(SelectionStart, Text, SeparatorChar, HasSeparator);
            int currentValSelLength = StringUtility.GetSelectionLengthInValue(SelectionStart, getSelectionLength(), Text, SeparatorChar);
            bool doItInRemove = false;

            // A caret at the end of the value is moved onto the last character.
            if (DecimalPlaces > 0 && currentValSelStart >= sel1.Length)
                currentValSelStart--;

            if (DecimalPlaces > 0 && sel1[currentValSelStart] == '.')
            {
                InsertType newDigitInsertType = StringUtility.GetInsertTypeByPositionInValue(currentValSelStart, SeparatorChar, Text, HasSeparator);
                decimal val;
                if (decimal.TryParse(sel1, NumberStyles.Any, InVariant, out val))
                {
                    decimal maxVal = new decimal(1410065407, 2, 0, false, 10);
                    if (val <= maxVal && newDigitInsertType == InsertType.BeforeSeparator)
                    {
                        doItInRemove = true;
                    }
                }
            }



            // The selection is removed first; selected fractional digits become zeros rather than
            // disappearing.
            ValueString = RemoveRange(currentValSelStart, currentValSelLength, sel1, ".");
            for (int i = 0; i < insertion.Length; i++)
            {
                // Digits go to consecutive positions, and ParseValue refreshes Text after each
                // one.
                InsertDigit(insertion[i].ToString(), currentValSelStart + i);
                decimal? valueN = ParseValue();
            }

            if (doItInRemove) currentValSelStart--;





            // Maps the position one past the inserted digit back to Text for the new caret.
            int selStart = StringUtility.GetSelectionPositionFromValuePosition(currentValSelStart + 1, Text, SeparatorChar, HasSeparator);

            // If the digit was the last character of ValueString, the caret goes to the very end.
            if (ValueString.Length == currentValSelStart + 1)
                SelectionStart = Text.Length;
            else
                SelectionStart = selStart;

            // The state after the edit is saved too, so each Insert adds an undo step.
            fnUndoRedoSaveChanges(EditorStateType.Insert);
            ResetSelectionEnd();


        }
        internal void ResetSelectionEnd()
        {
            SelectionEnd = SelectionStart;
        }
        /// <summary>
        /// Inserts given digit at given position.
        /// </summary>
        /// <param name="digit">The digit to insert.</param>
        /// <param name="position">The position where to insert the digit.</param>
        private void InsertDigit(string digit, int position)
        {

            var sel1 = fnGetSadeceSayilarVeNokta();
            
            // Positions past the end are pulled onto the last character.
            if(DecimalPlaces > 0 && position >= sel1.Length)
            {
                position = sel1.Length - 1;
            }

            char nextChar = '\0';
            if(position < sel1.Length)
            {
                nextChar = sel1[position];
            }
            bool shouldReplaceDigit = false;

            bool isPointAvoided = false;

            // A position on the '.' is moved left so the digit affects the integer part;
            // isPointAvoided remembers this for the insert branch.
            if(nextChar.Equals('.'))
            {
                position--;
                isPointAvoided = true;
            }

            InsertType newDigitInsertType = StringUtility.GetInsertTypeByPositionInValue(position, SeparatorChar, Text, HasSeparator);

            decimal val;
            if (decimal.TryParse(sel1, NumberStyles.Any, InVariant, out val))
            {
                decimal maxVal = new decimal(1410065407, 2, 0, false, 10);
                if(val <= maxVal && newDigitInsertType == InsertType.BeforeSeparator)
                {
                    shouldReplaceDigit = true;
                }
                else if(isPointAvoided)
                {
                    position++;
                }
            }
            

            // Fractional digits always overwrite, keeping the decimal count fixed: "12.50" with
            // position 3 and digit 7 gives "12.70".
            if (newDigitInsertType == InsertType.AfterSeparator)
                shouldReplaceDigit = true;




            // At the overwrite length digits replace instead of insert, so ValueString cannot grow
            // past the limit.
            if (nextChar != '.' && sel1.Length >= _decimalPossibleChars - 1)
            {
                shouldReplaceDigit = true;
                
            }

            if (shouldReplaceDigit)
            {
                // Without decimals the overwrite position is capped at the last allowed digit.
                if(position >= _decimalPossibleChars - 1 && DecimalPlaces == 0)
                {
                    position = _decimalPossibleChars - 2;
                }


                string firstPart = sel1.Substring(0, position);
                string digitPart = digit;
                string lastPart = "";
                if (position + 1 < sel1.Length)
                {
                    lastPart = sel1.Substring(position + 1);
                }
                sel1 = firstPart + digitPart + lastPart;
            }
            else
            {
                sel1 = sel1.Substring(0, position) + digit + sel1.Substring(position);
            }
            // The ValueString setter reparses Value and reformats Text.
            ValueString = sel1;
        }

        /// <summary>Invokes "Undo" action to the NumberEditor</summary>
        public void Undo()
        {
            // The manager steps back one entry, but not below the first, and returns it; restoring
            // Value reformats Text before the selection is restored.
            EditorState state = manager.Undo();
            if (state == null) return;

            Value = state.Value;
            SelectionStart = state.SelectionStart;
            SelectionEnd = state.SelectionEnd;
        }

        /// <summary>Invokes "Redo" action to the NumberEditor</summary>
        public void Redo()
        {
            // Steps forward one entry if there is one; otherwise the current entry is applied
            // again.
            EditorState state = manager.Redo();
            if (state == null) return;
            Value = state.Value;
            SelectionStart = state.SelectionStart;
            SelectionEnd = state.SelectionEnd;
        }


        /// <summary>Performs left arrow key action.</summary>
        public void LeftKey()
        {
            // With a selection the caret jumps back by its length, e.g. start 5 and length 3 gives
            // 2; without one it moves a single step.
            if (SelectionStart < 1) return;
            if (getSelectionLength() == 0)
            {
                int i = SelectionStart - 1;
                SelectionStart = i;
            }
            else if (SelectionStart - getSelectionLength() >= 0)
                SelectionStart -= getSelectionLength();

            ClearSelection();
        }

        public virtual void UpKey()
        {
        }

        public virtual void DownKey()
        {
        }

        /// <summary>Performs Right arrow key action.</summary>
        public void RightKey()
        {
            // Mirror of LeftKey; at the end of Text nothing happens.
            if (Text.Length <= SelectionStart) return;
            if (getSelectionLength() == 0)
            {
                int i = SelectionStart + 1;
                SelectionStart = i;
            }
            else
                SelectionStart += getSelectionLength();

            ClearSelection();
        }

        /// <summary>Performs Home key action.</summary>
        public void HomeKey()
        {
            SelectionStart = 0;
            ClearSelection();
        }

        /// <summary>Performs End key action.</summary>
        public void EndKey()
        {
            SelectionStart = Text.Length;
            ClearSelection();
        }

        /// <summary>
        /// NumberEditor StateType
        /// </summary>
        /// <param name="stateType">State Type</param>
        internal void fnUndoRedoSaveChanges(EditorStateType stateType)
        {
            // Snapshots selection, text and value; saving after an undo makes the manager drop the
            // redo entries past the current one.
            manager.SaveChanges(new EditorState
            {
                SelectionStart = this.SelectionStart,
                SelectionEnd = this.SelectionEnd,
                StateType = stateType,
                Text = this.Text,
                Value = Value
            });
        }

        /// <summary>
        /// async void: a failure during the clipboard call is swallowed, and nothing is copied when
        /// the control has no top level.
        /// </summary>
        protected async void CtrlC()
        {
            int SeStart = SelectionStart;
            try
            {
                var topLevel = TopLevel.GetTopLevel(this);

                if (topLevel == null) return;
                var clipboard = topLevel?.Clipboard;
                if (clipboard != null)
                {
                    // SelectedText is read before the first await, so CtrlX copies the text before
                    // its Delete runs.
                    await clipboard.SetTextAsync(SelectedText);
                }
            }
            catch(Exception)
            {

            }
        }

        protected async void CtrlV()
        {
            string data = null;
            try
            {
                var topLevel = TopLevel.GetTopLevel(this);

                if (topLevel == null) return;

                var clipboard = topLevel?.Clipboard;

                if (clipboard != null)
                {
                    data = await clipboard.TryGetTextAsync(); ;
                }
            }
            catch (Exception)
            {

            }

            // An empty or failed clipboard read changes nothing.
            if (data == null) return;

            int numberOfCharsToEndAsTurltu;
            numberOfCharsToEndAsTurltu = getSelectionLength();

            if (data != null && data.Length > 0)
            {
                // The pasted text is filtered with the editor's own separator, and the first '.'
                // is then removed, so "1.5" is inserted as the digits 1 and 5.
                data = fnGetSadeceSayilarVeNokta(data);

                if (data.Contains('.'))
                {
                    int index = data.IndexOf(".");
                    data = data.Remove(index, 1);
                }

                int currentValSelStart = SelectionStart;
                int currentValSelLength = StringUtility.GetSelectionInValue(currentValSelStart, Text, SeparatorChar, HasSeparator);
                int cursorPos = StringUtility.GetSelectionLengthInValue(currentValSelStart, numberOfCharsToEndAsTurltu, Text, ".");

                // Deletes the selection without forcing one character and without the caret
                // stepping right.
                isBackSpace = true;
                Delete(false);
                isBackSpace = false;

                for (int i = 0; i < data.Length; i++)
                {
                    // Each character goes through Insert, so each pasted digit becomes its own
                    // undo step.
                    Insert(data[i].ToString());
                }
            }
        }

        protected void CtrlX()
        {
            CtrlC();
            // Removes at least one character after copying, even when nothing is selected.
            Delete();
        }

        public void Delete()
        {
            if (string.IsNullOrEmpty(Text)) return;

            // Forward delete at the end of Text does nothing and saves no undo state.
            if (Text.Length == SelectionStart) return;

            fnUndoRedoSaveChanges(EditorStateType.Delete);
            // Forces a removal length of at least one character.
            Delete(deleteWithoutSelection: true);
        }

        private string fnGetSadeceSayilarVeNokta()
        {
            return fnGetSadeceSayilarVeNokta(Text);
        }

        private string fnGetSadeceSayilarVeNokta(string bundan)
        {
           return StringUtility.GetValueString(bundan, SeparatorChar, HasSeparator);
        }

        private void Delete(bool deleteWithoutSelection)
        {
            var sel1 = fnGetSadeceSayilarVeNokta();
            int currentValSelStart = StringUtility.GetSelectionInValue(SelectionStart, Text, SeparatorChar, HasSeparator);
            int currentValSelLength = StringUtility.GetSelectionLengthInValue(SelectionStart, getSelectionLength(), Text, SeparatorChar);

            if(deleteWithoutSelection)
            {
                // Forward delete without a selection removes the character at the caret.
                currentValSelLength = Math.Max(1, currentValSelLength);
            }

            // A caret at the end of the value acts on the last character.
            if (currentValSelStart >= sel1.Length) currentValSelStart--;

            // Fractional digits are zeroed, not removed: "12.34" with the caret on the 3 gives
            // "12.04".
            ValueString = RemoveRange(currentValSelStart, currentValSelLength, sel1, ".");
            ParseValue();

            SelectionStart = StringUtility.GetSelectionPositionFromValuePosition(currentValSelStart, Text, SeparatorChar, HasSeparator);

            // In the fractional part (and not during Backspace or paste) the caret steps right, so
            // repeated Delete walks through the decimals.
            if (DecimalPlaces <= 0 || currentValSelStart < sel1.IndexOf('.') || isBackSpace)
            {
                ResetSelectionEnd();
                return;
            }

            //Additional code for moving to the right character when deleting
            int i = SelectionStart + 1;
            SelectionStart = i;
            ResetSelectionEnd();
            return;
        }

        public void Backspace()
        {
            if (string.IsNullOrEmpty(Text)) return;

            bool noSelection = string.IsNullOrEmpty(SelectedText);
            // Backspace at the start with no selection does nothing.
            if (SelectionStart == 0 & noSelection) return;

            isBackSpace = true;

            // Moves left onto the character to delete; a group separator there is skipped, so with
            // "1,234.50" and the caret at 2 it moves to 0 and deletes the 1.
            if (SelectionStart > 0 & noSelection)
            {
                int i = SelectionStart - 1;
                SelectionStart = i;
                if (Text.Length > SelectionStart)
                    if (!Char.IsDigit(Text[SelectionStart]))
                    {
                        if (!Text[SelectionStart].ToString().Equals(SeparatorChar))
                        {
                            i = SelectionStart - 1;
                            SelectionStart = i;
                        }
                    }
            }

            // Delete saves the undo state and does the removal; the flag keeps the caret from
            // stepping right.
            Delete();
            isBackSpace = false;
        }
    }
}
