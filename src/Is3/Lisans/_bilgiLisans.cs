/*
 * Carries the license fields read from an XML document: a program type and two serial strings.
 * ParseYapAnahtari turns XML into an instance. ValidateLisansi then normalises both serials on
 * that same object and rejects it if either one is left equal to OrtElz.BOSH.
 */
using Newtonsoft.Json;
using Is3.Islemler;
using Obnero.Ortak;
using Serilog;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Is3.Lisans;

public class _bilgiLisans
{
    public long ProgramType { get; set; }
    public string USB_UniqueSerial { get; set; }
    public string GENERATED_SERIAL { get; set; }
    public _bilgiLisans()
    {
        // Both serials start as OrtElz.BOSH, so an object built here fails ValidateLisansi until
        // real serials are set.
        USB_UniqueSerial = OrtElz.BOSH;
        GENERATED_SERIAL = OrtElz.BOSH;
        ProgramType = 1;
    }
    public static _bilgiLisans? ParseYapAnahtari(string xml_icerik)
    {
        var donen = HelperYAX.DeSerialize<_bilgiLisans>(xml_icerik)!;
        // If deserialisation yields null, a default instance is returned instead, so callers get
        // an object even though the return type is nullable.
        donen ??= new _bilgiLisans();
        return donen;
    }
    public static _IslemSonucu ValidateLisansi(_bilgiLisans bu)
    {
        // Writes the SafeString result back into the caller's object, so the normalised serials
        // outlive this check.
        bu.USB_UniqueSerial = bu.USB_UniqueSerial.SafeString();
        bu.GENERATED_SERIAL = bu.GENERATED_SERIAL.SafeString();
        // The USB serial is checked first; when both serials are empty, only the unique-serial
        // error is reported.
        if (bu.USB_UniqueSerial == OrtElz.BOSH) return _IslemSonucu.fnCiktiHata(enYazilar.licensekey_error_uniqueSerialOfFileIsEmpty);
        if (bu.GENERATED_SERIAL == OrtElz.BOSH) return _IslemSonucu.fnCiktiHata(enYazilar.licensekey_error_generatedSerialOfFileIsEmpty);
        return _IslemSonucu.verOlumluCevap();
    }
}
