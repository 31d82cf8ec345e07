/*
 * Code-behind for the settings window; its constructor only loads the XAML.
 */
using System.Windows;

namespace MultiTimerZ.View
{
    public partial class SettingsView : Window
    {
        public SettingsView()
        {
            InitializeComponent();
        }
    }
}
