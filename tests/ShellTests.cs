using System;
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
            Assert.Equal(3, ShellUtil.RunCmdWaitExit("/bin/sh", "-c \"exit 3\""));
            Assert.Equal(-1, ShellUtil.RunCmdWaitExit("/no/such/program", ""));
        }

        [Fact]
        public void AutoStartUpEntryIsWrittenAndRemoved()
        {
            ShellUtil.SetAutoStartUp(true);
            Assert.True(ShellUtil.IsAutoStartUp());
            ShellUtil.SetAutoStartUp(false);
            Assert.False(ShellUtil.IsAutoStartUp());
        }

        [Fact]
        public void CurrentTimeStringIsWholeSecondsSinceTheEpoch()
        {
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
                    Assert.Equal("Windows 10 Pro version 6.3.19045 ", ShellUtil.GetOSName());
                }
                finally
                {
                    key.DeleteValue("ProductName");
                    key.DeleteValue("CurrentVersion");
                    key.DeleteValue("CurrentBuildNumber");
                }
            }
        }
    }
}
