// Stand-in for the UCloud file SDK, which no registry here serves: PutFileV2 stores the file as
// <root>/<bucket>/<key>, the root from the environment variable UCLOUD_STUB_ROOT (default: "ucloud"
// beside the program), and returns the stored content's MD5 in hex, or "" when it could not store.
using System;
using System.IO;
using System.Security.Cryptography;

namespace UCLOUD_UPLOAD
{
    public class UC_Proxy
    {
        public static string PutFileV2(string bucket, string key, string file)
        {
            try
            {
                string root = Environment.GetEnvironmentVariable("UCLOUD_STUB_ROOT");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ucloud");
                }
                string target = Path.Combine(root, bucket, key);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
                using (MD5 md5 = MD5.Create())
                {
                    return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(target))).Replace("-", "").ToLower();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
