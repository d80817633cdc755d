/*
 * Issues signed keys from request text shaped as year.month.id.note. The GeneratedKey overload of
 * Generate splits and checks that text and normalizes the id through makeSafeSentetikId and
 * isValidSentetikId. It writes the parsed parts back onto the GeneratedKey and checks that the
 * requested period falls in the window allowed around today. It then passes year.month.id to the
 * string overload, which signs it with ECDSA under a PEM private key. Failures come back as
 * _IslemSonucu error results, not as exceptions.
 */
using System;
using System.Collections.Generic;


using Obnero;

using System.Linq;
using Is3;
using System.Security.Cryptography.X509Certificates;
using EllipticCurve;
using Obnero.Ortak;
using static Obnero.Ortak.UzantilarOrtak;
using static Obnero.Ortak.Uzantilar_String;
using System.Diagnostics.CodeAnalysis;
using System.Security;


namespace zalsafen;

public static class Keygen
{
    static public _IslemSonucu Generate(GeneratedKey bundan, string pemOfPrivateKey)
    {
        var meseg_txt = bundan.MessageText.SafeString();

        _IslemSonucu ret = _IslemSonucu.fnCiktiHata("Error. Should be year.month.id.note, like 2023.1.abcdef0123456789.bellik");
        if (meseg_txt.isBosh(true))
            return ret;
        // Splits on the first character of OrtElz.NOKTA and needs exactly four parts, so a note
        // that contains that character is rejected.
        var bunlar = meseg_txt.ParcalayarakVer(OrtElz.NOKTA.First()).ToList();
        if (bunlar.Count != 4)
            return ret;

        // Cleans each part and drops blank ones, so two adjacent separators make the count fall
        // below four and fail.
        bunlar = bunlar.Select(bir => bir.SafeString()).Where(bir => !bir.isBosh(true)).ToList();
        if (bunlar.Count != 4)
            return ret;

        if (!long.TryParse(bunlar[0], out var forYear))
            return ret;
        if (!long.TryParse(bunlar[1], out var forMonth))
            return ret;
        string sentetik_id=bunlar[2];
        string bellikk = bunlar[3].SafeString();
        if (bellikk == OrtElz.BOSH)
            return ret;

        var toda = DateTime.Today;
        // On success the tag holds the normalized upper-case id, which replaces the raw segment
        // and is the form that gets signed.
        ret=isValidSentetikId(sentetik_id);
        if (ret.IsFailure)
            return ret;
        sentetik_id = ret.fnGetTag<string>();

        // -1 asks for a yearly key, 1 to 12 for a monthly key, and 15, 30, 45 or 60 for a
        // quarterly key.
        var here_monthes = new List<long> { -1,1,2,3,4,5,6,7,8,9,10,11,12,15,30,45,60};
        if (!here_monthes.Contains(forMonth))
        {
            return _IslemSonucu.fnCiktiHata("Invalid month number " + forMonth);
        }

        if (forYear < toda.Year || forYear > (toda.Year+1))
            return _IslemSonucu.fnCiktiHata("Year can not be before this year and after next year");

        // These fields are written before the period checks below, so a request rejected there
        // still leaves them changed.
        bundan.ForYear = forYear;
        bundan.ForMonth = forMonth;
        bundan.sentetik_id = sentetik_id;
        bundan.lastEditOn = DateTime.Now;
        bundan.bellik = bellikk;


        if (forMonth >= 1 && forMonth <= 12)
        {
            // Builds the (year, month) pairs for this month and the next three. AddMonths carries
            // the year over, so in November of year Y the list is (Y,11), (Y,12), (Y+1,1),
            // (Y+1,2).
            var izinlers = new List<Ikili<long, long>>();
            var baslangic = new DateTime(toda.Year, toda.Month, 1);
            var ikinci = baslangic.AddMonths(1);
            var ucuncu = baslangic.AddMonths(2);
            var dorduncu = baslangic.AddMonths(3);
            izinlers.Add(new Ikili<long, long>(baslangic.Year,baslangic.Month));
            izinlers.Add(new Ikili<long, long>(ikinci.Year,ikinci.Month));
            izinlers.Add(new Ikili<long, long>(ucuncu.Year,ucuncu.Month));
            izinlers.Add(new Ikili<long, long>(dorduncu.Year,dorduncu.Month));
            var bakilacak = izinlers.FirstOrDefault(biray => biray.Key == forYear && biray.Value == forMonth);
            if (bakilacak == null)
            {
                return _IslemSonucu.fnCiktiHata("Monthly key can only be generated for current and next 3 months");
            }
        } else if (forMonth == -1)
        {
            // A yearly key for this year is allowed from January to October, and one for next year
            // only in November or December.
            if (forYear == toda.Year && toda.Month > 10)
            {
                return _IslemSonucu.fnCiktiHata("Yearly key for current year can only be generated before November");
            } else if (forYear > toda.Year && toda.Month < 11)
            {
                return _IslemSonucu.fnCiktiHata("Yearly key for next year can only be generated after October");
            }
        } else
        {
            // 1, 2, 3, 4
            long forQuarter=forMonth/15;
            var ceyrek = (int)toda.getQuarterNumber();

            var izinlers = new List<Ikili<long, long>>();
            // ceyrek*3-1 is the second month of that quarter. For ceyrek 2 this is May 1, so
            // quarter 2 of this year is accepted only while today is before May 1.
            var ceyrekBaslangic = new DateTime( toda.Year, ceyrek*3-1, 1);
            if (toda.Date < ceyrekBaslangic)
            {
                izinlers.Add(new Ikili<long, long>(toda.Year, ceyrek));
            }
            // The next quarter is always accepted, and after quarter 4 it rolls over to quarter 1
            // of next year.
            if (ceyrek<4)
            {
                izinlers.Add(new Ikili<long, long>(toda.Year, ceyrek+1));
            } else
            {
                izinlers.Add(new Ikili<long, long>(toda.Year+1, 1));
            }

            var bakilacak = izinlers.FirstOrDefault(qrt => qrt.Key == forYear && qrt.Value == forQuarter);
            if (bakilacak == null)
            {
                return _IslemSonucu.fnCiktiHata($"Quarterly key can be generated for this quarter, in first month of quarter. And next quarter");
            }
        }

        // Only year, month and the normalized id are joined with OrtElz.NOKTA and signed. The note
        // is stored but does not affect the key.
        ret = Generate(OrtElz.BOSH + forYear + OrtElz.NOKTA + forMonth + OrtElz.NOKTA + sentetik_id, pemOfPrivateKey);
        if (ret.IsSuccess)
        {
            // The key is stored only on success. On failure generated_key keeps its earlier value
            // and the error result is returned.
            bundan.generated_key = ret.fnGetTag<string>().SafeString();
        }
            

        return ret;
    }
    /// <summary>
    /// Parses the PEM key, signs the message with ECDSA, DER-encodes the signature and returns it
    /// as Base58 text in the result tag. Any exception from parsing or signing becomes an error
    /// result.
    /// </summary>
    static public _IslemSonucu Generate(string message, string pemOfPrivateKey)
    {
        try
        {
            var privateKeyFromPem = PrivateKey.fromPem(pemOfPrivateKey);
            var ceviren = Ecdsa.sign(message, privateKeyFromPem);
            var key_to_keep=UzantilarOrtak.BytesToBase58(ceviren.toDer());

            return _IslemSonucu.verOlumluCevap().fnSetTag(key_to_keep);
        }
        catch (Exception hata)
        {
            return _IslemSonucu.fnCiktiHata(hata);
        }
    }


    private static _IslemSonucu isValidSentetikId(string girdi)
    {
        // Normalizes first, so 'abcdef0123456789' becomes 'ABCDEF0123456789' and passes, while 15
        // or 17 characters fail the length check.
        string cevap = makeSafeSentetikId(girdi.SafeString());
        var allowed_chars = new List<char> { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
        if (cevap.isBosh(true))
        {
            return _IslemSonucu.fnCiktiHata("id is empty");
        }
        else if (cevap.Length != 16)
        {
            return _IslemSonucu.fnCiktiHata("id has to be exactly 16 symbols long");
        }
        else if (cevap.Any(tek => !allowed_chars.Contains(tek)))
        {
            return _IslemSonucu.fnCiktiHata("invalid chars in id");
        }
        else return _IslemSonucu.verOlumluCevap().fnSetTag(cevap);
    }
    private static string makeSafeSentetikId(string girdi)
    {
        var cevap = girdi.SafeString();

        // Maps Cyrillic capitals and small letters to the Latin letters a-f and A-F, and maps
        // Latin and Cyrillic o/O to the digit zero, before upper-casing. A typed 'o' therefore
        // counts as '0'.
        cevap = cevap.Replace('А', 'A');
        cevap = cevap.Replace('В', 'B');
        cevap = cevap.Replace('С', 'C');
        cevap = cevap.Replace('Д', 'D');
        cevap = cevap.Replace('Е', 'E');
        cevap = cevap.Replace('Ф', 'F');
        cevap = cevap.Replace('а', 'a'); //Cyrillic
        cevap = cevap.Replace('в', 'b'); //Cyrillic
        cevap = cevap.Replace('с', 'c'); //Cyrillic
        cevap = cevap.Replace('д', 'd'); //Cyrillic
        cevap = cevap.Replace('е', 'e'); //Cyrillic
        cevap = cevap.Replace('ф', 'f'); //Cyrillic
        cevap = cevap.Replace('o', '0'); //Latin
        cevap = cevap.Replace('O', '0'); //Latin
        cevap = cevap.Replace('о', '0'); //Cyrillic
        cevap = cevap.Replace('О', '0'); //Cyrillic
        cevap = cevap.ToUpper();
        return cevap;
    }


    public class UserKeygen
    {
        public int Id { set; get; }
        public string real_id { set; get; } = OrtElz.BOSH;
        public string user_icq { set; get; } = OrtElz.BOSH;
        public string user_gmail { set; get; } = OrtElz.BOSH;

        public DateTime lastEditOn { set; get; }
        public string lastEditBy { set; get; } = OrtElz.BOSH;
        public string lastEditNote { set; get; } = OrtElz.BOSH;

        public bool isAdmin { set; get; }
    }


    /// <summary>
    /// Generate reads MessageText and writes ForYear, ForMonth, sentetik_id, bellik, lastEditOn and
    /// generated_key.
    /// </summary>
    public class GeneratedKey
    {
        public int Id { set; get; }

        public string MessageId { set; get; } = OrtElz.BOSH;

        public string MessageText { set; get; } = OrtElz.BOSH;

        public string sentetik_id { set; get; } = OrtElz.BOSH;

        public long ForYear { set; get; }
        public long ForMonth { set; get; }

        /// <summary>
        /// Base58 text of the DER-encoded ECDSA signature over year.month.id.
        /// </summary>
        public string generated_key { set; get; } = OrtElz.BOSH;
        public string CommunicationChannel { set; get; } = OrtElz.BOSH;

        public string bellik { set; get; } = OrtElz.BOSH;
        public DateTime lastEditOn { set; get; }

        public string lastEditBy { set; get; } = OrtElz.BOSH;
    }
}
