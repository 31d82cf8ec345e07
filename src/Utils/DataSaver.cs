/*
 * Each timer view model's timer, colour, position and visibility are copied into a SaveableObject
 * and written as line-delimited JSON under the current user's application-data folder.
 */
using System;
using System.IO;
using System.Linq;
using MultiTimerZ.Model;
using Newtonsoft.Json;

namespace MultiTimerZ.Utils
{
    /// <summary>
    /// Writes every timer to timers.dat, the file that MainViewModel.Load reads: one JSON
    /// SaveableObject a line.
    /// </summary>
    public static class DataSaver
    {
        public static void SaveData()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MultiTimerZ");
            // CreateDirectory does nothing when the folder already exists, so a first-run save
            // does not fail.
            Directory.CreateDirectory(folder);
            var lines = TimerViewManager.Timers.Select(tvm => JsonConvert.SerializeObject(new SaveableObject
            {
                Timer = tvm.CurrentMultiTimer,
                BackgroundColor = tvm.BackgroundColor,
                Left = tvm.Left,
                Top = tvm.Top,
                Visibility = tvm.Visibility
            }));
            // WriteAllLines replaces the whole file, so timers no longer in
            // TimerViewManager.Timers drop out of the save.
            File.WriteAllLines(Path.Combine(folder, "timers.dat"), lines);
        }
    }
}
