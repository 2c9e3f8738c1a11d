using System;
using System.IO;
using System.Linq;
using LandaRen;
using Xunit;

namespace Tests
{
    public class UploadTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder and time.
        /// </summary>
        private readonly string _dir = StandIns.NewFolder();
        private readonly string _time = StandIns.UniqueTime();

        private UploadScreenRequestRecord Record()
        {
            UploadScreenRequestRecord record = new UploadScreenRequestRecord();
            record.UserID = "42";
            record.ProjectID = "7";
            // Bucket keys use this record id while local file names use the log time, e.g.
            // screen_<time>.jpg is stored as screen_R<time>.jpg.
            record.Screenrecordid = "R" + _time;
            record.LogTime = _time;
            // The ampersand has to reach the posted fields as it is.
            record.Notice = "a & b";
            record.ScreenFolder = _dir;
            record.ConfigFolder = _dir;
            record.S3BucketKey = StandIns.KeyToken("S3RVER", "S3RVER");
            record.S3BucketName0 = StandIns.TempBucket;
            record.S3BucketName1 = StandIns.FullBucket;
            record.S3BucketName2 = StandIns.ThumbBucket;
            record.UploadS3Ver = 2;
            return record;
        }

        [Fact]
        public void S3UploadRunsTheUploaderFromTheClientFolder()
        {
            byte[] full = StandIns.WriteImage(_dir + "screen_" + _time + ".jpg");
            byte[] thumb = StandIns.WriteImage(_dir + "screen_" + _time + "_thumb.jpg");
            UploadScreenRequestRecord record = Record();
            // The crc must be of the full image or the uploader refuses the file.
            record.Filecrc32 = CRCUtil.CalculateCRC(_dir + "screen_" + _time + ".jpg");

            Assert.True(UploadScreenUtil.uploadScreenShotToCloud(record));
            Assert.Equal(full, StandIns.GetObject(StandIns.FullBucket, "screen_R" + _time + ".jpg"));
            Assert.Equal(thumb, StandIns.GetObject(StandIns.ThumbBucket, "screen_thumb_R" + _time + ".jpg"));

            // Removing the first run's success file is what makes its absence after the refused
            // run meaningful.
            File.Delete(_dir + "success_" + _time + ".log");
            record.S3BucketKey = StandIns.KeyToken("NOBODY", "NOTHING");
            Assert.False(UploadScreenUtil.uploadScreenShotToCloud(record));
            Assert.False(File.Exists(_dir + "success_" + _time + ".log"));
        }

        [Fact]
        public void UCloudUploadStoresEachFileInItsBucket()
        {
            string root = StandIns.NewFolder();
            // This variable is process-wide, and each bucket becomes a folder under the root.
            Environment.SetEnvironmentVariable("UCLOUD_STUB_ROOT", root);
            byte[] full = StandIns.WriteImage(_dir + "screen_" + _time + ".jpg");
            byte[] thumb = StandIns.WriteImage(_dir + "screen_" + _time + "_thumb.jpg");
            byte[] video = StandIns.WriteImage(_dir + "video_" + _time + ".jpg");
            UploadScreenRequestRecord record = Record();
            record.BUCloud = true;

            Assert.True(UploadScreenUtil.uploadScreenShotToCloud(record));
            Assert.Equal(full, File.ReadAllBytes(Path.Combine(root, StandIns.FullBucket, "screen_R" + _time + ".jpg")));
            Assert.Equal(thumb, File.ReadAllBytes(Path.Combine(root, StandIns.ThumbBucket, "screen_thumb_R" + _time + ".jpg")));
            // The video file is expected in the thumbnail bucket, not the full one.
            Assert.Equal(video, File.ReadAllBytes(Path.Combine(root, StandIns.ThumbBucket, "video_R" + _time + ".jpg")));
        }

        [Fact]
        public void WSUploadPostsTheRequestAndItsScreenshot()
        {
            byte[] full = StandIns.WriteImage(_dir + "screen_" + _time + ".jpg");
            UploadScreenRequestRecord record = Record();
            record.UploadUrl = Environment.GetEnvironmentVariable("WS_STUB_URL");

            Assert.True(UploadScreenUtil.uploadScreenShotToWS(record));
            // The stub folder is shared by all runs, so exactly one stored request may hold this
            // test's screenshot.
            string stored = Directory.GetDirectories(Environment.GetEnvironmentVariable("WS_STUB_DIR"))
                .Single(d => File.Exists(Path.Combine(d, "screen_" + _time + ".jpg")));
            Assert.Equal(full, File.ReadAllBytes(Path.Combine(stored, "screen_" + _time + ".jpg")));
            string fields = File.ReadAllText(Path.Combine(stored, "fields.json"));
            Assert.Contains("\"action\":\"uploadscreen\"", fields);
            Assert.Contains("\"userId\":\"42\"", fields);
            Assert.Contains("\"projectId\":\"7\"", fields);
            Assert.Contains("\"logtime\":\"" + _time + "\"", fields);
            Assert.Contains("\"screenRecordId\":\"R" + _time + "\"", fields);
            Assert.Contains("\"notice\":\"a & b\"", fields);

            record.UploadUrl = "http://127.0.0.1:9/upload";
            // An unreachable URL must give false rather than throw.
            Assert.False(UploadScreenUtil.uploadScreenShotToWS(record));
        }
    }
}

namespace Tests
{
    public class UCloudResultTests
    {
        [Fact]
        public void MissingFullImageFailsTheUpload()
        {
            string dir = StandIns.NewFolder();
            Environment.SetEnvironmentVariable("UCLOUD_STUB_ROOT", StandIns.NewFolder());
            // Only the thumbnail exists, so screen_1.jpg is missing and the upload must report
            // failure.
            StandIns.WriteImage(dir + "screen_1_thumb.jpg");
            UploadScreenRequestRecord record = new UploadScreenRequestRecord();
            record.LogTime = "1";
            record.Screenrecordid = "1";
            record.ScreenFolder = dir;
            record.S3BucketName1 = "full";
            record.S3BucketName2 = "thumb";
            record.BUCloud = true;
            Assert.False(UploadScreenUtil.uploadScreenShotToCloud(record));
        }
    }
}
