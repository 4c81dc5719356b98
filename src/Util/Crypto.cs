/*
 * Encrypts bytes with Rijndael at a 128-bit block size, which matches AES, under a key that the
 * caller supplies, and decrypts the result. Encrypt prepends a length byte and a fresh IV to the
 * ciphertext. TryDecrypt reads that layout back, so the two methods work as a pair with the same
 * key.
 */
using System;
using System.Security.Cryptography;

namespace Lanvania.Common.Util
{
    public static class Crypto
    {
        /// <summary>
        /// Encrypt an array using a supplied symmetric key.
        /// </summary>
        public static byte[] Encrypt(byte[] key, byte[] o)
        {
            // Create an Rijndael cryptographic object with default properties (AES)
            using (var symmetricKey = new RijndaelManaged { BlockSize = 128 })
            {
                // A new random IV on each call means encrypting the same bytes twice gives
                // different output.
                symmetricKey.GenerateIV();
                symmetricKey.Key = key;
                using (var encryptor = symmetricKey.CreateEncryptor())
                {
                    byte[] encrypted = encryptor.TransformFinalBlock(o, 0, o.Length);
                    // Output layout is [IV length][IV][ciphertext]; with a 16-byte IV the length
                    // byte is 16 and the ciphertext starts at offset 17.
                    return CombineArrays(new byte[] { (byte)symmetricKey.IV.Length }, symmetricKey.IV, encrypted);
                }
            }
        }

        public static bool TryDecrypt(byte[] key, byte[] encrypted, out byte[] o)
        {
            try
            {
                if (encrypted == null || encrypted.Length == 0)
                {
                    o = null;
                    return false;
                }

                byte ivLen = encrypted[0];
                // A length byte that reaches past the input is rejected before copying; for
                // example, length byte 20 in a 10-byte array returns false.
                if (ivLen >= encrypted.Length)
                {
                    o = null;
                    return false;
                }

                var iv = new byte[ivLen];
                Array.Copy(encrypted, 1, iv, 0, iv.Length);

                using (var symmetricKey = new RijndaelManaged { IV = iv, Key = key, BlockSize = 128 })
                {
                    int start = ivLen + 1;
                    using (var decryptor = symmetricKey.CreateDecryptor())
                    {
                        o = decryptor.TransformFinalBlock(encrypted, start, encrypted.Length - start);
                        return true;
                    }
                }
            }
            catch (CryptographicException)
            {
                // Only CryptographicException becomes a false result; any other exception
                // propagates to the caller.
                o = null;
                return false;
            }
        }

        /// <summary>
        /// Concatenates the arrays in argument order; for example, lengths 1, 16 and 32 give a
        /// 49-element array.
        /// </summary>
        private static T[] CombineArrays<T>(params T[][] arrays)
        {
            int total = 0;
            foreach (T[] arr in arrays)
            {
                total += arr.Length;
            }

            var result = new T[total];
            int offset = 0;

            foreach (T[] arr in arrays)
            {
                Array.Copy(arr, 0, result, offset, arr.Length);
                offset += arr.Length;
            }

            return result;
        }
    }
}
