using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Mono's Windows Forms is not thread-safe.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ThrottleLock.Tests
{
    /// <summary>
    /// Drives a form the way a finger does: through its own mouse handlers.
    /// </summary>
    static class UI
    {
        static void Send(Form f, string handler, Point p)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(f, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        public static void Tap(Form f, Point p)
        {
            Send(f, "OnMouseDown", p);
            Send(f, "OnMouseUp", p);
        }

        public static void Drag(Form f, Point from, Point to)
        {
            Send(f, "OnMouseDown", from);
            for (int i = 1; i <= 4; i++)
                Send(f, "OnMouseMove", new Point(from.X + (to.X - from.X) * i / 4, from.Y + (to.Y - from.Y) * i / 4));
            Send(f, "OnMouseUp", to);
        }

        /// <summary>
        /// Runs action, and when it opens a modal form (a dialog or a message box) hands that form
        /// to answer, which must close it. Returns the text of the form's labels.
        /// </summary>
        public static string Answer(Action action, Action<Form> answer)
        {
            string text = null;
            int before = Application.OpenForms.Count;
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                if (Application.OpenForms.Count <= before) return;
                t.Stop();
                Form f = Application.OpenForms[Application.OpenForms.Count - 1];
                text = TextOf(f);
                answer(f);
            };
            t.Start();
            action();
            t.Stop();
            return text;
        }

        static string TextOf(Control c)
        {
            string s = c is Label ? c.Text : "";
            foreach (Control child in c.Controls)
                s += TextOf(child);
            return s;
        }

        /// <summary>
        /// Centre of a control, in the coordinates of the panel that holds it.
        /// </summary>
        public static Point Centre(ThrottleControls.Controls.TLControl c)
        {
            return new Point(c.X + c.Width / 2, c.Y + c.Height / 2);
        }

        public static Point Plus(Point p, ThrottleControls.Controls.TLControl container)
        {
            return new Point(p.X + container.X, p.Y + container.Y);
        }
    }
}
