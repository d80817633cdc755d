/*
 * Checks that an XML file exists, turning a missing file into an ArgumentException via a small
 * helper that prefixes a coded error tag.
 */
using System;
using System.IO;
using System.Xml;



namespace Is3.Xml
{
    public class XmlWorksOnProject
    {

        private static void HataProsCreate(string HataAciklama, bool ThrowErr, int hataKodu)
        {
            // With ThrowErr false the helper does nothing, so the error is silently dropped; the
            // message reads e.g. "-E-XmlPattern-E-(0): ...".
            if (ThrowErr)
                throw new ArgumentException("-E-XmlPattern-E-(" + hataKodu + "): " + HataAciklama);
        }

        /// <summary>
        /// xml dosyanın yolu dosyanın tam adı ve gerekli kontroller yapiliyor
        /// </summary>
        /// <param name="FullFNameOfXmlFile"></param>
        /// <returns></returns>
        public static bool XmlFileExits(string FullFNameOfXmlFile)
        {
            bool res1 = File.Exists(FullFNameOfXmlFile);
            if (!res1)
            {
                // Because ThrowErr is passed as true, a missing file throws here, so the method
                // only ever returns true.
                HataProsCreate("Aradığınız Xml dosyası bulunamadı..! => FullFN: " + FullFNameOfXmlFile,
                    true, 0);
            }
            return res1;
        }

    }
}
