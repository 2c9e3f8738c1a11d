/*
 * Decrypts hex-encoded Triple DES ciphertext in CBC mode with zero padding, using a key and IV
 * built from the three static strings, and returns ASCII plaintext.
 */
using System.Text;
using System.Security.Cryptography;

namespace BrariRel
{
    public class TripleDESEncryption
    {
        private static string NORVEBEX = "KEYPART1";
        private static string AMAZON = "KEYPT2";
        private static string SUFFIX = "KEY_PART_3";

        public static string Decrypt(string input)
        {
            // The key is all three strings joined and the IV is the first alone; their ASCII
            // lengths must suit TripleDES, 16 or 24 key bytes and 8 IV bytes.
            string key = NORVEBEX + AMAZON + SUFFIX;
            string iv = NORVEBEX;
            TripleDES dtdes = TripleDES.Create();
            dtdes.IV = Encoding.ASCII.GetBytes(iv);
            dtdes.Key = Encoding.ASCII.GetBytes(key);
            dtdes.Mode = CipherMode.CBC;
            dtdes.Padding = PaddingMode.Zeros;
            ICryptoTransform decryptor = dtdes.CreateDecryptor();
            byte[] dec = Decoder(input);
            byte[] str = decryptor.TransformFinalBlock(dec, 0, dec.Length);
            return Encoding.ASCII.GetString(str);
        }

        /// <summary>
        /// Turns hex text into bytes two characters at a time, e.g. "0AFF" gives {0x0A, 0xFF}; odd
        /// length or non-hex characters throw.
        /// </summary>
        public static byte[] Decoder(string input)
        {
            byte[] b = new byte[input.Length / 2];
            int j = 0;
            for (int i = 0; i < input.Length; i = i + 2)
            {
                string hexPair = input.Substring(i, 2);
                b[j++] = byte.Parse(hexPair, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            return b;
        }

    }
}
