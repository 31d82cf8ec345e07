/*
 * Main application window, whose constructor only loads its XAML-defined layout.
 */
using System.Windows;

namespace MultiTimerZ
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
