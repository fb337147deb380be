// Stand-in for the two servers the app calls (the search engine's suggest endpoint and the
// keywords server), on 127.0.0.1. Usage: Servers [port], 5080 by default.
using System;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            using (StandInServer.Start(port))
            {
                Console.WriteLine($"servers listening on http://127.0.0.1:{port}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
