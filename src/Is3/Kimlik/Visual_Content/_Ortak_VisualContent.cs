using Obnero.Ortak;
using Is3.VMler;
using System.Threading.Tasks;

namespace Is3.Kimlik.Visual_Content
{
    /// <summary>
    /// <para>A base for writing "visual content" providers.</para>
    /// </summary>
    public abstract class _Ortak_VisualContent
    {
        /// <summary>Your content/data will be (or not) usable as Binding's Source.</summary>
        public virtual bool IsData_BindingSupported { get; } = false;
        /// <summary>Raw text data or formulas as raw text.</summary>
        public virtual bool IsData_StaticStringSupported { get; } = false;
        public virtual bool IsData_StaticByteArraySupported { get; } = false;
        public virtual bool IsEditPropertiesSupported { get; } = false;

        public virtual string Author_Name { get; } = "Galdaza Priverex";
        public virtual string Author_Email { get; } = "lantevia@gmail.com";
        public virtual string Author_WebSite { get; } = "www.eltevel.com";

        /// <summary>Will be displayed at the top-right of the default edit window (when selecting type of the content).</summary>
        public virtual object ContentDescription_Icon { get; } = null;
        /// <summary>One-liner only! Will be displayed on the default edit window when selecting type of the content.</summary>
        public abstract string ContentDescription_Short { get; }

        /// <summary>
        /// Each shown provider returns a fixed, distinct literal here.
        /// </summary>
        public abstract string ContentId { get; }
        public virtual bool IsData_AnyTypeSupported { get; } = true;

        /// <summary>
        /// Returns the drawable for the designer. The shown providers cast width and height to int,
        /// so fractional sizes are truncated.
        /// </summary>
        public abstract object fnRender(object data, double width, double height, bool forPrinting = false);

        /// <summary>
        /// By default there are no editable properties: it returns OrtElz.BOSH after the awaited
        /// call, and do_set_properties does nothing.
        /// </summary>
        public virtual async Task<string> do_edit_properties(I_IcerikGorselTutucu bunun)
        {
            await vmBase._fnAzajykGarash(100);
            return OrtElz.BOSH;
        }
        public virtual void do_set_properties(I_IcerikGorselTutucu buna, string propsJson)
        {
        }
        public virtual void TiklandiResimSec(I_IcerikGorselTutucu tutucu)
        {
        }

        /// <summary>
        /// By default every value is accepted. Providers that draw a sample for bad input override
        /// this and call it from fnRender.
        /// </summary>
        public virtual _IslemSonucu ValidateData(object data)
        {
            return _IslemSonucu.verOlumluCevap();
        }

    }
}
