/*
 * Takes a stored text, removes PROBEL characters, reverses it, Base58-decodes it and returns the
 * bytes as UTF-8.
 */
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using System;
using System.Linq;
using ErStr = Obnero.Ortak.OrtElz;

namespace Is3.Dil;

public static partial class klYazi
{
    public static string fromBase58(this enYazilar bundan)
    {
        // true forces the English fallback.
        return fromBase58(bundan
            .ToYazi(true)
            .Replace(ErStr.PROBEL, ErStr.BOSH));
    }
    
    public static string fromBase58(string tersi)
    {
        var o = new string(tersi.Reverse().ToArray());
        var bytes = Base58.Decode(o);
        var shen = Obnero.Ortak.Uzantilar_String.fromUtf8Bytes(bytes);
        return shen;
    }
}
