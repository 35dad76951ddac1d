using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ThrottleLock {
    class DeviceID {

        [DllImport("coredll.dll")]
        private static extern int GetDeviceUniqueID(byte[] appData, int cbApplicationData, int dwDeviceIDVersion, byte[] deviceIDOutput, ref uint pcbDeviceIDOutput);

        /// <summary>
        /// The phone's id for this application, as hex; empty when the phone gives none.
        /// </summary>
        public static string GetDeviceID() {
            byte[] appData = Encoding.ASCII.GetBytes("ThrottleLock");
            byte[] id = new byte[20];
            uint size = (uint)id.Length;
            if (GetDeviceUniqueID(appData, appData.Length, 1, id, ref size) != 0)
                return "";
            return BitConverter.ToString(id, 0, (int)size).Replace("-", "");
        }
    }
}
