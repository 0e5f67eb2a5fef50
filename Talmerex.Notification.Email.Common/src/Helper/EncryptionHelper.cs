/*
 * Wraps AES in CBC mode with PKCS7 padding for both strings and byte arrays. The public overloads
 * only choose the key and IV bytes, then hand off to private methods that validate and transform.
 * They take those bytes from the UTF-8 form of caller strings, from the class's fixed KEY and
 * VECTOR, or from a Guid's 16 bytes with VECTOR as the IV. String paths go from UTF-8 text to
 * cipher bytes to Base64 and back, while byte paths skip the text steps. Decryption needs the
 * exact key and IV used to encrypt, so each encrypt overload pairs with the decrypt overload of
 * the same shape.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Talmerex.Notification.Email.Common.Helper
{
    public class EncryptionHelper
    {
        /// <summary>
        /// Used as UTF-8 key bytes, so its byte length must be 16, 24 or 32, or setting Aes.Key
        /// throws.
        /// </summary>
        private static string KEY = "<ENCRYPTION-KEY>";
        /// <summary>
        /// Serves as the IV for every fixed-key and Guid-key call, and its UTF-8 form must be
        /// exactly 16 bytes, the AES block size.
        /// </summary>
        private static string VECTOR = "<INIT-VECTOR-16>";

        /// <summary>
        /// The capsules manager calls this with the first and last 16 characters of a request
        /// Guid's 36-character text, giving 16 ASCII bytes each, so the key is AES-128 and the IV
        /// has a valid length.
        /// </summary>
        public static string EncryptFIPSCompliance(string plainText, string passPhrase, string initVector)
        {
            return EncryptString(plainText, Encoding.UTF8.GetBytes(passPhrase), Encoding.UTF8.GetBytes(initVector));
        }

        public static string DecryptFIPSCompliance(string encyText, string passPhrase, string initVector)
        {
            return DecryptString(encyText, Encoding.UTF8.GetBytes(passPhrase), Encoding.UTF8.GetBytes(initVector));
        }

        public static string EncryptFIPSCompliance(string plainText)
        {
            return EncryptString(plainText, Encoding.UTF8.GetBytes(KEY), Encoding.UTF8.GetBytes(VECTOR));
        }

        /// <summary>
        /// Guid.ToByteArray yields 16 bytes, so this path always uses AES-128.
        /// </summary>
        public static byte[] EncryptFIPSCompliance(byte[] plainBytes, Guid passPhrase)
        {
            return EncryptByteArray(plainBytes, passPhrase.ToByteArray(), Encoding.UTF8.GetBytes(VECTOR));
        }

        public static string DecryptFIPSCompliance(string encyText)
        {
            return DecryptString(encyText, Encoding.UTF8.GetBytes(KEY), Encoding.UTF8.GetBytes(VECTOR));
        }

        /// <summary>
        /// Must receive the same Guid as the matching encrypt call, or removing the padding usually
        /// fails with CryptographicException.
        /// </summary>
        public static byte[] DecryptFIPSCompliance(byte[] encyBytes, Guid passPhrase)
        {
            return DecryptBytes(encyBytes, passPhrase.ToByteArray(), Encoding.UTF8.GetBytes(VECTOR));
        }

        public static byte[] DecryptFIPSCompliance(byte[] encyBytes, string passPhrase, string initVector)
        {
            return DecryptBytes(encyBytes, Encoding.UTF8.GetBytes(passPhrase), Encoding.UTF8.GetBytes(initVector));
        }

        /// <summary>
        /// Empty text is rejected with ArgumentNullException just like null, so an empty string
        /// cannot round-trip.
        /// </summary>
        private static string EncryptString(string plainText, byte[] Key, byte[] IV)
        {
            if (string.IsNullOrEmpty(plainText))
                throw new ArgumentNullException("plainText");

            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");

            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
            byte[] cipherBytes = Encrypt(plainBytes, Key, IV);
            return Convert.ToBase64String(cipherBytes);
        }

        private static byte[] EncryptByteArray(byte[] plainBytes, byte[] Key, byte[] IV)
        {
            if (plainBytes == null || plainBytes.Length == 0)
                throw new ArgumentNullException("plainBytes");

            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");

            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            return Encrypt(plainBytes, Key, IV);
        }

        /// <summary>
        /// The CryptoStream is disposed before ms.ToArray so that its final padded block is
        /// flushed. PKCS7 always adds padding, so the output is the input rounded up to the next
        /// 16-byte multiple, e.g. 20 bytes in gives 32 out and 16 bytes in also gives 32.
        /// </summary>
        private static byte[] Encrypt(byte[] data, byte[] Key, byte[] IV)
        {
            byte[] encrypted;
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Key;
                aes.IV = IV;
                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        cs.Write(data, 0, data.Length);
                    }
                    encrypted = ms.ToArray();
                }
            }
            return encrypted;
        }

        /// <summary>
        /// Reads through a decrypting CryptoStream into a buffer. A wrong key, a wrong IV or
        /// truncated input usually surfaces as CryptographicException when the padding is removed.
        /// </summary>
        private static byte[] DecryptBytes(byte[] cipherBytes, byte[] Key, byte[] IV)
        {
            if (cipherBytes is null || cipherBytes.Length == 0)
                throw new ArgumentNullException("cipherBytes");

            if (Key is null || Key.Length == 0)
                throw new ArgumentNullException("Key");

            if (IV is null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            var output = Array.Empty<byte>();
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Key;
                aes.IV = IV;
                var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (MemoryStream ms = new MemoryStream(cipherBytes))
                {
                    using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        using (MemoryStream bufferStream = new MemoryStream())
                        {
                            cs.CopyTo(bufferStream);
                            output = bufferStream.ToArray();
                        }
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// The text is Base64-decoded first, so malformed text throws FormatException before any
        /// decryption. StreamReader then decodes the plaintext bytes, defaulting to UTF-8, which
        /// matches EncryptString.
        /// </summary>
        private static string DecryptString(string cipherText, byte[] Key, byte[] IV)
        {
            if (cipherText is null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");

            if (Key is null || Key.Length == 0)
                throw new ArgumentNullException("Key");

            if (IV is null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            string? plaintext = null;
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Key;
                aes.IV = IV;
                var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // Read the decrypted bytes from the decrypting stream and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            return plaintext;
        }
    }
}
