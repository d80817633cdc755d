using System.IO;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using Obnero.Ortak;

namespace Is3.Islemler
{
    public static partial class Helper_Web
    {
        /// <summary>
        /// The address attachments are uploaded to and read from (the settings' document upload
        /// address, under the customer id when one is set); a failure when no address is set.
        /// The Url is in the Tag.
        /// </summary>
        public static _IslemSonucu fnGetUrlForUploads()
        {
            var ayar = Kesh.AyarBu;
            if (ayar.documentupload_url.SafeString() == OrtElz.BOSH)
                return _IslemSonucu.fnCiktiHata(nameof(ayar.documentupload_url));

            var url = new Url(ayar.documentupload_url.SafeString());
            if (ayar.documentupload_customerid.SafeString() != OrtElz.BOSH)
                url = url.AppendPathSegment(ayar.documentupload_customerid.SafeString());
            return _IslemSonucu.verOlumluCevap().fnSetTag(url);
        }

        /// <summary>
        /// Posts the file to the address; the Tag holds the name it is stored under (what the
        /// server answers, else the file's own name), by which it is read back later.
        /// </summary>
        public static async Task<_IslemSonucu> fnDoUploadAttachment(Stream dosya, string adi, Url url, string user, string password)
        {
            var cevap = await url.WithBasicAuth(user.SafeString(), password.SafeString())
                .PostMultipartAsync(mp => mp.AddFile("file", dosya, adi));
            var sakla = (await cevap.GetStringAsync()).SafeString();
            return _IslemSonucu.verOlumluCevap().fnSetTag(sakla == OrtElz.BOSH ? adi : sakla);
        }

        /// <summary>The web servers whose answer's Date header gives the internet time, tried in order (fixed: the licence tracking date is set from it).</summary>
        public static System.Collections.Generic.IReadOnlyList<string> InternetTimeSources { get; } = new[] { "https://www.nist.gov", "https://www.google.com" };

        /// <summary>
        /// The current UTC time as a web server states it (a DateTime in the Tag); a failure when
        /// none answers with a date. With doNistedTryCatch each source is tried in its own
        /// try/catch and a failure moves on to the next; without it the first failure is returned.
        /// </summary>
        public static async Task<_IslemSonucu> fnGetInternetUtcDateTime(bool doNistedTryCatch = true)
        {
            _IslemSonucu netice = _IslemSonucu.fnCiktiHata(nameof(fnGetInternetUtcDateTime));
            foreach (var adres in InternetTimeSources)
            {
                try
                {
                    using var client = new System.Net.Http.HttpClient() { Timeout = System.TimeSpan.FromSeconds(15) };
                    using var cevap = await client.SendAsync(new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Head, adres));
                    if (cevap.Headers.Date is System.DateTimeOffset tarih)
                        return _IslemSonucu.verOlumluCevap().fnSetTag(tarih.UtcDateTime);
                    netice = _IslemSonucu.fnCiktiHata(nameof(fnGetInternetUtcDateTime), adres);
                }
                catch (System.Exception ex)
                {
                    netice = _IslemSonucu.fnCiktiHata(ex);
                }
                if (!doNistedTryCatch)
                    break;
            }
            return netice;
        }
    }
}
