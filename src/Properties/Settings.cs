using System.Configuration;

namespace MultiTimerZ.Properties
{
    /// <summary>
    /// The user's settings, kept by the .NET settings provider in the user's profile.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings _default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return _default; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ResetAtStartup
        {
            get { return (bool)this["ResetAtStartup"]; }
            set { this["ResetAtStartup"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool RunAtStartup
        {
            get { return (bool)this["RunAtStartup"]; }
            set { this["RunAtStartup"] = value; }
        }

        /// <summary>
        /// True until the settings of an earlier version have been carried over once.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool CallUpgradeSettings
        {
            get { return (bool)this["CallUpgradeSettings"]; }
            set { this["CallUpgradeSettings"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool MainWindowMaximized
        {
            get { return (bool)this["MainWindowMaximized"]; }
            set { this["MainWindowMaximized"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("320")]
        public double MainWindowHeight
        {
            get { return (double)this["MainWindowHeight"]; }
            set { this["MainWindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("770")]
        public double MainWindowWidth
        {
            get { return (double)this["MainWindowWidth"]; }
            set { this["MainWindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool CloseToTray
        {
            get { return (bool)this["CloseToTray"]; }
            set { this["CloseToTray"] = value; }
        }

        /// <summary>
        /// The file in the program's audio folder that is played when a timer runs out.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("alarm.wav")]
        public string AlarmSound
        {
            get { return (string)this["AlarmSound"]; }
            set { this["AlarmSound"] = value; }
        }
    }
}
