/*
 * Splits a decrypted credential token into an access key and a secret key; the literal token "0"
 * clears both outputs and skips decryption.
 */
using System;
using System.Web;
using System.Security.Cryptography;

namespace BrariRel
{
    public class S3Util
    {
        public static void decypherS3Tokens(string s3TokenString, ref string s3AccessKey, ref string s3SecretKey)
        {
            if (s3TokenString == "0")
            {
                s3AccessKey = "";
                s3SecretKey = "";
                return;
            }
            string GAP = "+++++";
            string GAP2 = "=====";

            string decoded = TripleDESEncryption.Decrypt(s3TokenString);
            decoded = decoded.Trim();
            int p1 = decoded.IndexOf(GAP);
            int p2 = decoded.IndexOf(GAP2);
            // The access key is the text before the first "+++++" and the secret key runs from
            // after it up to the first "=====", e.g. "AB+++++CD=====" gives "AB" and "CD".
            s3AccessKey = decoded.Substring(0, p1);
            s3SecretKey = decoded.Substring(p1 + GAP.Length, (p2 - p1 - GAP.Length));

        }
    }
}
