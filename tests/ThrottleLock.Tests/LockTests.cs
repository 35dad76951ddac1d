/*
 * Opens the lock screen (Form1) after writing the phone's counts and next appointment into the
 * current user's registry under System\State. Each test then drags and taps on the screen, and
 * reads the info layer's private card list by reflection to see which card is painted. xUnit makes
 * a new instance for each test and calls Dispose afterwards, which closes the screen and removes
 * the keys.
 */
extern alias lockexe;
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using Xunit;
using lockexe::ThrottleLock;
using lockexe::ThrottleLock.Layers;
using Notification = lockexe::ThrottleLock.Info.Notification;

namespace ThrottleLock.Tests
{
    /// <summary>
    /// The lock screen's info layer, with the phone's state put into the registry first.
    /// </summary>
    public class LockTests : IDisposable
    {
        const string State = "System\\State";
        Form1 screen;
        InfoLayer layer;

        static void Set(string key, string name, object value)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(State + "\\" + key))
                k.SetValue(name, value);
        }

        /// <summary>
        /// Opens the lock screen with the counts given (missed calls, tasks, SMS, mail) and, when
        /// subject is not null, a next appointment.
        /// </summary>
        void Open(string subject, int calls, int tasks, int sms, int mail)
        {
            // Clears any values left by an earlier test; passing false keeps a missing key from
            // throwing.
            Registry.CurrentUser.DeleteSubKeyTree(State, false);
            if (subject != null)
            {
                Set("Appointments\\Next", "Subject", subject);
                Set("Appointments\\Next", "Location", "Room 2");
                // The start time is stored as the eight bytes of a UTC FILETIME. The card shows it
                // as weekday, day, month and time.
                Set("Appointments\\Next", "Start Time", BitConverter.GetBytes(new DateTime(2026, 12, 15, 9, 30, 0).ToFileTimeUtc()));
            }
            Set("Phone", "Missed Call Count", calls);
            Set("Tasks", "Active", tasks);
            Set("Messages\\SMS\\Unread", "Count", sms);
            Set("Messages\\TotalEmail\\Unread", "Count", mail);
            screen = new Form1();
            screen.Show();
            // Single makes the test fail unless the screen holds exactly one layer.
            layer = (InfoLayer)screen.layers.Single();
        }

        public void Dispose()
        {
            screen.Close();
            Registry.CurrentUser.DeleteSubKeyTree(State, false);
        }

        static Notification Of(AbsLayer card)
        {
            // Each card keeps its data in a private field named notification.
            return (Notification)card.GetType().GetField("notification", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(card);
        }

        /// <summary>
        /// The cards painted once the slides are over, as title: body.
        /// </summary>
        string Shown()
        {
            // Lets the slides finish before reading; a hidden layer counts as showing no card.
            UI.Pump(1000);
            if (!layer.Visible) return "";
            IEnumerable cards = (IEnumerable)typeof(InfoLayer).GetField("Notifs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(layer);
            return string.Join(" | ", cards.Cast<AbsLayer>().Where(c => c.Visible).Select(c => Of(c).Tittle + ": " + Of(c).Body));
        }

        /// <summary>
        /// Down starts at y = 10, inside the header, and runs 190 pixels, which opens the layer.
        /// Right and Left each run 190 pixels sideways.
        /// </summary>
        void Down() { UI.Drag(screen, new Point(120, 10), new Point(120, 200)); }
        void Right() { UI.Drag(screen, new Point(10, 10), new Point(200, 10)); }
        void Left() { UI.Drag(screen, new Point(200, 10), new Point(10, 10)); }

        [Fact]
        public void InfoLayer_DragDownShowsTheFirstCard_SidewaysChangesIt_PressBelowHides()
        {
            Open(null, 3, 0, 1, 0);
            Assert.Equal("", Shown());
            // A drag that starts below the header does not open the layer, and neither does the
            // 50-pixel drag after it.
            UI.Drag(screen, new Point(120, 100), new Point(120, 300));     // starts below the header
            Assert.Equal("", Shown());
            UI.Drag(screen, new Point(120, 10), new Point(120, 60));       // too short
            Assert.Equal("", Shown());

            Down();
            Assert.Equal("Missed calls: 3 missed calls", Shown());
            // The layer is centred in the lock area: with a 300-tall area and a 100-tall layer, Y
            // is 100.
            Assert.Equal((screen.GetLockBounds().Height - layer.Height) / 2, layer.Y);
            // Right moves forward and skips the Tasks card, whose count is 0, so SMS follows
            // missed calls.
            Right();
            Assert.Equal("SMS: 1 unread message", Shown());
            UI.Tap(screen, new Point(120, 250));
            Assert.Equal("", Shown());
        }

        [Fact]
        public void InfoLayer_CardsSkipTheEmptyOnesAndWrapBothWays()
        {
            Open("Dentist", 0, 0, 0, 2);
            Down();
            // The appointment card comes before the counts. With calls, tasks and SMS at zero,
            // only Mail follows it, and a further Right or Left wraps round.
            Assert.Equal("Next appointment: Dentist\nTue 15 Dec 09:30\nRoom 2", Shown());
            Right();
            Assert.Equal("Mail: 2 unread e-mails", Shown());
            Right();
            Assert.StartsWith("Next appointment", Shown());
            Left();
            Assert.StartsWith("Mail", Shown());
            Left();
            Assert.StartsWith("Next appointment", Shown());
        }

        [Fact]
        public void InfoLayer_ALoneCardStays()
        {
            Open(null, 0, 4, 0, 0);
            Down();
            Right();
            Assert.Equal("Tasks: 4 active tasks", Shown());
            Left();
            Assert.Equal("Tasks: 4 active tasks", Shown());
        }

        [Fact]
        public void InfoLayer_StaysHiddenWithNothingToShow()
        {
            Open(null, 0, 0, 0, 0);
            Down();
            Assert.Equal("", Shown());
        }
    }
}
