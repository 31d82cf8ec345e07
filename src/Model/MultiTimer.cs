using System;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;

namespace MultiTimerZ.Model
{
    /// <summary>
    /// Base of the countdown and the alarm clock. A running timer ticks on a timer thread of its
    /// own; when it runs out it stops, is marked expired and sends an AlarmMessage.
    /// </summary>
    public abstract class MultiTimer : ObservableObject
    {
        #region Fields

        private readonly System.Timers.Timer _ticker = new System.Timers.Timer(200);
        private DateTime _alarmTime;

        private string _name;
        private bool _active = true;
        private bool _isRunning;
        private bool _expired;
        private bool _autoReset;
        private Visibility _visibility;
        private int _targetValueHours;
        private int _targetValueMinutes;
        private int _targetValueSeconds;
        private TimeSpan _timeLeft;

        #endregion

        protected MultiTimer()
        {
            _ticker.Elapsed += (sender, e) => Tick();
        }

        #region Properties

        /// <summary>
        /// "Countdown" or "AlarmClock"; the saved Type tells the loader which timer to make.
        /// </summary>
        public abstract string Type { get; }

        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }

        public bool Active
        {
            get { return _active; }
            set { Set(() => Active, ref _active, value); }
        }

        public bool IsRunning
        {
            get { return _isRunning; }
            private set { Set(() => IsRunning, ref _isRunning, value); }
        }

        public bool AutoReset
        {
            get { return _autoReset; }
            set { Set(() => AutoReset, ref _autoReset, value); }
        }

        public Visibility Visibility
        {
            get { return _visibility; }
            set { Set(() => Visibility, ref _visibility, value); }
        }

        /// <summary>
        /// A target edited while the timer is stopped resets it, so that is what it starts from.
        /// </summary>
        public int TargetValueHours
        {
            get { return _targetValueHours; }
            set { if (Set(() => TargetValueHours, ref _targetValueHours, value) && !IsRunning) Reset(); }
        }

        public int TargetValueMinutes
        {
            get { return _targetValueMinutes; }
            set { if (Set(() => TargetValueMinutes, ref _targetValueMinutes, value) && !IsRunning) Reset(); }
        }

        public int TargetValueSeconds
        {
            get { return _targetValueSeconds; }
            set { if (Set(() => TargetValueSeconds, ref _targetValueSeconds, value) && !IsRunning) Reset(); }
        }

        [JsonIgnore]
        public TimeSpan TargetValue
        {
            get { return new TimeSpan(TargetValueHours, TargetValueMinutes, TargetValueSeconds); }
        }

        /// <summary>
        /// Saved after the targets (Order), so loading restores it after their setters reset it.
        /// </summary>
        [JsonProperty(Order = 1)]
        public bool Expired
        {
            get { return _expired; }
            set { Set(() => Expired, ref _expired, value); }
        }

        [JsonProperty(Order = 1)]
        public TimeSpan TimeLeft
        {
            get { return _timeLeft; }
            set { Set(() => TimeLeft, ref _timeLeft, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// How long from now the timer runs when it is started.
        /// </summary>
        protected abstract TimeSpan TimeToAlarm();

        public abstract void Reset();

        public void Start()
        {
            if (IsRunning) return;
            _alarmTime = DateTime.Now + TimeToAlarm();
            IsRunning = true;
            _ticker.Start();
        }

        public void Stop()
        {
            _ticker.Stop();
            IsRunning = false;
        }

        public void Activate()
        {
            Active = true;
        }

        public void Deactivate()
        {
            Stop();
            Active = false;
        }

        public void Hide()
        {
            Visibility = Visibility.Hidden;
        }

        public void Show()
        {
            Visibility = Visibility.Visible;
        }

        protected virtual void OnAlarm()
        {
        }

        private void Tick()
        {
            // A tick already queued when the timer was stopped is dropped.
            if (!IsRunning) return;
            TimeSpan left = _alarmTime - DateTime.Now;
            if (left > TimeSpan.Zero)
            {
                TimeLeft = left;
                return;
            }
            Stop();
            TimeLeft = TimeSpan.Zero;
            Expired = true;
            Messenger.Default.Send(new AlarmMessage(this));
            OnAlarm();
        }

        #endregion
    }
}
