using System;
using System.Security.Cryptography;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Web;

namespace LandaRen
{
    /**
     * Http协议的公共方法
     */
    public class HttpUtil
    {
        // Constant fields
        public const String METHOD_GET = "GET";
        public const String METHOD_POST = "POST";
        // HTTPConnection Timeout in ms
        public const int REQUEST_TIMEOUT = 100000;

        public static bool PostCapturedImageToWS(string uploadUrl, UploadScreenRequestRecord uploadRecord)
        {
            Uploader uploader = new Uploader(uploadUrl, uploadRecord);
            return uploader.UploadScreen();
        }
    }
}
