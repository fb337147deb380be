using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace ZALRIRIA.KeywordFinder.Tests
{
    /// <summary>
    /// Starts the server stand-in once, on a free loopback port, points the app's settings at it
    /// and keeps what it prints, so that tests can see the requests it took.
    /// </summary>
    public static class TestServers
    {
        public static readonly string Url;
        public static readonly LogWriter Log = new LogWriter();

        static TestServers()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Servers.StandInServer.Start(port);
            Url = $"http://127.0.0.1:{port}";
            Console.SetOut(Log);
        }

        /// <summary>Points both server settings at the stand-in; call first in each test that needs it.</summary>
        public static void Use()
        {
            Environment.SetEnvironmentVariable("SUGGESTION_URL", Url);
            Environment.SetEnvironmentVariable("KEYWORDS_SERVER_URL", Url);
            Log.Clear();
        }

        public class LogWriter : StringWriter
        {
            /// <summary>Runs on each line printed, on the thread that printed it.</summary>
            public Action<string> OnLine;

            public override void WriteLine(string value)
            {
                lock (this)
                    base.WriteLine(value);
                OnLine?.Invoke(value);
            }

            public string Text { get { lock (this) return ToString(); } }

            public void Clear()
            {
                lock (this)
                    GetStringBuilder().Clear();
                OnLine = null;
            }
        }
    }
}
