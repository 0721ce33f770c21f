using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ALLATIX.PelsaRix;
using ALLATIX.PelsaRix.Interfaces;
using PelsaRix.Host;
using PelsaRix.Platform;
using PelsaRix.Server;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelsaRix.Tests
{
    /// <summary>
    /// Starts the app as the host does: the phone's stand-in on the test's thread, a fresh
    /// database, and the server in this process on a free port.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected const string Taro = "taro.yamada@example.com";
        protected const string Hanako = "hanako.sato@example.com";

        private readonly string folder = Directory.CreateTempSubdirectory("pelsarix").FullName;
        protected readonly string Url;
        protected EventServer Server;
        protected Screen Screen;
        private bool phoneStarted;

        protected AppTest()
        {
            // Pages of earlier tests still hold their subscriptions.
            typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();
            Server = StartServer();
            App.ApiUrl = Url + "/Api.asmx/TechSummit2016";
            App.GraphUrl = Url + "/v1.0/me";
            App.AuthToken = App.RegistersID = string.Empty;
            Environment.SetEnvironmentVariable("PELSARIX_MS_ACCOUNT", Taro);
        }

        protected EventServer StartServer() => new EventServer(Url, Path.Combine(AppContext.BaseDirectory, "data.json"));

        protected string Analytics => File.ReadAllText(Path.Combine(folder, "analytics.log"));

        /// <summary>Makes this thread the phone's main thread and registers the host's services.</summary>
        protected void StartPhone()
        {
            phoneStarted = true;
            Phone.Start();
            DependencyService.RegisterSingleton<ISQLite>(new SQLiteDatabase(Path.Combine(folder, "PelsaRix.db3")));
            DependencyService.RegisterSingleton<IMobileEngagement>(new MobileEngagement(Path.Combine(folder, "analytics.log")));
        }

        /// <summary>Creates the app and shows it, as the host does.</summary>
        protected void Launch()
        {
            if (!phoneStarted)
            {
                StartPhone();
            }
            Screen = new Screen(new App());
            Screen.RunUntilIdle();
        }

        protected void SignIn(string account = Taro)
        {
            Environment.SetEnvironmentVariable("PELSARIX_MS_ACCOUNT", account);
            Launch();
            Do("サインイン");
        }

        /// <summary>Types a command on the screen and waits until the app is idle.</summary>
        protected void Do(string command)
        {
            Assert.Null(Screen.Execute(command));
            Screen.RunUntilIdle();
        }

        /// <summary>The number of the first item whose line holds the label.</summary>
        protected int Number(string label)
        {
            var line = Screen.Render().Split('\n').Select(l => Regex.Match(l, @"^\s*\[(\d+)\] (.*)$"))
                .First(m => m.Success && m.Groups[2].Value.Contains(label));
            return int.Parse(line.Groups[1].Value);
        }

        /// <summary>Touches the first item whose line holds the label, typing the text if given.</summary>
        protected void Tap(string label, string text = null)
        {
            Do(Number(label) + (text == null ? "" : " " + text));
        }

        /// <summary>Calls the server as the app does, off the main thread.</summary>
        protected static T Call<T>(Func<Task<T>> request) => Task.Run(request).Result;

        protected void Open(string menuEntry)
        {
            Do("menu");
            Tap("| " + menuEntry);
        }

        protected string Shown => Screen.Render();

        /// <summary>The page the screen prints, below its containers.</summary>
        protected Page Visible
        {
            get
            {
                Page page = Application.Current.MainPage;
                while (page is IPageContainer<Page> || page is FlyoutPage)
                {
                    page = page is FlyoutPage flyout ? (flyout.IsPresented ? flyout.Flyout : flyout.Detail) : ((IPageContainer<Page>)page).CurrentPage;
                }
                return page;
            }
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }
}
