/*
 * Card for missed calls, counted from the Missed Call Count value under System\State\Phone.
 */
namespace ThrottleLock.Info
{
    public class MissedCalls : CountNotification
    {
        public MissedCalls(Form1 parent)
            : base(parent, "InfoLayerCalls.png", "System\\State\\Phone", "Missed Call Count", "Missed calls", "missed call", "missed calls")
        {
        }
    }
}
