using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ThrottleControls.Controls;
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
        /// Lets the form's timers run for ms.
        /// </summary>
        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Centre of target, in the coordinates of the parent of root (for a dialog's MainPanel:
        /// the dialog's), or null when target is not inside root.
        /// </summary>
        public static Point? At(TLContainer root, TLControl target)
        {
            foreach (TLControl c in root.Controls)
            {
                Point? p = c == target ? new Point(c.X + c.Width / 2, c.Y + c.Height / 2)
                    : c is TLContainer ? At((TLContainer)c, target) : null;
                if (p != null)
                    return new Point(p.Value.X + root.X, p.Value.Y + root.Y);
            }
            return null;
        }

        /// <summary>
        /// Runs action, and hands each modal form it opens (a dialog or a message box), in turn, to
        /// the next of answers, which must close it. Returns the texts the forms showed, one a line.
        /// </summary>
        public static string Answer(Action action, params Action<Form>[] answers)
        {
            string text = "";
            int before = Application.OpenForms.Count, next = 0;
            Form answered = null;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                Form f = Application.OpenForms.Count > before ? Application.OpenForms[Application.OpenForms.Count - 1] : null;
                if (f == null || f == answered || next >= answers.Length) return;
                answered = f;
                FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                text += (message != null ? (string)message.GetValue(f) : f.Text) + "\n";
                answers[next++](f);
            };
            t.Start();
            action();
            t.Stop();
            Assert.Equal(answers.Length, next);
            return text;
        }

        /// <summary>
        /// Clicks the button of a message box that carries this text.
        /// </summary>
        public static void Press(Form f, string button)
        {
            foreach (Control c in f.Controls)
                if (c is Button && c.Text.Replace("&", "") == button)
                {
                    ((Button)c).PerformClick();
                    return;
                }
            throw new InvalidOperationException("no button " + button);
        }

        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);
        [DllImport("libc")] static extern int close(int fd);

        /// <summary>
        /// What the phone (the coredll stand-in) and the programs it starts write to stderr while
        /// action runs and for settle ms after.
        /// </summary>
        public static string PhoneLog(Action action, int settle)
        {
            string file = Path.GetTempFileName();
            int saved = dup(2);
            using (FileStream fs = new FileStream(file, FileMode.Create))
                dup2((int)fs.SafeFileHandle.DangerousGetHandle(), 2);
            try
            {
                action();
                Thread.Sleep(settle);
            }
            finally
            {
                dup2(saved, 2);
                close(saved);
            }
            string log = File.ReadAllText(file);
            File.Delete(file);
            return log;
        }
    }
}
