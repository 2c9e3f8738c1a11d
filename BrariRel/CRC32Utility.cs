/*
 * Computes a file's CRC32 with Crc32 over the whole file read into memory and returns it as
 * uppercase hex.
 */
using System;
using System.IO;

namespace BrariRel
{
    public class CRC32Utility
    {
        public static string CalculateCRC(string file)
        {
            string crc = "";
            try
            {
                Crc32 crc32 = new Crc32();
                byte[] data = File.ReadAllBytes(file);
                foreach (byte b in crc32.ComputeHash(data))
                {
                    // Four hash bytes give eight hex characters.
                    crc += b.ToString("x2").ToUpper();
                }
            }
            catch
            {
                // an unreadable file yields an empty CRC
            }
            return crc;
        }
    }
}
