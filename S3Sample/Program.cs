/*
 * Runs as a command-line uploader: it checks thirteen positional arguments, decrypts storage
 * credentials, verifies an HMAC-SHA1 token over the request fields and the main image's CRC32,
 * then moves up to three JPEG images through a temporary S3 bucket into permanent buckets. Main
 * fills the static credential, bucket, flag and log-path fields that the helpers read, so they
 * must be set before doUploadToS3 or WriteToLog runs. A success marker file is written only when
 * doUploadToS3 returns true.
 */
using System;
using System.Linq;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using System.IO;              //for FileStream.
using BrariRel;
using System.Security.Cryptography;

namespace S3Sample
{
    public static class Program
    {
        public const string PROGRAM_NAME = "procUploadDirectV2";
        public const string VERSION = "1.0.20251110";

        /// <summary>
        /// Filled by decypherS3Tokens in Main and read by doUploadToS3 to build the S3 client; both
        /// stay empty when the key argument is "0".
        /// </summary>
        private static string AWS_ACCESS_KEY = "";
        private static string AWS_SECRET_KEY = "";

        /// <summary>
        /// Copied from the arguments only after both checks pass, because doUploadToS3 and
        /// VerifyFile read them as fields rather than parameters.
        /// </summary>
        private static string TEMP_BUCKET_NAME = "";
        private static string PERM_BUCKET_NAME_FULL = "";
        private static string PERM_BUCKET_NAME_THUMB = "";

        private const string TYPE_TRACE = "TRACE";
        private const string TYPE_LOG = "LOG";
        /// <summary>
        /// Set from arguments 9 and 10, where only exactly "1" enables; until then WriteToLog
        /// writes nothing because both start false.
        /// </summary>
        private static bool bLogging = false;
        private static bool bTrace = false;
        private static string LOGPATH = "";

        public static void Main(string[] args)
        {
            //New 20240805 - TLS 1.2
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            string tempS3Keys; //A String that encodes the s3_access and s3_secret_access key
            string tempBucketName; //The temp s3 bucket to put the file
            string permBucketName; //The destination bucket
            string permBucketNameThumb; //The destination bucket for thumbnails
            string authToken;
            string userIDToken;
            string screenIDToken;
            string logTimeToken;
            //local variables
            bool bFinalResult;
            string fileCRC;
            string imageDir; //The local folder holding the images

            string MY_FILE_TO_SEND_PATH;

            string traceinfo = "[" + PROGRAM_NAME + " version " + VERSION + "]";
            // Start writing out the parameters
            if (args.Length!= 13)
            {
                // invalid number of parameters
                // Critical Error! Wrong Parameters
                string log_file;
                // With a wrong argument count the log path is unknown, so the report goes to
                // proc_upload.log beside the executable and to the console, bypassing the flags.
                log_file = (new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location)).DirectoryName + "\\proc_upload.log";
                string ss = traceinfo + "Invalid number of parameters. Number of Parameters = " + args.Length.ToString()+"\n";
                for (int i =0; i < args.Length; i++)
                {
                    // Argument 0 holds the encrypted S3 keys, so it is masked as ***** here and in
                    // the trace loop below.
                    ss = ss + "args[" + i.ToString() + "]=" + (i == 0 ? "*****" : args[i]) + "\n";
                }
                using (StreamWriter log = System.IO.File.AppendText(log_file))
                {
                    log.WriteLine("{0} {1} {2} {3}",
                        DateTime.Now.ToShortDateString(),
                        DateTime.Now.ToLongTimeString(),
                        "[Uploader]",
                        ss);

                    log.Close();
                }
                Console.Out.WriteLine(ss);

                return;
            }

            // Argument order: 0 encrypted keys, 1 auth token, 2 temp bucket, 3 full-image bucket,
            // 4 thumbnail bucket, 5 user ID, 6 screen ID, 7 log time, 8 expected CRC, 9 logging
            // flag, 10 trace flag, 11 image directory, 12 log directory.
            tempS3Keys = args[0];
            authToken = args[1];
            tempBucketName = args[2];
            permBucketName = args[3];
            permBucketNameThumb = args[4];
            userIDToken = args[5];
            screenIDToken = args[6];
            logTimeToken = args[7];
            fileCRC = args[8];
            bLogging = args[9] == "1";
            bTrace = args[10] == "1";
            imageDir = args[11];
            LOGPATH = args[12];
            // File names are appended to these paths by plain concatenation, so each needs a
            // trailing backslash; LOGPATH must be set before the first WriteToLog below.
            imageDir = normalizeDirPath(imageDir);
            LOGPATH = normalizeDirPath(LOGPATH);
            for (int i = 0; i < args.Length; i++)
            {
                WriteToLog(TYPE_TRACE, "Args[" + i.ToString() + "]=" + (i == 0 ? "*****" : args[i]));
            }
            WriteToLog(TYPE_LOG, traceinfo);
            WriteToLog(TYPE_TRACE, traceinfo);

            // An empty access key is only traced; the run continues and the S3 client is later
            // built with whatever values came back.
            decypherS3Tokens(tempS3Keys, ref AWS_ACCESS_KEY, ref AWS_SECRET_KEY);
            if (AWS_ACCESS_KEY=="")
            {
                WriteToLog(TYPE_TRACE, "Server Keys are empty");
            } else {
                WriteToLog(TYPE_TRACE, "Server Keys Validated");
            }

            // The token is checked before the file is touched; a mismatch ends Main with no upload
            // and no status file.
            bFinalResult = VerifyToken(authToken, userIDToken, screenIDToken, logTimeToken, fileCRC);
            if (!bFinalResult)
            {
                WriteToLog(TYPE_LOG, "Invalid Authentication Token");
                WriteToLog(TYPE_TRACE, "Invalid Authentication Token");
                return;
            }
            WriteToLog(TYPE_TRACE, "Authentication Token Validated");

            // e.g. logTime 123 gives screen_123.jpg in the image directory.
            MY_FILE_TO_SEND_PATH = imageDir + "screen_" + logTimeToken + ".jpg";

            // Only this full-size image is CRC-checked; the thumbnail and video images get no CRC
            // check.
            bFinalResult = verifyCRC(fileCRC, MY_FILE_TO_SEND_PATH);
            if (!bFinalResult)
            {
                WriteToLog(TYPE_LOG, "Invalid File CRC Detected");
                WriteToLog(TYPE_TRACE, "Invalid File CRC Detected");
                return;
            }

            //Set the bucketnames globally
            TEMP_BUCKET_NAME = tempBucketName;
            PERM_BUCKET_NAME_FULL = permBucketName;
            PERM_BUCKET_NAME_THUMB = permBucketNameThumb;

            bFinalResult = false;
            try
            {
                WriteToLog(TYPE_LOG, "Start uploading files");
                WriteToLog(TYPE_TRACE, "Start uploading files");
                // Any exception escaping the upload is logged and leaves bFinalResult false, so no
                // status file is written.
                bFinalResult = doUploadToS3(userIDToken, screenIDToken, logTimeToken, imageDir);
                WriteToLog(TYPE_LOG, "Finish uploading files");
                WriteToLog(TYPE_TRACE, "Finish uploading files");

            }
            catch(Exception e)
            {
                WriteToLog(TYPE_LOG, "Error: " + e.Message);
                WriteToLog(TYPE_TRACE, "Error: " + e.Message);
            }
            if (bFinalResult)
            {
                WriteToLog(TYPE_TRACE, "Local Directory=> " + imageDir);
                // Main returns void, so besides the logs this file is the only sign of success.
                CreateStatusFile(logTimeToken, imageDir);
            }

        }

        /// <summary>
        /// Handles three images in fixed order: index 0, the full screenshot, must exist, while 1
        /// and 2, thumbnail and video image, are skipped when absent. Each present file is uploaded
        /// to TEMP_BUCKET_NAME under the user ID folder, size-checked, copied to its destination
        /// bucket and deleted from the temporary one. Returns false on a missing full image, failed
        /// size check or failed copy.
        /// </summary>
        private static bool doUploadToS3(string userID, string screenID, string logTime, string imagePath)
        {
            // Path-style addressing and Signature Version 4 over HTTPS in us-east-1, using the
            // keys set in Main.
            AmazonS3Config config = new AmazonS3Config
            {
                ForcePathStyle = true,
                SignatureVersion = "4",
                UseHttp = false,
                RegionEndpoint = Amazon.RegionEndpoint.USEast1
            };
            AmazonS3Client client = new AmazonS3Client(AWS_ACCESS_KEY, AWS_SECRET_KEY, config);
            string dest_bucket_name = "";
            //keys in the buckets
            string full_img_key = "screen_" + screenID + ".jpg";
            string thumb_img_key = "screen_thumb_" + screenID + ".jpg";
            string video_img_key = "video_" + screenID + ".jpg"; //similar to thumb + video icon
            string full_img_file = "screen_" + logTime + ".jpg";
            string thumb_img_file = "screen_" + logTime + "_thumb.jpg";
            string video_img_file = "video_" + logTime + ".jpg";
            string currentImage = "";
            string inputKey = "";

            // Index 0 goes to PERM_BUCKET_NAME_FULL; indexes 1 and 2 both go to
            // PERM_BUCKET_NAME_THUMB.
            for (int fileIndex = 0; fileIndex <= 2; fileIndex++)
            {
                if (fileIndex == 0)
                {
                    //get the full screenshot
                    currentImage = imagePath + full_img_file;
                    inputKey = full_img_key;
                    dest_bucket_name = PERM_BUCKET_NAME_FULL;
                }
                else if (fileIndex == 1)
                {
                    currentImage = imagePath + thumb_img_file;
                    inputKey = thumb_img_key;
                    dest_bucket_name = PERM_BUCKET_NAME_THUMB;
                }
                else if (fileIndex == 2)
                {
                    currentImage = imagePath + video_img_file;
                    inputKey = video_img_key;
                    dest_bucket_name = PERM_BUCKET_NAME_THUMB;
                }

                if (File.Exists(currentImage))
                {
                    bool bVerified = false;
                    if (!bVerified)
                    {
                        //should be Informational = it'll succeed later sometimes (MS issue)
                        try
                        {
                            WriteToLog(TYPE_TRACE, "Uploading file " + currentImage + " to Repository with key " + inputKey + " in bucket " + TEMP_BUCKET_NAME);
                            UploadS3Object(client, TEMP_BUCKET_NAME, userID, inputKey, currentImage);
                            WriteToLog(TYPE_TRACE, "Successfully uploaded file.");
                        }
                        catch (Exception e)
                        {
                            // Upload errors are only logged because VerifyFile decides the
                            // outcome: if the object arrived anyway, its size matches and the file
                            // proceeds.
                            WriteToLog(TYPE_LOG, "Error (Ignored): " + e.Message);
                            WriteToLog(TYPE_TRACE, "Error (Ignored): " + e.Message);
                        }
                        //VerifyFile here
                        bVerified = VerifyFile(client, currentImage, TEMP_BUCKET_NAME, userID, inputKey);
                    }

                    if (bVerified)
                    {
                        WriteToLog(TYPE_LOG, "File #" + fileIndex.ToString() + " verification passed");
                        WriteToLog(TYPE_TRACE, "File #" + fileIndex.ToString() + " verification passed");

                        bool bCopied = false;
                        try
                        {
                            // The destination folder is empty, so the object lands at the bucket
                            // root under inputKey, without the user ID folder used in the
                            // temporary bucket.
                            CopyObject(client, TEMP_BUCKET_NAME, userID, inputKey, dest_bucket_name, "", inputKey);
                            // Set between copy and delete so the catch can tell them apart: a
                            // failed copy returns false, while a failed delete is logged and the
                            // loop continues, leaving the temporary object.
                            bCopied = true;
                            DeleteObject(client, TEMP_BUCKET_NAME, userID, inputKey);
                        }
                        catch (Exception e)
                        {
                            WriteToLog(TYPE_LOG, "Error (Ignored): " + e.Message);
                            WriteToLog(TYPE_TRACE, "Error (Ignored): " + e.Message);
                            if (!bCopied)
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        WriteToLog(TYPE_LOG, "File #" + fileIndex.ToString() + " verification failed");
                        WriteToLog(TYPE_TRACE, "File #" + fileIndex.ToString() + " verification failed");
                        return false;
                    }
                }
                else
                {
                    // Only the full screenshot is required; a missing thumbnail or video image is
                    // logged and skipped.
                    if (fileIndex == 0)
                    {
                        WriteToLog(TYPE_LOG, "Critical Error - File " + currentImage + " not found");
                        WriteToLog(TYPE_TRACE, "Critical Error - File " + currentImage + " not found");
                        return false;
                    } else
                    {
                        WriteToLog(TYPE_LOG, "Critical Info - File " + currentImage + " not found");
                        WriteToLog(TYPE_TRACE, "Critical Info - File " + currentImage + " not found");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Uploads the local file to bucket_name under folder_name/s3_key; failures reach the
        /// caller as exceptions.
        /// </summary>
        private static void UploadS3Object(AmazonS3Client client, string bucket_name, string folder_name, string s3_key, string file_path)
        {
            string key = ConstructKey(folder_name, s3_key);
            PutObjectRequest request = new PutObjectRequest
            {
                BucketName = bucket_name,
                Key = key,
                FilePath = file_path
            };
            client.PutObject(request);
        }

        /// <summary>
        /// Treats equal byte counts as a good upload; GetObjectSize returns -1 for an unlisted key,
        /// which never equals a file length, so a missing object fails.
        /// </summary>
        private static bool VerifyFile(AmazonS3Client client, string local_file, string bucket_name, string folder_name, string s3_key)
        {
            FileInfo fileInfo = new FileInfo(local_file);

            long fileSize = fileInfo.Length;
            long objectSize = GetObjectSize(client, bucket_name, folder_name, s3_key);
            string strObjSize;
            if (fileSize != objectSize)
            {
                strObjSize = "[VerifyFile] File Size Does Not Match";
            }
            else
            {
                strObjSize = "[VerifyFile] File Size Matches";
            }
            WriteToLog(TYPE_TRACE, strObjSize +
                                   " (local file: "  + local_file + " size: " + fileSize.ToString() + 
                                   ") (remote file: " + TEMP_BUCKET_NAME + "/" + bucket_name + "/" + s3_key + " size: " + objectSize.ToString() + ")");

            if (fileSize != objectSize)
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Lists the bucket with the folder name as prefix and scans for an exact key match across
        /// truncated pages via Marker; e.g. folder 42 and key a.jpg seek 42/a.jpg, and keys under
        /// 420/ are listed but skipped. Returns -1 if no page holds the key.
        /// </summary>
        private static long GetObjectSize(AmazonS3Client client, string bucket_name, string folder_name, string s3_key)
        {
            // Append folder name to key
            string key = ConstructKey(folder_name, s3_key);

            // Specify options for listing objects
            ListObjectsRequest request = new ListObjectsRequest
            {
                BucketName = bucket_name,
                Prefix = folder_name
            };

            ListObjectsResponse response;

            do
            {
                response = client.ListObjects(request);

                foreach (S3Object entry in response.S3Objects)
                {
                    if (entry.Key.Equals(key))
                    {
                        return entry.Size;
                    }
                }
                request.Marker = response.NextMarker;
            }
            while (response.IsTruncated == true);

            return -1;
        }

        /// <summary>
        /// Server-side copy between buckets; an empty folder on either side means no key prefix.
        /// </summary>
        private static void CopyObject(AmazonS3Client client, string source_bucket, string source_folder, string source_key, string destination_bucket, string destination_folder, string destination_key)
        {
            string copy_source_key, copy_destination_key;
            copy_source_key = ConstructKey(source_folder, source_key);
            copy_destination_key = ConstructKey(destination_folder, destination_key);

            CopyObjectRequest copy_request = new CopyObjectRequest
            {
                SourceBucket = source_bucket,
                SourceKey = copy_source_key,
                DestinationBucket = destination_bucket,
                DestinationKey = copy_destination_key
            };
            client.CopyObject(copy_request);
        }

        /// <summary>
        /// Called only after a successful copy, to remove the temporary object.
        /// </summary>
        private static void DeleteObject(AmazonS3Client client, string bucket_name, string folder_name, string s3_key)
        {

            string key = ConstructKey(folder_name, s3_key);

            DeleteObjectRequest delete_request = new DeleteObjectRequest
            {
                BucketName = bucket_name,
                Key = key
            };
            client.DeleteObject(delete_request);
        }

        /// <summary>
        /// e.g. ("42", "a.jpg") gives "42/a.jpg"; a null or empty folder returns the name
        /// unchanged.
        /// </summary>
        private static string ConstructKey(string folder, string name)
        {
            if (folder == null || folder.Equals("")) return name;

            return folder + "/" + name;
        }

        /// <summary>
        /// Rebuilds the signed message as userID, screenID, logTime and fileCRC, each followed by
        /// "+++++", e.g. "u+++++s+++++t+++++c+++++", and compares its HMAC-SHA1 hex with authToken
        /// ignoring case.
        /// </summary>
        private static bool VerifyToken(string authToken,
                                             string userID,
                                             string screenID,
                                             string logTime,
                                             string fileCRC)
        {
            string key = "<HMAC_SIGNING_KEY>";  //the shared signing key.
            string GAP = "+++++";
            string objStr =
               userID + GAP +						// verify file user who requested upload
               screenID + GAP +  				// file requested from screenID
               logTime + GAP + 					// Verifies Random time encoded Filename
               fileCRC + GAP;						// CRC
            string hmac = HMACSHA1Encryption.CalculateDigest(key, objStr);
            bool bMatch = hmac.ToLower() == authToken.ToLower();
            WriteToLog(TYPE_LOG, "AuthTokenMatch=[" + bMatch.ToString() + "] AuthToken=[" + authToken + "]");
            WriteToLog(TYPE_TRACE, "AuthTokenMatch=[" + bMatch.ToString() + "] AuthToken=[" + authToken + "]");
            return bMatch;
        }

        /// <summary>
        /// Accepts the expected CRC with or without a 0x prefix in any case, e.g. 0x1a2b3c4d and
        /// 1A2B3C4D both match a computed 1A2B3C4D; since the token covers the CRC, this binds the
        /// token to the file's bytes.
        /// </summary>
        private static bool verifyCRC(string fileCRC, string fileName)
        {
            string clientFileCRC = CRC32Utility.CalculateCRC(fileName);
            bool bMatch = fileCRC.ToLower() == clientFileCRC.ToLower() ||
              fileCRC.ToLower() == ("0x" + clientFileCRC).ToLower();

            WriteToLog(TYPE_LOG, "CRCMatch=[" + bMatch.ToString() + "] CRC=[" + fileCRC + "] CalculatedCRC=[" + clientFileCRC + "]");
            WriteToLog(TYPE_TRACE, "CRCMatch=[" + bMatch.ToString() + "] CRC=[" + fileCRC + "] CalculatedCRC=[" + clientFileCRC + "]");

            return bMatch;
        }
        /// <summary>
        /// Parses exactly as S3Util.decypherS3Tokens does, writing straight into the static key
        /// fields through the ref parameters.
        /// </summary>
        private static void decypherS3Tokens(string s3TokenString, ref string s3AccessKey, ref string s3SecretKey)
        {
            if (s3TokenString == "0")
            {
                s3AccessKey = "";
                s3SecretKey = "";
                return;
            }

            //parse the Amazon tokens
            string GAP = "+++++";
            string GAP2 = "=====";

            string decoded = TripleDESEncryption.Decrypt(s3TokenString);
            decoded = decoded.Trim();

            int p1 = decoded.IndexOf(GAP);
            int p2 = decoded.IndexOf(GAP2);
            s3AccessKey = decoded.Substring(0, p1);
            s3SecretKey = decoded.Substring(p1 + GAP.Length, (p2 - p1 - GAP.Length));
        }
        /// <summary>
        /// Writes "1" to success_&lt;logTime&gt;.log in the image folder, overwriting any earlier
        /// file of that name.
        /// </summary>
        private static void CreateStatusFile(String logTime, String localFolderName)
        {
            String successPath = localFolderName + "success_" + logTime + ".log";
            System.IO.File.WriteAllText(successPath, "1");
        }
        /// <summary>
        /// Unlike WSFileUtil.normalizeDirPath, first strips carriage returns and line feeds from
        /// both ends, so a path passed with a trailing CR or LF still ends in a backslash; the
        /// stripped string must not be empty.
        /// </summary>
        private static string normalizeDirPath(string s)
        {
            s = s.Trim(new char[] { '\r', '\n' });

            int len = s.Length;
            if (s[len - 1] != '\\')
            {
                return s + "\\";
            }
            return s;
        }
        /// <summary>
        /// Each trace write that passes the flag check also prints the trace file path to the
        /// console.
        /// </summary>
        private static String getTraceFileName(string log_dir)
        {
            //test for DEBUG purpose
            Console.WriteLine("log path: " + log_dir + "screenrecord_trace.log");

            return log_dir + "screenrecord_trace.log";
        }
        private static String getLogFileName(string log_dir)
        {
            DateTime today = DateTime.Now;
            String current_date = today.ToString("yyyyMMdd");
            return log_dir + "wsclient." + current_date + ".log";
        }
        private static void WriteToLog(String type, String s)
        {
            WriteToAppLog(type, s);
        }
        /// <summary>
        /// Picks the trace or daily log by type, returns early when that kind is disabled, then
        /// appends one line of date, time, the [Uploader] tag and the message; the file is opened
        /// and closed on every call.
        /// </summary>
        private static void WriteToAppLog(String type, String s)
        {
            string logfile;
            if (type == TYPE_TRACE)
            {
                if (!bTrace)
                {
                    return;
                }
                logfile = getTraceFileName(LOGPATH);
            }
            else
            {
                if (!bLogging)
                {
                    return;
                }
                logfile = getLogFileName(LOGPATH);
            }
            using (StreamWriter log = System.IO.File.AppendText(logfile))
            {
                log.WriteLine("{0} {1} {2} {3}",
                    DateTime.Now.ToShortDateString(),
                    DateTime.Now.ToLongTimeString(),
                    "[Uploader]",
                    s);
                log.Close();
            }
        }
    } // End class Program

} // End namespace S3Sample
