/*
 * Wraps the Windows CE event calls in coredll so that a named event can be created, set, reset and
 * closed.
 */
using System;
using System.Runtime.InteropServices;

namespace ThrottleLockConfig
{
    /// <summary>
    /// Named events over coredll. Windows CE has no SetEvent or ResetEvent export: both go through
    /// EventModify.
    /// </summary>
    class MyEvents
    {
        /// <summary>
        /// These are the function codes that EventModify takes to reset or set an event.
        /// </summary>
        private const uint EVENT_RESET = 2;
        private const uint EVENT_SET = 3;

        /// <summary>
        /// SetLastError lets a caller read the failure code through Marshal.GetLastWin32Error after
        /// any of these calls returns failure.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr CreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool EventModify(IntPtr hEvent, uint function);
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        public static bool SetEvent(IntPtr hEvent)
        {
            return EventModify(hEvent, EVENT_SET);
        }

        public static bool ResetEvent(IntPtr hEvent)
        {
            return EventModify(hEvent, EVENT_RESET);
        }
    }
}
