/*
 * Three static entry points each create a fresh Identify and hand it the given path; nothing is
 * kept between calls, and any result or failure comes from Identify itself.
 */
namespace Is3.Xml.SifreTanimlama
{
    public class XmlSifreTanimla
    {
        public static void DecryptionSecure(string path)
        {

            Identify _idt = new Identify();

            _idt.DeserializeXmlAndGetDataFromItUsingXmlSerializer(path);

        }

        public static void iddegistir(string path)
        {
            Identify _ide = new Identify();
            _ide.SerializeDeserialize(path);
        }

        public static void iddegistirFieldCounter(string path)
        {
            Identify _ide = new Identify();

            _ide.SerializeFieldCount(path);
        }
    }
}
