namespace velleza
{
    /// <summary>
    /// A box on the label canvas: the rendered content it shows and the vmSingleContent it is bound to.
    /// </summary>
    public interface I_VisualContentHolder
    {
        object ContentAsAvaControl { get; set; }
        object DataContext { get; set; }
    }
}
