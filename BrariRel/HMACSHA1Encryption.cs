/*
 * Computes an HMAC-SHA1 of an ASCII-encoded string under an ASCII-encoded key and returns the
 * 20-byte digest as 40 uppercase hex characters.
 */
using System.Text;
using System.Security.Cryptography;

namespace BrariRel
{
    public class HMACSHA1Encryption
    {


        /// <summary>
        /// Builds the text by concatenation, two uppercase digits per byte, so an empty array
        /// yields an empty string.
        /// </summary>
        private static string ByteToString(byte[] buff)
        {
            string sbinary = "";

            for (int i = 0; i < buff.Length; i++)
            {
                sbinary += buff[i].ToString("X2"); /* hex format */
            }
            return (sbinary);
        }

        public static string CalculateDigest(string key, string buffer)
        {
            byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(key);
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(buffer);

            HMACSHA1 hmac = new HMACSHA1(keyBytes);
            byte[] hashValue = hmac.ComputeHash(inputBytes);
            return ByteToString(hashValue);
        }
    }
}
