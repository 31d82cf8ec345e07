using System;

namespace MultiTimerZ.Model
{
    /// <summary>
    /// Goes off when the clock next reaches the time of day in TargetValue: today, or tomorrow
    /// when that time has passed today.
    /// </summary>
    public class AlarmClock : MultiTimer
    {
        public override string Type
        {
            get { return "AlarmClock"; }
        }

        protected override TimeSpan TimeToAlarm()
        {
            DateTime now = DateTime.Now;
            DateTime alarm = now.Date + TargetValue;
            if (alarm <= now)
                alarm = alarm.AddDays(1);
            return alarm - now;
        }

        public override void Reset()
        {
            Expired = false;
        }
    }
}
