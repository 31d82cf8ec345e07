// Stand-in for the MultiTimerZ updater: the real one asks an update server, which cannot be had
// here. Started with /checknow, it tells the user that no update source is available, and ends.
using System;
using System.Windows.Forms;

namespace MultiTimerZ_updater
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (Array.IndexOf(args, "/checknow") >= 0)
                MessageBox.Show("No update source is available.", "MultiTimerZ");
        }
    }
}
