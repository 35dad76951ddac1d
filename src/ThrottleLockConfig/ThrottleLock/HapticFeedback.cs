/*
 * Drives the device vibrator through the NLED API in coredll.dll, which treats the vibrator as one
 * of the notification LEDs. GetVibratorLedNum scans the LEDs once and caches the vibrator's index
 * in VLN. Vibrate and LongVibrate return at once when no vibrator was found. Vibrate runs a pulse
 * of VTime milliseconds on a new thread, and LongVibrate runs a 500 ms pulse on the caller's
 * thread. Each pulse switches the LED on, sleeps, then switches it off.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace ThrottleLock {
    class HapticFeedback {
                
        /// <summary>
        /// These IDs tell NLedGetDeviceInfo which struct it is filling, and each one must be paired
        /// with the matching overload below.
        /// </summary>
        private const UInt32 NLED_COUNT_INFO_ID    = 0x00000000; 
        private const UInt32 NLED_SUPPORTS_INFO_ID = 0x00000001; 
        private const UInt32 NLED_SETTINGS_INFO_ID = 0x00000002;

        /// <summary>
        /// Sequential layout keeps the fields in their declared order, so the native call reads and
        /// writes them where it expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct NLED_COUNT_INFO
        {
            public UInt32 cLeds;
        };
 
        [StructLayout(LayoutKind.Sequential)]
        private struct NLED_SUPPORTS_INFO
        {
            public UInt32 LedNum;
            public Int64  lCycleAdjust;
            public bool fAdjustTotalCycleTime;
            public bool fAdjustOnTime;
            public bool fAdjustOffTime;
            public bool fMetaCycleOn;
            public bool fMetaCycleOff;
        };

        [StructLayout(LayoutKind.Sequential)]
        private struct NLED_SETTINGS_INFO
        {
            public UInt32 LedNum;
            public Int32  OffOnBlink;
            public Int64 TotalCycleTime;
            public Int64 OnTime;
            public Int64 OffTime;
            public Int32 MetaCycleOn;
            public Int32 MetaCycleOff;
        };

        #region Hardware Control
       
        /// <summary>
        /// These three overloads share one native entry point and differ only in the struct passed
        /// by reference.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern bool NLedGetDeviceInfo(UInt32 nID, ref NLED_SETTINGS_INFO output);
        [DllImport("coredll.dll")]
        private static extern bool NLedGetDeviceInfo(UInt32 nID, ref NLED_COUNT_INFO output);
        [DllImport("coredll.dll")]
        private static extern bool NLedGetDeviceInfo(UInt32 nID, ref NLED_SUPPORTS_INFO output);

        [DllImport("coredll.dll")]
        private static extern bool NLedSetDevice(uint nID, ref NLED_SETTINGS_INFO output);
        #endregion
        #region Vibrate
        public static void Vibrate() {
            if (GetVibratorLedNum() == -1)
                return;

            // Starting a new thread lets Vibrate return without waiting for the Sleep inside the
            // pulse.
            Thread t = new Thread(new ThreadStart(pVibrate));

            t.Start();
        }
        
        /// <summary>
        /// Returns the LED number used as vibrator, or -1 if there is none.
        /// </summary>
        /// <returns></returns>
        internal static int GetVibratorLedNum() {
            if (VLN != -2)
                return VLN;

            NLED_COUNT_INFO ledcount = new NLED_COUNT_INFO();
            int icount = 0;

            // If the count query fails, icount stays 0, the loop never runs, and -1 is cached as
            // "no vibrator".
            if (NLedGetDeviceInfo(NLED_COUNT_INFO_ID, ref ledcount))
                icount = (int) ledcount.cLeds;
            int result = -1;
            NLED_SUPPORTS_INFO ledinfo = new NLED_SUPPORTS_INFO();
            
            for(uint i = 0; i < icount; i++) {
                ledinfo.LedNum = i;
                // The vibrator is the LED that reports a cycle adjust of -1; the last one found is
                // taken, and if none reports it the result stays -1.
                if (NLedGetDeviceInfo(NLED_SUPPORTS_INFO_ID, ref ledinfo) && ledinfo.lCycleAdjust == -1)
                    result = (int)i;
            }
            Debug.WriteLine("Vibrate LED:" + result);

            VLN = result;

            return result;
        }

        public static void LongVibrate() {
            if (GetVibratorLedNum() == -1) {
                return;
            }
            
            // Unlike Vibrate, this blocks the calling thread for about 500 ms.
            pVibrate(500);
        }

        public static void pVibrate() {
            pVibrate(VTime);
        }

        public static void pVibrate(int time) {
            VibrateOn();
            Thread.Sleep(time);
            VibrateOff();  
        }

        /// <summary>
        /// This cache holds -2 until GetVibratorLedNum first runs, then the found index or -1, so
        /// the device is scanned only once.
        /// </summary>
        internal static int VLN = -2;
        /// <summary>
        /// This is the pulse length in milliseconds used by Vibrate.
        /// </summary>
        internal static int VTime = 20;

        private static void VibrateOn() {
            // A new struct leaves every other field at zero, so only the LED number and the on
            // state are sent.
            NLED_SETTINGS_INFO ledsetting = new NLED_SETTINGS_INFO();
            // After the first lookup this reads the cached VLN, so no scan happens on each pulse.
            ledsetting.LedNum = (uint)HapticFeedback.GetVibratorLedNum();
            ledsetting.OffOnBlink = 1; // turn vibrator on
            NLedSetDevice(NLED_SETTINGS_INFO_ID, ref ledsetting);    
        }

        private static void VibrateOff() {
            NLED_SETTINGS_INFO ledsetting = new NLED_SETTINGS_INFO();
            ledsetting.LedNum = (uint)HapticFeedback.GetVibratorLedNum();
            ledsetting.OffOnBlink = 0; // turn vibrator off
            NLedSetDevice(NLED_SETTINGS_INFO_ID, ref ledsetting);    
        }

        #endregion
    
    }
}
