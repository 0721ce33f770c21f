// Starts the replacement of the event's API server and of Microsoft Graph's /v1.0/me on PELSARIX_SERVER.
using System;
using System.IO;
using System.Threading;

namespace PelsaRix.Server
{
    public static class Program
    {
        public static void Main()
        {
            var url = Environment.GetEnvironmentVariable("PELSARIX_SERVER") is string s && s.Length > 0 ? s : "http://127.0.0.1:5080";
            using (new EventServer(url, Path.Combine(AppContext.BaseDirectory, "data.json")))
            {
                Console.WriteLine("PelsaRix server listening on " + url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
