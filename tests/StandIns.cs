using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Amazon.S3;
using Amazon.S3.Model;

namespace Tests
{
    /// <summary>
    /// What the tests share: the S3 stand-in that test.sh starts, the tokens the uploader checks, and scratch folders.
    /// </summary>
    static class StandIns
    {
        /// <summary>
        /// Tests expect nothing to remain in the temp bucket after a successful upload.
        /// </summary>
        public const string TempBucket = "landaren-temp";
        public const string FullBucket = "landaren-full";
        public const string ThumbBucket = "landaren-thumb";

        public static AmazonS3Client S3()
        {
            // Path style keeps the bucket name out of the host name, which a local endpoint would
            // not resolve.
            AmazonS3Config config = new AmazonS3Config
            {
                ServiceURL = Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL_S3"),
                ForcePathStyle = true
            };
            // These credentials are the same ones the default key tokens encode.
            return new AmazonS3Client("S3RVER", "S3RVER", config);
        }

        public static byte[] GetObject(string bucket, string key)
        {
            using (AmazonS3Client client = S3())
            using (GetObjectResponse response = client.GetObject(bucket, key))
            using (MemoryStream buffer = new MemoryStream())
            {
                // Copied inside the using, because the stream is closed along with the response.
                response.ResponseStream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        public static bool ObjectExists(string bucket, string key)
        {
            using (AmazonS3Client client = S3())
            {
                // Prefix matching also returns longer keys, so the exact key is checked; only the
                // first page of the listing is looked at.
                return client.ListObjects(new ListObjectsRequest { BucketName = bucket, Prefix = key }).S3Objects.Exists(o => o.Key == key);
            }
        }

        /// <summary>The S3 key token: hex of the TripleDES (CBC, zero padding) encryption of "access+++++secret=====".</summary>
        public static string KeyToken(string access, string secret)
        {
            TripleDES des = TripleDES.Create();
            // A 24-byte key gives three-key TripleDES; the 8-byte IV matches its block size.
            des.Key = Encoding.ASCII.GetBytes("KEYPART1KEYPT2KEY_PART_3");
            des.IV = Encoding.ASCII.GetBytes("KEYPART1");
            des.Mode = CipherMode.CBC;
            des.Padding = PaddingMode.Zeros;
            // Zero padding rounds up to 8 bytes: "S3RVER+++++S3RVER=====" is 22 bytes, so 24 bytes
            // of cipher, 48 hex characters.
            byte[] plain = Encoding.ASCII.GetBytes(access + "+++++" + secret + "=====");
            byte[] cipher = des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            // BitConverter gives uppercase pairs joined by dashes; only the dashes are dropped.
            return BitConverter.ToString(cipher).Replace("-", "");
        }

        /// <summary>The auth token as the uploader's VerifyToken computes it.</summary>
        public static string AuthToken(string userId, string screenId, string logTime, string crc)
        {
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes("<HMAC_SIGNING_KEY>")))
            {
                // The trailing "+++++" after the crc is part of the signed text and must match
                // byte for byte.
                string text = userId + "+++++" + screenId + "+++++" + logTime + "+++++" + crc + "+++++";
                // A 20-byte digest becomes 40 uppercase hex characters.
                return BitConverter.ToString(hmac.ComputeHash(Encoding.ASCII.GetBytes(text))).Replace("-", "");
            }
        }

        public static string NewFolder()
        {
            // A fresh GUID per call keeps parallel tests out of each other's folders.
            string dir = Path.Combine(Path.GetTempPath(), "landaren-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The trailing separator lets callers append file names directly.
            return dir + Path.DirectorySeparatorChar;
        }

        public static string UniqueTime()
        {
            // Ticks count 100 ns steps, so names built from this differ between tests unless two
            // calls land on the same tick.
            return DateTime.UtcNow.Ticks.ToString();
        }

        public static byte[] WriteImage(string path)
        {
            // Path and GUID make every file's bytes distinct, so swapping full and thumb fails the
            // comparisons.
            byte[] data = Encoding.ASCII.GetBytes("JPEG " + path + " " + Guid.NewGuid());
            File.WriteAllBytes(path, data);
            return data;
        }
    }
}
