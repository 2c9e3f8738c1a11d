using System;
using System.IO;
using System.Threading;
using BrariRel;
using LandaRen;
using LandaRen.Util;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void ClientMgrConfiguresLoggingToAFileBesideTheProgram()
        {
            // Called first so logging is configured before the marker is written.
            ClientMgr.GetInstance();
            string marker = Guid.NewGuid().ToString();
            new Log(typeof(StartTests)).Info(marker);

            string log = AppSettings.GetInstance().CurrentAppFolder + "LandaRen.log";
            Assert.Contains("[ProcessID ", File.ReadAllText(log));
            Assert.Contains(marker, File.ReadAllText(log));
        }
    }

    public class ConfigurationTests
    {
        /// <summary>
        /// A shared singleton, so each test sets every value it later asserts.
        /// </summary>
        private readonly Configuration _config = Configuration.GetInstance();

        [Fact]
        public void SaveThenLoadGivesTheValuesBack()
        {
            _config.TaskRemind_Interval = 45;
            _config.Login_UserName = "alice";
            _config.Server_HostName = "ws.example.test";
            _config.Proxy_On = true;
            _config.Proxy_Port = 8080;
            _config.Startup_ShowBubble = false;
            _config.Save();

            // Values are changed before loading, so the assertions prove they came from the file.
            _config.TaskRemind_Interval = 1;
            _config.Login_UserName = "";
            _config.Server_HostName = "";
            _config.Proxy_On = false;
            _config.Proxy_Port = 0;
            _config.Startup_ShowBubble = true;
            _config.LoadConfiguration();

            Assert.Equal(45, _config.TaskRemind_Interval);
            Assert.Equal("alice", _config.Login_UserName);
            Assert.Equal("ws.example.test", _config.Server_HostName);
            Assert.True(_config.Proxy_On);
            Assert.Equal(8080, _config.Proxy_Port);
            Assert.False(_config.Startup_ShowBubble);
        }

        [Fact]
        public void MissingFileOrAttributesGiveTheDefaults()
        {
            // With no file, values already in memory stay, except a blank host name, which becomes
            // DefServer.
            File.Delete(AppSettings.ConfigFile);
            _config.TaskRemind_Interval = 77;
            _config.Server_HostName = " ";
            _config.LoadConfiguration();
            Assert.Equal(77, _config.TaskRemind_Interval);
            Assert.Equal(ClientMgr.GetInstance().DefServer, _config.Server_HostName);

            // Missing attributes give the defaults: interval 30, reminder on, widget shown. A
            // prompt interval of 0 also falls back to 15.
            File.WriteAllText(AppSettings.ConfigFile, "<CONFIG><TaskRemind /><ScreenshotPrompt Interval=\"0\" /></CONFIG>");
            _config.LoadConfiguration();
            Assert.Equal(30, _config.TaskRemind_Interval);
            Assert.True(_config.TaskRemind_On);
            Assert.Equal(15, _config.ScreenshotPrompt_Interval);
            Assert.True(_config.Startup_ShowWidget);
            Assert.Equal(ClientMgr.GetInstance().DefServer, _config.Server_HostName);
            File.Delete(AppSettings.ConfigFile);
        }
    }

    public class RequestRecordTests
    {
        [Fact]
        public void WriteThenParseGivesTheFieldsBack()
        {
            string file = StandIns.NewFolder() + "request.xml";
            UploadScreenRequestRecord record = new UploadScreenRequestRecord();
            record.UploadType = 2;
            record.UserID = "42";
            record.LogTime = "1700000000";
            record.Filecrc32 = "CBF43926";
            record.Screenrecordid = "S1";
            record.Screensaver = "1";
            record.S3BucketName2 = "thumbs";
            record.UploadS3Ver = 2;
            record.BUCloud = true;
            record.ScreenFolder = "/tmp/screens/";
            record.ProxyPort = 3128;
            record.UploadUrl = "http://ws.test/upload?a=1&b=2";
            // The URL and password hold XML special characters to check escaping on the round
            // trip.
            record.ProxyPassword = "p<w>&\"'";
            Assert.True(record.writeToFile(file));

            UploadScreenRequestRecord parsed = new UploadScreenRequestRecord();
            Assert.True(parsed.parseFromFile(file));
            Assert.Equal(2, parsed.UploadType);
            Assert.Equal("uploadscreen", parsed.Action);
            Assert.Equal("42", parsed.UserID);
            Assert.Equal("1700000000", parsed.LogTime);
            Assert.Equal("CBF43926", parsed.Filecrc32);
            Assert.Equal("S1", parsed.Screenrecordid);
            Assert.Equal("1", parsed.Screensaver);
            Assert.Equal("thumbs", parsed.S3BucketName2);
            Assert.Equal(2, parsed.UploadS3Ver);
            Assert.True(parsed.BUCloud);
            Assert.Equal("/tmp/screens/", parsed.ScreenFolder);
            Assert.Equal(3128, parsed.ProxyPort);
            Assert.Equal("http://ws.test/upload?a=1&b=2", parsed.UploadUrl);
            Assert.Equal("p<w>&\"'", parsed.ProxyPassword);

            // A missing file gives false rather than an exception.
            Assert.False(parsed.parseFromFile(file + ".missing"));
        }
    }

    public class WorkScheduleTests
    {
        // 2024-01-01 was a Monday.
        private static int Utc(int day, int hour)
        {
            // Seconds since 1970-01-01 for a time with no zone, e.g. Utc(6, 3) is Saturday 03:00.
            return (int)(new DateTime(2024, 1, day, hour, 0, 0) - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        [Fact]
        public void ScheduleJudgesDaysAndHoursInItsZone()
        {
            WorkScheduleMgr mgr = WorkScheduleMgr.GetInstance();
            // With no schedule loaded, every time counts as in schedule.
            Assert.True(mgr.IsInScheduleTime(Utc(6, 3)));

            // Days 1 to 5 are Monday to Friday. The end hour is exclusive, so 18:00 is outside.
            Assert.True(mgr.Initialize("<WorkSchedule TimeZone=\"z\" Days=\"1,2,3,4,5\" Start=\"09:00\" End=\"18:00\" />"));
            Assert.True(mgr.IsInScheduleTime(Utc(1, 10)));
            Assert.False(mgr.IsInScheduleTime(Utc(6, 10)));
            Assert.False(mgr.IsInScheduleTime(Utc(1, 18)));
            Assert.False(mgr.IsInScheduleTime(Utc(2, 8)));
            // Saturday moves to Monday 09:00. Past the start moves to the next work day, and
            // exactly at the start keeps the same day.
            Assert.Equal("2024-01-08 09:00", mgr.GetNextWorkTime(new DateTime(2024, 1, 6, 10, 0, 0)));
            Assert.Equal("2024-01-02 09:00", mgr.GetNextWorkTime(new DateTime(2024, 1, 1, 9, 1, 0)));
            Assert.Equal("2024-01-01 09:00", mgr.GetNextWorkTime(new DateTime(2024, 1, 1, 9, 0, 0)));

            // Day 8, a malformed time or text that is not XML are all rejected.
            Assert.False(mgr.Initialize("<WorkSchedule TimeZone=\"z\" Days=\"1,8\" Start=\"09:00\" End=\"18:00\" />"));
            Assert.False(mgr.Initialize("<WorkSchedule TimeZone=\"z\" Days=\"1\" Start=\"9h\" End=\"18:00\" />"));
            Assert.False(mgr.Initialize("not a schedule"));
        }
    }

    public class OnceTimerTests
    {
        [Fact]
        public void RegisteredHandlerRunsOnceWithItsParameters()
        {
            int calls = 0;
            object[] received = null;
            ManualResetEvent fired = new ManualResetEvent(false);
            OnceTimerMgr.GetInstance().Register(WSOnceTimer.MAIN_SESSIONTIME, parameters =>
            {
                Interlocked.Increment(ref calls);
                received = parameters;
                fired.Set();
            });

            OnceTimerMgr.GetInstance().Start(WSOnceTimer.MAIN_SESSIONTIME, 50, "notice", 3);

            Assert.True(fired.WaitOne(5000));
            // Waits longer so that a second firing would be counted.
            Thread.Sleep(300);
            Assert.Equal(1, calls);
            Assert.Equal(new object[] { "notice", 3 }, received);
        }
    }

    public class WindowMgrTests
    {
        [Fact]
        public void RegistersFindsAndRemovesWindows()
        {
            WindowMgr mgr = WindowMgr.GetInstance();
            // A null window is accepted, since existence is tracked by window type.
            mgr.RegisterWindow(WSWindowType.MAIN, null);
            Assert.True(mgr.IsWindowExist(WSWindowType.MAIN));
            mgr.RemoveWindow(WSWindowType.MAIN);
            Assert.False(mgr.IsWindowExist(WSWindowType.MAIN));
        }
    }

    public class HelperTests
    {
        [Fact]
        public void PasswordEncryptionRoundTrips()
        {
            string secret = CryptoUtil.EncryptPass("p@ss word", 1234);
            Assert.NotEqual("p@ss word", secret);
            Assert.Equal("p@ss word", CryptoUtil.DecryptPass(secret, 1234));
            Assert.Equal("5f933566e6a228758725650790720349", CryptoUtil.GetMD5String("password"));
        }

        [Fact]
        public void StringConversionsHandleEdgeValues()
        {
            Assert.True(StringUtil.StrToBool("TrUe"));
            Assert.True(StringUtil.StrToBool("1"));
            Assert.False(StringUtil.StrToBool("yes"));
            Assert.False(StringUtil.StrToBool(null));
            // Negative, space-padded and full-width digits all give 0, while int.MaxValue still
            // parses.
            Assert.Equal(0, StringUtil.StrToInt("-5"));
            Assert.Equal(0, StringUtil.StrToInt(" 5"));
            Assert.Equal(2147483647, StringUtil.StrToInt("2147483647"));
            Assert.Equal(0, StringUtil.StrToInt("\uFF11\uFF12"));
            Assert.False(StringUtil.isNumeric(""));
            Assert.True(StringUtil.isNumeric("007"));
        }

        [Fact]
        public void XmlEncodeEscapesAllFiveCharacters()
        {
            Assert.Equal("&amp;&lt;&gt;&quot;&apos;", XMLUtil.XMLEncode("&<>\"'"));
            Assert.Equal("", XMLUtil.XMLEncode(null));
        }

        [Fact]
        public void CrcUtilAgreesWithTheUploader()
        {
            string file = StandIns.NewFolder() + "screen.jpg";
            StandIns.WriteImage(file);
            // Both must give the same string, because the uploader compares the client's CRC text
            // with its own.
            Assert.Equal(CRC32Utility.CalculateCRC(file), CRCUtil.CalculateCRC(file));
        }
    }
}

namespace Tests
{
    public class Form1Tests
    {
        private static System.Windows.Forms.DialogResult ShowAndPress(bool ok)
        {
            using (Form1 form = new Form1())
            {
                // Pressing a button once the form is shown closes the dialog without a user.
                form.Shown += (sender, e) => (ok ? (System.Windows.Forms.IButtonControl)form.AcceptButton : form.CancelButton).PerformClick();
                return form.ShowDialog();
            }
        }

        [Fact]
        public void OkGoesOnAndCancelStops()
        {
            Assert.Equal(System.Windows.Forms.DialogResult.OK, ShowAndPress(true));
            Assert.Equal(System.Windows.Forms.DialogResult.Cancel, ShowAndPress(false));
        }
    }
}
