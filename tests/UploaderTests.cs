using System;
using System.IO;
using BrariRel;
using Xunit;

namespace Tests
{
    public class UploaderTests
    {
        private readonly string _dir = StandIns.NewFolder();
        private readonly string _logs = StandIns.NewFolder();
        private readonly string _time = StandIns.UniqueTime();

        /// <summary>
        /// Order: key token, auth token, temp, full and thumb buckets, user id, screen id, log
        /// time, crc, "1", "1", image folder, log folder.
        /// </summary>
        private string[] Args(string crc, string auth = null, string keyToken = null)
        {
            return new string[]
            {
                keyToken ?? StandIns.KeyToken("S3RVER", "S3RVER"),
                auth ?? StandIns.AuthToken("42", "S" + _time, _time, crc),
                StandIns.TempBucket, StandIns.FullBucket, StandIns.ThumbBucket,
                "42", "S" + _time, _time, crc, "1", "1", _dir, _logs
            };
        }

        private string LogText()
        {
            // The log name uses the local date, so a run crossing midnight reads the wrong file.
            return File.ReadAllText(_logs + "wsclient." + DateTime.Now.ToString("yyyyMMdd") + ".log");
        }

        [Fact]
        public void UploadsFullAndThumbAndWritesSuccessFile()
        {
            byte[] full = StandIns.WriteImage(_dir + "screen_" + _time + ".jpg");
            byte[] thumb = StandIns.WriteImage(_dir + "screen_" + _time + "_thumb.jpg");

            S3Sample.Program.Main(Args(CRC32Utility.CalculateCRC(_dir + "screen_" + _time + ".jpg")));

            Assert.Equal(full, StandIns.GetObject(StandIns.FullBucket, "screen_S" + _time + ".jpg"));
            Assert.Equal(thumb, StandIns.GetObject(StandIns.ThumbBucket, "screen_thumb_S" + _time + ".jpg"));
            // Temp keys carry the user id as a folder; success means both were moved out.
            Assert.False(StandIns.ObjectExists(StandIns.TempBucket, "42/screen_S" + _time + ".jpg"));
            Assert.False(StandIns.ObjectExists(StandIns.TempBucket, "42/screen_thumb_S" + _time + ".jpg"));
            Assert.Equal("1", File.ReadAllText(_dir + "success_" + _time + ".log"));
        }

        [Fact]
        public void WrongArgumentCountWritesProcUploadLog()
        {
            // With too few arguments there is no log folder, so this log sits beside the
            // uploader's assembly.
            string log = Path.Combine(Path.GetDirectoryName(typeof(S3Sample.Program).Assembly.Location), "proc_upload.log");
            S3Sample.Program.Main(new string[] { "secret", _time });

            Assert.Contains("Invalid number of parameters. Number of Parameters = 2", File.ReadAllText(log));
            Assert.Contains("args[1]=" + _time, File.ReadAllText(log));
            // The first argument is in the key token position and must never be echoed, unlike the
            // others.
            Assert.DoesNotContain("secret", File.ReadAllText(log));
        }

        [Fact]
        public void RefusedUploadsLeaveNoSuccessFile()
        {
            StandIns.WriteImage(_dir + "screen_" + _time + ".jpg");
            string crc = CRC32Utility.CalculateCRC(_dir + "screen_" + _time + ".jpg");

            S3Sample.Program.Main(Args(crc, "00"));
            Assert.Contains("Invalid Authentication Token", LogText());

            // The auth token is signed over this crc too, so only the crc check can reject it.
            S3Sample.Program.Main(Args("DEADBEEF"));
            Assert.Contains("Invalid File CRC Detected", LogText());

            string[] missingBucket = Args(crc);
            // Index 3 is the full bucket; one that does not exist must not yield a success file.
            missingBucket[3] = "landaren-missing";
            S3Sample.Program.Main(missingBucket);
            Assert.False(File.Exists(_dir + "success_" + _time + ".log"));

            File.Delete(_dir + "screen_" + _time + ".jpg");
            // An empty crc is what CalculateCRC returns for a missing file.
            S3Sample.Program.Main(Args(""));
            Assert.Contains("Critical Error - File " + _dir, LogText());

            Assert.False(File.Exists(_dir + "success_" + _time + ".log"));
            Assert.False(StandIns.ObjectExists(StandIns.FullBucket, "screen_S" + _time + ".jpg"));
        }
    }

    public class BrariRelTests
    {
        [Fact]
        public void Crc32GivesTheStandardCheckValue()
        {
            string file = StandIns.NewFolder() + "check.txt";
            File.WriteAllText(file, "123456789");
            // The standard CRC-32 check value for "123456789", as uppercase hex with no prefix.
            Assert.Equal("CBF43926", CRC32Utility.CalculateCRC(file));
            Assert.Equal("", CRC32Utility.CalculateCRC(file + ".missing"));
        }

        [Fact]
        public void HmacSha1MatchesTheKnownDigest()
        {
            Assert.Equal("EFFCDF6AE5EB2FA2D27416D5F184DF9C259A7C79", HMACSHA1Encryption.CalculateDigest("Jefe", "what do ya want for nothing?"));
        }

        [Fact]
        public void DecypherS3TokensSplitsTheKeys()
        {
            string access = "x", secret = "x";
            // The slash in the secret has to survive, and the zero padding must be stripped.
            S3Util.decypherS3Tokens(StandIns.KeyToken("AKIDEXAMPLE", "wJiejBTlvKCXP/J8GAMUQ"), ref access, ref secret);
            Assert.Equal("AKIDEXAMPLE", access);
            Assert.Equal("wJiejBTlvKCXP/J8GAMUQ", secret);

            // A token that cannot be decrypted still overwrites both outputs with empty strings.
            S3Util.decypherS3Tokens("0", ref access, ref secret);
            Assert.Equal("", access);
            Assert.Equal("", secret);
        }

        [Fact]
        public void WSFileUtilWritesOnlyWhatItsFlagsAllow()
        {
            string dir = StandIns.NewFolder();
            string log = dir + "wsclient." + DateTime.Now.ToString("yyyyMMdd") + ".log";
            WSFileUtil util = new WSFileUtil();
            util.setLogPath(dir);
            util.WriteToLog(WSFileUtil.TYPE_TRACE, "hidden");
            util.WriteToLog(WSFileUtil.TYPE_LOG, "hidden");
            // With both flags off no file is created at all, not even an empty one.
            Assert.Empty(Directory.GetFiles(dir));

            util.setTraceFlag(true);
            util.setLoggingFlag(true);
            util.WriteToLog(WSFileUtil.TYPE_TRACE, "traced");
            util.WriteToLog(WSFileUtil.TYPE_LOG, "logged");
            Assert.Contains("[Uploader] traced", File.ReadAllText(dir + "screenrecord_trace.log"));
            Assert.Contains("[Uploader] logged", File.ReadAllText(log));
            // A trailing backslash is appended even to a path using '/' separators.
            Assert.Equal(dir.TrimEnd('/') + "\\", WSFileUtil.normalizeDirPath(dir.TrimEnd('/')));
        }
    }
}
