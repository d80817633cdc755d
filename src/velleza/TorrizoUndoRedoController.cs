using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Skia;
using SkiaSharp;
using UtilsTorrizo;
using UtilsTorrizo.Misc;
using ZXing.Common;

namespace velleza;
/// <summary>
/// Undo/redo history of vmSingleContent snapshots, held in two bounded stacks of equal capacity.
/// </summary>
public class TorrizoUndoRedoController : BaseNotifyChanged {
	private readonly BoundedSnapshotStack<vmSingleContent> _undoStack;
	private readonly BoundedSnapshotStack<vmSingleContent> _redoStack;

	/// <summary>
	/// maxHistory sets the capacity of both stacks; on_state_changed runs after every operation
	/// that may change CanUndo or CanRedo.
	/// </summary>
	public TorrizoUndoRedoController(int maxHistory = 100, Action ? on_state_changed = null) {
		_undoStack = new BoundedSnapshotStack<vmSingleContent>(maxHistory);
		_redoStack = new BoundedSnapshotStack<vmSingleContent>(maxHistory);
		OnStateChanged = on_state_changed;
	}

	/// <summary>
	/// The setter ignores its value and only raises change notification, so assigning false just
	/// makes bindings re-read Count.
	/// </summary>
	public bool CanUndo { get => _undoStack.Count > 0; set => OnPropertyChanged(); }

	public bool CanRedo { get => _redoStack.Count > 0; set => OnPropertyChanged(); }

	Action? OnStateChanged;

	/// <summary>
	/// Call BEFORE modifying the document. Saves current state to undo stack.
	/// </summary>

	public void SnapshotBeforeChange(vmSingleContent currentDocJson) {
		// Any new edit discards redo history, so redo never replays a state from a branch that was
		// edited away.
		_undoStack.Push(currentDocJson);
		_redoStack.Clear();                    // Editing invalidates redo history
		CanRedo = false;
		CanUndo = false;
		OnStateChanged?.Invoke();
	}

	/// <summary>
	/// Pops the previous state from the undo stack. 
	/// The current state of the popped state's element (currentOf) is pushed onto the redo stack before returning.
	/// </summary>
	public bool TryUndo(Func<vmSingleContent, vmSingleContent> currentOf, out vmSingleContent restoredJson) {

		if (_undoStack.TryPop(out restoredJson)) {
			// Save current state so we can redo back to it
			_redoStack.Push(currentOf(restoredJson));
			// Both flags are re-notified on every path, including failure, so bound controls
			// always refresh.
			CanRedo = false;
			CanUndo = false;
			OnStateChanged?.Invoke();
			return true;
		}
		// On an empty undo stack the out value is null and neither stack changes.
		restoredJson = null;
		CanRedo = false;
		CanUndo = false;
		OnStateChanged?.Invoke();

		return false;
	}

	/// <summary>
	/// Pops the next state from the redo stack.
	/// The current state of the popped state's element (currentOf) is pushed onto the undo stack before returning.
	/// </summary>
	public bool TryRedo(Func<vmSingleContent, vmSingleContent> currentOf, out vmSingleContent restoredJson) {
		// Mirror of TryUndo: the current state moves to the undo stack only when a redo state
		// exists.
		if (_redoStack.TryPop(out restoredJson)) {
			// Save current state so we can undo back to it
			_undoStack.Push(currentOf(restoredJson));
			CanRedo = false;
			CanUndo = false;
			OnStateChanged?.Invoke();
			return true;
		}
		restoredJson = null;
		CanRedo = false;
		CanUndo = false;
		OnStateChanged?.Invoke();
		return false;
	}

	/// <summary>
	/// Clears all history (e.g., when loading a new template file or creating a new one).
	/// </summary>
	public void Reset() {
		// Both stacks are cleared together so no redo survives a reset.
		_undoStack.Clear();
		_redoStack.Clear();
		CanRedo = false;
		CanUndo = false;
		OnStateChanged?.Invoke();
	}
}
