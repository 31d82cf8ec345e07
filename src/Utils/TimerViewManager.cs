using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using MultiTimerZ.ViewModel;

namespace MultiTimerZ.Utils
{
    /// <summary>
    /// Holds the view models of all timers and the open timer windows, each under a number of its
    /// own. A timer without a window is inactive.
    /// </summary>
    public static class TimerViewManager
    {
        private static readonly Dictionary<int, Window> _timerViews = new Dictionary<int, Window>();
        private static int _lastTimerViewNumber;

        public static ObservableCollection<TimerViewModel> Timers { get; } = new ObservableCollection<TimerViewModel>();

        /// <summary>
        /// Adds the view's view model to Timers, shows the window and returns its number.
        /// </summary>
        public static int AddTimerview(Window view)
        {
            Timers.Add((TimerViewModel)view.DataContext);
            return ActivateTimerView(view);
        }

        /// <summary>
        /// Shows a new window for a view model that is already in Timers and returns its number.
        /// </summary>
        public static int ActivateTimerView(Window view)
        {
            int number = ++_lastTimerViewNumber;
            _timerViews.Add(number, view);
            // Only the window's own buttons close it, through this class, which first takes it from
            // under its number. A close from the title bar is refused, so no closed window stays
            // under a number; at shutdown the refusal is ignored.
            view.Closing += (sender, e) => e.Cancel = _timerViews.ContainsKey(number);
            view.Show();
            return number;
        }

        /// <summary>
        /// Closes the window; its view model stays in Timers.
        /// </summary>
        public static void DeactivateTimerview(int number)
        {
            Window view = _timerViews[number];
            _timerViews.Remove(number);
            view.Close();
        }

        public static void HideTimerview(int number)
        {
            Window view = _timerViews[number];
            view.Hide();
            ((TimerViewModel)view.DataContext).Visibility = Visibility.Hidden;
        }

        public static void ShowTimerview(int number)
        {
            Window view = _timerViews[number];
            view.Show();
            ((TimerViewModel)view.DataContext).Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Removes the view model first, so the save that follows the window's close leaves it out.
        /// </summary>
        public static void DeleteTimer(int number)
        {
            Timers.Remove((TimerViewModel)_timerViews[number].DataContext);
            DeactivateTimerview(number);
        }

        public static void DeleteInactiveTimer(TimerViewModel timerViewModel)
        {
            Timers.Remove(timerViewModel);
        }
    }
}
