using System;
using System.IO;
using System.Threading.Tasks;
using LandaRen;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class ShellTests
    {
        [Fact]
        public void RunCmdWaitExitGivesTheExitCode()
        {
            // sh passes its exit status straight through, and a program that cannot be started
            // must give -1 rather than throw.
            Assert.Equal(3, ShellUtil.RunCmdWaitExit("/bin/sh", "-c \"exit 3\""));
            Assert.Equal(-1, ShellUtil.RunCmdWaitExit("/no/such/program", ""));
        }

        [Fact]
        public void CmdCommandsFinishWhateverTheirOutput()
        {
            // A stand-in cmd.exe on the PATH: "/c" runs its arguments, else it reads commands from stdin.
            string dir = StandIns.NewFolder();
            // exec replaces the script's shell, so the exit status seen by ShellUtil is that of
            // the command itself.
            File.WriteAllText(dir + "cmd.exe", "#!/bin/sh\nif [ \"$1\" = /c ]; then shift; exec sh -c \"$*\"; fi\nexec sh\n");
            ShellUtil.RunCmdWaitExit("/bin/chmod", "+x " + dir + "cmd.exe");
            string path = Environment.GetEnvironmentVariable("PATH");
            // The folder is put first so this cmd.exe wins the lookup; PATH is process-wide, hence
            // the restore in finally.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                // 200000 bytes is more than a Linux pipe holds (65536 by default), so the call
                // only returns if output is drained while waiting.
                Task<int> command = Task.Run(() => ShellUtil.ExecuteCommand("head -c 200000 /dev/zero; exit 4"));
                // The bounded Wait turns a blocked child into a failed assertion instead of a hung
                // test run.
                Assert.True(command.Wait(20000));
                Assert.Equal(4, command.Result);
                Task<int> commandEx = Task.Run(() => ShellUtil.ExecuteCommandEx("/c head -c 200000 /dev/zero"));
                Assert.True(commandEx.Wait(20000));
                // The "/c" is passed by the caller here, so ExecuteCommandEx must hand its
                // arguments on unchanged.
                Assert.Equal(0, commandEx.Result);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void AutoStartUpEntryIsWrittenAndRemoved()
        {
            ShellUtil.SetAutoStartUp(true);
            Assert.True(ShellUtil.IsAutoStartUp());
            // Checking both directions means a passing run leaves no autostart entry behind.
            ShellUtil.SetAutoStartUp(false);
            Assert.False(ShellUtil.IsAutoStartUp());
        }

        [Fact]
        public void CurrentTimeStringIsWholeSecondsSinceTheEpoch()
        {
            // Whole seconds truncate, so bracketing with two reads keeps the inclusive range
            // correct.
            long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            long now = long.Parse(ShellUtil.GetCurrentTimeString());
            long after = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Assert.InRange(now, before, after);
        }

        [Fact]
        public void OSNameKeepsTheWholeProductName()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion"))
            {
                key.SetValue("ProductName", "Windows 10 Pro");
                key.SetValue("CurrentVersion", "6.3");
                key.SetValue("CurrentBuildNumber", "19045");
                try
                {
                    // The full name has spaces, so cutting it at the first one fails this; note
                    // the trailing space after the build number.
                    Assert.Equal("Windows 10 Pro version 6.3.19045 ", ShellUtil.GetOSName());
                }
                finally
                {
                    // The values go even if the assertion fails, so later tests see the key as it
                    // was.
                    key.DeleteValue("ProductName");
                    key.DeleteValue("CurrentVersion");
                    key.DeleteValue("CurrentBuildNumber");
                }
            }
        }
    }
}
