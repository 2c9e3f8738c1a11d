/*
 * Escapes the five XML special characters in a string; null or empty input returns an empty
 * string.
 */
using System;

namespace LandaRen.Util
{
    class XMLUtil
    {
        public static string XMLEncode(string value)
        {
            if ((value == null) || (value == ""))
            {
                return "";
            }

            // Ampersands go first; otherwise the "&" inside "&lt;" would be escaped again into
            // "&amp;lt;".
            value = value.Replace("&", "&amp;");   //should be the first
            value = value.Replace("<", "&lt;");
            value = value.Replace(">", "&gt;");
            value = value.Replace("\"", "&quot;");
            value = value.Replace("'", "&apos;");
            return value;
        }

    }
}
