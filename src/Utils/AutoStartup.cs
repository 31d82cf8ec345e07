/*
 * Lets the program launch at Windows logon by writing, deleting or reading a value named
 * MultiTimerZ under the current user's Run key. All three methods open the same key path, so they
 * agree only while path and value name stay identical.
 */
using Microsoft.Win32;
using System;
using System.Reflection;

namespace MultiTimerZ.Utils
{
    public class AutoStartup
    {

        public static void AddApplicationToStartup()
        {

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
            {
                // The quotes keep an executable path that contains spaces read as one command when
                // Windows starts it.
                key.SetValue("MultiTimerZ", "\"" + Assembly.GetExecutingAssembly().Location + "\"");
            }

        }

        public static void RemoveApplicationFromStartup()
        {

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
            {
                // Passing false makes removal a quiet no-op when the value is already absent.
                key.DeleteValue("MultiTimerZ", false);
            }

        }

        public static bool CheckApplicationRunningAtStartup()
        {

            bool returnValue = false;

            try
            {
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    // A missing value returns the empty-string default, giving false; any
                    // exception is written to the console and also leaves false.
                    returnValue = !string.IsNullOrEmpty(rk.GetValue("MultiTimerZ", string.Empty).ToString());
                }
            }

            catch(Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return returnValue;

        }
        
    }
}
