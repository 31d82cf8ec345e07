using System;

namespace MultiTimerZ.Model
{
    /// <summary>
    /// Counts down from TargetValue. A stopped countdown goes on from the time it has left.
    /// </summary>
    public class CountdownTimer : MultiTimer
    {
        public override string Type
        {
            get { return "Countdown"; }
        }

        protected override TimeSpan TimeToAlarm()
        {
            return TimeLeft;
        }

        /// <summary>
        /// Stops the countdown and sets it back to its target.
        /// </summary>
        public override void Reset()
        {
            Stop();
            TimeLeft = TargetValue;
            Expired = false;
        }

        protected override void OnAlarm()
        {
            if (!AutoReset) return;
            Reset();
            Start();
        }
    }
}
