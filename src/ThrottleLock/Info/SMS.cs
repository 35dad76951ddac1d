/*
 * Card for unread text messages, counted from the Count value of the SMS Unread key.
 */
namespace ThrottleLock.Info
{
    public class SMS : CountNotification
    {
        public SMS(Form1 parent)
            : base(parent, "InfoLayerSMS.png", "System\\State\\Messages\\SMS\\Unread", "Count", "SMS", "unread message", "unread messages")
        {
        }
    }
}
