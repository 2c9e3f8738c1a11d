using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Reflection;
using LandaRen.Util;

namespace LandaRen
{
    public class UploadScreenRequestRecord : AbstractRequestRecord
    {
        #region SCALAR VARIABLE
        private const string FIELD_UPLOAD_TYPE = "uploadType";
        private const string FIELD_ACTION = "action";
        private const string FIELD_USER_ID = "userId";
        private const string FIELD_PROJECT_ID = "projectId";

        private const string FIELD_LOGTIME = "logtime";
        private const string FIELD_MYTIME = "mytime";
        private const string FIELD_FILECRC32 = "filecrc32";
        private const string FIELD_CACHE_DIGEST = "cacheDigest";
        
        private const string FIELD_NOTICE = "notice";
        private const string FIELD_SCREEN_RECORD_ID = "screenRecordId";
        private const string FIELD_SERVER_SIG = "serverSig";
        private const string FIELD_SCREEN_SAVER = "screensaver";
        
        private const string FIELD_UPLOAD_URL = "uploadUrl";
        // S3
        private const string FIELD_S3BUCKET_KEY = "s3BucketKey";
        private const string FIELD_S3BUCKET_NAME0 = "s3BucketName0";
        private const string FIELD_S3BUCKET_NAME1 = "s3BucketName1";
        private const string FIELD_S3BUCKET_NAME2 = "s3BucketName2";

        private const string FIELD_UPLOAD_S3VER = "uploadS3Ver";
        private const string FIELD_SCREEN_FOLDER = "screenFolder";

        private const string FIELD_UCLOUD = "uCloud";

        private const string FIELD_NUM_TRY = "numTry";

        private const string FIELD_CONFIG_FOLDER = "configFolder";

        private const string FIELD_IMAGE_LOGGING_ON = "imageLoggingOn";
        private const string FIELD_PROXY_ON = "proxyOn";
        private const string FIELD_PROXY_HOST = "proxyHost";
        private const string FIELD_PROXY_PORT = "proxyPort";
        private const string FIELD_PROXY_USERNAME = "proxyUsername";
        private const string FIELD_PROXY_PASSWORD = "proxyPassword";

        private int _uploadType;
        private string _screenrecordid;
        private string _serversig;
        private string _screensaver;
        private string _uploadUrl;

        private string _s3BucketKey;
        private string _s3BucketName0;
        private string _s3BucketName1;
        private string _s3BucketName2;

        private int _iUploadS3Ver;

        private bool _bUCloud;

        private string _numTry;

        private string _screenFolder;

        private string _configFolder;

        private bool _imageLoggingOn;
        private bool _proxyOn;
        private string _proxyHost;
        private int _proxyPort;
        private string _proxyUsername;
        private string _proxyPassword;
        #endregion

        private Log _log = new Log(MethodBase.GetCurrentMethod().DeclaringType);
        public UploadScreenRequestRecord()
        {
            Action = "uploadscreen";
            _screensaver = "0";
        }

        public bool parseFromFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }

            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(fileName);
            }
            catch (Exception e)
            {
                _log.Error(String.Format("Paser AddScreenRequest file ({0}) failed!", fileName), e);
                return false;
            }

            XmlNodeList nodeList = document.SelectSingleNode("/CACHE/REQUEST").ChildNodes;
            foreach (XmlNode nd in nodeList)
            {     
                if (nd.Name.Equals(FIELD_UPLOAD_TYPE))
                {
                    UploadType = StringUtil.StrToInt(nd.InnerText.Trim());
                }
                else if (nd.Name.Equals(FIELD_ACTION))
                {
                    Action = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_USER_ID))
                {
                    UserID = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_PROJECT_ID))
                {
                    ProjectID = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_LOGTIME))
                {
                    LogTime = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_MYTIME))
                {
                    MyTime = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_FILECRC32))
                {
                    Filecrc32 = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_CACHE_DIGEST))
                {
                    Cachedigest = nd.InnerText.Trim();
                }   
                else if (nd.Name.Equals(FIELD_NOTICE))
                {
                    Notice = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_SCREEN_RECORD_ID))
                {
                    Screenrecordid = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_SERVER_SIG))
                {
                    Serversig = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_SCREEN_SAVER))
                {
                    Screensaver = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_UPLOAD_URL))
                {
                    this.UploadUrl = nd.InnerText.Trim();
                } else if(nd.Name.Equals(FIELD_S3BUCKET_KEY))
                {
                    S3BucketKey = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_S3BUCKET_NAME0))
                {
                    S3BucketName0 = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_S3BUCKET_NAME1))
                {
                    S3BucketName1 = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_S3BUCKET_NAME2))
                {
                    S3BucketName2 = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_UPLOAD_S3VER))
                {
                    UploadS3Ver = StringUtil.StrToInt(nd.InnerText.Trim());
                }
                else if (nd.Name.Equals(FIELD_UCLOUD))
                {
                    BUCloud = StringUtil.StrToBool(nd.InnerText.Trim());
                }
                else if (nd.Name.Equals(FIELD_NUM_TRY))
                {
                    NumTry = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_SCREEN_FOLDER))
                {
                    ScreenFolder = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_CONFIG_FOLDER))
                {
                    ConfigFolder = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_IMAGE_LOGGING_ON))
                {
                    ImageLoggingOn = StringUtil.StrToBool(nd.InnerText.Trim());
                }
                else if (nd.Name.Equals(FIELD_PROXY_ON))
                {
                    ProxyOn = StringUtil.StrToBool(nd.InnerText.Trim());
                }
                else if (nd.Name.Equals(FIELD_PROXY_HOST))
                {
                    ProxyHost = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_PROXY_PORT))
                {
                    ProxyPort = StringUtil.StrToInt(nd.InnerText.Trim());
                }
                else if (nd.Name.Equals(FIELD_PROXY_USERNAME))
                {
                    ProxyUsername = nd.InnerText.Trim();
                }
                else if (nd.Name.Equals(FIELD_PROXY_PASSWORD))
                {
                    ProxyPassword = nd.InnerText.Trim();
                }
            }
            return true;
        }

        public bool writeToFile(string fileName)
        {
            StringBuilder buff = new StringBuilder();
            buff.Append("<CACHE>\n");
            buff.AppendFormat("<REQUEST>\n");
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_UPLOAD_TYPE, UploadType);
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_ACTION, XMLUtil.XMLEncode(Action));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_USER_ID, XMLUtil.XMLEncode(UserID));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_PROJECT_ID, XMLUtil.XMLEncode(ProjectID));

            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_LOGTIME, XMLUtil.XMLEncode(LogTime));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_MYTIME, XMLUtil.XMLEncode(MyTime));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_FILECRC32, XMLUtil.XMLEncode(Filecrc32));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_CACHE_DIGEST, XMLUtil.XMLEncode(Cachedigest));
            
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_NOTICE, XMLUtil.XMLEncode(Notice));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_SCREEN_RECORD_ID, XMLUtil.XMLEncode(Screenrecordid));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_SERVER_SIG, XMLUtil.XMLEncode(Serversig));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_SCREEN_SAVER, XMLUtil.XMLEncode(Screensaver));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_S3BUCKET_KEY, XMLUtil.XMLEncode(S3BucketKey));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_S3BUCKET_NAME0, XMLUtil.XMLEncode(S3BucketName0));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_S3BUCKET_NAME1, XMLUtil.XMLEncode(S3BucketName1));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_S3BUCKET_NAME2, XMLUtil.XMLEncode(S3BucketName2));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_UPLOAD_S3VER, UploadS3Ver);
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_UCLOUD, BUCloud);
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_NUM_TRY, XMLUtil.XMLEncode(NumTry));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_SCREEN_FOLDER, XMLUtil.XMLEncode(ScreenFolder));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_CONFIG_FOLDER, XMLUtil.XMLEncode(ConfigFolder));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_IMAGE_LOGGING_ON, ImageLoggingOn);
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_UPLOAD_URL, XMLUtil.XMLEncode(UploadUrl));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_PROXY_ON, ProxyOn);
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_PROXY_HOST, XMLUtil.XMLEncode(ProxyHost));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_PROXY_PORT, ProxyPort);
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_PROXY_USERNAME, XMLUtil.XMLEncode(ProxyUsername));
            buff.AppendFormat("<{0}>{1}</{0}>\n", FIELD_PROXY_PASSWORD, XMLUtil.XMLEncode(ProxyPassword));
            buff.Append("</REQUEST>\n");
            buff.Append("</CACHE>\n");

            using (StreamWriter writer = new StreamWriter(fileName))
            {
                writer.Write(buff.ToString());
                _log.Info("Saved UploadScreenRequest file: " + fileName);
            }

            return true;
        }
        #region private member
        public string Screenrecordid
        {
            get { return _screenrecordid; }
            set { _screenrecordid = value; }
        }

        public string Serversig
        {
            get { return _serversig; }
            set { _serversig = value; }
        }

        public string getString()
        {
            StringBuilder buff = new StringBuilder();
            return buff.ToString();
        }

        public string Screensaver
        {
            get { return _screensaver; }
            set { _screensaver = value; }
        }

        public string S3BucketKey
        {
            get { return _s3BucketKey; }
            set { _s3BucketKey = value; }
        }

        public string S3BucketName0
        {
            get { return _s3BucketName0; }
            set { _s3BucketName0 = value; }
        }

        public string S3BucketName1
        {
            get { return _s3BucketName1; }
            set { _s3BucketName1 = value; }
        }

        public string S3BucketName2
        {
            get { return _s3BucketName2; }
            set { _s3BucketName2 = value; }
        }

        public int UploadS3Ver
        {
            get { return _iUploadS3Ver; }
            set { _iUploadS3Ver = value; }
        }

        public bool BUCloud
        {
            get { return _bUCloud; }
            set { _bUCloud = value; }
        }

        public string NumTry
        {
            get { return _numTry; }
            set { _numTry = value; }
        }

        public string ScreenFolder
        {
            get { return _screenFolder; }
            set { _screenFolder = value; }
        }

        public string ConfigFolder
        {
            get { return _configFolder; }
            set { _configFolder = value; }
        }

        public bool ImageLoggingOn
        {
            get { return _imageLoggingOn; }
            set { _imageLoggingOn = value; }
        }

        public bool ProxyOn
        {
            get { return _proxyOn; }
            set { _proxyOn = value; }
        }

        public string ProxyHost
        {
            get { return _proxyHost; }
            set { _proxyHost = value; }
        }

        public int ProxyPort
        {
            get { return _proxyPort; }
            set { _proxyPort = value; }
        }

        public string ProxyUsername
        {
            get { return _proxyUsername; }
            set { _proxyUsername = value; }
        }

        public string ProxyPassword
        {
            get { return _proxyPassword; }
            set { _proxyPassword = value; }
        }

        public int UploadType
        {
            get { return _uploadType; }
            set { _uploadType = value; }
        }
        public string  UploadUrl
        {
            get { return _uploadUrl; }
            set { _uploadUrl = value; }
        }
        
        #endregion
    }
}
