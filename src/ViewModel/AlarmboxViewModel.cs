/*
 * Collects timers that have gone off into a bound list and shows one shared alarm window for them.
 * The constructor subscribes ShowAlarm to AlarmMessage on the default messenger. Each message is
 * handled on the UI thread: it appends its timer, recreates the window if needed, shows it and
 * plays a configured wav sound. Ok empties the list and closes the window, so the next alarm
 * starts a fresh list.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MultiTimerZ.Model;
using System.Windows;
using MultiTimerZ.View;
using GalaSoft.MvvmLight.Threading;
using System.IO;
using System.Reflection;

namespace MultiTimerZ.ViewModel
{
    public class AlarmboxViewModel : GalaSoft.MvvmLight.ViewModelBase
    {

        #region Fields and Commands

        public RelayCommand OkCommand { get; private set; }

        #endregion

        #region Bound Properties

        private ObservableCollection<MultiTimer> _timers;
        public ObservableCollection<MultiTimer> TimerList
        {
            get
            {
                return _timers;
            }
            set
            {
                Set(() => TimerList, ref _timers, value);
            }
        }


        private string _displayValue = "";
        #endregion
        public AlarmboxViewModel()
        {
            // CanOk returns true, so the OK button is never disabled.
            OkCommand = new RelayCommand(() => Ok(), () => CanOk());

            // If the TimerList hasn't been created
            if (TimerList == null)
            {
                TimerList = new ObservableCollection<MultiTimer>();
            }

            //Registration

            Messenger.Default.Register<AlarmMessage>(this, ShowAlarm);
        }

        #region Command Functions

        /// <summary>
        /// Determines whether the OkCommand can execute
        /// </summary>
        /// <returns>True if the command can execute</returns>
        private bool CanOk()
        {
            return true;
        }

        /// <summary>
        /// This function will be run when the Ok Command is executed
        /// </summary>
        private void Ok()
        {
            TimerList.Clear();
            AlarmboxManager.AlarmBox.Close();
        }
        #endregion
        #region Other Functions
        private void ShowAlarm(AlarmMessage message)
        {
            // The window and the bound collection must be touched on the UI thread, so the work
            // runs directly there or is queued to the dispatcher from other threads.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                TimerList.Add(message.MessageTimer);
                // A closed WPF window cannot be shown again, so a new view replaces the stored one
                // whenever it is not loaded.
                if (!AlarmboxManager.AlarmBox.IsLoaded)
                {
                    AlarmboxManager.AlarmBox = new AlarmboxView();
                }

                AlarmboxManager.AlarmBox.Show();                              
                // Built from the executable's folder, an audio subfolder and the setting; a
                // setting of "alarm.wav" gives "<exe folder>\audio\alarm.wav".
                string wavLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\audio\\" + Properties.Settings.Default.AlarmSound;
                try
                {
                    System.Media.SoundPlayer player = new System.Media.SoundPlayer();
                    player.SoundLocation = wavLocation;
                    // Load reads the file synchronously, so a missing or invalid file throws here
                    // and reaches the catch.
                    player.Load();
                    player.Play();
                }
                catch (Exception ex)
                {
                    // The path is appended so the log shows which file failed.
                    _logger.Error(ex.ToString() + " -> "  + wavLocation);
                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                }

            });
        }
        #endregion
        #region Bound Properties
        public string DisplayValue
        {
            get
            {
                return _displayValue;
            }
            set
            {
                Set(() => DisplayValue, ref _displayValue, value);
            }
        }
        #endregion

        private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
