/*
 * Appends timestamped lines to one of two log files in a configured directory: trace messages go
 * to a fixed trace file and every other type to a file named by today's date, each gated by its
 * own flag. Callers set the path and flags through the setters before writing; with both flags off
 * nothing is written.
 */
using System;
using System.IO;

namespace BrariRel
{
    public class WSFileUtil
    {
        public const string TYPE_TRACE = "TRACE";
        public const string TYPE_LOG = "LOG";
        private string LOGPATH = "";
        private bool bTrace = false;
        private bool bLogging = false;

        public void setTraceFlag(bool b)
        {
            this.bTrace = b;
        }
        public void setLoggingFlag(bool b)
        {
            this.bLogging = b;
        }
        public void setLogPath(string path)
        {
            this.LOGPATH = path;
        }
        /// <summary>
        /// Appends a backslash unless the path already ends in one; expects a non-empty string,
        /// since the last character is read without a length check.
        /// </summary>
        public static string normalizeDirPath(string s)
        {
            int len = s.Length;
            if (s[len - 1]!='\\')
            {
                return s + "\\";
            }
            return s;
        }
        private static String getTraceFileName(string log_dir)
        {
            return log_dir + "screenrecord_trace.log";
        }
        private static String getLogFileName(string log_dir)
        {
            DateTime today = DateTime.Now;
            String current_date = today.ToString("yyyyMMdd");
            // The date part uses yyyyMMdd in local time, so a new log file starts each calendar
            // day.
            return log_dir + "wsclient." + current_date + ".log";
        }
        public void WriteToLog(String type, String s)
        {
            WriteToAppLog(type, s);
        }
        private void WriteToAppLog(String type, String s)
        {
            string logfile;
            if (type == TYPE_TRACE)
            {
                if (!bTrace)
                {
                    return;
                }
                logfile = getTraceFileName(this.LOGPATH);
            }
            else
            {
                if (!bLogging)
                {
                    return;
                }
                logfile = getLogFileName(this.LOGPATH);
            }
            // AppendText creates the file if absent; the directory must already exist.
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

    }
}
