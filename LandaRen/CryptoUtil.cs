using System;
using System.Text;
using System.Security.Cryptography;

namespace LandaRen
{
    class CryptoUtil
    {
        //PassWord 的加密常量
        private const int C1 = 52845;
        private const int C2 = 22719;

        public static string GetMD5String(string value)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            Byte[] dataArray = ASCIIEncoding.ASCII.GetBytes(value);
            return ByteToString(md5.ComputeHash(dataArray));
        }

        public static bool VerifyMD5String(string originStr, string encryptStr)
        {
            return string.Equals(GetMD5String(originStr), encryptStr);
        }

        public static string GetHMACSHA1String(string originStr, string key)
        {
            byte[] key_bytes = System.Text.ASCIIEncoding.ASCII.GetBytes(key);
            byte[] dataArray = ASCIIEncoding.ASCII.GetBytes(originStr);

            HMACSHA1 hmac = new HMACSHA1(key_bytes);
            return ByteToString(hmac.ComputeHash(dataArray));
        }

        public static string GetHMACSHA1String_UTF8(string originStr, string key)
        {
            byte[] key_bytes = System.Text.UTF8Encoding.UTF8.GetBytes(key);
            byte[] dataArray = UTF8Encoding.UTF8.GetBytes(originStr);

            HMACSHA1 hmac = new HMACSHA1(key_bytes);
            return ByteToString(hmac.ComputeHash(dataArray));
        }

        public static bool VerifyHMACSHA1String(string originStr, string key, string encryptStr)
        {
            return string.Equals(GetHMACSHA1String(originStr, key), encryptStr);
        }

        private static string ByteToString(byte[] buff)
        {
            string smd5 = "";
            for (int i = 0; i < buff.Length; i++)
            {
                smd5 += buff[i].ToString("x2");
            }
            return smd5;
        }

        //密码加密
        public static string EncryptPass(string s, int Key)
        {
            string result = "";
            char[] cs = s.ToCharArray();
            char[] cc = new char[] { '1', '2' };                // 用于保存密文的两个字母
            for (int i = 0; i < cs.Length; i++)                 // 逐字变换加密
            {
                cs[i] = (char)(cs[i] ^ (Key >> 8));             // 明文与密钥右移8位进行异或
                Key = (cs[i] * C1 + C2);                        // 密钥累加，相当于加密钥进行加密
            }
            for (int i = 0; i < cs.Length; i++)                 // 逐字变换，每字变换为两个字母
            {
                int iChar = cs[i];
                cc[0] = (char)(65 + (iChar / 26));              // 得到密文的第1个字母
                cc[1] = (char)(65 + (iChar % 26));              // 得到密文的第2个字母
                result += new string(cc);                       // 得到密文:2*s.Length长度的字母组合
            }
            return result;
        }

        //解密函数
        public static string DecryptPass(string s, int Key)
        {
            string result = "";
            char[] cs = s.ToCharArray();
            char[] cc = new char[] { '1' };                     // 用于保存还原出的一个字符
            for (int i = 0; i < cs.Length / 2; i++)             // 逐2个字符变换，每字变换为两个字母
            {
                int iChar = (cs[i * 2] - 65) * 26;              // 每2个字母还原为一个字符
                iChar += cs[i * 2 + 1] - 65;                    // 用第2个字母
                cc[0] = (char)iChar;                             // 用于一个字符将其转换为字符
                result += new string(cc);                       // 得到解密：s.Length/2长度的字母组合
            }
            char[] cs0 = result.ToCharArray();
            for (int i = 0; i < cs0.Length; i++)                // 逐字变换解密
            {
                char iChar = cs0[i];
                cs0[i] = (char)(cs0[i] ^ (Key >> 8));           // 密文与密钥右移8位进行异或
                Key = (iChar * C1 + C2);                        // 密钥累加，相当于解密钥进行解密
            }
            result = new string(cs0);                           // 得到原文
            return result;
        }
    }
}
