/*
 * Builds a two-day, per-day list of the sessions the user plans to attend, for a Xamarin.Forms
 * tabbed page. InitializeTabbedPage seeds empty groups for day 1 and day 2. The refresh command
 * runs ExecuteSyncServerSessionsAsync on a worker task; it pulls the participation list and
 * session info from the web API, rewrites the local session table, and then calls
 * ExecuteLoadSessions. That method regroups the stored sessions by day and pushes the result to
 * SessionGroupList on the main thread. IsBusy is set during init and sync, and the edit command
 * does nothing while it is set.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;
using MvvmHelpers;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.ViewModels
{
    /// <summary>
    /// ScheduleBuilderPreviewViewModel
    /// </summary>
    public class ScheduleBuilderPreviewViewModel : BaseViewModel
    {
        /// <summary>
        /// テーマの画像ファイル
        /// </summary>
        public string ThemeImgPath { get; set; } = $"ALLATIX.PelsaRix.Images.sessionTheme.png";
        
        /// <summary>
        /// セッショングループ
        /// </summary>
        private ObservableCollection<SessionDateGroupModel> _sessionGroupList;
        /// <summary>
        /// Replacing the whole collection raises PropertyChanged. When the list already exists,
        /// ExecuteLoadSessions updates the Sessions of the existing groups instead of replacing the
        /// list.
        /// </summary>
        public ObservableCollection<SessionDateGroupModel> SessionGroupList
        {
            get { return _sessionGroupList; }
            set
            {
                _sessionGroupList = value;
                OnPropertyChanged(nameof(SessionGroupList));
            }
        }

        /// <summary>
        /// データライブラリを使う
        /// </summary>
        readonly SessionDao _dbSession = new SessionDao();
        readonly QuestionMasterDao _dbQuestionMaster = new QuestionMasterDao();
        readonly AnswerMasterDao _dbAnswerMaster = new AnswerMasterDao();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScheduleBuilderPreviewViewModel()
        {
            Title = "スケジュールビルダー";
        }

        /// <summary>
        /// TabbedPageの初期化
        /// </summary>
        /// <param name="isForced"></param>
        public void InitializeTabbedPage(bool isForced = false)
        {
            // The finally block resets IsBusy even when a logged exception is rethrown.
            IsBusy = true;

            try
            {
                // 強制更新もしくは初回の場合データのロード
                if (isForced || SessionGroupList == null)
                {
                    // 最初にセッショングループのリストを作成しておく
                    var dayGroups = new ObservableCollection<SessionDateGroupModel>();
                    //初回なので1日目の状態で表示
                    foreach (var day in Enumerable.Range(1, 2))
                    {
                        int sessionDayIndex = day - 1;
                        // IconSource is set only on iOS and is empty elsewhere. For day 2 on iOS
                        // it is "Images/day2_selected.png".
                        string imageSource = Device.OS == TargetPlatform.iOS ? $@"Images/day{day}_selected.png" : String.Empty;

                        // Day N goes to index N-1, so index 0 is day 1 and index 1 is day 2. Both
                        // groups start with no sessions.
                        dayGroups.Insert(sessionDayIndex, new SessionDateGroupModel(new SessionModel[0]) { Day = day, IconSource = imageSource });
                    }

                    // When not forced and the list already exists, nothing is rebuilt, so sessions
                    // already loaded into the groups are kept.
                    SessionGroupList = dayGroups;
                }
            }
            catch (Exception e)
            {
                Utilities.Logger.SendException(e);
                throw;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Command to refresh
        /// </summary>
        private ICommand _refreshCommand;
        /// <summary>
        /// The command is created once and cached. The bool returned by the sync method is
        /// discarded.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new Command(async () => await ExecuteSyncServerSessionsAsync()));

        /// <summary>
        /// サーバーからDB初期化
        /// </summary>
        /// <returns></returns>
        private async Task<bool> ExecuteSyncServerSessionsAsync()
        {
            IsBusy = true;
            try
            {
                // Network and database work runs off the UI thread. This is why
                // ExecuteLoadSessions sends its list changes through BeginInvokeOnMainThread.
                await Task.Run(async () =>
                {
                    var api = new WebAPI();
                    // isParticipateUpdate is true when this call succeeds or reports
                    // NO_DATA_AVAILABLE. Otherwise no session gets Participate set in the loop
                    // below.
                    var participateSessions = await api.GetParticipateSessionAsync(new RequestGetParticipateSessionModel { RegistersID = App.RegistersID });
                    // 参加予定セッションが取得できない（滅多にないケース）
                    bool isParticipateUpdate = participateSessions.Result[0].Status == WebApiResultStatusCode.SUCCESS ||
                                               participateSessions.Result[0].ErrorInfo[0].Code == WebApiResultErrorCode.NO_DATA_AVAILABLE;

                    // セッション情報の更新が成功したら今のデータを消して置き換える
                    var sessions = await api.GetSessionInfoAsync(new RequestGetSessionInfoModel());
                    // The table is rewritten only when session info succeeds. On failure the
                    // existing rows stay and are simply reloaded.
                    if (sessions.Result[0].Status == WebApiResultStatusCode.SUCCESS)
                    {
                        var sessionList = sessions.Result[0].SessionList;

                        // マイスケジュール（当日）で作成したセッションリストは残す
                        var mySchdule = _dbSession.GetItems().Where(x => x.TheDayStatus == TheDayStatus.Saved);
                        // The table is cleared and rebuilt from the server list. mySchdule is
                        // matched by SessionID in the loop to carry the Saved status over to the
                        // fresh records.
                        _dbSession.DeleteAll();

                        // 全体アンケート用のセッション
                        sessionList.Add(new SessionModel
                        {
                            SessionID = "-1",
                            SessionTitle = "PelsaRix 全体に対するアンケート",
                            TheDayStatus = TheDayStatus.Unaswered,
                            SpeakerList = new System.Collections.Generic.List<SpeakerModel>()
                        });

                        // Every session, including the added "-1" survey entry, is inserted. It
                        // gets Saved if it was saved before, and Participate if the participation
                        // list has the same HallID and SessionID.
                        foreach (var session in sessionList)
                        {
                            if (mySchdule.Where(x => x.SessionID == session.SessionID).FirstOrDefault() != null)
                            {
                                // マイスケジュールに登録されていたステータスを捨てて当日登録済みを追加
                                session.TheDayStatus = TheDayStatus.Saved;
                            }

                            // 参加予定に登録済みのセッションの時
                            if (isParticipateUpdate && participateSessions.Result[0].SessionList.FirstOrDefault(n => n.HallID == session.HallID && n.SessionID == session.SessionID) != null)
                            {
                                // 参加予定として登録済みにする
                                session.Participate = true;
                            }
                            _dbSession.InsertItem(session);
                        }
                    }

                    // 画面の更新は、情報の更新に成功しても、失敗しても実行する
                    ExecuteLoadSessions();
                });

                // The method returns true both on success and after a WebException. A WebException
                // posts "ScheduleBuilderPreviewNetworkError" instead, while any other exception is
                // logged and rethrown.
                return true;
            }
            catch (WebException)
            {
                MessagingCenter.Send(this, "ScheduleBuilderPreviewNetworkError");
            }
            catch (Exception e)
            {
                Utilities.Logger.SendException(e);
                throw;
            }
            finally
            {
                IsBusy = false;
            }

            return true;
        }

        /// <summary>
        /// 画面表示用にセッション情報を整形する。
        /// </summary>
        /// <returns></returns>
        public bool ExecuteLoadSessions()
        {
            // The result is true only when a UI update has been queued.
            bool isRefreshed = false;

            try
            {
                // The "-1" survey entry is excluded and only Participate sessions are kept. Rows
                // are sorted by Day, start hour, start minute and room, then grouped by Day.
                // GroupBy keeps that order inside each group, and each group's Day comes from its
                // first member. If only day 2 has sessions, the result is a single group for day 2
                // at index 0.
                var sessions = _dbSession.GetItems()
                                           .Where(n => n.SessionID != "-1")
                                           .OrderBy(n => n.Day)
                                           .ThenBy(n => n.Hour1)
                                           .ThenBy(n => n.Min1)
                                           .ThenBy(n => n.RoomName)
                                           .Where(n => n.Participate)
                                           .GroupBy(n => new { n.Day })
                                           .Select(g => new SessionDateGroupModel(g)
                                          {
                                              Day = g.ToArray()[0].Day
                                          })
                                          .OrderBy(g => g.Day);

                var sessionGroupList = new ObservableCollection<SessionDateGroupModel>(sessions);

                // もし初期化していなかった場合はここで初期化する
                if (SessionGroupList == null)
                {
                    // 下で UI スレッドで動かすためにイベントハンドラを作っておく
                    // 最初にセッショングループのリストを作成しておく
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        //初回なので1日目の状態で表示
                        foreach (var day in Enumerable.Range(1, 2))
                        {
                            int sessionDayIndex = day - 1;
                            string imageSource = Device.OS == TargetPlatform.iOS ? $@"Images/day{day}_selected.png" : String.Empty;

                            // Gaps are filled so that index N-1 holds day N. With [Day2], day 1
                            // finds Day 2 at index 0 and inserts an empty Day1, giving [Day1,
                            // Day2]. Day 2 then finds Day 2 at index 1 and only has its icon set.
                            if (sessionGroupList.Count > sessionDayIndex &&
                                sessionGroupList[sessionDayIndex].Day == day)
                            {
                                // day情報を持っていればイメージソースを変えるだけ
                                sessionGroupList[sessionDayIndex].IconSource = imageSource;
                            }
                            else
                            {
                                // SessionDateGroup がなかったら間を作る
                                sessionGroupList.Insert(sessionDayIndex, new SessionDateGroupModel(new SessionModel[0]) { Day = day, IconSource = imageSource });
                            }
                        }

                        // The assignment happens inside the queued action, so SessionGroupList is
                        // still null when this method returns.
                        SessionGroupList = sessionGroupList;
                    });

                    // The reply is true once the first build is queued.
                    isRefreshed = true;
                }
                else
                {
                    // 更新があるか一ファイルでも調べていったん全体をクリアして新しいのに置き換える
                    var isRefresh = false;
                    // The days are compared in order, and the loop stops at the first difference
                    // found.
                    foreach (var day in Enumerable.Range(1, 2))
                    {
                        var currSessionDayGroup = _sessionGroupList.FirstOrDefault(n => n.Day == day);
                        var newSessionDayGroup = sessionGroupList.FirstOrDefault(n => n.Day == day);

                        // A day is skipped when the current group is empty and there is no new
                        // group, since both mean no sessions.
                        if (currSessionDayGroup.Sessions.Count != 0 || newSessionDayGroup != null)
                        {
                            // If one side has sessions and the other has none, a refresh is needed
                            // without comparing items.
                            if ((currSessionDayGroup.Sessions.Count > 0 && newSessionDayGroup == null) ||
                                (currSessionDayGroup.Sessions.Count == 0 && newSessionDayGroup != null))
                            {
                                isRefresh = true;
                                break;
                            }

                            // 片方のデータが他方にも含まれているか双方向で比較する
                            // = どちらも差分が0個になるなら一緒
                            var currSessions = currSessionDayGroup.Sessions;
                            var newSessions = newSessionDayGroup.Sessions;

                            if (currSessions.Count != newSessions.Count)
                            {
                                isRefresh = true; // カウント（セッション情報アイテム数）が違えば更新が必要
                                break;
                            }

                            // Union minus Intersect is the set of items on only one side. For
                            // current {A,B} and new {A,C}, this is {A,B,C} minus {A} = {B,C}, so a
                            // refresh is needed. The comparison uses SessionModel's own equality.
                            if ((currSessions.Union(newSessions).Except(currSessions.Intersect(newSessions))).ToArray().Length > 0)
                            {
                                // 双方向比較をして差分が 0 でなければ更新が必要
                                isRefresh = true;
                                break;
                            }
                        }
                    }

                    if (isRefresh)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // The existing group objects stay, and only their Sessions are
                            // replaced or cleared, so views bound to the groups keep their
                            // references. A day present only in the new data is not added here.
                            foreach (var dayGroup in SessionGroupList)
                            {
                                var newDayGroup = sessionGroupList.FirstOrDefault(n => n.Day == dayGroup.Day);
                                if (newDayGroup == null)
                                {
                                    // SessionGroup がなくなっていたとき
                                    dayGroup.Sessions.Clear();
                                }
                                else
                                {
                                    dayGroup.Sessions = newDayGroup.Sessions;
                                }
                            }
                        });

                        isRefreshed = true;
                    }
                }
            }
            catch (Exception e)
            {
                Utilities.Logger.SendException(e);
                throw;
            }

            return isRefreshed;
        }

        /// <summary>
        /// スケジュールビルダー
        /// </summary>
        private ICommand _editScheduleCommand;
        public ICommand EditScheduleCommand => _editScheduleCommand ?? (_editScheduleCommand = new Command(ExecuteEditScheduleCommand));

        /// <summary>
        /// EditScheduleCommand
        /// </summary>
        public void ExecuteEditScheduleCommand()
        {
            try
            {
                // Navigation is ignored while initialization or a sync has IsBusy set.
                if (IsBusy)
                {
                    return;
                }

                // The page change is left to whatever subscribes to "GoToScheduleBuilder" for this
                // sender type.
                MessagingCenter.Send(this, "GoToScheduleBuilder");
            }
            catch (Exception e)
            {
                Utilities.Logger.SendException(e);
                throw;
            }
        }
    }
}
