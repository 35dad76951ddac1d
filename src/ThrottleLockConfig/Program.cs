using System;
using System.Windows.Forms;

namespace ThrottleLockConfig
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Opens the settings screen; the application ends when it closes.
            Application.Run(new NewSettings());
        }
    }
}
