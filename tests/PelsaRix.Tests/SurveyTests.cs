/*
 * Tests the survey list and the survey form against the test server, whose received answers appear
 * in Server.Answers. Rows extracts the list rows from Shown so a whole list can be compared in
 * order. AnsweredElsewhere posts an answer straight through WebAPI, which makes the server treat a
 * session as already answered. The last two tests exercise MaxLengthBehavior and HyperLinkLabel
 * alone after StartPhone, without signing in.
 */
using System.Collections.Generic;
using System.Linq;
using ALLATIX.PelsaRix.Behaviors;
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Controls;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;
using Xamarin.Forms;
using Xunit;

namespace PelsaRix.Tests
{
    /// <summary>The survey list and the survey page.</summary>
    public class SurveyTests : AppTest
    {
        /// <summary>
        /// Keeps each line from "row " onward, which drops the element number in front of it.
        /// </summary>
        private string[] Rows => Shown.Split('\n').Where(l => l.Contains("] row ")).Select(l => l.Substring(l.IndexOf("row "))).ToArray();

        /// <summary>Another device of the registrant sends answers for the session.</summary>
        private void AnsweredElsewhere(string sessionId) => Call(() => new WebAPI().InsertAnswerAsync(new RequestInsertAnswerModel
        {
            AnswerList = new List<AnswerModel> { new AnswerModel { RegistersID = "R0001", SessionID = sessionId, QuestionID = "Q07", AnswerID = "A16" } }
        }));

        private void OpenSurvey(string title)
        {
            SignIn();
            Open("アンケート");
            // Survey rows are matched by the "| " that follows their status mark.
            Tap("| " + title);
        }

        [Fact]
        public void TheListsReloadMarksAndOrdersTheSessions()
        {
            SignIn();
            // S02 and S04 are admitted on the server and S04 is answered there. S02's form is then
            // opened and saved. Reloading the list must therefore show each of these states with
            // its own mark and in a set order.
            foreach (var session in new[] { "S02", "S04" })
            {
                Call(() => new WebAPI().AddSessionAdmissionAsync(new RequestAddSessionAdmissionModel { RegistersID = "R0001", SessionID = session }));
            }
            AnsweredElsewhere("S04");
            Open("アンケート");
            Tap("| ゼロトラスト");
            Tap("toolbar 保存");

            Assert.Equal(new[]
            {
                "row (mark_pen.png) | PelsaRix 全体に対するアンケート",
                "row (mark_check_green.png) | ゼロトラスト時代の ID 管理",
                "row (mark_pen.png) | Visual Studio で始めるクラウド開発",
                "row (mark_check_blue.png) | Office 365 で変わる働き方",
            }, Rows);
        }

        [Fact]
        public void ACompleteSurveyIsSentAndMarkedSent()
        {
            OpenSurvey("Visual Studio");
            Tap("picker", "良い");
            Tap("edit:", "デモが分かりやすかった");
            Tap("toolbar 送信");
            Assert.Equal("送信完了", Screen.Alert.Title);
            Do("OK");

            // Each answer is sent as its own record. The choice question carries empty text, and
            // the free-text question carries what was typed.
            Assert.Equal(new[] { "Q07 A16 ", "Q08 A19 デモが分かりやすかった" },
                Server.Answers.Select(a => $"{a["QuestionID"]} {a["AnswerID"]} {a["AnswerText"]}"));
            // Once sent, S01 is stored as Sent and marked blue. Tapping it keeps the list on
            // screen instead of opening the form.
            Assert.Equal(TheDayStatus.Sent, new SessionDao().GetItems().Single(s => s.SessionID == "S01").TheDayStatus);
            Assert.Contains("row (mark_check_blue.png) | Visual Studio で始めるクラウド開発", Rows);
            Tap("| Visual Studio");
            Assert.Contains("EnqueteList", Shown);
        }

        [Fact]
        public void ARequiredQuestionLeftEmptySendsNothing()
        {
            OpenSurvey("Visual Studio");
            Tap("picker", "良い");
            Tap("toolbar 送信");

            // Validation runs before sending, so nothing reaches the server.
            Assert.Equal("回答必須で未入力の項目があります。", Screen.Alert.Message);
            Assert.Empty(Server.Answers);
        }

        [Fact]
        public void OtherChosenMakesItsLinkedTextRequired()
        {
            OpenSurvey("PelsaRix 全体");
            Tap("of 満足", "満足");
            // Choosing Other makes its linked text required. Switching back to a plain choice lets
            // the send through.
            Tap("of Web サイト", "その他");
            Tap("of 同意する", "同意する");
            Tap("toolbar 送信");
            Assert.Equal("回答必須で未入力の項目があります。", Screen.Alert.Message);
            Do("OK");

            Tap("of Web サイト", "Web サイト");
            Tap("toolbar 送信");

            Assert.Equal("送信完了", Screen.Alert.Title);
            // The answers sent are exactly Q01, Q02 and Q05, in that order.
            Assert.Equal(new[] { "Q01", "Q02", "Q05" }, Server.Answers.Select(a => (string)a["QuestionID"]));
        }

        [Fact]
        public void ASurveySentElsewhereIsNotSentAgain()
        {
            OpenSurvey("Visual Studio");
            // The server receives an S01 answer after the form is already open, so this send must
            // be refused.
            AnsweredElsewhere("S01");
            Tap("picker", "良い");
            Tap("edit:", "とても良かった");
            Tap("toolbar 送信");

            Assert.Equal("他の端末で回答済みです。", Screen.Alert.Message);
            Do("OK");
            // The server holds only the answer posted elsewhere.
            Assert.Single(Server.Answers);
            Assert.Contains("EnqueteList", Shown);
        }

        [Fact]
        public void FreeTextKeeps200Characters()
        {
            StartPhone();
            var editor = new Editor();
            editor.Behaviors.Add(new MaxLengthBehavior());

            editor.Text = new string('a', 200);
            // Appending a 201st character leaves the text held at its first 200 characters.
            editor.Text += "b";

            Assert.Equal(new string('a', 200), editor.Text);
        }

        [Fact]
        public void ALinkWithoutAnAbsoluteAddressOpensNothing()
        {
            StartPhone();
            // Tapping a label with a relative Uri passes nothing to the phone.
            var link = new HyperLinkLabel { Uri = "privacy" };

            ((TapGestureRecognizer)link.GestureRecognizers[0]).SendTapped(link);

            Assert.Empty(PelsaRix.Platform.Phone.OpenedUris);
        }
    }
}
