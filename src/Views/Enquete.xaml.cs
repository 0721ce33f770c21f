/*
 * Builds a survey form at run time from the question and answer lists of an EnqueteViewModel made
 * from the SessionModel, and binds each input control to that question's answer model. Each
 * question gets a header with a running Q number and an optional red asterisk, then its text, an
 * optional link, and a picker, a set of switches or a text editor, depending on its selection
 * type. The controls are built on the first appearance only. While the page is visible it listens
 * for view model messages that show alerts or go back, and it saves the survey each time it
 * disappears.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.ViewModels;
using Xamarin.Forms;
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Controls;
using ALLATIX.PelsaRix.Behaviors;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Helpers;

namespace ALLATIX.PelsaRix.Views
{
  public partial class Enquete : ContentPage
  {
    private EnqueteViewModel vm = null;
    private EnqueteViewModel ViewModel
    {
      // Reads BindingContext as an EnqueteViewModel and keeps the first non-null result, so later
      // reads return that same instance.
      get { return this.vm ?? (this.vm = base.BindingContext as EnqueteViewModel); }
    }
    /// <summary>
    /// モデルプロパティ
    /// </summary>
    public SessionModel SessionModel
    {
      get { return ViewModel.SessionModel; }
      // Wraps the session in a new view model and makes it the binding context; this must happen
      // before OnAppearing, which reads the question and answer lists through ViewModel.
      set
      {
        ////モデル設定はViewModel経由
        BindingContext = new EnqueteViewModel(value);
      }
    }

    /// <summary>
    /// OnAppearing runs every time the page is shown, so without this flag the questions would be
    /// added to MainPanel again on each return.
    /// </summary>
    bool PageInitialized = false;


    /// <summary>
    /// URL文字列抽出用の正規表現パターン
    /// </summary>
    private const string _urlString = @"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?";



    public Enquete()
    {
      InitializeComponent();
      // Reports the start of an activity named "Enquete" through the IMobileEngagement service
      // from DependencyService.
      DependencyService.Get<IMobileEngagement>().StartActivity("Enquete", null);
    }

    protected override void OnAppearing()
    {
      try
      {
        base.OnAppearing();

        // Handlers are attached on every appearance and removed again in OnDisappearing, so each
        // visible period has one set.
        SubscribeMessages();


        if (PageInitialized == false)
        {
          //インジケータ表示
          ViewModel.IsBusy = true;
          // Questions are numbered by their position in QuestionMasters, not by QuestionID: the
          // third item shows "Q3".
          var q = 0;
          foreach (var item in ViewModel.QuestionMasters)
          {

            var qPanel = new StackLayout();
            q++;

            var qHead = new StackLayout
            {
              BackgroundColor = Color.FromHex("F0F0F0"),
              HorizontalOptions = LayoutOptions.FillAndExpand,
              HeightRequest = 25,
              Orientation = StackOrientation.Horizontal,
              Spacing = 0
            };

            // The asterisk appears for Indispensable questions, and for LinkageIndispensable ones
            // only when they are single-select.
            if (item.IndispensabilityDivision == IndispensabilityDivision.Indispensable
              || ((item.SelectionDivision == SelectionDividion.SingleSelect
              && item.IndispensabilityDivision == IndispensabilityDivision.LinkageIndispensable)))
            {
              var cond = new Label { Text = "*", TextColor = Color.Red };
              cond.HorizontalOptions = LayoutOptions.EndAndExpand;
              cond.HorizontalTextAlignment = cond.VerticalTextAlignment = TextAlignment.Center;
              cond.FontSize = 14;
              qHead.Children.Add(cond);
            }

            var qNo = new Label { Text = "Q" + q.ToString(), TextColor = (Color)Application.Current.Resources["AppLightThemeColor"] };
            // When the asterisk was added first, the Q label starts and expands next to it;
            // otherwise it is centred in the header.
            qNo.HorizontalOptions = (qHead.Children.Count > 0) ? LayoutOptions.StartAndExpand : LayoutOptions.CenterAndExpand;
            qNo.HorizontalTextAlignment = qNo.VerticalTextAlignment = TextAlignment.Center;
            qNo.FontSize = 14;
            qHead.Children.Add(qNo);


            qPanel.Children.Add(qHead);


            //URL抽出のため正規表現で設問文を解析
            var up = item.Question.Split(',').ToList().LastOrDefault();
            // The text after the last comma is tested for a URL anywhere in it. For "Agree?,terms"
            // that is "terms"; with no comma it is the whole question.
            var mc = new Regex(_urlString).Match(up);

            // Only single-select questions get the link form. The shown text has every ",up"
            // removed, and the link label has a fixed caption and opens up.
            if (item.SelectionDivision == SelectionDividion.SingleSelect && mc.Success)
            {
              //URLあり
              var q1 = new Label { Text = item.Question.Replace("," + up, ""), FontSize = 18, TextColor = Color.Black };
              q1.Margin = new Thickness(15, 0, 15, 0);
              qPanel.Children.Add(q1);
              var lnk = new HyperLinkLabel { Text = "個人情報の取扱いに関するリンク", FontSize = 14, Margin = new Thickness(15, 0, 15, 0), Uri = up };
              qPanel.Children.Add(lnk);
            }
            else
            {
              //通常
              var q1 = new Label { Text = item.Question, FontSize = 18, TextColor = Color.Black };
              q1.Margin = new Thickness(15, 0, 15, 0);
              qPanel.Children.Add(q1);
            }


            switch (item.SelectionDivision)
            {
              case SelectionDividion.SingleSelect:
                {
                  var answerBox = new Picker();
                  answerBox.Margin = new Thickness(15, 0, 15, 0);
                  answerBox.TextColor = Color.Black;
                  // Picker entries follow the order of this question's answer masters.
                  foreach (AnswerMasterModel a in ViewModel.AnswerMasters.Where(x => x.QuestionID == item.QuestionID))
                  {
                    answerBox.Items.Add(a.Answer);
                  }
                  var singleAnswerModel = ViewModel.Answers.Where(x => x.QuestionID == item.QuestionID).FirstOrDefault();
                  answerBox.BindingContext = singleAnswerModel;
                  // The selected position is bound to the SelectedIndex of the first answer model
                  // for this question.
                  answerBox.SetBinding(Picker.SelectedIndexProperty, "SelectedIndex");

                  qPanel.Children.Add(answerBox);

                  //選択した結果に応じてAnswerModelを設定
                  answerBox.SelectedIndexChanged += (s, e) =>
                  {
                    var ans = s as Picker;
                    // The chosen text is matched back to its answer master by text, so if two
                    // answers share text, the AnswerID of the first one is stored.
                    var str = ans.Items[ans.SelectedIndex];
                    singleAnswerModel.AnswerID = ViewModel.AnswerMasters.Where(x => x.QuestionID == item.QuestionID).
                        Where(x => x.Answer == str).FirstOrDefault().AnswerID;

                  }
                  ;

                  break;
                }
              case SelectionDividion.MultiSelect:
                {

                  var multiPanel = new StackLayout { Margin = new Thickness(15, 0, 15, 0) };

                  // i is the 1-based position among this question's answer masters and is matched
                  // against AnswerNumber, so the second master pairs with the answer model whose
                  // AnswerNumber is 2.
                  var i = 1;
                  foreach (AnswerMasterModel a in ViewModel.AnswerMasters.Where(x => x.QuestionID == item.QuestionID))
                  {
                    //AnswerModel独立ModelのIsSelected
                    //スイッチ、ラベルクリック時の処理
                    var gridindie = new Grid();
                    // The switch goes in the star-width column 0 and the label in the auto-width
                    // column 1.
                    gridindie.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    gridindie.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
                    var sw = new Switch
                    {
                      VerticalOptions = LayoutOptions.Center,
                    };
                    var answerModel = ViewModel.Answers.Where(x => x.QuestionID == item.QuestionID && x.AnswerNumber == i).FirstOrDefault();
                    i++;
                    sw.BindingContext = answerModel;
                    sw.SetBinding(Switch.IsToggledProperty, "IsSelected");
                    gridindie.Children.Add(sw);
                    Grid.SetColumn(sw, 0);
                    //子画面のテキスト
                    var str = a.Answer;
                    var lbl = new Label { Text = str, TextColor = Color.Black };
                    lbl.VerticalOptions = LayoutOptions.Center;
                    //タップ時の動作設定
                    var tap = new TapGestureRecognizer();
                    tap.Tapped += (object s, EventArgs e) =>
                      {
                        // Tapping the label flips the switch, and the IsToggled binding passes the
                        // change on to IsSelected.
                        sw.IsToggled = !sw.IsToggled;
                      }
                    ;
                    lbl.GestureRecognizers.Add(tap);
                    gridindie.Children.Add(lbl);
                    Grid.SetColumn(lbl, 1);
                    multiPanel.Children.Add(gridindie);
                  }
                  qPanel.Children.Add(multiPanel);
                  break;
                }
              case SelectionDividion.FreeText:
                {
                  var answer = new CustomEditor()
                  {
                    Margin = new Thickness(15, 0, 15, 0),
                    BorderColor = Color.Gray,
                    HeightRequest = 100
                  };

                  // MaxLengthBehavior caps the free-text answer at 200 characters.
                  answer.Behaviors.Add(new MaxLengthBehavior() { MaxLength = 200 });
                  qPanel.Children.Add(answer);

                  var answerModel = ViewModel.Answers.Where(x => x.QuestionID == item.QuestionID).FirstOrDefault();
                  answer.BindingContext = answerModel;
                  // The editor text is bound to AnswerText of the first answer model with this
                  // QuestionID.
                  answer.SetBinding(Editor.TextProperty, "AnswerText");
                  break;
                }
            }

            //全体設定
            MainPanel.Children.Add(qPanel);

          }

          // The flag is set only after every question is built; if building throws, the error is
          // logged and rethrown and the flag stays false.
          PageInitialized = true;
        }
      }
      catch (Exception e)
      {
        Logger.SendException(e);
        throw;
      }
      finally
      {
        // Clears the busy indicator on every exit path, including repeat appearances where nothing
        // is built.
        ViewModel.IsBusy = false;
      }
    }

    protected override void OnDisappearing()
    {
      try
      {
        base.OnDisappearing();
        //メソッドからメッセージ使用を除外
        UnsubscribeMessages();

        // Handlers were removed on the line before, so any of these messages sent during this save
        // no longer reach this page.
        ViewModel.SaveEnquete(false);
      }
      catch (Exception e)
      {
        Logger.SendException(e);
        throw;
      }
    }
    /// <summary>
    /// メッセージ使用設定
    /// </summary>
    private void SubscribeMessages()
    {
      // Subscriptions are keyed by sender type, so any EnqueteViewModel that sends these messages
      // reaches this page while it is subscribed.
      MessagingCenter.Subscribe<EnqueteViewModel>(this, "BackToEnqList", async sender =>
      {
        await NavigationService.PopAsync(Navigation);
      });

      // After a successful send the page shows a confirmation and then goes back.
      MessagingCenter.Subscribe<EnqueteViewModel>(this, "SentComplete", async sender =>
      {
        await DisplayAlert("送信完了", "アンケートの送信が完了しました。", "OK");
        await NavigationService.PopAsync(Navigation);
      });

      // The page stays open so the user can fill in the required answers.
      MessagingCenter.Subscribe<EnqueteViewModel>(this, "AnswerCheck", async sender =>
      {
        await DisplayAlert("回答内容確認", "回答必須で未入力の項目があります。", "OK");
      });

      MessagingCenter.Subscribe<EnqueteViewModel>(this, "EnqueteNetworkError", async sender =>
      {
        await DisplayAlert("通信エラー", "処理に失敗しました。\n通信状態を確認して再度実行してください。", "OK");
      });

      // The page reports that the survey was already answered on another device and then goes
      // back.
      MessagingCenter.Subscribe<EnqueteViewModel>(this, "AlreadyAnswer", async sender =>
      {
        await DisplayAlert("送信失敗", "他の端末で回答済みです。", "OK");
        await NavigationService.PopAsync(Navigation);
      });

    }
    /// <summary>
    /// メッセージを使用する設定の除外
    /// </summary>
    private void UnsubscribeMessages()
    {
      // Each message name here must match the one used in SubscribeMessages, or that handler would
      // stay attached after the page disappears.
      MessagingCenter.Unsubscribe<EnqueteViewModel>(this, "BackToEnqList");
      MessagingCenter.Unsubscribe<EnqueteViewModel>(this, "SentComplete");
      MessagingCenter.Unsubscribe<EnqueteViewModel>(this, "AnswerCheck");
      MessagingCenter.Unsubscribe<EnqueteViewModel>(this, "EnqueteNetworkError");
      MessagingCenter.Unsubscribe<EnqueteViewModel>(this, "AlreadyAnswer");
    }

  }


}
