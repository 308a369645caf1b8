// Stand-in for the game's encryption library (Encryption, also named SuperEasyEncryption.Encryption): AES-256-CBC
// with PKCS7 padding and SHA1 on System.Security.Cryptography; key = SHA256(key text), IV = first 16 bytes of SHA256(iv text).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Encryption
{
    public enum ENCODEKEY
    {
        Content,
    }

    public class Encrypt
    {
        private static readonly Encoding StrictUtf8 = new UTF8Encoding(false, true);

        private static string dummy = string.Empty;

        public static void SetDummy(string text)
        {
            dummy = text;
        }

        // Content is the Base64 text of the cipher.
        public static Dictionary<ENCODEKEY, string> EncodeEncryptPKCS7Padding(string source, string key, string iv)
        {
            using (Aes aes = Create(key))
            {
                byte[] cipher = aes.EncryptCbc(StrictUtf8.GetBytes(source), Vector(iv), PaddingMode.PKCS7);
                return new Dictionary<ENCODEKEY, string> { { ENCODEKEY.Content, Convert.ToBase64String(cipher) } };
            }
        }

        // Throws on text that is not Base64, on a bad padding and on bytes that are not UTF-8.
        public static string DecryptAESPKCS7Padding(string encrypted, string key, string iv, bool flag)
        {
            using (Aes aes = Create(key))
            {
                byte[] plain = aes.DecryptCbc(Convert.FromBase64String(encrypted), Vector(iv), PaddingMode.PKCS7);
                return StrictUtf8.GetString(plain);
            }
        }

        // The hash is the hexadecimal SHA1 of the UTF-8 text, in either letter case.
        public static bool VerifySHA1Hash(string input, string hash)
        {
            string actual = Convert.ToHexString(SHA1.HashData(StrictUtf8.GetBytes(input)));
            return string.Equals(actual, hash, StringComparison.OrdinalIgnoreCase);
        }

        private static Aes Create(string key)
        {
            Aes aes = Aes.Create();
            aes.Key = SHA256.HashData(StrictUtf8.GetBytes(key));
            return aes;
        }

        private static byte[] Vector(string iv)
        {
            byte[] vector = new byte[16];
            Array.Copy(SHA256.HashData(StrictUtf8.GetBytes(iv)), vector, vector.Length);
            return vector;
        }
    }
}

namespace SuperEasyEncryption.Encryption
{
    // The same library under its other name: the static members are reached through the base class.
    public class Encrypt : global::Encryption.Encrypt
    {
    }
}
