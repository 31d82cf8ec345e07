using MultiTimerZ.View;

namespace MultiTimerZ.ViewModel
{
    /// <summary>
    /// The current About window.
    /// </summary>
    public static class AboutViewManager
    {
        public static AboutView About { get; set; }
    }
}
