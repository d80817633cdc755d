namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Represents NumberEditor state that is used while "Undo" and "Redo" actions are performed.
    /// </summary>
    public class EditorState
    {
        /// <summary>
        /// Selection indices are positions in the formatted Text as the editor captures them, not
        /// positions in the digits-only value string.
        /// </summary>
        private int selectionStart, selectionEnd;
        private string text;
        /// <summary>
        /// Undo and Redo restore Value and the selection. Text is stored with the state, but the
        /// editor rebuilds it from Value.
        /// </summary>
        private decimal value;
        private EditorStateType stateType;

        /// <summary>
        /// Gets or sets the type of the operation.
        /// </summary>
        public EditorStateType StateType
        {
            get { return stateType; }
            set { stateType = value; }
        }
        /// <summary>
        /// Gets or sets the text content.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public decimal Value
        {
            get { return value; }
            set { this.value = value; }
        }
        /// <summary>
        /// Gets or sets the selection start index.
        /// </summary>
        public int SelectionStart
        {
            get { return selectionStart; }
            set { selectionStart = value; }
        }
        /// <summary>
        /// Gets or sets selection end index.
        /// </summary>
        public int SelectionEnd
        {
            get { return selectionEnd; }
            set { selectionEnd = value; }
        }
    }
}
