/*
 * Code-behind for the about window; its constructor only loads the XAML.
 */
using System.Windows;

namespace MultiTimerZ.View
{
    public partial class AboutView : Window
    {
        public AboutView()
        {
            InitializeComponent();
        }
    }
}
