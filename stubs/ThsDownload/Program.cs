// Stand-in for ThsDownload.exe, the licence downloader. The licence server can't be had here: it
// says that no licence can be had and exits with a failure.
using System;

namespace ThsDownload
{
    static class Program
    {
        static int Main()
        {
            Console.Error.WriteLine("ThsDownload: no licence can be had here: the licence server is not reachable.");
            return 1;
        }
    }
}
