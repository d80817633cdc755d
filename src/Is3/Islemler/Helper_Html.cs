using System.Collections.Generic;
using System.Xml.Linq;

namespace Is3.Islemler
{
    /// <summary>
    /// A plain HTML page built in steps: a title, then headings and code blocks in the body.
    /// </summary>
    public static class Helper_Html
    {
        public class HtmlBelge
        {
            readonly XElement _html;
            readonly XElement _body = new XElement("body");

            public HtmlBelge(string baslik)
            {
                _html = new XElement("html",
                    new XElement("head", new XElement("meta", new XAttribute("charset", "utf-8")), new XElement("title", baslik)),
                    _body);
            }

            public XElement Body() => _body;

            public override string ToString() => "<!DOCTYPE html>\n" + _html.ToString();
        }

        public static HtmlBelge fn_01_builder(string baslik) => new HtmlBelge(baslik);

        /// <summary>
        /// A heading of the given level (1-6) holding the text in bold.
        /// </summary>
        public static void fn_add_boldblock(XElement buna, int seviye, string yazi)
        {
            buna.Add(new XElement("h" + seviye, new XElement("b", yazi)));
        }

        /// <summary>
        /// One code block, one line a string, in the order given.
        /// </summary>
        public static void fn_add_codeblock(XElement buna, List<string> satirlar)
        {
            buna.Add(new XElement("pre", new XElement("code", string.Join("\n", satirlar))));
        }
    }
}
