using System;
using System.Windows.Forms;

namespace ThrottleLock
{
    static class Program
    {
        /// <summary>
        /// Runs the lock screen; the application ends when it closes.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
