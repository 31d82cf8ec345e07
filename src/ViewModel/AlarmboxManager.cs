using MultiTimerZ.View;

namespace MultiTimerZ.ViewModel
{
    /// <summary>
    /// The current alarm window.
    /// </summary>
    public static class AlarmboxManager
    {
        public static AlarmboxView AlarmBox { get; set; }
    }
}
