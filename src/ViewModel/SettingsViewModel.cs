/*
 * Three user settings are exposed for binding: two are stored in the application's
 * Settings.Default, and one is backed by the AutoStartup helper. Each backing field is seeded from
 * its store when the view model is constructed. Each setter first updates the field through
 * MvvmLight's Set, which notifies bindings when the value changes, then writes the value back to
 * its store so the store and the view stay in step.
 */
using GalaSoft.MvvmLight;
using MultiTimerZ.Properties;
using MultiTimerZ.Utils;

namespace MultiTimerZ.ViewModel
{
    /// <summary>
    /// The settings window's view model. Each setting is saved as soon as it is set.
    /// </summary>
    public class SettingsViewModel : ViewModelBase
    {
        #region Bound Properties

        private bool _closeToTray = Settings.Default.CloseToTray;
        public bool CloseToTray
        {
            get
            {
                return _closeToTray;
            }
            set
            {
                Set(() => CloseToTray, ref _closeToTray, value);
                // This runs even when Set found no change, so reassigning the same value still
                // saves the settings again.
                Settings.Default.CloseToTray = _closeToTray;
                Settings.Default.Save();
            }
        }

        private string _alarmSound = Settings.Default.AlarmSound;
        public string AlarmSound
        {
            get
            {
                return _alarmSound;
            }
            set
            {
                Set(() => AlarmSound, ref _alarmSound, value);
                Settings.Default.AlarmSound = _alarmSound;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Seeded from AutoStartup's live check rather than from Settings, so it follows the actual
        /// startup state.
        /// </summary>
        private bool _startWithWindows = AutoStartup.CheckApplicationRunningAtStartup();
        public bool StartWithWindows
        {
            get
            {
                return _startWithWindows;
            }
            set
            {
                Set(() => StartWithWindows, ref _startWithWindows, value);
                if (_startWithWindows)
                    AutoStartup.AddApplicationToStartup();
                else
                    AutoStartup.RemoveApplicationFromStartup();
            }
        }

        #endregion
    }
}
