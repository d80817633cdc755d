/*
 * Leaf states as records: ok, empty, or a warning or error that carries a code and a message, plus
 * shared Valid and Empty instances.
 */
using System.Runtime.CompilerServices;

namespace velleza
{
    public abstract record LeafState
    {
        public sealed record StateOk : LeafState;

        public sealed record StateEmpty : LeafState;

        public sealed record Warning(string Code, string Message) : LeafState;

        public sealed record Error(string Code, string Message) : LeafState;

        public static readonly LeafState Valid = new StateOk();
        public static readonly LeafState Empty = new StateEmpty();
    }
}
