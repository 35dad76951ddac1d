/*
 * Card for unread e-mail, counted from the Count value under the TotalEmail Unread state key.
 */
namespace ThrottleLock.Info
{
    public class Mail : CountNotification
    {
        public Mail(Form1 parent)
            : base(parent, "InfoLayerMail.png", "System\\State\\Messages\\TotalEmail\\Unread", "Count", "Mail", "unread e-mail", "unread e-mails")
        {
        }
    }
}
