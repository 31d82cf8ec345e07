using System.Windows;
using GalaSoft.MvvmLight.Threading;

namespace MultiTimerZ
{
    public partial class App : Application
    {
        static App()
        {
            // Alarms arrive on timer threads and are moved to the UI thread through DispatcherHelper.
            DispatcherHelper.Initialize();
        }
    }
}
