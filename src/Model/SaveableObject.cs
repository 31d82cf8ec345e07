using System.Windows;
using System.Windows.Media;

namespace MultiTimerZ.Model
{
    /// <summary>
    /// One timer as it is saved: one line of timers.dat.
    /// </summary>
    public class SaveableObject
    {
        public MultiTimer Timer { get; set; }

        public Color BackgroundColor { get; set; }

        public double Left { get; set; }

        public double Top { get; set; }

        public Visibility Visibility { get; set; }
    }
}
