using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Amazon.S3.Transfer;
using Amazon.S3;
using Amazon.S3.Model;

namespace LandaRen
{
    class UploadScreenUtil
    {
        private static Log _log = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 优先使用UCloud服务器上传屏幕
        /// </summary>
        /// <param name="uploadRecord"></param>
        /// <returns></returns>
        static public bool uploadScreenShotToCloud(UploadScreenRequestRecord uploadRecord)
        {
            _log.Info("Start to upload screenshot to Cloud server...");

            if (uploadRecord.BUCloud)
            {
                bool bUpload = uploadScreenShotToUCloud(uploadRecord);
                if (!bUpload)
                {
                    _log.Info("Retry to upload screenshot to Cloud server...");
                    // bReTry is not used by the callee, so the retry is identical to the first
                    // attempt.
                    bUpload = uploadScreenShotToUCloud(uploadRecord, true);
                }
                return bUpload;
            }
            else
            {
                return uploadScreenShotToS3(uploadRecord);
            }
        }

        
        /// <summary>
        /// 直接上传截图到S3服务器上
        /// </summary>
        /// <param name="uploadRecord"></param>
        /// <returns></returns>
        static private bool uploadScreenShotToS3(UploadScreenRequestRecord uploadRecord)
        {
            _log.Info("Start to upload screenshot to S3 server...");
            // Exit code 0 alone is not success; the uploader must also write "1" as the first line
            // of success_<LogTime>.log in ScreenFolder.
            if (doUploadScreenDirectToS3(uploadRecord) == 0)
            {
                string retLogFile = uploadRecord.ScreenFolder + "success_" + uploadRecord.LogTime + ".log";
                if (!File.Exists(retLogFile))
                {
                    _log.Error("Cannot find the upload result log file: " + retLogFile);
                    _log.Error("Upload screenshot to S3 server failed!");
                    return false;
                }
                else
                {
                    _log.Info("Find the upload result log file: " + retLogFile);
                    try
                    {
                        StreamReader MyStreamReader = new StreamReader(retLogFile, Encoding.Default);
                        string sUploadRet = MyStreamReader.ReadLine();
                        MyStreamReader.Close();
                        _log.Info("Upload result file content: " + sUploadRet);
                        if (sUploadRet == "1")
                        {
                            _log.Info("Upload screenshot to S3 server successfully!");
                            return true;
                        }
                        else
                        {
                            _log.Error("Upload screenshot to S3 server failed!");
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A read failure falls through to the general failure return below.
                        _log.Error("Read upload log file failed: " + retLogFile, ex);
                    }
                }
            }

            _log.Error("Upload screenshot to S3 server failed!");
            return false;
        }

        static private int doUploadScreenDirectToS3(UploadScreenRequestRecord uploadRecord)
        {
            // The signature covers the user, record, time and CRC joined by the salt, including a
            // trailing salt; the uploader must compute the same string.
            string salt = "+++++";
            string sign = CryptoUtil.GetHMACSHA1String_UTF8(
                uploadRecord.UserID.ToString() + salt +
                uploadRecord.Screenrecordid.ToString() + salt +
                uploadRecord.LogTime.ToString() + salt +
                uploadRecord.Filecrc32.ToString() + salt, "<HMAC_SIGNING_KEY>");
            string screenFolder = uploadRecord.ScreenFolder;        //截图文件存放路径
            string configFolder = uploadRecord.ConfigFolder;    //截图完成log
            // Positional arguments for the uploader; the order must match what the uploader
            // expects. The folders are quoted by the format string and have backslashes doubled.
            string param = string.Format(
                "{0} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10} \"{11}\" \"{12}\"",
                QuoteArgument(uploadRecord.S3BucketKey),
                QuoteArgument(sign),
                QuoteArgument(uploadRecord.S3BucketName0),
                QuoteArgument(uploadRecord.S3BucketName1),
                QuoteArgument(uploadRecord.S3BucketName2),
                QuoteArgument(uploadRecord.UserID.ToString()),
                QuoteArgument(uploadRecord.Screenrecordid.ToString()),
                QuoteArgument(uploadRecord.LogTime.ToString()),
                QuoteArgument(uploadRecord.Filecrc32.ToString()),
                1, //logging flag
                1, //trace flag
                StringUtil.doubleFileSeparator(screenFolder),
                StringUtil.doubleFileSeparator(configFolder));

            string cmd = getUploadS3FileName(uploadRecord.UploadS3Ver);
            _log.Info("Get the uploads3 filename: " + cmd);

            cmd = AppSettings.GetInstance().CurrentAppFolder + cmd;
            // The first two arguments, the bucket key and the signature, are masked in the log.
            _log.Info(String.Format("Upload screen to S3, the parameter: {0}", "*** *** " + param.Split(new char[] { ' ' }, 3)[2]));

            _log.Info(String.Format("Start to call {0} to upload screenshot to S3 server.", cmd));
            
            int nRet = ShellUtil.RunCmdWaitExit(cmd, param, 0);

            if (nRet != 0)
            {
                // A non-zero code from the first launch, including -1 for an exception, leads to a
                // second run through native CreateProcess, which returns the child's exit code.
                nRet = ShellUtil.CreateProcessWait(cmd, param);
            }
            return nRet;
        }

        /// <summary>
        /// Quotes following the Windows command-line rules: backslashes are doubled only before a
        /// quote or the closing quote, e.g. a"b becomes "a\"b".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "\"\"";
            }
            if (value.IndexOfAny(new char[] { ' ', '\t', '\n', '\v', '"' }) < 0)
            {
                return value;
            }
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                    sb.Append('"');
                }
                else
                {
                    sb.Append('\\', backslashes);
                    sb.Append(c);
                }
                backslashes = 0;
            }
            // Trailing backslashes are doubled so the closing quote is not escaped.
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// Versions 1 and unknown pick the .NET 4.5 build when a Framework 4 folder exists,
        /// otherwise the 2.0 build.
        /// </summary>
        static private String getUploadS3FileName(int uploadS3Ver)
        {
            string upload_s3 = "";
            switch (uploadS3Ver)
            {
                case 1:
                    upload_s3 = "procUploadDirect.net20.exe";
                    if (ShellUtil.GetDotNetVersions() >= 4)
                    {
                        upload_s3 = "procUploadDirect.net45.exe";
                    }
                    break;
                case 2:
                    upload_s3 = "procUploadDirect.net45.v2.exe";
                    break;
                case 3:
                    upload_s3 = "procUploadDirect.go.exe";
                    break;
                default:
                    upload_s3 = "procUploadDirect.net20.exe";
                    if (ShellUtil.GetDotNetVersions() >= 4)
                    {
                        upload_s3 = "procUploadDirect.net45.exe";
                    }
                    break;
            }
            return upload_s3;
        }

        static private bool uploadScreenShotToUCloud(UploadScreenRequestRecord uploadRecord, bool bReTry = false)
        {
            _log.Info("Start to upload screenshot to UCloud server...");
            DateTime time1 = DateTime.Now; 
            bool b = doUploadScreenDirectToUCloud(uploadRecord);
            DateTime time2 = DateTime.Now;
            TimeSpan ts = time2.Subtract(time1);
            _log.Info(String.Format("Upload to UCloud: {0}, duration: {1}", b, ts)); 
            return b ;
        }

        /// <summary>
        /// True only when the full image and every other existing file were stored; a missing
        /// full image fails the upload, as it does in the S3 uploader.
        /// </summary>
        static private bool doUploadScreenDirectToUCloud(UploadScreenRequestRecord uploadRecord)
        {
            string sNormalScreenShotFile = uploadRecord.ScreenFolder + "screen_" + uploadRecord.LogTime + ".jpg";
            string sThumbScreenShotFile = uploadRecord.ScreenFolder + "screen_" + uploadRecord.LogTime + "_thumb.jpg";
            string sVideoScreenShotFile = uploadRecord.ScreenFolder + "video_" + uploadRecord.LogTime + ".jpg";

            string sCloudNormalScreenShotFile = "screen_" + uploadRecord.Screenrecordid + ".jpg";
            string sCloudThumbScreenShotFile = "screen_thumb_" + uploadRecord.Screenrecordid + ".jpg";
            string sCloudVideoScreenShotFile = "video_" + uploadRecord.Screenrecordid + ".jpg";

            bool bSuccess = false;

            if (File.Exists(sNormalScreenShotFile))
            {
                bSuccess = ShellUtil.UCloud_Upload(sNormalScreenShotFile, sCloudNormalScreenShotFile, uploadRecord.S3BucketName1);
            }
            if (File.Exists(sThumbScreenShotFile))
            {
                // The thumbnail and the video frame both go to bucket 2, the full image to bucket
                // 1.
                bSuccess = ShellUtil.UCloud_Upload(sThumbScreenShotFile, sCloudThumbScreenShotFile, uploadRecord.S3BucketName2) && bSuccess;
            }
            if (File.Exists(sVideoScreenShotFile))
            {
                bSuccess = ShellUtil.UCloud_Upload(sVideoScreenShotFile, sCloudVideoScreenShotFile, uploadRecord.S3BucketName2) && bSuccess;
            }
            return bSuccess;
        }

        /// <summary>
        /// 直接上传截图到WS服务器上
        /// </summary>
        /// <param name="uploadRecord"></param>
        /// <returns></returns>
        static public bool uploadScreenShotToWS(UploadScreenRequestRecord uploadRecord)
        {
            return HttpUtil.PostCapturedImageToWS(uploadRecord.UploadUrl, uploadRecord);
        }


    }
}
