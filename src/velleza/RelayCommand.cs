using System;
using System.Windows.Input;

namespace velleza
{
    /// <summary>
    /// Command from an action and an optional can-execute check; RaiseCanExecuteChanged makes bound
    /// buttons ask again.
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Action _execute;
        readonly Func<bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute();

        public void Execute(object parameter) => _execute();

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// A stack that keeps at most capacity items; pushing onto a full stack drops the oldest.
    /// </summary>
    public class BoundedSnapshotStack<T>
    {
        readonly LinkedList<T> _items = new();
        readonly int _capacity;

        public BoundedSnapshotStack(int capacity)
        {
            _capacity = capacity;
        }

        public int Count => _items.Count;

        public void Push(T item)
        {
            _items.AddLast(item);
            if (_items.Count > _capacity)
                _items.RemoveFirst();
        }

        public bool TryPop(out T item)
        {
            if (_items.Count == 0)
            {
                item = default;
                return false;
            }
            item = _items.Last.Value;
            _items.RemoveLast();
            return true;
        }

        public void Clear() => _items.Clear();
    }
}
