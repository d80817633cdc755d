using System;
using System.IO;

namespace Is3.Islemler
{
    public static partial class Helper_Web
    {
        /// <summary>
        /// Downloads the package of a version (its pathToZipFile) into memory, reporting the share
        /// received so far.
        /// </summary>
        public static MemoryStream downloadAutoUpdateFile(AutoUpdateWindowsAppInfo info, IProgress<string> progress = null)
        {
            using var client = new System.Net.Http.HttpClient();
            // ResponseHeadersRead returns once the headers arrive and leaves the body to be
            // streamed, so the loop below can report progress during the download. The call blocks
            // the calling thread until the headers are in.
            using var cevap = client.GetAsync(info.pathToZipFile, System.Net.Http.HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult();
            cevap.EnsureSuccessStatusCode();
            long? toplam = cevap.Content.Headers.ContentLength;
            var netice = new MemoryStream();
            using var akim = cevap.Content.ReadAsStream();
            var buffer = new byte[81920];
            int okunan;
            while ((okunan = akim.Read(buffer, 0, buffer.Length)) > 0)
            {
                netice.Write(buffer, 0, okunan);
                // Multiplying before dividing keeps the integer percent exact: 409600 of 1638400
                // bytes reports "25 %". With no Content-Length, toplam is null, the lifted
                // comparison is false and nothing is reported.
                if (toplam > 0) progress?.Report((netice.Length * 100 / toplam.Value) + " %");
            }
            // Position is left at the end after the writes, so the caller must rewind before
            // reading. The caller owns and disposes the stream.
            return netice;
        }
    }
}
