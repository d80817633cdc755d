/*
 * Declares one static method that takes a key string; its body is empty, so calling it has no
 * effect.
 */
using Newtonsoft.Json;
using Obnero.Ortak;
using Serilog;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Is3.Lisans;

public static class HddLisans
{
    public static void fnOlusturLisans(string buAnahtaraGore)
    {
    }
}
