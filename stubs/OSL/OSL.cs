// Stand-in for the maker's licence check (ThrottleLock.OSL). The licence server can't be had here,
// so the check always refuses: Y (no valid licence) is always true, and no key, setting or call
// changes that.
using System;

namespace ThrottleLock
{
    static class OSL
    {
        public static bool Y { get { return true; } }
        public static string g { get { return ""; } }
        public static int type { get { return 0; } }
        public static DateTime dt { get { return DateTime.MinValue; } }
        public static string s { get { return ""; } }

        public static void Init()
        {
        }
    }
}
