using System.IO;

namespace Is3.Xml.Net9Methods.Net9MethodsBase
{
    /// <summary>
    /// Each call returns a new, empty MemoryStream at position 0; the caller owns it and must
    /// dispose it.
    /// </summary>
    public static class XmlWorks
    {
        #region Methods
        /// <summary>
        /// 1-XML : I/O : XmlWorks.cs Çalma Zamanı 
        ///  Retrieving Xml From Memory Stream
        /// Streaming Xml From Memory
        /// bellekten xml alma...
        /// </summary>
        /// <returns></returns>
        #endregion
        public static MemoryStream RetrieveXmlFromStream()
        {
            MemoryStream m = new MemoryStream();
            return m;
        }

    }
}
