/*
 * Tests my schedule, the schedule builder with its filter, joining and leaving sessions, and the
 * session detail. These run against the test server and the local SessionDao. Joined asks the
 * server rather than the local store for the joined sessions, so the join tests check the full
 * round trip. Most tests reach the builder through OpenBuilder and act on rows by their text or by
 * the element number that Number returns. The filter test drives ScheduleBuilderViewModel
 * directly. The last test checks how SessionModel turns its code strings into flags and tags.
 */
using System;
using System.Linq;
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.ViewModels;
using ALLATIX.PelsaRix.Views;
using PelsaRix.Platform;
using Xamarin.Forms;
using Xunit;

namespace PelsaRix.Tests
{
    /// <summary>My schedule, the schedule builder, the session filter, joining sessions and the session detail.</summary>
    public class ScheduleTests : AppTest
    {
        /// <summary>
        /// Returns the server's joined session IDs for R0001, sorted so they compare against fixed
        /// arrays. A null SessionList gives an empty array.
        /// </summary>
        private string[] Joined() => Call(() => new WebAPI().GetParticipateSessionAsync(new RequestGetParticipateSessionModel { RegistersID = "R0001" }))
            .Result[0].SessionList?.Select(s => s.SessionID).OrderBy(s => s).ToArray() ?? new string[0];

        /// <summary>
        /// Signs in, then opens the builder from my schedule's edit toolbar item.
        /// </summary>
        private void OpenBuilder()
        {
            SignIn();
            Tap("toolbar 編集");
        }

        [Fact]
        public void MyScheduleListsTheJoinedSessionsUnderTheirDay()
        {
            SignIn();
            // Day 1 is the tab shown first. Each day's check also asserts that the other day's
            // session is absent, which proves the tab switch changed the rows.
            Assert.Contains("row Visual Studio で始めるクラウド開発 | 10:00 - 10:50 | Room A", Shown);
            Assert.DoesNotContain("Office 365", Shown);

            Tap("tab Day 2");

            Assert.Contains("row Office 365 で変わる働き方 | 10:00 - 10:50 | Room A", Shown);
            Assert.DoesNotContain("Visual Studio", Shown);
        }

        [Fact]
        public void TheBuilderSyncsSessionsJoinsAndEntrantsFromTheServer()
        {
            OpenBuilder();

            Assert.Contains("ScheduleBuilder \"スケジュールビルダー\"", Shown);
            Assert.Contains("-- Day1 13:00 - ", Shown);
            // Opening the builder syncs the local store. The sessions are keyed by ID for the
            // lookups below.
            var sessions = new SessionDao().GetItems().ToDictionary(s => s.SessionID);
            Assert.Equal(7, sessions.Count);
            // S04 was joined at sign-in and S02 was not, and these flags come from the server.
            Assert.Equal((true, false), (sessions["S04"].Participate, sessions["S02"].Participate));
            Assert.Equal((1, 1, 0), (sessions["S01"].EntrantsNum, sessions["S03"].EntrantsNum, sessions["S02"].EntrantsNum));
            // S03 has one entrant and an OccupancyRate of 1, so one entrant fills it. That is the
            // full session that JoiningAFullSessionShowsTheError fails to join.
            Assert.Equal(1, sessions["S03"].OccupancyRate);
        }

        [Fact]
        public void SearchNarrowsTheList()
        {
            OpenBuilder();

            Tap("search:", "ゼロ");

            Assert.Contains("row ゼロトラスト時代の ID 管理", Shown);
            // Exactly one line holds a row marker, so only the matching session is left.
            Assert.Single(Shown.Split('\n'), l => l.Contains("] row "));
        }

        [Fact]
        public void AFilterOfATrackAndAProductNarrowsTheList()
        {
            OpenBuilder();
            Tap("toolbar 絞り込み");
            // Product Azure and track ApplicationPlatform together leave a single session.
            Tap("picker", "Azure");
            Tap("tap アプリケーションプラットフォーム");
            Tap("button 検索");

            Assert.Contains("row Visual Studio で始めるクラウド開発", Shown);
            Assert.Single(Shown.Split('\n'), l => l.Contains("] row "));

            // Reopening the filter must restore the previous choices: the Azure picker, exactly
            // one switch on, and a model holding the track flag and Pro3, which is Azure's code.
            Tap("toolbar 絞り込み");
            Assert.Contains("picker Azure of", Shown);
            Assert.Single(Shown.Split('\n'), l => l.Contains("switch on"));
            var filter = ((SessionFilter)((NavigationPage)((MainPage)Application.Current.MainPage).Detail).CurrentPage).SessionFilterModel;
            Assert.Equal((SearchTrackFlag.ApplicationPlatform, "Pro3"), (filter.SearchTrack, filter.Product1));
        }

        [Fact]
        public void JoiningThenCancellingChangesTheServerAndTheRow()
        {
            OpenBuilder();
            // The join button is the element numbered right after its row, so its number is the
            // row's number plus one.
            var join = (Number("row ゼロトラスト") + 1).ToString();

            // Do on the same button toggles. The first press joins S02 and shows the check mark;
            // the second leaves S02 and shows the plus mark again.
            Do(join);
            Assert.Equal(new[] { "S01", "S02", "S04" }, Joined());
            Assert.Contains($"[{join}] button  (mark_check.png)", Shown);
            Assert.True(new SessionDao().GetItems().Single(s => s.SessionID == "S02").Participate);

            Do(join);
            Assert.Equal(new[] { "S01", "S04" }, Joined());
            Assert.Contains($"[{join}] button  (mark_plus.png)", Shown);
        }

        [Fact]
        public void JoiningAFullSessionShowsTheError()
        {
            OpenBuilder();

            // Joining the full session S03 raises the communication error alert. Neither the
            // server nor the local store records the join.
            Do((Number("row ハンズオン") + 1).ToString());

            Assert.Equal("通信エラー", Screen.Alert.Title);
            Assert.Equal(new[] { "S01", "S04" }, Joined());
            Assert.False(new SessionDao().GetItems().Single(s => s.SessionID == "S03").Participate);
        }

        [Fact]
        public void TheDetailShowsTheSessionJoinsItAndSharesIt()
        {
            OpenBuilder();
            Tap("row ハイブリッドクラウドの設計");
            // The detail header combines the day, the start time and the session code.
            Assert.Contains("[Day2 13:00- ] CLD302", Shown);
            Assert.Contains("#Level300", Shown);
            Assert.Contains("渡辺 四郎", Shown);
            Assert.Contains("中村 五郎", Shown);

            // The plus mark on the detail page joins S05 on the server.
            Tap("mark_plus.png");
            Assert.Equal(new[] { "S01", "S04", "S05" }, Joined());

            Tap("button Twitter");
            // The tweet carries the event hashtag and the session code, with the separating comma
            // encoded as %2C.
            Assert.Equal("https://twitter.com/intent/tweet?hashtags=mstechsummit16%2CCLD302", Phone.OpenedUris.Last());
        }

        [Fact]
        public void TheBuildersFilterKeepsSessionsThatMatchEachGroup()
        {
            SignIn();
            var vm = new ScheduleBuilderViewModel();
            // Listed applies a fresh filter to the view model and reloads. It runs queued UI work
            // until idle so the load finishes, then returns the listed IDs sorted and joined with
            // spaces.
            string Listed(Action<SessionFilterModel> set)
            {
                var filter = new SessionFilterModel();
                set(filter);
                vm.SessionFilterModel = filter;
                vm.ExecuteLoadSessions();
                Screen.RunUntilIdle();
                return string.Join(" ", vm.SessionGroupList.SelectMany(g => g).Select(s => s.SessionID).OrderBy(s => s));
            }

            // An empty filter lists all six sessions.
            Assert.Equal("S01 S02 S03 S04 S05 S06", Listed(f => { }));
            // Flags within one group are ORed, so a session on either track matches.
            Assert.Equal("S02 S06", Listed(f => f.SearchTrack = SearchTrackFlag.SecurityMobility | SearchTrackFlag.Special));
            Assert.Equal("S02 S05", Listed(f => f.SearchSubject = SearchSubjectFlag.InfrastructureEngineer));
            Assert.Equal("S01 S05", Listed(f => f.SessionLevel = SessionLevelFlag.Level300));
            Assert.Equal("S02 S03", Listed(f => f.SearchLanguage = SearchLanguageFlag.Interpretation));
            Assert.Equal("S04 S05 S06", Listed(f => f.EventDate = EventDateFlag.Day2));
            Assert.Equal("S03 S05", Listed(f => f.ContentType = ContentTypeFlag.HandsOnLearning | ContentTypeFlag.MiniSession));
            Assert.Equal("S01 S05", Listed(f => f.Product1 = "Pro3"));
            Assert.Equal("S05", Listed(f => { f.Product1 = "Pro3"; f.Technology2 = "Tec27"; }));
            Assert.Equal("S01", Listed(f => f.Technology3 = "Tec1"));
            Assert.Equal("S05", Listed(f => { f.SessionLevel = SessionLevelFlag.Level300; f.EventDate = EventDateFlag.Day2; }));

            // SearchText stays set on the view model for the later calls and narrows the results
            // together with the filter.
            vm.SearchText = "ゼロ";
            Assert.Equal("S02", Listed(f => { }));
            // An unknown product code matches nothing, so the list is empty.
            Assert.Equal("", Listed(f => f.Product1 = "Pro99"));
        }

        [Fact]
        public void ASessionParsesItsCodeFields()
        {
            Launch();
            // Codes are split on the ideographic comma. The expected flags show that empty items
            // are skipped, a leading space is ignored, and unknown codes such as Tra99 and Pro99
            // are dropped.
            var session = new SessionModel
            {
                SearchTrack = " Tra2、、Tra6、Tra99", SearchSubject = "Sub1、Sub4", SessionLevel = "Lev5", SearchLanguage = "Lng1、Lng3",
                SearchContentType = "Con2", Theme = "Tra1、Tra5", SearchProduct = "Pro3、Pro99", SearchTechnology = "Tec10", Day = 2
            };

            Assert.Equal(SearchTrackFlag.ApplicationPlatform | SearchTrackFlag.SecurityMobility, session.SearchTrackFlags);
            Assert.Equal(SearchSubjectFlag.StrategyPlanning | SearchSubjectFlag.Developer, session.SearchSubjectFlags);
            Assert.Equal(SessionLevelFlag.Level500, session.SessionLevelFlags);
            Assert.Equal(SearchLanguageFlag.Japanese | SearchLanguageFlag.Interpretation, session.SearchLanguageFlags);
            Assert.Equal(ContentTypeFlag.HandsOnLearning, session.ContentTypeFlags);
            // Theme reuses the Tra codes but maps them to SessionTheme values rather than track
            // flags.
            Assert.Equal(SessionTheme.ConnectCustomersTheme | SessionTheme.SecurityTheme, session.ThemeFlags);
            Assert.Equal(EventDateFlag.Day2, session.EventDateFlags);
            // Each known code adds its name with a leading # and a trailing space. The order is
            // track, product, technology, subject, content type, level, day, then language, so
            // Tec10 adds Big Data.
            Assert.Equal("#アプリケーションプラットフォーム #セキュリティとモビリティ #Azure #Big Data #戦略立案 #開発者 #ハンズオンラーニング #Level500 #Day2 #日本語 #同時通訳 ",
                session.SearchTags);

            var empty = new SessionModel();
            // A model with no codes yields None flags and an empty tag string.
            Assert.Equal((SearchTrackFlag.None, SessionLevelFlag.None, SessionTheme.None, ""), (empty.SearchTrackFlags, empty.SessionLevelFlags, empty.ThemeFlags, empty.SearchTags));
        }
    }
}
