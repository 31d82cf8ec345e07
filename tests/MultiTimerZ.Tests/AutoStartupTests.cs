/*
 * An xUnit test registers the application for startup, checks that it is reported, then
 * unregisters it and checks that it is gone, working against the current user's registry hive.
 */
using Microsoft.Win32;
using MultiTimerZ.Utils;
using Xunit;

namespace MultiTimerZ.Tests
{
    public class AutoStartupTests
    {
        [Fact]
        public void AddThenRemoveTogglesStartingWithWindows()
        {
            // Windows always has the Run key; Mono's emulated registry starts without it.
            Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run").Dispose();

            AutoStartup.AddApplicationToStartup();
            Assert.True(AutoStartup.CheckApplicationRunningAtStartup());

            AutoStartup.RemoveApplicationFromStartup();
            Assert.False(AutoStartup.CheckApplicationRunningAtStartup());
        }
    }
}
