/*
 * Code-behind for the TimerView window; its constructor only loads the XAML.
 */
using System.Windows;

namespace MultiTimerZ.View
{
    public partial class TimerView : Window
    {
        public TimerView()
        {
            InitializeComponent();
        }
    }
}
