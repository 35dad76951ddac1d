using System;

namespace ThrottleLock.Info
{
    /// <summary>
    /// The next appointment: its subject, start time and location. Shown while it has a subject.
    /// </summary>
    public class NextAppointment : Notification
    {
        private const string Key = "System\\State\\Appointments\\Next";

        public NextAppointment(Form1 parent) : base(parent, "InfoLayerAppointment.png")
        {
        }

        public override bool Visible
        {
            get { return !String.IsNullOrEmpty(State(Key, "Subject") as string); }
        }

        public override string Tittle
        {
            get { return "Next appointment"; }
        }

        /// <summary>
        /// "Subject\nstart time\nlocation"; the start time is a FILETIME, and a missing one or
        /// location leaves its line out.
        /// </summary>
        public override string Body
        {
            get
            {
                string body = State(Key, "Subject") as string;
                byte[] start = State(Key, "Start Time") as byte[];
                if (start != null && start.Length == 8)
                    body += "\n" + DateTime.FromFileTimeUtc(BitConverter.ToInt64(start, 0)).ToString("ddd d MMM HH:mm");
                string location = State(Key, "Location") as string;
                if (!String.IsNullOrEmpty(location))
                    body += "\n" + location;
                return body;
            }
        }
    }
}
