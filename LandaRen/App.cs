using System;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;

namespace LandaRen
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private static Log _log = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        const string PREFIX_LOG = "<<<<<<<<<<<<\r\n<<<<<<<<<<<<\r\n";

        /// <summary>
        /// A second instance exits at once, after touching ClientMgr so its initialisation runs
        /// before the exit.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            if (ExistOtherInstance())
            {
                ClientMgr.GetInstance();
                System.Environment.Exit(0);
            }

            // Don't shutdown when the last window is closed. We'll shutdown manually after processing the results window.
            Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            AppSettings.GetInstance();

            ClientMgr.GetInstance();


            // Form1's dialog result gates startup: OK continues WPF startup and restores shutdown
            // on last window close, anything else ends the app.
            Form1 form = new Form1();
            
            form.Visible = false;
            if (form.ShowDialog() == DialogResult.OK)
            {
                base.OnStartup(e);
                Current.ShutdownMode = ShutdownMode.OnLastWindowClose;
            }
            else
            {
                Shutdown();
            }
        }

        /// <summary>
        /// Matches by process name only, so any unrelated process with the same executable name
        /// counts as another instance.
        /// </summary>
        private bool ExistOtherInstance()
        {
            Process curProc = Process.GetCurrentProcess();
            Process[] allProcesses = Process.GetProcesses();
            foreach (Process proc in allProcesses)
            {
                if (proc.ProcessName.Equals(curProc.ProcessName) && proc.Id != curProc.Id)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
