/*
 * Encrypts and decrypts byte ranges with AES-128 in CBC mode with ISO 10126 padding, using the
 * framework's Rijndael class, and makes random IVs and keys. Each encrypt or decrypt call builds a
 * fresh transform from the given key and IV.
 */
using System.Security.Cryptography;

namespace GalroFen.Utils
{
    public class CipherUtils
    {
        /// <summary>
        /// Lengths are in bytes; 16 bytes is 128 bits.
        /// </summary>
        public const int AES128_IV_LEN = 16;

        public const int AES128_KEY_LEN = 16;

        public static byte[] AES128Decrypt(byte[] data, int startIndex, int count, byte[] key, byte[] iv)
        {
            ICryptoTransform t = CreateAES128Transform(key, iv, false);
            // The range must be a whole number of 16-byte blocks; padding is stripped, so the
            // output is shorter.
            return t.TransformFinalBlock(data, startIndex, count);
        }

        public static byte[] AES128Encrypt(byte[] plainText, byte[] key, byte[] iv)
        {
            return AES128Encrypt(plainText, 0, plainText.Length, key, iv);
        }

        public static byte[] AES128Encrypt(byte[] data, int startIndex, int count, byte[] key, byte[] iv)
        {
            ICryptoTransform t = CreateAES128Transform(key, iv, true);
            // Padding always adds 1 to 16 bytes, so 20 plain bytes give 32 and 16 give 32.
            return t.TransformFinalBlock(data, startIndex, count);
        }

        public static ICryptoTransform CreateAES128Transform(byte[] key, byte[] iv, bool encrypt)
        {
            RijndaelManaged alg = new RijndaelManaged
            {
                KeySize = 128,
                BlockSize = 128,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.ISO10126,
                Key = key,
                IV = iv
            };
            return encrypt ? alg.CreateEncryptor() : alg.CreateDecryptor();
        }

        public static byte[] GenerateAES128IV()
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.BlockSize = 128;
            aes.GenerateIV();
            return aes.IV;
        }

        public static byte[] GenerateRC4Key()
        {
            RijndaelManaged aes = new RijndaelManaged();
            // A 256-bit key size makes the generated key 32 bytes.
            aes.KeySize = 256;
            aes.GenerateKey();
            return aes.Key;
        }
    }
}
