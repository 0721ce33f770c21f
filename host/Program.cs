/*
 * Sets up the console host and runs the app. The server base comes from PELSARIX_SERVER or a local
 * default. The database, and an analytics log in the same folder, are registered as
 * DependencyService singletons. App's API and Graph URLs are pointed at that server before a
 * Screen drives a new App from console input. Phone.Start runs first so Xamarin.Forms has its
 * platform services before any page is built.
 */
using System;
using System.IO;
using ALLATIX.PelsaRix;
using ALLATIX.PelsaRix.Interfaces;
using PelsaRix.Platform;
using Xamarin.Forms;

namespace PelsaRix.Host
{
    /// <summary>Starts the app on the console screen, as the phone's platform project started it.</summary>
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var server = (Environment.GetEnvironmentVariable("PELSARIX_SERVER") is string s && s.Length > 0 ? s : "http://127.0.0.1:5080").TrimEnd('/');
            var database = SQLiteDatabase.DefaultPath;

            Phone.Start();
            Phone.Out = Console.Out;
            DependencyService.RegisterSingleton<ISQLite>(new SQLiteDatabase(database));
            DependencyService.RegisterSingleton<IMobileEngagement>(new MobileEngagement(
                Path.Combine(Path.GetDirectoryName(Path.GetFullPath(database)), "analytics.log")));
            App.ApiUrl = server + "/Api.asmx/TechSummit2016";
            App.GraphUrl = server + "/v1.0/me";

            try
            {
                var screen = new Screen(new App());
                // Input redirected from a file is echoed, so each command appears in the output
                // next to the page it changed.
                screen.Run(Console.In, Console.Out, Console.IsInputRedirected);
            }
            catch (Exception ex)
            {
                // As on a phone, an exception that escapes the app ends it.
                Console.Error.WriteLine(ex);
                Environment.Exit(1);
            }
        }
    }
}
