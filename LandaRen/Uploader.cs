using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;

namespace LandaRen
{
    /// <summary>
    /// Posts a screenshot request and its image files to the WS server as multipart/form-data.
    /// </summary>
    class Uploader
    {
        private Log _log = new Log(MethodBase.GetCurrentMethod().DeclaringType);

        private string _uploadUrl;
        private UploadScreenRequestRecord _uploadRecord;

        public Uploader(string uploadUrl, UploadScreenRequestRecord uploadRecord)
        {
            _uploadUrl = uploadUrl;
            _uploadRecord = uploadRecord;
        }

        /// <summary>
        /// True when the server answers 200; any failure is logged and gives false.
        /// </summary>
        public bool UploadScreen()
        {
            try
            {
                string boundary = "----LandaRen" + DateTime.Now.Ticks.ToString("x");
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_uploadUrl);
                request.Method = HttpUtil.METHOD_POST;
                request.Timeout = HttpUtil.REQUEST_TIMEOUT;
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                if (_uploadRecord.ProxyOn)
                {
                    WebProxy proxy = new WebProxy(_uploadRecord.ProxyHost, _uploadRecord.ProxyPort);
                    proxy.Credentials = new NetworkCredential(_uploadRecord.ProxyUsername, _uploadRecord.ProxyPassword);
                    request.Proxy = proxy;
                }

                using (Stream body = request.GetRequestStream())
                {
                    foreach (KeyValuePair<string, string> field in GetFields())
                    {
                        WriteText(body, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, field.Key, field.Value));
                    }
                    WriteFile(body, boundary, "screen", "screen_" + _uploadRecord.LogTime + ".jpg", true);
                    WriteFile(body, boundary, "thumb", "screen_" + _uploadRecord.LogTime + "_thumb.jpg", false);
                    WriteFile(body, boundary, "video", "video_" + _uploadRecord.LogTime + ".jpg", false);
                    WriteText(body, "--" + boundary + "--\r\n");
                }

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    _log.Info("Upload screenshot to WS server, status: " + response.StatusCode);
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception ex)
            {
                _log.Error("Upload screenshot to WS server failed: " + _uploadUrl, ex);
                return false;
            }
        }

        private Dictionary<string, string> GetFields()
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            fields.Add("uploadType", _uploadRecord.UploadType.ToString());
            fields.Add("action", _uploadRecord.Action);
            fields.Add("userId", _uploadRecord.UserID);
            fields.Add("projectId", _uploadRecord.ProjectID);
            fields.Add("logtime", _uploadRecord.LogTime);
            fields.Add("mytime", _uploadRecord.MyTime);
            fields.Add("filecrc32", _uploadRecord.Filecrc32);
            fields.Add("cacheDigest", _uploadRecord.Cachedigest);
            fields.Add("notice", _uploadRecord.Notice);
            fields.Add("screenRecordId", _uploadRecord.Screenrecordid);
            fields.Add("serverSig", _uploadRecord.Serversig);
            fields.Add("screensaver", _uploadRecord.Screensaver);
            return fields;
        }

        private void WriteFile(Stream body, string boundary, string name, string fileName, bool required)
        {
            string path = _uploadRecord.ScreenFolder + fileName;
            if (!required && !File.Exists(path))
            {
                return;
            }
            byte[] data = File.ReadAllBytes(path);
            WriteText(body, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: image/jpeg\r\n\r\n", boundary, name, fileName));
            body.Write(data, 0, data.Length);
            WriteText(body, "\r\n");
        }

        private static void WriteText(Stream body, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            body.Write(data, 0, data.Length);
        }
    }
}
