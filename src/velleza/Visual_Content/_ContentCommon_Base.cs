/*
 * Base class for a kind of visual content. Subclasses must supply an id, descriptions and
 * fnRender. The capability flags default to off, except IsData_AnyTypeSupported, and subclasses
 * override the ones they support.
 */
using UtilsTorrizo;

namespace velleza.Visual_Content;

public abstract class _ContentCommon_Base
{
    public virtual string Author_Name { get { return "Sample Developer"; } }
    public virtual string Author_Email { get { return "developer@labels.example"; } }
    public virtual string Author_WebSite { get { return "www.labels.example"; } }
    public abstract string ContentDescription_Short { get; }
    public abstract string ContentDescription_Group { get; }
    public virtual object? ContentDescription_Icon { get { return null; } }
    public virtual bool IsToolbarGroupPart { get; set; }
    public virtual bool IsPlaceholderUnknownType { get { return false; } }
    public virtual bool IsData_AnyTypeSupported => true;
    public virtual bool IsData_BindingSupported => false;
    public virtual bool IsData_Static_ManualStringSupported => false;
    public virtual bool IsData_Static_RasterImageBytesSupported => false;
    public virtual bool IsData_Static_SvgImageBytesSupported => false;
    public virtual bool IsEditOf_PropertiesSupported => false;
    public virtual bool IsEditOf_ContentStretchSupported => false;
    public virtual bool AllowDataPreprocessingScript => false;
    public virtual double PreferredHeight => 0;
    public virtual double PreferredWidth => 0;
    /// <summary>
    /// By default every value is accepted, null included.
    /// </summary>
    public virtual ProcRsltTorrizo ValidateData(object? data)
    {
        return ProcRsltTorrizo.fnSuccess();
    }
    /// <summary>
    /// Does nothing by default. object_itself defaults to null for kinds that do not take a
    /// control.
    /// </summary>
    public virtual void doSetProperties(vmSingleContent parent, I_VisualContentHolder? holder, Avalonia.Controls.Control object_itself = null)
    {

    }
    public abstract string ContentId { get; }


    public abstract object fnRender(vmSingleContent? model, bool is_blank_new_item, object? data, double width, double height, bool forPrinting = false);
    /// <summary>
    /// Example: with IsToolbarGroupPart set and a group that isBosh does not flag, the result is
    /// the group text passed through SafeString and Anx_CLN, followed by the short description.
    /// Otherwise the short description alone is returned.
    /// </summary>
    public virtual string srv_content_description
    {
        get
        {
            if (IsToolbarGroupPart && !ContentDescription_Group.isBosh())
            {
                return ContentDescription_Group.SafeString().Anx_CLN() + ContentDescription_Short;
            }

            return ContentDescription_Short;
        }
    }
}
