/*
 * Holds the client's settings in one shared instance and moves them between memory and an XML file
 * whose path comes from AppSettings.ConfigFile. GetInstance creates the instance on first use with
 * a few constructor defaults. LoadConfiguration then overwrites the properties from the file,
 * reading each setting as an attribute of a named child element of the root through GetValueByKey.
 * Save rebuilds the whole document from the current property values and writes it back.
 * Config_Const supplies every element and attribute name, so load and save line up only while both
 * use the same constant pairs. A missing element or attribute reads as an empty string, and
 * several settings substitute their own default in that case.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace LandaRen
{
    public class Configuration
    {
        /// <summary>
        /// Logger keyed by the declaring type of the running method, which is this class, so its
        /// entries carry that category.
        /// </summary>
        Log _log = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The single shared instance; it stays null until the first GetInstance call and is never
        /// replaced afterwards.
        /// </summary>
        private static Configuration _instance;

        private bool _taskRemind_On;
        private int _taskRemind_Interval;
        private bool _taskRemind_AllowChange = true; // Removed from UI, this feature always allowed change
        /// <summary>
        /// String settings start as empty strings rather than null, so the Trim call in the
        /// Server_HostName getter and similar string work succeed before any load.
        /// </summary>
        private string _toolTip_Type = "";

        private string _login_UserName = "";
        private bool _login_RememberPassword;
        private string _login_Password = "";

        private string _screenshotCapture_Method = "";
        private int _screenCapture_Size;

        private bool _defaultProject_On;
        private string _defaultProject_ID = "";

        private bool _suspendRemind_On;
        private int _suspendRemind_Interval;
        private bool _webcam_On;
        private bool _webcam_allow_change = true;
        private int _webcam_Num = 1;
        private bool _webcam_legacy;
        private bool _screenshotPrompt_AllowChange;
        private int _screenshotPrompt_PromptType;
        private bool _screenshotPrompt_On;
        private int _screenshotPrompt_Interval;

        /// <summary>
        /// Stored as read or set; the Server_HostName getter substitutes the default server
        /// whenever this is blank.
        /// </summary>
        private string _server_HostName = "";  

        private bool _proxy_On;
        private string _proxy_Host = "";
        private int _proxy_Port;
        private string _proxy_UserName = "";
        private string _proxy_Password = "";

        private bool _logging_On;
        private int _logging_DaysKept;
        private bool _imageLogging_On;

        private bool _startup_On;
        private bool _startup_ShowWidget = true;
        private bool _startup_ShowBubble = true;

        private string _client_Ver = "";

       
        private bool _debug;

        //Uploader to use
        private string _uploadWSAppAbbr = Config_Const.Attr_Upload_WS_V_HTTP; //Keeping this variable to track the uploader in case of config change from Preference dialog
        /// <summary>
        /// Executable name paired with the abbreviation above. Only LoadConfiguration keeps the two
        /// in step; the property setters change each one alone.
        /// </summary>
        private string _uploadWSApp = "procUpload.exe";

        private bool _timeTracker_On;
        private bool _has_sound;
        private bool _reload_activity;
        
        /// <summary>
        /// Private, so instances come only from GetInstance. The values set here are the ones that
        /// stay in force when the file is missing or fails to parse, because LoadConfiguration
        /// returns early in those cases without touching any property.
        /// </summary>
        private Configuration()
        {
            // When the file loads but the interval attribute is empty, LoadConfiguration uses 30
            // instead, so the effective default depends on which path ran.
            TaskRemind_Interval = 20;
            Logging_DaysKept = 10;

            ScreenshotPrompt_On = true;
            ScreenshotPrompt_Interval = 15;
        }

        /// <summary>
        /// Returns the same object on every call and creates it only on the first. A new instance
        /// holds constructor defaults only, so LoadConfiguration must be called separately to read
        /// the file.
        /// </summary>
        public static Configuration GetInstance()
        {
            if (_instance == null)
            {
                _instance = new Configuration();
            }
            return _instance;
        }

        /// <summary>
        /// Load the local configuration from xml
        /// </summary>
        public void LoadConfiguration()
        {
            string configFile = AppSettings.ConfigFile;
            // If the file is absent, the error is logged and every property keeps its current
            // value; after a fresh GetInstance those are the constructor defaults.
            if (!File.Exists(configFile))
            {
                _log.Error("Local configuration does not exist!");
                return;
            }

            XmlDocument doc = new XmlDocument();
            // A file that fails to parse also aborts the whole load before any setting is
            // assigned, so no property is partly filled from a broken document.
            try
            {
                doc.Load(configFile);
            }
            catch (System.Exception ex)
            {
                _log.Error(string.Format("Load configuration file({0}) failed!", configFile), ex);
                return;
            }


            // Each lookup returns "" for a missing element or attribute, which is why most
            // branches below test for the empty string to choose a default.
            string nodeValue = "";
            //1.
            nodeValue = GetValueByKey(doc, Config_Const.Node_TaskRemind, Config_Const.Attr_TaskRemind_On);
            // Reminders default to on: an absent attribute gives true, while any present value
            // goes through StrToBool.
            if (nodeValue == "")
            {
                TaskRemind_On = true;
            }
            else
            {
                TaskRemind_On = StringUtil.StrToBool(nodeValue);
            }
            
            nodeValue = GetValueByKey(doc, Config_Const.Node_TaskRemind, Config_Const.Attr_TaskRemind_Interval);
            // An empty value means 30 here, overriding the constructor's 20.
            if (nodeValue == "")
            {
                TaskRemind_Interval = 30;
            }
            else
            {
                TaskRemind_Interval = StringUtil.StrToInt(nodeValue);
            }

            ToolTip_Type = GetValueByKey(doc, Config_Const.Node_ToolTip, Config_Const.Attr_ToolTip_Type);


            //2.
            Login_UserName = GetValueByKey(doc, Config_Const.Node_Login, Config_Const.Attr_Login_UserName);
            nodeValue = GetValueByKey(doc, Config_Const.Node_Login, Config_Const.Attr_Login_RememberPassword);
            // No empty-value default is applied here, unlike the reminder flag; an absent
            // attribute reaches StrToBool as the empty string.
            Login_RememberPassword = StringUtil.StrToBool(nodeValue);
            Login_Password = GetValueByKey(doc, Config_Const.Node_Login, Config_Const.Attr_Login_Password);

            //3.
            ScreenshotCapture_Method = GetValueByKey(doc, Config_Const.Node_ScreenshotCapture, Config_Const.Attr_ScreenshotCapture_Method);

            //4.
            nodeValue = GetValueByKey(doc, Config_Const.Node_DefaultProject, Config_Const.Attr_DefaultProject_On);
            DefaultProject_On = StringUtil.StrToBool(nodeValue);
            DefaultProject_ID = GetValueByKey(doc, Config_Const.Node_DefaultProject, Config_Const.Attr_DefaultProject_ID);

            //5.
            nodeValue = GetValueByKey(doc, Config_Const.Node_SuspendRemind, Config_Const.Attr_SuspendRemind_On);
            SuspendRemind_On = StringUtil.StrToBool(nodeValue);

            nodeValue = GetValueByKey(doc, Config_Const.Node_SuspendRemind, Config_Const.Attr_SuspendRemind_Interval);
            // No fallback here either; an empty or missing interval goes straight to StrToInt.
            SuspendRemind_Interval = StringUtil.StrToInt(nodeValue);

            //6
            nodeValue = GetValueByKey(doc, Config_Const.Node_Webcam, Config_Const.Attr_Webcam_On);
            Webcam_On = StringUtil.StrToBool(nodeValue);

            nodeValue = GetValueByKey(doc, Config_Const.Node_Webcam, Config_Const.Attr_Webcam_Allow_Change);
            // Only an explicit "0" is kept; any other text is replaced by "1" before conversion.
            // For example both "yes" and "" become "1", so a missing attribute is read the same as
            // "1".
            if (nodeValue != "0") // versions before 15400 webcam_allow_change in config may be empty
            {
                nodeValue = "1";
            }
            webcam_allow_change = StringUtil.StrToBool(nodeValue);

            nodeValue = GetValueByKey(doc, Config_Const.Node_Webcam, Config_Const.Attr_Webcam_Use_Legacy_Version);
            Webcam_Legacy = StringUtil.StrToBool(nodeValue);

            //7
            nodeValue = GetValueByKey(doc, Config_Const.Node_ScreenshotPrompt, Config_Const.Attr_ScreenshotPrompt_On);
            // An empty value means on, which matches the constructor default.
            if (nodeValue == null || nodeValue == "")
            {
                ScreenshotPrompt_On = true;
            }
            else
            {
                ScreenshotPrompt_On = StringUtil.StrToBool(nodeValue);
            }

            nodeValue = GetValueByKey(doc, Config_Const.Node_ScreenshotPrompt, Config_Const.Attr_ScreenshotPrompt_AllowChange);
            // An empty value means allowed.
            if (nodeValue == "")
            {
                ScreenshotPrompt_AllowChange = true;
            }
            else
            {
                ScreenshotPrompt_AllowChange = StringUtil.StrToBool(nodeValue);
            }

            nodeValue = GetValueByKey(doc, Config_Const.Node_ScreenshotPrompt, Config_Const.Attr_ScreenshotPrompt_PromptType);
            if (nodeValue == "")
            {
                _screenshotPrompt_PromptType = 0;
            }
            else
            {
                // TryParse writes into the field directly and bypasses the property. For text such
                // as "abc" it stores 0, the same result as the empty case.
                Int32.TryParse(nodeValue, out _screenshotPrompt_PromptType);
            }

            nodeValue = GetValueByKey(doc, Config_Const.Node_ScreenshotPrompt, Config_Const.Attr_ScreenshotPrompt_Interval);
            if (nodeValue == "")
            {
                // An empty value gives 15, the same as the constructor default.
                ScreenshotPrompt_Interval = 15;
            }
            else
            {
                ScreenshotPrompt_Interval = StringUtil.StrToInt(nodeValue);
            }

            // This check runs after parsing, so a stored 0 or a negative value such as "-5" also
            // falls back to 15.
            if (ScreenshotPrompt_Interval <= 0)
            {
                ScreenshotPrompt_Interval = 15;
            }

            //8
            Server_HostName = GetValueByKey(doc, Config_Const.Node_Server, Config_Const.Attr_Server_HostName);
            // A blank or whitespace-only host name such as "  " trims to "" and is replaced by the
            // default server from ClientMgr.
            if (Server_HostName.Trim() == "")
            {
                Server_HostName = ClientMgr.GetInstance().DefServer;
            }

            //9
            nodeValue = GetValueByKey(doc, Config_Const.Node_Proxy, Config_Const.Attr_Proxy_On);
            Proxy_On = StringUtil.StrToBool(nodeValue);
            Proxy_Host = GetValueByKey(doc, Config_Const.Node_Proxy, Config_Const.Attr_Proxy_Host);
            nodeValue = GetValueByKey(doc, Config_Const.Node_Proxy, Config_Const.Attr_Proxy_Port);
            // The port is not range-checked; whatever StrToInt returns is stored.
            Proxy_Port = StringUtil.StrToInt(nodeValue);
            Proxy_UserName = GetValueByKey(doc, Config_Const.Node_Proxy, Config_Const.Attr_Proxy_UserName);
            Proxy_Password= GetValueByKey(doc, Config_Const.Node_Proxy, Config_Const.Attr_Proxy_Password);

            //11
            nodeValue = GetValueByKey(doc, Config_Const.Node_Logging, Config_Const.Attr_Logging_On);
            Logging_On = StringUtil.StrToBool(nodeValue);
            nodeValue = GetValueByKey(doc, Config_Const.Node_Logging, Config_Const.Attr_Logging_DaysKept);
            // No fallback here, so an empty DaysKept replaces the constructor's 10 with whatever
            // StrToInt returns for an empty string.
            Logging_DaysKept = StringUtil.StrToInt(nodeValue);

            //12
            nodeValue = GetValueByKey(doc, Config_Const.Node_ImageLogging, Config_Const.Attr_ImageLogging_On);
            ImageLogging_On = StringUtil.StrToBool(nodeValue);

            //13
            Client_Ver = GetValueByKey(doc, Config_Const.Node_Client, Config_Const.Attr_Client_Ver);
            // The debug flag is read from the lower-case attribute "status".
            Debug = StringUtil.StrToBool(GetValueByKey(doc, Config_Const.Node_Debug, Config_Const.Attr_Debug_Status));

            //15. Uploader to be used
            _uploadWSAppAbbr = GetValueByKey(doc, Config_Const.Node_Upload_WS, Config_Const.Attr_Upload_WS);
            // Equals is case-sensitive, so only the exact text "wininet" selects
            // procUploadWinInet.exe. "WinInet", an empty value or any other text takes the else
            // branch.
            if (_uploadWSAppAbbr.Equals(Config_Const.Attr_Upload_WS_V_INET))
            {
                _uploadWSApp = "procUploadWinInet.exe";
            }
            else
            {
                _uploadWSApp = "procUpload.exe";
                // Normalizing the abbreviation means Save writes back "winhttp" rather than an
                // empty or unknown value.
                _uploadWSAppAbbr = Config_Const.Attr_Upload_WS_V_HTTP;
            }

            //16. Time tracker
            nodeValue = GetValueByKey(doc, Config_Const.Node_TimeTracker, Config_Const.Attr_TimeTracker_Enable);
            TimeTracker_On = StringUtil.StrToBool(nodeValue);



            nodeValue = GetValueByKey(doc, Config_Const.Node_Has_Sound, Config_Const.Attr_Has_Sound_Enable);
            Has_Sound = StringUtil.StrToBool(nodeValue);

            //17. Reload Activity
            nodeValue = GetValueByKey(doc, Config_Const.Node_Reload_Activity, Config_Const.Attr_Reload_Activity_Enable);
            Reload_Activity = StringUtil.StrToBool(nodeValue);
        

            //18..
            nodeValue = GetValueByKey(doc, Config_Const.Node_Startup, Config_Const.Attr_Startup_On);
            Startup_On = StringUtil.StrToBool(nodeValue);

            nodeValue = GetValueByKey(doc, Config_Const.Node_Startup, Config_Const.Attr_Startup_ShowWidget);      
            Startup_ShowWidget = StringUtil.StrToBool(nodeValue);
            // StrToBool has already run on the empty string; this override then forces true, so a
            // missing ShowWidget attribute means show.
            if (nodeValue.Length == 0)
            {
                Startup_ShowWidget = true;
            }

            nodeValue = GetValueByKey(doc, Config_Const.Node_Startup, Config_Const.Attr_Startup_ShowBubble);
            Startup_ShowBubble = StringUtil.StrToBool(nodeValue);
            // The same override as for ShowWidget: a missing ShowBubble attribute means show.
            if (nodeValue.Length == 0)
            {
                Startup_ShowBubble = true;
            }
        }

        /// <summary>
        /// Builds a new document that contains only the elements created below and overwrites the
        /// file with it, so any other content in the existing file is dropped. Attribute values are
        /// set through SetAttribute, and XmlDocument escapes them when it writes the file.
        /// </summary>
        public void Save()
        {
            string configFile = AppSettings.ConfigFile;

            XmlDocument doc = new XmlDocument();
            // The root is the document's first and only top-level node, and no XML declaration is
            // added ahead of it. GetValueByKey's doc.FirstChild lookup relies on this layout when
            // the file is read back.
            XmlElement root = doc.CreateElement(Config_Const.Node_Root);
            doc.AppendChild(root);


            //1.
            XmlElement taskRemind = doc.CreateElement(Config_Const.Node_TaskRemind);
            taskRemind.SetAttribute(Config_Const.Attr_TaskRemind_On, StringUtil.BoolToStr(TaskRemind_On));
            taskRemind.SetAttribute(Config_Const.Attr_TaskRemind_Interval, StringUtil.IntToStr(TaskRemind_Interval));
            taskRemind.SetAttribute(Config_Const.Attr_TaskRemind_AllowChange, StringUtil.BoolToStr(TaskRemind_AllowChange));
            root.AppendChild(taskRemind);

            XmlElement toolTip = doc.CreateElement(Config_Const.Node_ToolTip);
            toolTip.SetAttribute(Config_Const.Attr_ToolTip_Type, ToolTip_Type);
            root.AppendChild(toolTip);

            //2. 
            XmlElement login = doc.CreateElement(Config_Const.Node_Login);
            login.SetAttribute(Config_Const.Attr_Login_UserName, Login_UserName);
            login.SetAttribute(Config_Const.Attr_Login_RememberPassword, StringUtil.BoolToStr(Login_RememberPassword));
            login.SetAttribute(Config_Const.Attr_Login_Password, Login_Password);
            root.AppendChild(login);

            //3.
            XmlElement screenShot = doc.CreateElement(Config_Const.Node_ScreenshotCapture);
            screenShot.SetAttribute(Config_Const.Attr_ScreenshotCapture_Method, ScreenshotCapture_Method);
            root.AppendChild(screenShot);

            //4.
            XmlElement defaultProj = doc.CreateElement(Config_Const.Node_DefaultProject);
            defaultProj.SetAttribute(Config_Const.Attr_DefaultProject_On, StringUtil.BoolToStr(DefaultProject_On));
            defaultProj.SetAttribute(Config_Const.Attr_DefaultProject_ID, DefaultProject_ID);
            root.AppendChild(defaultProj);

            //5.old suspend reminder
            XmlElement suspendReminder = doc.CreateElement(Config_Const.Node_SuspendRemind);
            suspendReminder.SetAttribute(Config_Const.Attr_SuspendRemind_On, StringUtil.BoolToStr(SuspendRemind_On));
            suspendReminder.SetAttribute(Config_Const.Attr_SuspendRemind_Interval, StringUtil.IntToStr(SuspendRemind_Interval));
            root.AppendChild(suspendReminder);

            //6
            XmlElement webCam = doc.CreateElement(Config_Const.Node_Webcam);
            webCam.SetAttribute(Config_Const.Attr_Webcam_On, StringUtil.BoolToStr(Webcam_On));
            webCam.SetAttribute(Config_Const.Attr_Webcam_Allow_Change, StringUtil.BoolToStr(webcam_allow_change));
            webCam.SetAttribute(Config_Const.Attr_Webcam_Use_Legacy_Version, StringUtil.BoolToStr(Webcam_Legacy));
            root.AppendChild(webCam);

            //7
            XmlElement screenshotPrompt = doc.CreateElement(Config_Const.Node_ScreenshotPrompt);
            screenshotPrompt.SetAttribute(Config_Const.Attr_ScreenshotPrompt_On, StringUtil.BoolToStr(ScreenshotPrompt_On));
            screenshotPrompt.SetAttribute(Config_Const.Attr_ScreenshotPrompt_AllowChange, StringUtil.BoolToStr(ScreenshotPrompt_AllowChange));
            // PromptType is written with ToString and read back with Int32.TryParse, so it
            // round-trips as a plain decimal integer.
            screenshotPrompt.SetAttribute(Config_Const.Attr_ScreenshotPrompt_PromptType, ScreenshotPrompt_PromptType.ToString());
            screenshotPrompt.SetAttribute(Config_Const.Attr_ScreenshotPrompt_Interval, StringUtil.IntToStr(ScreenshotPrompt_Interval));
            root.AppendChild(screenshotPrompt);

            //8
            XmlElement server = doc.CreateElement(Config_Const.Node_Server);
            // The value goes through the getter, so a blank stored host is saved as the default
            // server name and is no longer blank on the next load.
            server.SetAttribute(Config_Const.Attr_Server_HostName, Server_HostName);
            root.AppendChild(server);

            //9
            XmlElement proxy = doc.CreateElement(Config_Const.Node_Proxy);
            proxy.SetAttribute(Config_Const.Attr_Proxy_On, StringUtil.BoolToStr(Proxy_On));
            proxy.SetAttribute(Config_Const.Attr_Proxy_Host, Proxy_Host);
            proxy.SetAttribute(Config_Const.Attr_Proxy_Port, StringUtil.IntToStr(Proxy_Port));
            proxy.SetAttribute(Config_Const.Attr_Proxy_UserName, Proxy_UserName);
            proxy.SetAttribute(Config_Const.Attr_Proxy_Password, Proxy_Password);

            root.AppendChild(proxy);

            //10
            XmlElement log = doc.CreateElement(Config_Const.Node_Logging);
            log.SetAttribute(Config_Const.Attr_Logging_On, StringUtil.BoolToStr(Logging_On));
            log.SetAttribute(Config_Const.Attr_Logging_DaysKept, StringUtil.IntToStr(Logging_DaysKept));
            root.AppendChild(log);

            //11
            XmlElement imageLog = doc.CreateElement(Config_Const.Node_ImageLogging);
            imageLog.SetAttribute(Config_Const.Attr_ImageLogging_On, StringUtil.BoolToStr(ImageLogging_On));
            root.AppendChild(imageLog);

            //12.
            XmlElement startup = doc.CreateElement(Config_Const.Node_Startup);
            startup.SetAttribute(Config_Const.Attr_Startup_On, StringUtil.BoolToStr(Startup_On));

            startup.SetAttribute(Config_Const.Attr_Startup_ShowWidget, StringUtil.BoolToStr(Startup_ShowWidget));
                       
            startup.SetAttribute(Config_Const.Attr_Startup_ShowBubble, StringUtil.BoolToStr(Startup_ShowBubble));           

            root.AppendChild(startup);

            //13
            XmlElement client = doc.CreateElement(Config_Const.Node_Client);
            client.SetAttribute(Config_Const.Attr_Client_Ver, Client_Ver);
            root.AppendChild(client);

            //14
            XmlElement debug = doc.CreateElement(Config_Const.Node_Debug);
            debug.SetAttribute(Config_Const.Attr_Debug_Status, StringUtil.BoolToStr(Debug));
            root.AppendChild(debug);

            //15.Saving user preference for 'Uploader to be used'
            XmlElement httpForFileUpload = doc.CreateElement(Config_Const.Node_Upload_WS);
            // Saves the abbreviation, not the executable name; LoadConfiguration derives the
            // executable name from the abbreviation.
            httpForFileUpload.SetAttribute(Config_Const.Attr_Upload_WS, UploadWSAppAbbr);
            root.AppendChild(httpForFileUpload);

            //16. TimeTracker_On
            XmlElement timeTrackerOn = doc.CreateElement(Config_Const.Node_TimeTracker);
            timeTrackerOn.SetAttribute(Config_Const.Attr_TimeTracker_Enable, StringUtil.BoolToStr(TimeTracker_On));
            root.AppendChild(timeTrackerOn);
            

            XmlElement has_sound = doc.CreateElement(Config_Const.Node_Has_Sound);
            has_sound.SetAttribute(Config_Const.Attr_Has_Sound_Enable, StringUtil.BoolToStr(Has_Sound));
            root.AppendChild(has_sound);

            XmlElement reload_activity = doc.CreateElement(Config_Const.Node_Reload_Activity);
            reload_activity.SetAttribute(Config_Const.Attr_Reload_Activity_Enable, StringUtil.BoolToStr(Reload_Activity));
            root.AppendChild(reload_activity);

            // A write failure is logged and not rethrown. The caller gets no signal, and the
            // in-memory values stay as they are.
            try
            {
                doc.Save(configFile);
            }
            catch (System.Exception ex)
            {
                _log.Error(string.Format("Store local configuration file({0} failed!)", configFile), ex);
            }
        }

        /// <summary>
        /// Reads attrName from the first element named nodeName under the document's first node. It
        /// returns "" when the element or the attribute is absent, so callers cannot tell a missing
        /// setting from an empty one. For example, with &lt;TaskRemind On="1"/&gt; in the file, the
        /// keys TaskRemind and Interval yield "".
        /// </summary>
        private string GetValueByKey(XmlDocument doc, string nodeName, string attrName)
        {
            // SelectSingleNode treats nodeName as an XPath expression relative to the root, so it
            // must be a plain element name. If the element appears more than once, the first match
            // wins.
            XmlNode node = doc.FirstChild.SelectSingleNode(nodeName);
            if (node != null)
            {
                XmlAttribute attr = node.Attributes[attrName];
                if (attr != null)
                {
                    return attr.Value;
                }
            }
            return "";
        }

        public bool TaskRemind_On
        {
            get { return _taskRemind_On; }
            set { _taskRemind_On = value; }
        }

        public int TaskRemind_Interval
        {
            get { return _taskRemind_Interval; }
            set { _taskRemind_Interval = value; }
        }
        public bool TaskRemind_AllowChange
        {
            get { return _taskRemind_AllowChange; }
            set { _taskRemind_AllowChange = value; }
        }

        public string ToolTip_Type
        {
            get { return _toolTip_Type; }
            set { _toolTip_Type = value; }
        }

        public string Login_UserName
        {

            get { return _login_UserName; }
            set { _login_UserName = value; }
        }
        public string Login_Password
        {
            get { return _login_Password; }
            set { _login_Password = value; }
        }

        public bool Login_RememberPassword
        {
            get { return _login_RememberPassword; }
            set { _login_RememberPassword = value; }
        }

        public string ScreenshotCapture_Method
        {
            get { return _screenshotCapture_Method; }
            set { _screenshotCapture_Method = value; }
        }

        public int ScreenCapture_Size
        {
            get { return _screenCapture_Size; }
            set { _screenCapture_Size = value; }
        }

        public bool DefaultProject_On
        {
            get { return _defaultProject_On; }
            set { _defaultProject_On = value; }
        }

        public string DefaultProject_ID
        {
            get { return _defaultProject_ID; }
            set { _defaultProject_ID = value; }
        }

         public bool SuspendRemind_On
        {
            get { return _suspendRemind_On; }
            set { _suspendRemind_On = value; }
        }

        public int SuspendRemind_Interval
        {
            get { return _suspendRemind_Interval; }
            set { _suspendRemind_Interval = value; }
        }

        public bool Webcam_On
        {
            get { return _webcam_On; }
            set { _webcam_On = value; }
        }

        /// <summary>
        /// The lower-case name is kept as it stands; LoadConfiguration and Save use this accessor
        /// for the webcam AllowChange attribute.
        /// </summary>
        public bool webcam_allow_change
        {
            get { return this._webcam_allow_change; }
            set { this._webcam_allow_change = value; }
        }

        public bool Webcam_Legacy
        {
            get { return _webcam_legacy; }
            set { _webcam_legacy = value; }
        }

        public bool ScreenshotPrompt_AllowChange
        {
            get { return _screenshotPrompt_AllowChange; }
            set { _screenshotPrompt_AllowChange = value; }
        }

        public int ScreenshotPrompt_PromptType
        {
            get { return _screenshotPrompt_PromptType; }
            set { _screenshotPrompt_PromptType = value; }
        }

        public bool ScreenshotPrompt_On
        {
            get { return _screenshotPrompt_On; }
            set { _screenshotPrompt_On = value; }
        }

        public int ScreenshotPrompt_Interval
        {
            get { return _screenshotPrompt_Interval; }
            set { _screenshotPrompt_Interval = value; }
        }   
        
        /// <summary>
        /// Falls back to ClientMgr's default server whenever the stored name is empty or
        /// whitespace, so readers never see a blank host, even before a load.
        /// </summary>
        public string Server_HostName
        {
            get 
            {
                if (_server_HostName == "" || _server_HostName.Trim() == "")
                {
                    return ClientMgr.GetInstance().DefServer;
                }
                return _server_HostName;
            }
            set { _server_HostName = value; }
        }

        public bool Proxy_On
        {
            get { return _proxy_On; }
            set { _proxy_On = value; }
        }

        public string Proxy_Host
        {
            get { return _proxy_Host; }
            set { _proxy_Host = value; }
        }

        public int Proxy_Port
        {
            get { return _proxy_Port; }
            set { _proxy_Port = value; }
        }
        
        public string Proxy_UserName
        {
            get { return _proxy_UserName; }
            set { _proxy_UserName = value; }
        }
        
        public string Proxy_Password
        {
            get { return _proxy_Password; }
            set { _proxy_Password = value; }
        }

        public bool Logging_On
        {
            get { return _logging_On; }
            set { _logging_On = value; }
        }
        public int Logging_DaysKept
        {
            get { return _logging_DaysKept; }
            set { _logging_DaysKept = value; }
        }
        public bool ImageLogging_On
        {
            get { return _imageLogging_On; }
            set { _imageLogging_On = value; }
        }
        public bool Startup_On
        {
            get { return _startup_On; }
            set { _startup_On = value; }
        }

        public bool Startup_ShowWidget
        {
            get { return this._startup_ShowWidget; }
            set { this._startup_ShowWidget = value; }
        }

        public bool Startup_ShowBubble
        {
            get { return this._startup_ShowBubble; }
            set { this._startup_ShowBubble = value; }
        }

        public string Client_Ver
        {
            get { return _client_Ver; }
            set { _client_Ver = value; }
        }
        public bool Debug
        {
            get { return _debug; }
            set { _debug = value; }
        }

        /// <summary>
        /// Setting this does not change UploadWSApp; the executable name is re-derived only on the
        /// next LoadConfiguration.
        /// </summary>
        public string UploadWSAppAbbr
        {
            get { return this._uploadWSAppAbbr; }
            set { this._uploadWSAppAbbr = value; }
        }

        public string UploadWSApp
        {
            get { return this._uploadWSApp; }
            set { this._uploadWSApp = value; }
        }

        public bool TimeTracker_On
        {
            get { return this._timeTracker_On; }
            set { this._timeTracker_On = value; }
        }

        public bool Has_Sound
        {
            get { return this._has_sound; }
            set { this._has_sound = value; }
        }

        public bool Reload_Activity
        {
            get { return this._reload_activity; }
            set { this._reload_activity = value; }
        }
    }

    /// <summary>
    /// Names of the XML elements (Node_) and attributes (Attr_) used in the configuration file.
    /// Attribute names such as "On" or "enable" recur under different elements, which works because
    /// every lookup selects the element first. The fields are static but not readonly, so an
    /// assignment anywhere would change the layout for both load and save.
    /// </summary>
    public sealed class Config_Const
    {
        /// <summary>
        /// Root element name written by Save. GetValueByKey does not check it and reads from
        /// whatever node comes first.
        /// </summary>
        public static string Node_Root = "CONFIG";
        
        public static string Node_TaskRemind = "TaskRemind";
        public static string Attr_TaskRemind_On = "On";
        public static string Attr_TaskRemind_Interval = "Interval";
        public static string Attr_TaskRemind_AllowChange = "AllowChange";

        public static string Node_ToolTip = "ToolTip";
        public static string Attr_ToolTip_Type = "Type";


        public static string Node_Login = "Login";
        public static string Attr_Login_UserName = "UserName";
        public static string Attr_Login_RememberPassword = "RememberPassword";
        public static string Attr_Login_Password = "Password";

        public static string Node_ScreenshotCapture = "ScreenshotCapture";
        public static string Attr_ScreenshotCapture_Method = "Method";

        public static string Node_DefaultProject = "DefaultProject";
        public static string Attr_DefaultProject_On = "On";
        public static string Attr_DefaultProject_ID = "ID";

        public static string Node_SuspendRemind = "SuspendRemind";
        public static string Attr_SuspendRemind_On = "On";
        public static string Attr_SuspendRemind_Interval = "Interval";

        public static string Node_Webcam = "Webcam";
        public static string Attr_Webcam_On = "On";
        public static string Attr_Webcam_Allow_Change = "AllowChange";
        public static string Attr_Webcam_Use_Legacy_Version = "UseLegacyVersion";

        public static string Node_ScreenshotPrompt = "ScreenshotPrompt";
        public static string Attr_ScreenshotPrompt_On = "On";
        public static string Attr_ScreenshotPrompt_AllowChange = "AllowChange";
        public static string Attr_ScreenshotPrompt_PromptType = "PromptType";
        public static string Attr_ScreenshotPrompt_Interval = "Interval";


        public static string Node_Server = "Server";
        public static string Attr_Server_HostName = "HostName";

        public static string Node_Proxy = "Proxy";
        public static string Attr_Proxy_On = "On";
        public static string Attr_Proxy_Host = "Host";
        public static string Attr_Proxy_Port = "Port";
        public static string Attr_Proxy_UserName = "UserName";
        public static string Attr_Proxy_Password = "Password";
      

        public static string Node_Logging = "Logging";
        public static string Attr_Logging_On = "On";
        public static string Attr_Logging_DaysKept = "DaysKept";

        public static string Node_ImageLogging = "ImageLogging";
        public static string Attr_ImageLogging_On = "On";

        public static string Node_Startup= "Startup";
        public static string Attr_Startup_On = "On";
        public static string Attr_Startup_ShowWidget = "ShowWidget";
        public static string Attr_Startup_ShowBubble = "ShowBubble";

         public static string Node_Upload = "Upload";
        public static string Attr_Upload_Direct = "Direct";

        public static string Node_Client = "Client";
        public static string Attr_Client_Ver = "Ver";

        public static string Node_Debug = "Debug";
        /// <summary>
        /// Lower-case "status", unlike most attribute names here; XML names are case-sensitive, so
        /// load and save must both use this constant.
        /// </summary>
        public static string Attr_Debug_Status = "status";

        public static string Node_Lang = "Language";
        public static string Attr_Lang_Def = "Default";

        //Option to upload using WinInet or WinHttp
        public static string Node_Upload_WS = "HTTP";
        /// <summary>
        /// The uploader choice lives in the "variation" attribute of the "HTTP" element. The two V_
        /// constants below are the only values LoadConfiguration recognizes.
        /// </summary>
        public static string Attr_Upload_WS = "variation";
        public static string Attr_Upload_WS_V_INET = "wininet";
        public static string Attr_Upload_WS_V_HTTP = "winhttp";


        //Time Tracker
        public static string Node_TimeTracker = "TimeTracker";
        public static string Attr_TimeTracker_Enable = "enable";

        //Has Sound
        public static string Node_Has_Sound = "HasSound";
        public static string Attr_Has_Sound_Enable = "enable";

        //Reload Activity
        public static string Node_Reload_Activity = "ReloadActivity";
        public static string Attr_Reload_Activity_Enable = "enable";
        

        public Config_Const() { }
    }
}
