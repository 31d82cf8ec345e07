namespace MultiTimerZ.Model
{
    /// <summary>
    /// Sent by a timer that has run out.
    /// </summary>
    public class AlarmMessage
    {
        public AlarmMessage(MultiTimer messageTimer)
        {
            MessageTimer = messageTimer;
        }

        public MultiTimer MessageTimer { get; private set; }
    }
}
