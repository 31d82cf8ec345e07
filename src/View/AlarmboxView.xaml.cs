/*
 * Code-behind for the AlarmboxView window; the constructor only loads its XAML.
 */
using System.Windows;

namespace MultiTimerZ.View
{
    public partial class AlarmboxView : Window
    {
        public AlarmboxView()
        {
            InitializeComponent();
        }
    }
}
