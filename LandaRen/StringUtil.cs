using System;
using System.Text;
using System.Globalization;
using System.Security.Cryptography;

namespace LandaRen
{
    class StringUtil
    {
        /// <summary>
        /// Code alphabet with I, O, Q, U and V left out; 21 symbols.
        /// </summary>
        static char[] codeAlphabet = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 
		    'K', 'L', 'M', 'N', 'P', 'R', 'S', 'T', 'W', 'X', 'Y', 'Z' };


         /// <summary>
         /// Only the ASCII digits 0-9 count, the digits Int32.Parse reads. Leading or trailing
         /// spaces make this false.
         /// </summary>
         public static bool isNumeric(string value)
         {
             if (value == null || value.Trim() == "")
             {
                 return false;
             }

             for (int i = 0; i < value.Length; i++)
             {
                 if (value[i] < '0' || value[i] > '9')
                 {
                     return false;
                 }
             }

             return true;
         }

        /// <summary>
        /// Doubles every backslash, e.g. C:\a becomes C:\\a.
        /// </summary>
        public static string doubleFileSeparator(string value)
         {
             return value.Replace("\\", "\\\\");
         }


         /// <summary>
         /// Lowercase hex of UTF-16LE bytes with no prefix, e.g. "A" gives "4100".
         /// </summary>
         public static String UTF16ToHex(String value)
         {
             if (value == null || value == "")
                 return "";
             return ByteToString(Encoding.Unicode.GetBytes(value));
         }

         /// <summary>
         /// Same as UTF16ToHex but over UTF-8 bytes with a "0x" prefix, e.g. "A" gives "0x41".
         /// </summary>
         public static String UTF8ToHex(String value)
         {
             if (value == null || value == "")
                 return "";
             return "0x" + ByteToString(Encoding.UTF8.GetBytes(value));
         }

         public static String ByteToString(Byte[] buff)
         {
             String sbinary = "";
             for (int i = 0; i < buff.Length; i++)
             {
                 sbinary += buff[i].ToString("x2"); // hex format
             }
             return (sbinary);
         }

         public static bool IsEmpty(String value)
         {
             if (value == null || value.Trim().Equals(""))
             {
                 return true;
             }
             return false;
         }

         /// <summary>
         /// Returns 0 for non-numeric input; all-digit values above Int32.MaxValue still throw from
         /// Parse.
         /// </summary>
         public static int StrToInt(String value)
         {
             if (!isNumeric(value))
             {
                 return 0;
             }
             return Int32.Parse(value);
         }

         public static String IntToStr(int value)
         {
             return value.ToString();
         }

         public static bool IsDateTime(String value)
         {
             try
             {
                 // Requires exactly eight digits in yyyyMMdd form, e.g. "20240131".
                 DateTime.ParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture);
             }
             catch (Exception)
             {
                 return false;
             }
             return true;
         }

         public static String BoolToStr(bool value)
         {
             if (value)
                 return "1";
             else
                 return "0";
         }

         /// <summary>
         /// Only "1" or "true" in any case count as true; everything else, including null, is
         /// false.
         /// </summary>
         public static bool StrToBool(String value)
         {
             if (value == null)
             {
                 return false;
             }

             if (value.Equals("1"))
             {
                 return true;
             }
             if (value.ToUpper().Equals("TRUE"))
             {
                 return true;
             }

             return false;
         }

         /// <summary>
         /// Each symbol comes from the cryptographic generator; bytes of 252 and above are drawn
         /// again so that all 21 symbols are equally likely.
         /// </summary>
         public static String GenChkCode(int len)
         {
             if (len <= 0)
             {
                 return "";
             }

             RandomNumberGenerator random = RandomNumberGenerator.Create();
             byte[] draw = new byte[1];
             String retStr = "";
             for (int index = 0; index < len; index++)
             {
                 do
                 {
                     random.GetBytes(draw);
                 }
                 while (draw[0] >= 252);
                 retStr += codeAlphabet[draw[0] % codeAlphabet.Length];
             }
             return retStr;
         }

         public static long StrToLong(String value)
         {
             try
             {
                 return Int64.Parse(value);
             }
             catch (Exception)
             {
                 return 0;
             }
         }

         /// <summary>
         /// Seconds since the epoch, mapped to local time by shifting the epoch with the current
         /// zone offset.
         /// </summary>
         public static DateTime ConvertIntDateTime(long d)
         {
             DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
             return startTime.AddSeconds(d);
         }

         /// <summary>
         /// Returns milliseconds, not seconds, so it is not the inverse of ConvertIntDateTime; e.g.
         /// 1 s past the epoch gives 1000.
         /// </summary>
         public static long ConvertDateTimeInt(DateTime time)
         {
             DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));

             return (time.Ticks - startTime.Ticks) / TimeSpan.TicksPerMillisecond;
         }


    }
}
