using MultiTimerZ.View;

namespace MultiTimerZ.ViewModel
{
    /// <summary>
    /// The current settings window.
    /// </summary>
    public static class SettingsViewManager
    {
        public static SettingsView Settings { get; set; }
    }
}
