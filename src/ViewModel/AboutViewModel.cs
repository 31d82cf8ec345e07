using System.Reflection;
using GalaSoft.MvvmLight;

namespace MultiTimerZ.ViewModel
{
    /// <summary>
    /// What the About window shows: the program's name and version.
    /// </summary>
    public class AboutViewModel : ViewModelBase
    {
        public string ProductName
        {
            get { return Assembly.GetExecutingAssembly().GetName().Name; }
        }

        public string Version
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
    }
}
