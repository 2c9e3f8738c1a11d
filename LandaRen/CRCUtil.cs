using System;
using System.IO;
using BrariRel;

namespace LandaRen
{
    class CRCUtil
    {
        /// <summary>
        /// Returns eight uppercase hex digits, or an empty string when the file cannot be read or
        /// hashed.
        /// </summary>
        public static string CalculateCRC(string file)
        {
            string hashString = "";
            try
            {
                Crc32 crc32 = new Crc32();
                hashString = string.Empty;
                Byte[] buffer = File.ReadAllBytes(file);
                foreach (byte b in crc32.ComputeHash(buffer))
                {
                    hashString += b.ToString("x2").ToUpper();
                }
            }
            catch
            {
            }

            return hashString;
        }   
    }
}
