using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Manages the undo & redo actions of the NumberEditor.
    /// </summary>
    public class UndoRedoManager
    {
        /// <summary>
        /// Every save discards the states after the current index, appends, and moves the
        /// index to the newest entry.
        /// </summary>
        private List<EditorState> states = new List<EditorState>();

        private int counter;

        /// <summary>
        /// Saves the specified action in the states collection.
        /// </summary>
        /// <param name="state">The current editor state that must be saved.</param>
        public void SaveChanges(EditorState state)
        {
            if (counter + 1 < states.Count) states.RemoveRange(counter + 1, states.Count - counter - 1);
            states.Add(state);
            counter = states.Count - 1;
        }

        /// <summary>
        /// Invoked when the user performs "Undo" action.
        /// </summary>
        /// <returns>Returns the new state if performed successfully, otherwise - null is returned.</returns>
        public EditorState Undo()
        {
            // Undo stops at the first state and keeps returning it, so null only comes from an
            // empty list.
            if (counter > 0) counter--;
            return GetState();
        }

        /// <summary>
        /// Invoked when the user performs "Redo" action.
        /// </summary>
        /// <returns>Returns the new state if performed successfully, otherwise - null is returned.</returns>
        public EditorState Redo()
        {
            // Redo at the newest state returns that same state again.
            if (counter + 1 < states.Count) counter++;
            return GetState();
        }

        /// <summary>
        /// Returns a state object if any, otherwise - null.
        /// </summary>
        /// <returns>Returns a state object if any, otherwise - null</returns>
        public EditorState GetState()
        {
            if (counter < 0 || counter >= states.Count) return null;
            return states[counter];
        }
    }
}
