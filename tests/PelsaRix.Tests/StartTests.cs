/*
 * Covers sign-in, starting with a saved user, the side menu, the ad page, logout, licences and the
 * logger. The sign-in tests check the stored user, payment and session records and the Analytics
 * log. The failure tests vary the account through the PELSARIX_MS_ACCOUNT environment variable or
 * dispose the test server. Several tests dispose or replace Server partway through, so the order
 * of steps inside each test matters.
 */
using System;
using System.Linq;
using ALLATIX.PelsaRix;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.Views;
using Xamarin.Forms;
using Xunit;

namespace PelsaRix.Tests
{
    /// <summary>Sign-in, start-up, the main menu, the ad page, settings, licences and analytics.</summary>
    public class StartTests : AppTest
    {
        [Fact]
        public void SignInStoresTheRegistrantAndOpensTheMainPage()
        {
            Launch();
            // Launching with no stored user shows the registrant-only notice before sign-in.
            Assert.Contains("本アプリは PelsaRix にお申し込みいただいた方専用のアプリです。", Screen.Alert.Message);

            Do("サインイン");

            Assert.IsType<MainPage>(Application.Current.MainPage);
            Assert.Contains("ScheduleBuilderPreview", Shown);
            var user = new UserDao().GetItem();
            // The stored access token must be the same value as App.AuthToken.
            Assert.Equal(("R0001", "山田", App.AuthToken), (user.RegistersID, user.Sei, user.AccessToken));
            var nyukin = new NyukinDao().GetItem();
            Assert.Equal(("1", true), (nyukin.NyukinFlag, nyukin.QRDisplayedFlag));
            var sessions = new SessionDao().GetItems();
            // Only S01 and S04 are joined. The store also holds an entry with ID "-1", and S06's
            // speaker with no office is stored with a null LecOffice.
            Assert.Equal(new[] { "S01", "S04" }, sessions.Where(s => s.Participate).Select(s => s.SessionID).OrderBy(s => s));
            Assert.Contains(sessions, s => s.SessionID == "-1");
            Assert.Null(sessions.Single(s => s.SessionID == "S06").SpeakerList.Single().LecOffice);
            Assert.Contains("SendAppInfo RegistersID=R0001", Analytics);
        }

        [Fact]
        public void SignInErrorsShowTheirAlertAndTryAgain()
        {
            // Each retry meets a different failure. An empty account cannot authenticate, an
            // unknown account has no registration, and a disposed server gives the communication
            // error.
            Environment.SetEnvironmentVariable("PELSARIX_MS_ACCOUNT", "");
            Launch();
            Do("サインイン");
            Assert.Equal("認証できません。", Screen.Alert.Message);

            Environment.SetEnvironmentVariable("PELSARIX_MS_ACCOUNT", "nobody@example.com");
            Do("再試行");
            Assert.Equal("PelsaRix へのお申し込みが確認できません。", Screen.Alert.Message);

            Server.Dispose();
            Do("再試行");
            Assert.Equal("通信エラー", Screen.Alert.Title);
            // After all three failures the app stays on UserLogin and stores no user.
            Assert.IsType<UserLogin>(Application.Current.MainPage);
            Assert.Null(new UserDao().GetItem());
        }

        [Fact]
        public void ASavedUserStartsOnTheMainPage()
        {
            SignIn();
            var token = App.AuthToken;
            // The in-memory values are cleared so the assertions prove that Launch restores both
            // from the stored user.
            App.AuthToken = App.RegistersID = string.Empty;

            Launch();

            // A saved user skips the sign-in notice, so no alert is shown.
            Assert.Null(Screen.Alert);
            Assert.IsType<MainPage>(Application.Current.MainPage);
            Assert.Equal((token, "R0001"), (App.AuthToken, App.RegistersID));
            Assert.Contains("Visual Studio で始めるクラウド開発", Shown);
        }

        [Fact]
        public void AMenuEntryOpensItsPageUnlessASurveyReloadRuns()
        {
            SignIn();
            Open("設定");
            var main = (MainPage)Application.Current.MainPage;
            // Choosing a menu entry closes the flyout, pushes the page and logs StartActivity.
            Assert.False(main.IsPresented);
            Assert.IsType<Settings>(((NavigationPage)main.Detail).CurrentPage);
            Assert.Contains("StartActivity Settings", Analytics);

            // While isBusy is set, the survey entry is ignored and Settings stays on top.
            main.isBusy = true;
            Open("アンケート");
            Assert.IsType<Settings>(((NavigationPage)main.Detail).CurrentPage);
        }

        [Fact]
        public void TheAdIsSkippedBackToTheMainPage()
        {
            SignIn();
            Open("広告");
            var main = Application.Current.MainPage;
            Assert.Contains("AD_MS.png", Shown);

            Tap("スキップ");

            // Skipping replaces MainPage with a new instance whose detail opens at the schedule
            // builder preview.
            Assert.NotSame(main, Application.Current.MainPage);
            Assert.IsType<ScheduleBuilderPreview>(((NavigationPage)((MainPage)Application.Current.MainPage).Detail).CurrentPage);
        }

        [Fact]
        public void LogOutDropsTheUserAndShowsTheSignIn()
        {
            SignIn();
            Open("設定");

            Tap("ログアウト");

            Assert.IsType<UserLogin>(Application.Current.MainPage);
            // Logout clears the registrant ID, the user and every session. The last SendAppInfo
            // line carries an empty RegistersID.
            Assert.Equal(string.Empty, App.RegistersID);
            Assert.Null(new UserDao().GetItem());
            Assert.Empty(new SessionDao().GetItems());
            Assert.EndsWith("SendAppInfo RegistersID=", Analytics.Split('\n').Last(l => l.StartsWith("SendAppInfo")));
        }

        [Fact]
        public void AFailedLogOutShowsTheAlertAndKeepsTheUser()
        {
            SignIn();
            Open("設定");
            // With the server gone, logout fails with the communication error and the stored user
            // is kept.
            Server.Dispose();
            Tap("ログアウト");
            Assert.Equal("通信エラー", Screen.Alert.Title);
            Do("OK");

            // A restarted server no longer knows the token.
            Server = StartServer();
            Tap("ログアウト");
            Assert.Equal("通信エラー", Screen.Alert.Title);
            // Both failed logouts leave the stored user in place.
            Assert.NotNull(new UserDao().GetItem());
        }

        [Fact]
        public void ALicenceShowsItsDetailOrItsPackagePage()
        {
            SignIn();
            Open("設定");
            Tap("ソースコードライセンス");
            // This licence row opens its package page on the phone. The SQLitePCL.raw row instead
            // opens an in-app detail page.
            Tap("row Microsoft.Identity.Client");
            Assert.Equal("https://www.nuget.org/packages/Microsoft.Identity.Client", PelsaRix.Platform.Phone.OpenedUris.Last());

            Tap("row SQLitePCL.raw");

            Assert.Contains("LicenseDetail \"SQLitePCL.raw\"", Shown);
            Assert.Contains("Apache License 2.0", Shown);
        }

        [Fact]
        public void LoggerSplitsALongStackTraceInto900CharacterPieces()
        {
            StartPhone();
            // The 1801-character trace is cut into pieces of 900, 900 and 1 characters. Each piece
            // is sent as its own SendError with numbered Detail keys, while a short trace uses a
            // plain Detail key.
            Logger.SendException(new LongTraceException(new string('a', 900) + new string('b', 900) + "c"));
            Logger.SendException(new LongTraceException("short"));

            var errors = Analytics.Split('\n').Where(l => l.StartsWith("SendError")).ToList();
            Assert.Equal("SendError boom Detail1=" + new string('a', 900), errors[0]);
            Assert.Equal("SendError boom Detail2=" + new string('b', 900), errors[1]);
            Assert.Equal("SendError boom Detail3=c", errors[2]);
            Assert.Equal("SendError boom Detail=short", errors[3]);
        }

        /// <summary>
        /// An exception whose StackTrace is a fixed string, so the logger's splitting can be
        /// checked against exact lengths.
        /// </summary>
        private class LongTraceException : Exception
        {
            private readonly string trace;

            public LongTraceException(string trace) : base("boom")
            {
                this.trace = trace;
            }

            public override string StackTrace => trace;
        }
    }
}
