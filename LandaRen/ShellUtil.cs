using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Net;

namespace LandaRen
{
    /// <summary>
    /// Static helpers for process launch, window messaging, start-at-login registry entries and
    /// machine info; every member is static.
    /// </summary>
    class ShellUtil
    {
        /// <summary>
        /// The ANSI entry point is bound by exact name, so the Msg and parameters go out without
        /// string conversion; the return value is ignored by callers here.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int
        SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        public static extern int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// struct STARTUPINFO
        /// 进程启动信息
        /// </summary>
        public struct STARTUPINFO
        {
            public Int32 cb;
            public string lpReserved;
            public string lpDesktop;
            public Int32 lpTitle;
            public Int32 dwX;
            public Int32 dwY;
            public Int32 dwXSize;
            public Int32 dwYSize;
            public Int32 dwXCountChars;
            public Int32 dwYCountChars;
            public Int32 dwFillAttribute;
            public Int32 dwFlags;
            public Int32 wShowWindow;
            public Int32 cbReserved2;
            public byte lpReserved2;
            public IntPtr hStdInput;
            public IntPtr hStdOutput;
            public IntPtr hStdError;
        };
        /// <summary>
        /// struct PROCESS_INFORMATION
        /// 进程信息
        /// </summary>
        public struct PROCESS_INFORMATION
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public Int32 dwProcessId;
            public Int32 dwThreadId;
        };
        /// <summary>
        /// class SECURITY_ATTRIBUTES
        /// 确定返回的句柄是否可以被子进程所继承
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SECURITY_ATTRIBUTES
        {
            public int nLength;
            public string lpSecurityDescriptor;
            public bool bInheritHandle;
        }

        /// <summary>
        /// ANSI marshalling matches the StringBuilder parameters; lpCommandLine must be a writable
        /// buffer because the API may modify it in place.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Ansi)]
        public static extern bool CreateProcess(
            StringBuilder lpApplicationName,
            StringBuilder lpCommandLine,
            SECURITY_ATTRIBUTES lpProcessAttributes,
            SECURITY_ATTRIBUTES lpThreadAttributes,
            bool bInheritHandles,
            int dwCreationFlags,
            StringBuilder lpEnvironment,
            StringBuilder lpCurrentDirectory,
            ref STARTUPINFO lpStartupInfo,
            ref PROCESS_INFORMATION lpProcessInformation);

        [DllImport("Kernel32.dll")]
        public static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

        [DllImport("Kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);
        [DllImport("Kernel32.dll")]
        private static extern bool GetExitCodeProcess(IntPtr hProcess, ref UInt32 lpExitCode);

        [DllImport("kernel32.dll")]
        public static extern uint GetLastError();

        [DllImport("kernel32.dll", EntryPoint = "DeleteFile")]
        public static extern bool DeleteFileAPI(string path);

        /// <summary>
        /// The result of the native delete is discarded, so a missing or locked file fails
        /// silently.
        /// </summary>
        public static void DeleteFile(string path)
        {
            DeleteFileAPI(path);
        }


        private static Log _log = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Writes the command to cmd.exe's stdin rather than passing it as an argument; the exit
        /// code is cmd's own, and -1 means the launch or wait threw.
        /// </summary>
        public static int ExecuteCommand(string param)
        {
            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = "cmd.exe";
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardInput = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.CreateNoWindow = true;

                proc.Start();
                // Stdout and stderr are drained in the background, so a command producing a lot of
                // output cannot fill the pipe and block the wait below.
                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();
                proc.StandardInput.WriteLine(param);
                proc.StandardInput.AutoFlush = true;
                // Closing stdin sends the command and ends cmd's input, so cmd exits after it.
                proc.StandardInput.Close();

                proc.WaitForExit();

                return proc.ExitCode;
            }
            catch (Exception e)
            {
                _log.Error("Call ExecuteCommand failed, param: " + param, e);
                return -1;
            }
        }
        /// <summary>
        /// Passes the command as cmd.exe arguments, so it normally needs a leading /c to make cmd
        /// exit; -1 means an exception occurred.
        /// </summary>
        public static int ExecuteCommandEx(string param)
        {
            try
            {
                using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    FileName = "cmd.exe",
                    Arguments = param,
                    RedirectStandardOutput = true
                }))
                {
                    // Stdout is drained first, so heavy output cannot fill the pipe and stall the wait.
                    p.StandardOutput.ReadToEnd();
                    p.WaitForExit();

                    return p.ExitCode;
                }
            }
            catch (Exception e)
            {
                _log.Error("Call ExecuteCommand failed, param: " + param, e);
                return -1;
            }
        }

        /// <param name="cmd"> file path to cmd</param>
        /// <param name="param"> parameters of cmd</param>
        /// <returns> exit code of exec process</returns>
        public static int RunCmdWaitExit(string cmd, string param, int timeout = 0)
        {
            int code = -1;
            try
            {
                // The existence check is only logged; Start still runs and throws if the file is
                // missing, giving -1.
                bool bExist = File.Exists(cmd);
                _log.Info("Judge the file if exist, result is: " + StringUtil.BoolToStr(bExist));

                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.FileName = cmd;
                proc.StartInfo.Arguments = param;
                proc.Start();
                if (timeout == 0)
                {
                    proc.WaitForExit();
                }
                else
                {
                    if (!proc.WaitForExit(timeout))
                    {
                        _log.Error("RunCmdWaitExit timeout!");
                        proc.Close();
                        return -1;
                    }
                }

                code = proc.ExitCode;
                proc.Close();
            }
            catch (System.Exception ex)
            {
                _log.Error("RunCmdWaitExit failed!", ex);
            }
            return code;
        }

        /// <param name="cmd"> file path to cmd</param>
        /// <param name="param"> parameters of cmd</param>
        /// <returns> exit code of exec process</returns>
        public static int RunCmdWaitExitWithShow(string cmd, string param)
        {
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            proc.StartInfo.FileName = cmd;
            proc.StartInfo.Arguments = param;
            proc.Start();
            proc.WaitForExit();

            int code = proc.ExitCode;
            proc.Close();
            return code;
        }

        /// <summary>
        /// Scans the Framework folder for directories such as "v4.0.30319" and returns the largest
        /// leading number, e.g. 4; returns 0 if none is found.
        /// </summary>
        public static int GetDotNetVersions()
        {
            DirectoryInfo[] directoryInfoArray = new DirectoryInfo(Environment.SystemDirectory + @"\..\Microsoft.NET\Framework").GetDirectories("v?.?.*");
            string regextext = @"\d{1,}";
            string strVersion = "";
            string strMajor = "";
            string strMaxMajor = "";
            foreach (DirectoryInfo directoryInfo in directoryInfoArray)
            {
                strVersion = directoryInfo.Name.Substring(1);
                Regex re = new Regex(regextext);
                if (re.IsMatch(strVersion))
                {
                    // If a name has no digits, strMajor keeps the previous folder's value.
                    strMajor = re.Match(strVersion).ToString();
                }
                // Ordinal string comparison, so "10" sorts below "4"; this is correct only while
                // the major versions are single digits.
                if (string.Compare(strMaxMajor, strMajor) < 0)
                {
                    strMaxMajor = strMajor;
                }
            }
            if (StringUtil.isNumeric(strMaxMajor))
            {
                // Convert.ToInt16 overflows above 32767; isNumeric only checks for digits, not
                // range.
                return Convert.ToInt16(strMaxMajor);
            }
            return 0;
        }
        /// <summary>
        /// Writes or removes the per-user Run value; the path is quoted so an install folder
        /// containing spaces still launches.
        /// </summary>
        public static void SetAutoStartUp(bool value)
        {
            if (value)
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
                string path = "\"" + Application.ExecutablePath + "\"";
                key.SetValue("Landaren Client", path);
                key.Close();
            }
            else
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
                // The false argument means a missing value is not an error.
                key.DeleteValue("Landaren Client", false);
                key.Close();
            }
        }
        /// <summary>
        /// Uses CreateSubKey instead of OpenSubKey, so a read creates the Run key if it is absent.
        /// Whitespace-only values count as disabled.
        /// </summary>
        public static bool IsAutoStartUp()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
            string path = "";
            if (key.GetValue("Landaren Client") != null)
            {
                path = key.GetValue("Landaren Client").ToString();
            }
            key.Close();
            if (StringUtil.IsEmpty(path))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Falls back to the NetBIOS machine name if DNS lookup throws.
        /// </summary>
        public static String GetComputerName()
        {
            String strHostName = "";
            try
            {
                strHostName = Dns.GetHostName();
            }
            catch (Exception)
            {
                strHostName = System.Environment.MachineName;
            }
            return strHostName;
        }
        public static String GetOSName()
        {
            String strOSName = "";
            try
            {
                // Any failure here, including a missing ProductName, which makes ToString throw,
                // yields an empty string.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion");
                String strProductName = key.GetValue("ProductName").ToString();
                String strCSDVersion = "";
                if (key.GetValue("CSDVersion") != null)
                {
                    strCSDVersion = key.GetValue("CSDVersion").ToString();
                }
                String strCurrentVersion = "";
                if (key.GetValue("CurrentVersion") != null)
                {
                    strCurrentVersion = key.GetValue("CurrentVersion").ToString();
                }
                String strCurrentBuildNumber = "";
                if (key.GetValue("CurrentBuildNumber") != null)
                {
                    strCurrentBuildNumber = key.GetValue("CurrentBuildNumber").ToString();
                }
                key.Close();
                strOSName = String.Format("{0} version {1}.{2} {3}", strProductName, strCurrentVersion, strCurrentBuildNumber, strCSDVersion);
            }
            catch (Exception e)
            {
                strOSName = "";
                _log.Error(e.ToString());
            }
            return strOSName;
        }
        public static String GetCurrentTimeString()
        {
            // Whole seconds since 1970-01-01 00:00:00 UTC. Int32 overflows in 2038.
            return ((int)(DateTime.UtcNow - DateTime.Parse("1970-01-01 00:00:00")).TotalSeconds).ToString();
        }

        /// <summary>
        /// Returns the thread culture's code, such as "en-US", when a language is set, otherwise
        /// the installed UI culture's native display name; the two forms differ.
        /// </summary>
        public static String GetCultureName()
        {
            if (ClientMgr.GetInstance().Lang != "")
            {
                return System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            }
            return System.Globalization.CultureInfo.InstalledUICulture.NativeName;
        }

        public static void SendMsgToTimeTracker(uint nMsg)
        {
            // The tracker window is found by its exact title, and this string must match the
            // tracker's window title. SendMessage blocks until the tracker handles the message.
            IntPtr hWnd = FindWindow(null, "ws_activitytracker_450E5C3C-44EE-4E19-80FE-98DB5BE2B9B7");
            if (hWnd == IntPtr.Zero)
                return;
            else
            {
                _log.Info("Find the window");
                SendMessage(hWnd, nMsg, 0, 0);

                _log.Info("Send: " + nMsg);
            }
        }

        /// <summary>
        /// Same lookup as SendMsgToTimeTracker but non-blocking; the message is queued and delivery
        /// is not confirmed.
        /// </summary>
        public static void PostMsgToTimeTracker(Int32 nMsg)
        {
            IntPtr hWnd = FindWindow(null, "ws_activitytracker_450E5C3C-44EE-4E19-80FE-98DB5BE2B9B7");
            if (hWnd == IntPtr.Zero)
                return;
            else
            {
                _log.Info("Find the window");
                PostMessage(hWnd, nMsg, 0, 0);

                _log.Info("Send: " + nMsg);
            }
        }

        /// <summary>
        /// Resolves ActivityTracker.exe relative to the working directory and search path, and
        /// passes this process's id as the only argument.
        /// </summary>
        public static void LaunchTimeTracker()
        {
            _log.Info("LunchTimeTracker");
            try
            {
                System.Diagnostics.Process.Start("ActivityTracker.exe", System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
            }
            catch (Exception e)
            {
                _log.Info("Lunch timertracker failed.", e);
                return;
            }
            _log.Info("Lunch timertracker success.");
        }

        /// <summary>
        /// The quoted cmd becomes argv[0] in the command line because lpApplicationName is null.
        /// Returns the child's exit code after a successful launch; -1 when CreateProcess fails.
        /// </summary>
        public static int CreateProcessWait(string cmd, string param)
        {
            param = "\"" + cmd + "\" " + param;
            // cb is left 0 rather than the struct size.
            STARTUPINFO si = new STARTUPINFO();
            PROCESS_INFORMATION pi = new PROCESS_INFORMATION();
            if (!CreateProcess(
            null,
            new StringBuilder(param),
            null,
            null,
            false,
            0,
            null,
            null,
            ref si,
            ref pi))
            {
                uint uiRet = GetLastError();
                _log.Fatal("Call CreateProcess failed. " + uiRet);
                return -1;
            }

            //等待子进程执行完毕
            UInt32 uiExitCode = 0;
            // 0x7fffffff ms is about 24.8 days, which is in effect an unbounded wait.
            WaitForSingleObject(pi.hProcess, 0x7fffffff);
            GetExitCodeProcess(pi.hProcess, ref uiExitCode);
            CloseHandle(pi.hProcess);
            CloseHandle(pi.hThread);
            return (int)uiExitCode;
        }


        /// <summary>
        /// Returns false when the local file is missing; otherwise success is judged only by a
        /// non-empty response string from PutFileV2.
        /// </summary>
        public static bool UCloud_Upload(string strFileName, string key, string strBucketName)
        {
            if (!File.Exists(strFileName))
            {
                return false;
            }
            string s = UCLOUD_UPLOAD.UC_Proxy.PutFileV2(strBucketName, key, strFileName);

            return s.Length > 0;
        }
    }
}
