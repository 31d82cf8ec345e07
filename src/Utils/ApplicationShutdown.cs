using System.Windows;
using MultiTimerZ.Properties;

namespace MultiTimerZ.Utils
{
    public static class ApplicationShutdown
    {
        /// <summary>
        /// Stores the main window's state and size, which MainViewModel.Load applies at the next
        /// start.
        /// </summary>
        public static void SaveWindowSettings()
        {
            Window mainWindow = Application.Current.MainWindow;
            Settings.Default.MainWindowMaximized = mainWindow.WindowState == WindowState.Maximized;
            Settings.Default.MainWindowHeight = mainWindow.Height;
            Settings.Default.MainWindowWidth = mainWindow.Width;
            Settings.Default.Save();
        }

        public static void Shutdown()
        {
            DataSaver.SaveData();
            Application.Current.Shutdown();
        }
    }
}
