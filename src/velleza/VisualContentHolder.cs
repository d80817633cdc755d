/*
 * A plain holder pairing an untyped content object with its data context.
 */
namespace velleza
{
    class VisualContentHolder : I_VisualContentHolder
    {
        public object ContentAsAvaControl { get; set; }
        public object DataContext
        {
            get;
            set;
        }

    }
}
