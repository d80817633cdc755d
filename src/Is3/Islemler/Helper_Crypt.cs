/*
 * Holds a string-to-string table of keys and provides AES helpers that turn text into ciphertext
 * and back. The table is read once from the embedded resource "sluj_ana.json", decrypted with
 * OrtElz.LEGIT and cached, and every key property below reads from that cache. EncryptString and
 * DecryptString take their key and IV from the table and exchange Base64 strings. AES_Encrypt and
 * AES_Decrypt take a caller key, fix it to 32 characters, use an all-zero IV and exchange byte
 * arrays.
 */
using Obnero.Ortak;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Is3.Islemler;

/// <summary>
/// KESINLIKLE STATIK METODLAR IÇIN KULLAN
/// </summary>
public static class Helper_Crypt
{


    /// <summary>
    /// Filled on the first read of dicKeys and kept for the life of the process; nothing resets it.
    /// </summary>
    private static Dictionary<string, string> _dicKeys;

    public static Dictionary<string, string> dicKeys
    {
        get
        {
            if (_dicKeys == null)
            {

                // The resource content is Base64 text; it is decoded to bytes before decryption.
                string docFromResource = IcinCouchDb.verDocFromResource("sluj_ana.json");


                // This uses the explicit-key AES_Decrypt with OrtElz.LEGIT, not the one-argument
                // overload, because that overload reads _key2020 from this same table and would
                // call back into this getter before _dicKeys is set.
                _dicKeys = HelperJson.Deserialize<Dictionary<string, string>>(Helper_Crypt.AES_Decrypt(OrtElz.LEGIT, System.Convert.FromBase64String(docFromResource)), false);
            }

            return _dicKeys;
        }
    }

    public static string yerliAyarAnahtari
    {
        get
        {
            // Throws KeyNotFoundException if the decrypted table lacks this entry; the same holds
            // for each key property below.
            return dicKeys["yerliAyarAnahtari"];
        }
    }

    private static string _key2020 => dicKeys["_key2020"];

    private static string _acar => dicKeys["_acar"];
    private static string _rgbIV => dicKeys["_rgbIV"];


    private static string _acar2 => dicKeys["_acar2"];
    private static string _rgbIV2 => dicKeys["_rgbIV2"];



    /// <summary>
    /// Appends the text of id from its first '-' onward to _key2020 after its first 16 characters.
    /// For "abc-123" the id part becomes "-123", dash included, so the result is that suffix
    /// followed by "-123". A dash at index 0 or no dash leaves id whole.
    /// </summary>
    public static string verKeyForDto(string id)
    {
        id = id.SafeString();

        int pos = id.IndexOf('-');
        if (pos > 0) { id = id.Substring(pos); } // do not use id.split('-'); KASDIRIYORLAR KARI BIDI DUSUNMEDEN !!

        // _key2020 must be at least 16 characters long or Substring throws.
        string sonuc = _key2020.Substring(16) + id;
        return sonuc;
    }



    /// <summary>
    /// Encrypts the UTF-8 bytes of ClearText with the ASCII bytes of _acar as key and _rgbIV as IV,
    /// using the Aes defaults (CBC with PKCS7 padding), and returns Base64. Those byte counts must
    /// be a valid AES key size and 16, or CreateEncryptor throws.
    /// </summary>
    static public string EncryptString(string ClearText)
    {
        byte[] clearTextBytes = Encoding.UTF8.GetBytes(ClearText);

        Aes aesProof = Aes.Create();

        MemoryStream ms = new MemoryStream();
        byte[] rgbIV = Encoding.ASCII.GetBytes(_rgbIV);
        byte[] key = Encoding.ASCII.GetBytes(_acar);
        CryptoStream cs = new CryptoStream(ms, aesProof.CreateEncryptor(key, rgbIV), CryptoStreamMode.Write);
        cs.Write(clearTextBytes, 0, clearTextBytes.Length);
        // Closing the CryptoStream writes the final padded block; ms.ToArray before this would
        // miss it.
        cs.Close();
        return System.Convert.ToBase64String(ms.ToArray());

    }


    /// <summary>
    /// Extension method that reverses EncryptString with the same _acar key and _rgbIV IV. The
    /// input must be valid Base64, and the decrypted bytes are read as UTF-8.
    /// </summary>
    static public string DecryptString(this string EncryptedText)
    {
        byte[] EncryptedTextBytes = System.Convert.FromBase64String(EncryptedText);
        MemoryStream ms = new MemoryStream();


        Aes aesProof = Aes.Create();

        byte[] rgbIV = Encoding.ASCII.GetBytes(_rgbIV);
        byte[] key = Encoding.ASCII.GetBytes(_acar);
        CryptoStream cs = new CryptoStream(ms, aesProof.CreateDecryptor(key, rgbIV), CryptoStreamMode.Write);
        cs.Write(EncryptedTextBytes, 0, EncryptedTextBytes.Length);
        cs.Close();
        return System.Text.Encoding.UTF8.GetString(ms.ToArray());

    }


    /// <summary>
    /// https://www.codeproject.com/Tips/1053433/AES-Encryption-and-Decryption-with-Csharp-and-Java
    /// </summary>
    public static byte[] AES_Encrypt(string key, string plainText)
    {
        byte[] encrypted = null;
        // Forces the key to exactly 32 characters: "abc" becomes "abc" followed by 29 '1'
        // characters, and longer keys are cut to their first 32. The UTF-8 bytes then form a
        // 32-byte AES-256 key only when every character is single-byte; otherwise the Key setter
        // throws.
        if (key.Length < 32)
        {
            key = key.PadRight(32, '1');
        }
        if (key.Length > 32)
        {
            key = key.Substring(0, 32);
        }

        // The IV is 16 zero bytes, so the same key and text always produce the same ciphertext;
        // AES_Decrypt uses the same IV.
        byte[] iv = new byte[16];

        using (Aes aesAlg = Aes.Create())
        {
            aesAlg.Key = Encoding.UTF8.GetBytes(key);
            aesAlg.IV = iv;

            ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
            using (MemoryStream msEncrypt = new MemoryStream())
            {
                using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                {
                    // StreamWriter writes plainText as UTF-8 into the encrypting stream.
                    swEncrypt.Write(plainText);
                }
                // The inner using blocks have already closed the writer and the CryptoStream, so
                // the final block has been flushed before the bytes are copied out.
                encrypted = msEncrypt.ToArray();
                return encrypted;
            }
        }
    }


    /// <summary>
    /// Encrypts with _key2020, which loads the key table on first use.
    /// </summary>
    public static byte[] AES_Encrypt(string plainText) => AES_Encrypt(_key2020, plainText);

    /// <summary>
    /// https://www.codeproject.com/Tips/1053433/AES-Encryption-and-Decryption-with-Csharp-and-Java
    /// </summary>
    public static string AES_Decrypt(string key, byte[] cipherBytes)
    {
        byte[] IV = new byte[16];
        byte[] buRawCipv = cipherBytes;

        // Applies the same 32-character key rule as AES_Encrypt, so the two methods round-trip
        // when given the same key string.
        if (key.Length < 32)
        {
            key = key.PadRight(32, '1');
        }
        if (key.Length > 32)
        {
            key = key.Substring(0, 32);
        }


        using (Aes aesAlg = Aes.Create())
        {
            aesAlg.Key = Encoding.UTF8.GetBytes(key);
            aesAlg.IV = IV;

            // Create the streams used for decryption. 
            ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
            using (MemoryStream msDecrypt = new MemoryStream(buRawCipv))
            using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
            using (StreamReader srDecrypt = new StreamReader(csDecrypt))

                // Read the decrypted bytes from the decrypting stream and place them in a string.
                return srDecrypt.ReadToEnd();
        }
    }


    /// <summary>
    /// Counterpart of the one-argument AES_Encrypt; it decrypts with _key2020.
    /// </summary>
    public static string AES_Decrypt(byte[] cipherBytes) => AES_Decrypt(_key2020, cipherBytes);
}
