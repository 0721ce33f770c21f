/*
 * Pulls the session list, the user's participation entries and entrant counts from the web API,
 * merges them with locally saved statuses into the local session store, and shows the stored
 * sessions grouped by day and hour. ExecuteSyncServerSessionsAsync rebuilds the store on a
 * background task and then calls ExecuteLoadSessions, which applies the optional
 * SessionFilterModel and hands the grouped result to the main thread. Text search through
 * SearchText works on that filtered result, so _filteredSessionGroupList is the state shared by
 * loading and searching. IsBusy and IsExecutingCommand keep searches and participation toggles
 * from running during a sync or another toggle.
 */
using System;
using System.Net;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;
using MvvmHelpers;

namespace ALLATIX.PelsaRix.ViewModels
{
    /// <summary>
    /// Title and IsBusy come from BaseViewModel; IsBusy acts as the shared guard that the search,
    /// filter, preview and participation commands check.
    /// </summary>
    public class ScheduleBuilderViewModel : BaseViewModel
    {
        /// <summary>
        /// Raw search string; ExecuteSearch and ExecuteLoadSessions read it directly, and only the
        /// SearchText setter changes it.
        /// </summary>
        private string _searchText;
        /// <summary>
        /// Local session store that the sync rewrites and that loading, search and participation
        /// read or update.
        /// </summary>
        private readonly SessionDao _dbSession = new SessionDao();
        private readonly QuestionMasterDao _dbQuestionMaster = new QuestionMasterDao();
        private readonly AnswerMasterDao _dbAnswerMaster = new AnswerMasterDao();

        /// <summary>
        /// Holds the sessions left after the filter, grouped by day and hour but before any text
        /// search; ExecuteSearch always starts from it, so a new search never narrows an earlier
        /// search result.
        /// </summary>
        private ObservableCollection<SessionHourGroupModel> _filteredSessionGroupList = new ObservableCollection<SessionHourGroupModel>();
        private ObservableCollection<SessionHourGroupModel> _sessionGroupList = new ObservableCollection<SessionHourGroupModel>();
        /// <summary>
        /// The list actually shown; loading and search replace the whole collection instead of
        /// editing it, so the setter's change notification is how results get published.
        /// </summary>
        public ObservableCollection<SessionHourGroupModel> SessionGroupList
        {
            get { return _sessionGroupList; }
            set
            {
                _sessionGroupList = value;
                OnPropertyChanged("SessionGroupList");
            }
        }

        /// <summary>
        /// May be null, which ExecuteLoadSessions treats the same as a filter with nothing
        /// selected.
        /// </summary>
        public SessionFilterModel SessionFilterModel { get; set; }

        /// <summary>
        /// Leaves SessionFilterModel null, so every stored session except ID "-1" is listed
        /// unfiltered.
        /// </summary>
        public ScheduleBuilderViewModel()
        {
            Title = "スケジュールビルダー";
        }

        /// <summary>
        /// The filter object is kept by reference, so changes made to it later also apply to later
        /// loads, and ExecuteLoadSessions sets its Filtered flag.
        /// </summary>
        public ScheduleBuilderViewModel( SessionFilterModel sessionFilterModel )
        {
            Title = "スケジュールビルダー";
            SessionFilterModel = sessionFilterModel;
        }
        
        private ICommand _refreshCommand;
        public ICommand RefreshCommand
        {
            // Created lazily once; the async lambda discards the bool the sync returns.
            get { return _refreshCommand ?? (_refreshCommand = new Command(async () => await ExecuteSyncServerSessionsAsync())); }
        }
        /// <summary>
        /// IsBusy stays set for the whole run, which makes CanExecuteSearchCommand false and makes
        /// the filter, preview and participation commands return early. The network and database
        /// work runs inside Task.Run; await rethrows a WebException thrown inside that task as is,
        /// so the catch below still sees it. Returns true whenever it doesn't throw, including when
        /// the server reports failure.
        /// </summary>
        private async Task<Boolean> ExecuteSyncServerSessionsAsync()
        {
            IsBusy = true;

            try
            {
                await Task.Run(async () =>
                {
                    var api = new WebAPI();

                    // ServerからSessionListを取得する
                    var sessionInfo = await api.GetSessionInfoAsync( new RequestGetSessionInfoModel() );
                    // Only a SUCCESS status rebuilds the store; on any other status the local data
                    // is left as it was and is just reloaded by ExecuteLoadSessions.
                    if( sessionInfo.Result[ 0 ].Status == WebApiResultStatusCode.SUCCESS )
                    {
                        var sessions = sessionInfo.Result[ 0 ].SessionList;

                        // 参加中のセッションを取得する
                        var participateSessions = await api.GetParticipateSessionAsync( new RequestGetParticipateSessionModel() { RegistersID = App.RegistersID } );
                        // Participation data counts as usable on SUCCESS or on the
                        // NO_DATA_AVAILABLE error; the || short-circuits, so ErrorInfo[0] is read
                        // only when the status isn't SUCCESS. When this is false no session gets
                        // Participate set in the loop below.
                        var pSessionUpdate = participateSessions.Result[ 0 ].Status == WebApiResultStatusCode.SUCCESS || participateSessions.Result[ 0 ].ErrorInfo[ 0 ].Code == WebApiResultErrorCode.NO_DATA_AVAILABLE;

                        // セッション参加者数を取得する
                        var request = new RequestGetSessionEntrantsNumModel()
                        {
                            SessionList = new List<GetSessionEntrantsNumModel>() 
                        };
                        var entrantsNum = await api.GetSessionEntrantsNumAsync( request );
                        // Entrant counts follow the same SUCCESS-or-NO_DATA_AVAILABLE rule as
                        // participation, and the reply is matched per session by HallID and
                        // SessionID below.
                        var entrantsNumUpdate = entrantsNum.Result[ 0 ].Status == WebApiResultStatusCode.SUCCESS || entrantsNum.Result[ 0 ].ErrorInfo[ 0 ].Code == WebApiResultErrorCode.NO_DATA_AVAILABLE;

                        // 予約済みのセッシンを取得する
                        var savedSessionList = _dbSession.GetItems().Where( x => x.TheDayStatus == TheDayStatus.Saved );

                        // セッションリストを削除する
                        _dbSession.DeleteAll();

                        // An extra entry with SessionID "-1" is appended so it is stored along
                        // with the server sessions; ExecuteLoadSessions drops that ID, so it never
                        // shows up in the schedule groups.
                        sessions.Add( new SessionModel()
                        {
                            SessionID    = "-1",
                            SessionTitle = "PelsaRix 全体に対するアンケート",
                            TheDayStatus = TheDayStatus.Unaswered,
                            SpeakerList  = new List<SpeakerModel>()
                        } );

                        // Each session is enriched and then inserted. Saved status is matched by
                        // SessionID alone, while participation and entrant counts need both HallID
                        // and SessionID to match. Example: a session saved locally as S1 keeps
                        // Saved even if the server now lists it in hall H2, but a participation
                        // entry for (H2, S1) won't mark a session listed as (H1, S1).
                        foreach( var session in sessions )
                        {
                            if( savedSessionList.FirstOrDefault( x => x.SessionID == session.SessionID ) != null )
                            {
                                // 予約済みのセッションを反映させる
                                session.TheDayStatus = TheDayStatus.Saved;
                            }

                            // pSessionUpdate is tested first so the reply's SessionList is only
                            // searched when participation data counts as usable.
                            if( pSessionUpdate && participateSessions.Result[ 0 ].SessionList.FirstOrDefault( n => n.HallID == session.HallID && n.SessionID == session.SessionID ) != null )
                            {
                                // 参加予約済みのセッションを反映させる
                                session.Participate = true;
                            }
                            
                            // セッション参加者が存在する(E003001以外は存在しない場合であっても0が帰ってくるので問題ない)
                            if( entrantsNumUpdate )
                            {
                                // When no count entry matches, EntrantsNum keeps whatever value
                                // the server session arrived with.
                                var entrants = entrantsNum.Result[ 0 ].SessionList.FirstOrDefault( n => n.HallID == session.HallID && n.SessionID == session.SessionID );
                                if( entrants != null )
                                {
                                    session.EntrantsNum = entrants.EntrantsNum;
                                }
                            }

                            // 取得したセッションリストを保存する
                            _dbSession.InsertItem( session );
                        }
                    }

                    // Runs on the background task whether or not the server call succeeded, so the
                    // screen always reloads from the store; ExecuteLoadSessions moves the UI
                    // update onto the main thread itself.
                    ExecuteLoadSessions();
                } );
            }
            catch( WebException )
            {
                // Network failures are reported to subscribers with the same
                // SessionParticipateError message the participation toggle uses, and are not
                // rethrown.
                MessagingCenter.Send( this, "SessionParticipateError" );
            }
            catch( Exception e )
            {
                // Any other exception is logged and rethrown to the command's caller.
                Logger.SendException( e );
                throw;
            }
            finally
            {
                // Cleared in finally so a failed sync doesn't leave the other commands blocked.
                IsBusy = false;
            }
            // Reached only when nothing was rethrown.
            return true;
        }

        /// <summary>
        /// Each distinct new value runs the search at once if the command can execute. While IsBusy
        /// or IsExecutingCommand is set the text is only stored, and the next ExecuteLoadSessions
        /// applies it.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if( _searchText != value )
                {
                    _searchText = value;
                    if( SearchCommand.CanExecute( null ) )
                    {
                        SearchCommand.Execute( null );
                    }
                }
            }
        }

        /// <summary>
        /// Set only while a participation toggle runs; it blocks searches and further toggles.
        /// </summary>
        public bool IsExecutingCommand { get; set; }

        /// <summary>
        /// Reads the store, drops the "-1" entry, optionally filters, groups by (Day, Hour1) and
        /// publishes. It can be called from the background sync task, so the collection building
        /// and the property change happen inside Device.BeginInvokeOnMainThread; the Where on the
        /// store result is deferred and is enumerated inside that callback.
        /// </summary>
        public void ExecuteLoadSessions()
        {
            try
            {
                // セッションローカルデータを取得する
                var sessionList = _dbSession.GetItems().Where( n => n.SessionID != "-1" );

                // The unfiltered path is taken when there is no filter, or when every flag
                // category is None and every product and technology text is null or whitespace; it
                // skips the long predicate and leaves Filtered untouched.
                if( SessionFilterModel == null ||
                    ( SessionFilterModel.SearchTrack == SearchTrackFlag.None &&
                      string.IsNullOrWhiteSpace( SessionFilterModel.Product1 ) &&
                      string.IsNullOrWhiteSpace( SessionFilterModel.Product2 ) &&
                      string.IsNullOrWhiteSpace( SessionFilterModel.Product3 ) &&
                      string.IsNullOrWhiteSpace( SessionFilterModel.Technology1 ) &&
                      string.IsNullOrWhiteSpace( SessionFilterModel.Technology2 ) &&
                      string.IsNullOrWhiteSpace( SessionFilterModel.Technology3 ) &&
                      SessionFilterModel.SearchSubject == SearchSubjectFlag.None &&
                      SessionFilterModel.SessionLevel == SessionLevelFlag.None &&
                      SessionFilterModel.SearchLanguage == SearchLanguageFlag.None &&
                      SessionFilterModel.EventDate == EventDateFlag.None &&
                      SessionFilterModel.ContentType == ContentTypeFlag.None )
                )
                {
                    Device.BeginInvokeOnMainThread( () =>
                    {
                        // Sorting by RoomName before GroupBy keeps that order inside each group,
                        // since LINQ grouping keeps element order; groups are then ordered by Day
                        // and then Hour. Example: sessions in rooms B and A at the same Day and
                        // Hour1 form one group listing A first, and a group with a smaller Day
                        // comes first whatever its Hour.
                        _filteredSessionGroupList = new ObservableCollection<SessionHourGroupModel>(
                            sessionList
                                .OrderBy( g => g.RoomName )
                                .GroupBy( n => new { n.Day, n.Hour1 } )
                                .Select( g => new SessionHourGroupModel( g )
                                {
                                    Day  = g.ToArray()[ 0 ].Day,
                                    Hour = g.ToArray()[ 0 ].Hour1
                                } )
                                .OrderBy( g => g.Day )
                                .ThenBy( g => g.Hour ) );

                        // A non-blank search text is applied again on top of the fresh list so a
                        // reload doesn't drop an active search; otherwise the grouped list is
                        // shown as it is.
                        if( !string.IsNullOrWhiteSpace( _searchText ) )
                        {
                            ExecuteSearch();
                        }
                        else
                        {
                            SessionGroupList = _filteredSessionGroupList;
                        }
                    });
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Categories combine with AND, choices within a category with OR, and a
                        // category set to None or a blank text is ignored. A session passes a flag
                        // category if it has any one of the chosen flags: with SearchTrack =
                        // Special | Sponsor, a session tagged only Sponsor passes and one tagged
                        // only CloudInfrastructure doesn't. Product and technology texts split the
                        // session's tag string on Separator.SEARCH_TAG and need an exact,
                        // case-sensitive element match; every filled slot must match, so Product1
                        // and Product2 both set means the session must carry both.
                        _filteredSessionGroupList = new ObservableCollection<SessionHourGroupModel>(
                            sessionList
                                .Where(
                                    n =>
                                        (SessionFilterModel.SearchTrack == SearchTrackFlag.None  || 
                                        ( SessionFilterModel.SearchTrack.HasFlag(SearchTrackFlag.ProductivityWorkstyle)    && n.SearchTrackFlags.HasFlag( SearchTrackFlag.ProductivityWorkstyle ) ) ||
                                        ( SessionFilterModel.SearchTrack.HasFlag(SearchTrackFlag.ApplicationPlatform)      && n.SearchTrackFlags.HasFlag( SearchTrackFlag.ApplicationPlatform ) ) ||
                                        ( SessionFilterModel.SearchTrack.HasFlag(SearchTrackFlag.AccumulationData)         && n.SearchTrackFlags.HasFlag( SearchTrackFlag.AccumulationData ) ) ||
                                        ( SessionFilterModel.SearchTrack.HasFlag(SearchTrackFlag.DeploymentManagement)     && n.SearchTrackFlags.HasFlag( SearchTrackFlag.DeploymentManagement ) ) ||
                                        ( SessionFilterModel.SearchTrack.HasFlag(SearchTrackFlag.CloudInfrastructure)      && n.SearchTrackFlags.HasFlag( SearchTrackFlag.CloudInfrastructure ) ) ||
                                        ( SessionFilterModel.SearchTrack.HasFlag(SearchTrackFlag.SecurityMobility)         && n.SearchTrackFlags.HasFlag( SearchTrackFlag.SecurityMobility ) ) ||
                                        ( SessionFilterModel.SearchTrack.HasFlag(SearchTrackFlag.Special)                  && n.SearchTrackFlags.HasFlag( SearchTrackFlag.Special ) ) ||
                                        ( SessionFilterModel.SearchTrack.HasFlag(SearchTrackFlag.Sponsor)                  && n.SearchTrackFlags.HasFlag( SearchTrackFlag.Sponsor ) )) &&
                                        (string.IsNullOrWhiteSpace(SessionFilterModel.Product1)    || (!string.IsNullOrWhiteSpace(SessionFilterModel.Product1)    && n.SearchProduct.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.None).Contains(SessionFilterModel.Product1))) &&
                                        (string.IsNullOrWhiteSpace(SessionFilterModel.Product2)    || (!string.IsNullOrWhiteSpace(SessionFilterModel.Product2)    && n.SearchProduct.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.None).Contains(SessionFilterModel.Product2))) &&
                                        (string.IsNullOrWhiteSpace(SessionFilterModel.Product3)    || (!string.IsNullOrWhiteSpace(SessionFilterModel.Product3)    && n.SearchProduct.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.None).Contains(SessionFilterModel.Product3))) &&
                                        (string.IsNullOrWhiteSpace(SessionFilterModel.Technology1) || (!string.IsNullOrWhiteSpace(SessionFilterModel.Technology1) && n.SearchTechnology.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.None).Contains(SessionFilterModel.Technology1))) &&
                                        (string.IsNullOrWhiteSpace(SessionFilterModel.Technology2) || (!string.IsNullOrWhiteSpace(SessionFilterModel.Technology2) && n.SearchTechnology.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.None).Contains(SessionFilterModel.Technology2))) &&
                                        (string.IsNullOrWhiteSpace(SessionFilterModel.Technology3) || (!string.IsNullOrWhiteSpace(SessionFilterModel.Technology3) && n.SearchTechnology.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.None).Contains(SessionFilterModel.Technology3))) &&
                                        (SessionFilterModel.SearchSubject == SearchSubjectFlag.None || (SessionFilterModel.SearchSubject.HasFlag(SearchSubjectFlag.StrategyPlanning) && n.SearchSubjectFlags.HasFlag(SearchSubjectFlag.StrategyPlanning)) ||
                                                                                                        (SessionFilterModel.SearchSubject.HasFlag(SearchSubjectFlag.InfrastructureEngineer) && n.SearchSubjectFlags.HasFlag(SearchSubjectFlag.InfrastructureEngineer)) ||
                                                                                                        (SessionFilterModel.SearchSubject.HasFlag(SearchSubjectFlag.Architect) && n.SearchSubjectFlags.HasFlag(SearchSubjectFlag.Architect)) ||
                                                                                                        (SessionFilterModel.SearchSubject.HasFlag(SearchSubjectFlag.Developer) && n.SearchSubjectFlags.HasFlag(SearchSubjectFlag.Developer))) &&
                                        (SessionFilterModel.SessionLevel == SessionLevelFlag.None    || (SessionFilterModel.SessionLevel.HasFlag(SessionLevelFlag.Level100)      && n.SessionLevelFlags.HasFlag(SessionLevelFlag.Level100)) ||
                                                                                                        (SessionFilterModel.SessionLevel.HasFlag(SessionLevelFlag.Level200)      && n.SessionLevelFlags.HasFlag(SessionLevelFlag.Level200)) ||
                                                                                                        (SessionFilterModel.SessionLevel.HasFlag(SessionLevelFlag.Level300)      && n.SessionLevelFlags.HasFlag(SessionLevelFlag.Level300)) ||
                                                                                                        (SessionFilterModel.SessionLevel.HasFlag(SessionLevelFlag.Level400)      && n.SessionLevelFlags.HasFlag(SessionLevelFlag.Level400)) ||
                                                                                                        (SessionFilterModel.SessionLevel.HasFlag(SessionLevelFlag.Level500)      && n.SessionLevelFlags.HasFlag(SessionLevelFlag.Level500))) &&
                                        (SessionFilterModel.SearchLanguage == SearchLanguageFlag.None || (SessionFilterModel.SearchLanguage.HasFlag(SearchLanguageFlag.Japanese)     && n.SearchLanguageFlags.HasFlag(SearchLanguageFlag.Japanese)) ||
                                                                                                        (SessionFilterModel.SearchLanguage.HasFlag(SearchLanguageFlag.English)      && n.SearchLanguageFlags.HasFlag(SearchLanguageFlag.English)) ||
                                                                                                        (SessionFilterModel.SearchLanguage.HasFlag(SearchLanguageFlag.Interpretation)    && n.SearchLanguageFlags.HasFlag(SearchLanguageFlag.Interpretation))) &&
                                        (SessionFilterModel.EventDate == EventDateFlag.None          || (SessionFilterModel.EventDate.HasFlag(EventDateFlag.Day1)              && n.EventDateFlags.HasFlag(EventDateFlag.Day1)) ||
                                                                                                        (SessionFilterModel.EventDate.HasFlag(EventDateFlag.Day2)              && n.EventDateFlags.HasFlag(EventDateFlag.Day2))) &&
                                        (SessionFilterModel.ContentType == ContentTypeFlag.None      || (SessionFilterModel.ContentType.HasFlag(ContentTypeFlag.BreakoutSession) && n.ContentTypeFlags.HasFlag(ContentTypeFlag.BreakoutSession))   ||
                                                                                                        (SessionFilterModel.ContentType.HasFlag(ContentTypeFlag.HandsOnLearning) && n.ContentTypeFlags.HasFlag(ContentTypeFlag.HandsOnLearning)) ||
                                                                                                        (SessionFilterModel.ContentType.HasFlag(ContentTypeFlag.MiniSession)     && n.ContentTypeFlags.HasFlag(ContentTypeFlag.MiniSession)))
                                )
                                .OrderBy( g => g.RoomName )
                                .GroupBy( n => new { n.Day, n.Hour1 } )
                                .Select( g => new SessionHourGroupModel( g )
                                {
                                    Day  = g.ToArray()[ 0 ].Day,
                                    Hour = g.ToArray()[ 0 ].Hour1
                                } )
                                .OrderBy( g => g.Day )
                                .ThenBy( g => g.Hour ) );

                        // As on the unfiltered path, an active search text is applied again over
                        // the new filtered list.
                        if (!string.IsNullOrWhiteSpace(_searchText))
                        {
                            ExecuteSearch();
                        }
                        else
                        {
                            SessionGroupList = _filteredSessionGroupList;
                        }
                    });

                    // Set right after queuing the main-thread work, so it can become true before
                    // the filtered list is published; only this path sets it.
                    SessionFilterModel.Filtered = true;
                }
            }
            catch( Exception e )
            {
                // Logged and rethrown; exceptions inside the queued callback are not caught here
                // because that callback runs later on the main thread.
                Logger.SendException( e );
                throw;
            }
        }

        private Command _searchCommand;

        /// <summary>
        /// Created lazily; the SearchText setter checks CanExecute directly on each change instead
        /// of relying on a CanExecuteChanged event.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new Command(
                    DoSearchCommand,
                    CanExecuteSearchCommand));
            }
        }

        private void DoSearchCommand()
        {
            ExecuteSearch();
        }

        /// <summary>
        /// False while a sync or filter or preview command holds IsBusy, or while a participation
        /// toggle holds IsExecutingCommand.
        /// </summary>
        private bool CanExecuteSearchCommand()
        {
            return !IsBusy && !IsExecutingCommand;
        }

        /// <summary>
        /// Flattens the filtered groups back into sessions, keeps those whose title or details
        /// contain the search text ignoring case, and regroups them by (Day, Hour1). Sessions keep
        /// their room order from the groups because Where and GroupBy keep element order. Example:
        /// text "Cloud" matches a title "cloud basics" since both sides are lowered, and an empty
        /// string matches every session because every string contains it.
        /// </summary>
        private void ExecuteSearch()
        {
            try
            {
                var sessions = _filteredSessionGroupList.SelectMany( n => n ).ToArray();
                // An empty filtered list gives an empty SessionGroupList.
                if( sessions != null )
                {
                    SessionGroupList = new ObservableCollection<SessionHourGroupModel>(
                        sessions
                            .Where( n =>
                                n.SessionTitle.ToLower().Contains( _searchText.ToLower() ) ||
                                n.SessionDetails.ToLower().Contains( _searchText.ToLower() ) )
                            .GroupBy( n => new { n.Day, n.Hour1 } )
                            .Select( g => new SessionHourGroupModel( g )
                            {
                                Day  = g.ToArray()[ 0 ].Day,
                                Hour = g.ToArray()[ 0 ].Hour1
                            } )
                            .OrderBy( g => g.Day )
                            .ThenBy( g => g.Hour )
                    );
                }
            }
            catch( Exception e )
            {
                // Logged and rethrown to the caller, which may be the load callback or the
                // SearchText setter.
                Logger.SendException( e );
                throw;
            }
        }

        private ICommand _participateCommand;
        /// <summary>
        /// Created lazily; the command parameter is the SessionModel the toggle acts on.
        /// </summary>
        public ICommand ParticipateCommand { get { return _participateCommand ?? (_participateCommand = new Command<SessionModel>( async s => await ExecuteParticipateCommandAsync( s ) ) ); } }
        /// <summary>
        /// Toggles participation for one session: a session already marked Participate is cancelled
        /// on the server, otherwise it is registered. The local flag and the stored row change only
        /// after a SUCCESS reply, so the store mirrors what the server accepted.
        /// </summary>
        private async Task ExecuteParticipateCommandAsync( SessionModel session )
        {
            // Returns without doing anything during a sync or another toggle, so a quick second
            // tap sends no second request.
            if( IsBusy || IsExecutingCommand )
            {
                return;
            }

            // Set before the first await so a tap arriving during the request already sees it.
            IsExecutingCommand = true;

            try
            {
                var isUpdate = false;
                var msgKey = string.Empty;
                var api = new WebAPI();

                // セッション参加予約を取り消す
                if( session.Participate )
                {
                    // Sends a one-element list holding this session's HallID and SessionID.
                    var dpsm = await api.DeleteParticipateSessionAsync( new RequestDeleteParticipateSessionModel()
                    {
                        RegistersID = App.RegistersID,
                        SessionList = new List<DeleteParticipateSessionModel>() { new DeleteParticipateSessionModel() { HallID = session.HallID, SessionID = session.SessionID } }
                    });
                    if( dpsm.Result[ 0 ].Status == WebApiResultStatusCode.SUCCESS )
                    {
                        session.Participate = false;
                        isUpdate = true;
                    }
                    else
                    {
                        // A non-success reply keeps the flag as it was and only records which
                        // message to send.
                        msgKey = "SessionParticipateError";
                    }
                }

                // セッション参加予約をする
                else
                {
                    var psm = await api.AddParticipateSessionAsync( new RequestAddParticipateSessionModel()
                    {
                        RegistersID = App.RegistersID,
                        SessionList = new List<AddParticipateSessionModel>() { new AddParticipateSessionModel() { HallID = session.HallID, SessionID = session.SessionID, Agree = "" } }
                    } );
                    if( psm.Result[ 0 ].Status == WebApiResultStatusCode.SUCCESS )
                    {
                        session.Participate = true;
                        isUpdate = true;
                    }
                    else
                    {
                        msgKey = "SessionParticipateError";
                    }
                }

                // Either the changed session is written back to the store or subscribers get the
                // error message, never both.
                if( isUpdate )
                {
                    _dbSession.UpdateItem( session );
                }
                else
                {
                    MessagingCenter.Send( this, msgKey );
                }
            }
            catch( WebException )
            {
                // Network failures send the same error message and are not rethrown.
                MessagingCenter.Send( this, "SessionParticipateError" );
            }
            catch( Exception e )
            {
                Logger.SendException( e );
                throw;
            }
            finally
            {
                // Cleared in finally so later toggles and searches aren't blocked after an error.
                IsExecutingCommand = false;
            }
        }

        private ICommand _filterCommand;

        public ICommand FilterCommand
        {
            get { return _filterCommand ?? (_filterCommand = new Command(ExecuteFilterCommand)); }
        }

        /// <summary>
        /// IsBusy is held only around the synchronous Send, so the guard mainly stops this command
        /// while a sync is running; what happens next is up to the GoToSessionFilter subscriber.
        /// </summary>
        private void ExecuteFilterCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                MessagingCenter.Send(this, "GoToSessionFilter");
            }
            catch (Exception e)
            {
                Logger.SendException(e);
                throw;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private ICommand _previewCommand;

        public ICommand PreviewCommand
        {
            get { return _previewCommand ?? (_previewCommand = new Command(ExecutePreviewCommand)); }
        }

        /// <summary>
        /// Same pattern as the filter command, sending BackToScheduleBuilder instead.
        /// </summary>
        private void ExecutePreviewCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                MessagingCenter.Send(this, "BackToScheduleBuilder");
            }
            catch (Exception e)
            {
                Logger.SendException(e);
                throw;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
