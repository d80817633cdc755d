/*
 * Enumerates settings for generated HTML: content position relative to elements, form encoding and
 * method, document type and link target. FormEncodingType, FormMethod and Target start at 1, so
 * their default 0 names no member; HTMLDocumentType uses 255 for Undefined.
 */
namespace Twinvision.Flow
{
    public enum ContentPosition
    {
        BeforeElements = 0,
        AfterAlements = 1
    }


    public enum FormEncodingType
    {
        UrlEncoded = 1,
        FormData = 2,
        Plain = 3
    }


    public enum FormMethod
    {
        Get = 1,
        Post = 2
    }


    public enum HTMLDocumentType
    {
        XHTML_1_1 = 0,
        HTML4_01_Frameset = 1,
        HTML4_01_Strict = 2,
        HTML4_01_Transitional = 3,
        HTML5 = 4,
        Undefined = 255
    }


    public enum Target
    {
        Blank = 1,
        Self = 2,
        Parent = 3,
        Top = 4
    }
}
