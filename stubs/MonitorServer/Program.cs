// Stand-in for the monitor server (not the product): console entry point.
// Usage: mono MonitorServer.exe PORT [data.json]  (data file defaults to monitor-data.json beside the exe)
using System;
using System.IO;
using System.Threading;

namespace MonitorServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: MonitorServer.exe PORT [data.json]");
                return 2;
            }
            string data = args.Length > 1 ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "monitor-data.json");
            var server = new Server(data);
            int port = server.Start(int.Parse(args[0]));
            Console.WriteLine("Monitor server stand-in on http://127.0.0.1:" + port + "/ serving " + data);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
