/*
 * Backs one timer window by wrapping a MultiTimer model, exposing its state, colour and window
 * position for binding, and turning button clicks into relay commands. Start, Stop and Reset act
 * only on the model, while Hide, Show, Deactivate and Close also pass TimerViewNumber to
 * TimerViewManager, so that number must hold the window's slot before those commands run. Whether
 * Hide or Show is enabled is read from the model's Visibility, not from this class's own
 * Visibility property. Deactivating the window saves data through DataSaver.
 */
using GalaSoft.MvvmLight;
using MultiTimerZ.Utils;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using MultiTimerZ.Model;
using System.Windows.Media;
using System.Windows.Controls;

namespace MultiTimerZ.ViewModel
{
    public class TimerViewModel : ViewModelBase
    {
        /// <summary>
        /// Key that TimerViewManager uses to find this view's window; nothing in this class assigns
        /// it.
        /// </summary>
        public int TimerViewNumber { get; set; }

        private MultiTimer _multiTimer;
        private System.Windows.Media.Brush _backgroundBrush;
        private bool _canAutoReset;
        private System.Windows.Media.Color _backgroundColor;

        public RelayCommand StartCommand { get; set; }
        public RelayCommand StopCommand { get; set; }
        public RelayCommand ResetCommand { get; set; }
        public RelayCommand CloseCommand { get; set; }
        public RelayCommand DeactivateCommand { get; set; }
        public RelayCommand HideCommand { get; set; }
        public RelayCommand UnhideCommand { get; set; }
        public RelayCommand ShowMainWindowCommand { get; set; }

        public RelayCommand<EventArgs> OnDeactivatedCommand { get; set; }

        public MultiTimer CurrentMultiTimer
        {
            get
            {
                return _multiTimer;
            }
            set
            {
                Set(() => this.CurrentMultiTimer, ref _multiTimer, value);
            }
        }

        public System.Windows.Media.Brush BackgroundBrush
        {
            get
            {
                return _backgroundBrush;
            }
            set
            {
                Set(() => this.BackgroundBrush, ref _backgroundBrush, value);
            }
        }

        public bool CanAutoReset
        {
            get
            {
                return _canAutoReset;
            }
            set
            {
                Set(() => this.CanAutoReset, ref _canAutoReset, value);
            }
        }

        public System.Windows.Media.Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                Set(() => this.BackgroundColor, ref _backgroundColor, value);
                // Each colour assignment builds a new SolidColorBrush, so anything bound to
                // BackgroundBrush follows BackgroundColor.
                BackgroundBrush = new SolidColorBrush(_backgroundColor);
            }
        }

        private Visibility _visibility;

        public Visibility Visibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                Set(() => this.Visibility, ref _visibility, value);
            }
        }

        private double _left;
        public double Left
        {
            get
            {
                return _left;
            }
            set
            {
                Set(() => this.Left, ref _left, value);
            }
        }

        private double _top;
        public double Top
        {
            get
            {
                return _top;
            }
            set
            {
                Set(() => this.Top, ref _top, value);
            }
        }

        public TimerViewModel(MultiTimer multiTimer)
        {
            StartCommand = new RelayCommand(() => StartTimer(), () => CanStartTimer());

            StopCommand = new RelayCommand(() => StopTimer(), () => CanStopTimer());

            ResetCommand = new RelayCommand(() => ResetTimer(), () => CanResetTimer());

            CloseCommand = new RelayCommand(() => Close(), () => CanClose());

            DeactivateCommand = new RelayCommand(() => Deactivate(), () => CanDeactivate());

            HideCommand = new RelayCommand(() => Hide(), () => CanHide());

            UnhideCommand = new RelayCommand(() => Show(), () => CanShow());

            ShowMainWindowCommand = new RelayCommand(() => ShowMainWindow(), () => CanShowMainWindow());
            
            // A null argument is replaced by a new countdown with a zero target, so
            // CurrentMultiTimer is set before the Type checks below read it.
            if (multiTimer == null)
            {
                CountdownTimer newTimer = new CountdownTimer();

                newTimer.TargetValueHours = 0;
                newTimer.TargetValueMinutes = 0;
                newTimer.TargetValueSeconds = 0;
                newTimer.Name = "Tee ist fertig";
                CurrentMultiTimer = newTimer;

            }
            
            else
            {
                CurrentMultiTimer = multiTimer;
            }

            // set defaultColor
            BackgroundColor = System.Windows.Media.Colors.Coral;

            // Enable or Disable the AutoReset Function
            if (CurrentMultiTimer.Type == "AlarmClock")
            {
               // Only the AlarmClock type turns auto reset off; every other type, Countdown
               // included, allows it.
               this.CanAutoReset = false;
            }
            else
            {
                this.CanAutoReset = true;
            }
            
            // No CanExecute predicate is given, so this command always runs and saves on every
            // invocation.
            OnDeactivatedCommand = new RelayCommand<EventArgs>(OnDeactivatedCommandExecuted);

        }

        private bool CanShowMainWindow()
        {
          return true;
        }

        private void ShowMainWindow()
        {
            // Show comes before the state change so that a hidden main window reappears and a
            // minimised one returns to normal size.
            System.Windows.Application.Current.MainWindow.Show();
            System.Windows.Application.Current.MainWindow.WindowState = WindowState.Normal;
        }

        private bool CanDeactivate()
        {
            return true;
        }

        /// <summary>
        /// The model is changed first and the window registered under TimerViewNumber second; Hide
        /// and Show follow the same order.
        /// </summary>
        private void Deactivate()
        {
            CurrentMultiTimer.Deactivate();
            TimerViewManager.DeactivateTimerview(TimerViewNumber);
        }

        private bool CanHide()
        {
            // CanHide and CanShow are exact opposites, so exactly one of the two commands is
            // enabled at any time.
            return CurrentMultiTimer.Visibility == Visibility.Visible;
        }

        private void Hide()
        {
            CurrentMultiTimer.Hide();
            TimerViewManager.HideTimerview(TimerViewNumber);
        }

        private bool CanShow()
        {
            return CurrentMultiTimer.Visibility != Visibility.Visible;
        }

        private void Show()
        {
            CurrentMultiTimer.Show();
            TimerViewManager.ShowTimerview(TimerViewNumber);
        }

        private bool CanClose()
        {
            return true;
        }

        private void Close()
        {
            // Closing is handed wholly to TimerViewManager, keyed by TimerViewNumber.
            TimerViewManager.DeleteTimer(TimerViewNumber);
        }

        private void StartTimer()
        {
            CurrentMultiTimer.Start();
        }

        private bool CanStartTimer()
        {

            // A countdown may start only when it is not expired and its target is positive: a
            // 0:00:30 target gives 30 > 0 and enables Start, while 0:00:00 or an expired countdown
            // falls through to the final false. Alarm clocks and any other type can always start.
            if (CurrentMultiTimer.Type == "Countdown")
            {
                if (!CurrentMultiTimer.Expired)
                {
                    return (CurrentMultiTimer.TargetValue.TotalSeconds > 0);
                }
            }
            else if (CurrentMultiTimer.Type == "AlarmClock")
            {
                return true;
            }
            else
            {
                return true;
            }

            return false;
        }

        private void StopTimer()
        {
            CurrentMultiTimer.Stop();
        }

        private bool CanStopTimer()
        {
            return true;
        }

        private void ResetTimer()
        {
            CurrentMultiTimer.Reset();
            // Start's enabled state depends on Expired and TargetValue, so the button is told to
            // re-query CanStartTimer after the reset.
            StartCommand.RaiseCanExecuteChanged();
        }

        private bool CanResetTimer()
        {
            return true;
        }

        private void OnDeactivatedCommandExecuted(EventArgs obj)
        {
            
            DataSaver.SaveData();

        }
    }
}
