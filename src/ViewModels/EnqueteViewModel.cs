/*
 * Drives the survey screen for one session. The constructor loads that session's questions, their
 * choice rows and its stored answer rows from the local database, and creates and inserts default
 * answer rows when none exist yet. The page edits the bound collections, and SaveEnquete writes
 * them back and moves the session to Saved. SendCommand first asks the web API whether the session
 * was already sent, then saves locally, validates required and linked questions through
 * CheckIndispensable, drops unanswered rows and posts the rest. Outcomes reach the page as
 * MessagingCenter messages rather than return values.
 */
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.ViewModels
{
    /// <summary>
    /// アンケートのデータバインド定義クラスです。
    /// </summary>
    public class EnqueteViewModel : BaseViewModel
    {
        /// <summary>
        /// DB問い合わせ用オブジェクト
        /// </summary>
        private readonly QuestionMasterDao _dbQuestionMaster = new QuestionMasterDao();

        /// <summary>
        /// DB問い合わせ用オブジェクト
        /// </summary>
        private readonly AnswerMasterDao _dbAnswerMaster = new AnswerMasterDao();

        /// <summary>
        /// DB問い合わせ用オブジェクト
        /// </summary>
        private readonly AnswerDao _dbAnswer = new AnswerDao();

        /// <summary>
        /// DB問い合わせ用オブジェクト
        /// </summary>
        private readonly SessionDao _dbSession = new SessionDao();

        /// <summary>
        /// 選択したセッション情報
        /// </summary>
        private SessionModel _sessionModel = new SessionModel();

        /// <summary>
        /// DB格納の質問情報
        /// </summary>
        private ObservableCollection<QuestionMasterModel> _questionMasters = new ObservableCollection<QuestionMasterModel>();

        /// <summary>
        /// DB格納の回答情報（質問ごとの選択肢）
        /// </summary>
        private ObservableCollection<AnswerMasterModel> _answerMasters = new ObservableCollection<AnswerMasterModel>();

        /// <summary>
        /// DB格納の回答情報
        /// </summary>
        private ObservableCollection<AnswerModel> _answers = new ObservableCollection<AnswerModel>();

        /// <summary>
        /// アンケートのデータバインド定義クラスのコンストラクタです。
        /// </summary>
        /// <param name="sessionModel">表示する質問に紐づくセッション情報のオブジェクトです。</param>
        public EnqueteViewModel(SessionModel sessionModel)
        {
            Title = "アンケート";

            //選択したセッション情報を設定
            SessionModel = sessionModel;

            //DB格納の質問情報をコンストラクタのデータにバインド
            var qm = from x in _dbQuestionMaster.GetItem() where x.SessionID == SessionModel.SessionID orderby x.Order select x;
            // Questions keep only this session's rows, sorted by Order, and this order drives the
            // choice loading, the default answer creation and the validation loop on send.
            QuestionMasters = new ObservableCollection<QuestionMasterModel>(qm);

            //DB格納の回答情報をコンストラクタのデータにバインド
            var am = _dbAnswerMaster.GetItem();
            // AnswerMasters is filled group by group in question order, with each group sorted by
            // Order, so every question's choices sit together and in display order.
            foreach (var questionMaster in QuestionMasters)
            {
                IOrderedEnumerable<AnswerMasterModel> aItems = null;

                // Choice rows with Order 0 are dropped for every selection division except free
                // text. A free-text question keeps all its rows, so an Order 0 row, when present,
                // becomes its first row.
                if (questionMaster.SelectionDivision != SelectionDividion.FreeText)
                {
                    aItems = from x in am where x.QuestionID == questionMaster.QuestionID && x.Order != 0 orderby x.Order select x;
                }
                else
                {
                    aItems = from x in am where x.QuestionID == questionMaster.QuestionID orderby x.Order select x;
                }

                foreach (var ans in aItems)
                {
                    // Rows are added one at a time into the existing collection, so no
                    // AnswerMasters change notification is raised during construction.
                    AnswerMasters.Add(ans);
                }
            }

            //DB格納の回答情報をコンストラクタのデータにバインド
            var ans2 = from x in _dbAnswer.GetItem() where x.SessionID == SessionModel.SessionID select x;
            // Only answer rows stored for this session are loaded. The default creation below runs
            // only when the session has no stored rows at all.
            Answers = new ObservableCollection<AnswerModel>(ans2);

            //DB格納の回答情報が無ければ初期化する。
            if ( Answers.Count == 0 )
            {
                // Default rows are built for every question in display order.
                foreach( var questionMaster in QuestionMasters)
                {
                    if ( questionMaster.SelectionDivision == SelectionDividion.MultiSelect)
                    {
                        // AnswerNumber counts from 1 within each multi-select question. With three
                        // choices the rows get AnswerNumber 1, 2 and 3, and each row carries its
                        // own choice's AnswerID.
                        int loopCnt = 1;

                        // One answer row per choice lets each choice hold its own IsSelected flag,
                        // which the send path later uses to keep or drop the row.
                        foreach (var answerMaster in AnswerMasters.Where(x => x.QuestionID == questionMaster.QuestionID))
                        {
                            // 複数選択の場合は全回答数分作成
                            AnswerModel answer = new AnswerModel
                            {
                                HallID = SessionModel.HallID,
                                RegistersID = App.RegistersID,
                                Day = SessionModel.Day,
                                SessionID = SessionModel.SessionID,
                                QuestionID = questionMaster.QuestionID,
                                AnswerNumber = loopCnt++,
                                AnswerID = answerMaster.AnswerID
                            };
                            // Each default row goes both into the local database and into Answers,
                            // so the stored rows and the bound collection start out identical.
                            _dbAnswer.InsertItem(answer);
                            Answers.Add(answer);
                        }
                        // Skips the single-row creation below, which applies to every
                        // non-multi-select question.
                        continue;
                    }

                    // The question's first choice row by Order supplies the initial AnswerID of
                    // its one answer row. For a free-text question that is the Order 0 row when
                    // one exists.
                    var am2 = AnswerMasters.Where(x => x.QuestionID == questionMaster.QuestionID).FirstOrDefault();
                    {
                        AnswerModel answer = new AnswerModel
                        {
                            HallID = SessionModel.HallID,
                            RegistersID = App.RegistersID,
                            Day = SessionModel.Day,
                            SessionID = SessionModel.SessionID,
                            QuestionID = questionMaster.QuestionID,
                            AnswerNumber = 1,
                            AnswerID = am2.AnswerID     // 1回目は初期値を設定しておく
                        };
                        // Single-select and free-text questions get exactly one answer row, with
                        // AnswerNumber 1. CheckIndispensable and the send filter read it with
                        // FirstOrDefault.
                        _dbAnswer.InsertItem(answer);
                        Answers.Add(answer);
                    }
                }
            }
        }

        /// <summary>
        /// DB格納の質問情報へのアクセッサ
        /// </summary>
        public ObservableCollection<QuestionMasterModel> QuestionMasters
        {
            get { return this._questionMasters; }
            set
            {
                this._questionMasters = value;
                // Assigning a new collection raises change notification so bindings pick up the
                // new instance; item changes inside it are reported by ObservableCollection
                // itself.
                OnPropertyChanged("QuestionMasters");
            }
        }

        /// <summary>
        /// DB格納の回答情報(質問ごとの選択肢)へのアクセッサ
        /// </summary>
        public ObservableCollection<AnswerMasterModel> AnswerMasters
        {
            get { return this._answerMasters; }
            set
            {
                this._answerMasters = value;
                OnPropertyChanged("AnswerMasters");
            }
        }

        /// <summary>
        /// セッションのアクセッサ
        /// </summary>
        public SessionModel SessionModel
        {
            get
            {
                return _sessionModel;
            }
            set
            {
                _sessionModel = value;
                OnPropertyChanged("SessionModel");
            }

        }

        /// <summary>
        /// DB格納の回答情報へのアクセッサ
        /// </summary>
        public ObservableCollection<AnswerModel> Answers
        {
            get { return this._answers; }
            set
            {
                this._answers = value;
                this.OnPropertyChanged("Answers");
            }
        }

        /// <summary>
        /// アンケートを保存する
        /// </summary>
        public void SaveEnquete( bool isSaveButtonClick = false )
        {
            // When isSaveButtonClick is true, as from SaveCommand, the answer rows are not written
            // here and only the session status step below runs. The send path passes the default
            // false, so every row in Answers is updated before validation.
            if ( !isSaveButtonClick)
            {
                foreach (var answer in Answers)
                {
                    _dbAnswer.UpdateItem(answer);
                }
            }

            // アンケート未送信の場合は、保存済みとしてDB情報を更新
            if (SessionModel.TheDayStatus == TheDayStatus.Unaswered)
            {
                // Only an Unaswered session moves to Saved. A Saved or Sent session keeps its
                // status, so this step never moves a session back from Sent.
                SessionModel.TheDayStatus = TheDayStatus.Saved;
                _dbSession.UpdateItem(SessionModel);
            }
        }

        /// <summary>
        /// 必須項目のチェックを行う
        /// </summary>
        /// <param name="question">質問情報</param>
        /// <param name="linkageQuestionID">連携する質問情報</param>
        /// <returns>ture : 入力済み、false ： 未入力</returns>
        private bool CheckIndispensable(QuestionMasterModel question, string linkageQuestionID = null)
        {
            // Starts false, so any selection division not handled by the switch counts as
            // unanswered.
            bool rtnFlg = false;

            switch (question.SelectionDivision)
            {
                case SelectionDividion.SingleSelect:
                    // A SelectedIndex of -1 on the question's single answer row is treated as no
                    // choice made.
                    if ((Answers.Where(x => x.QuestionID == question.QuestionID)).FirstOrDefault().SelectedIndex != -1)
                    {
                        rtnFlg = true;
                    }
                    break;

                case SelectionDividion.MultiSelect:
                    // A multi-select question passes when at least one of its rows is selected.
                    // The loop still visits all of them.
                    foreach (var ans in Answers.Where(x => x.QuestionID == question.QuestionID))
                    {
                        if (ans.IsSelected)
                        {
                            rtnFlg = true;
                        }
                    }
                    break;

                case SelectionDividion.FreeText:
                    // When linkageQuestionID is set, it names the single-select question this
                    // free-text question depends on.
                    if (linkageQuestionID != null)
                    {
                        // 連携項目の場合

                        // 連携先の選択肢がその他の場合だけ入力チェック
                        string ansID = (Answers.Where(x => x.QuestionID == linkageQuestionID)).FirstOrDefault().AnswerID;
                        // Text is required only when the choice picked in the linked question has
                        // the master text その他. Any other choice passes with or without text.
                        if ((AnswerMasters.Where(x => x.AnswerID == ansID)).FirstOrDefault().Answer == "その他")
                        {
                            if (!string.IsNullOrEmpty((Answers.Where(x => x.QuestionID == question.QuestionID)).FirstOrDefault().AnswerText))
                            {
                                rtnFlg = true;
                            }
                        }
                        else
                        {
                            rtnFlg = true;
                        }
                    }
                    else
                    {
                        // An unlinked free-text question passes only with non-empty AnswerText;
                        // whitespace-only text counts as entered.
                        if (!string.IsNullOrEmpty((Answers.Where(x => x.QuestionID == question.QuestionID)).FirstOrDefault().AnswerText))
                        {
                            rtnFlg = true;
                        }
                    }
                    break;
            }
            return rtnFlg;
        }
        #region SaveCommand
        private ICommand _saveCommand;

        public ICommand SaveCommand
            => _saveCommand ?? (_saveCommand = new Command(ExecuteSaveCommand));

        /// <summary>
        /// BackToEnqList is sent only after SaveEnquete(true) returns. On an exception it is logged
        /// and rethrown, and no navigation message goes out.
        /// </summary>
        void ExecuteSaveCommand()
        {
            try
            {
                this.SaveEnquete(true);
                MessagingCenter.Send(this, "BackToEnqList");
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }
        #endregion

        #region SendCommand
        private ICommand _sendCommand;

        public ICommand SendCommand
            => _sendCommand ?? (_sendCommand = new Command(async () => await ExecuteSendCommand()));

        /// <summary>
        /// アンケート送信
        /// </summary>
        private async Task ExecuteSendCommand()
        {
            // IsBusy blocks a second send while one is running. The finally block clears it on
            // every exit, including the early returns.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;

            try
            {
                WebAPI api = new WebAPI();

                // アンケートのステータス確認
                var result = await api.GetSessionAdmissionAsync(
                    new RequestGetSessionAdmissionModel
                    {
                        RegistersID = App.RegistersID,
                        SessionID = this.SessionModel.SessionID
                    }
                );

                // Only the first result entry is examined. A FAILURE status or an already Sent
                // session ends the command before anything is saved or posted.
                if (result.Result[0].Status == WebApiResultStatusCode.FAILURE)
                {
                    // アンケートステータス確認失敗時はメッセージを発行して終了
                    MessagingCenter.Send(this, "EnqueteNetworkError");
                    return;
                }
                if (result.Result[0].TheDayStatus == TheDayStatus.Sent)
                {
                    // すでに送信済みの場合はメッセージを発行して終了
                    MessagingCenter.Send(this, "AlreadyAnswer");
                    return;
                }

                // アンケートがまだ送信されていない場合は、現状の回答を保存する
                this.SaveEnquete();
                // 未回答項目確認用
                bool indispensabilityCheckFlg = true;

                // 連携元の質問ID
                string linkageQuestionID = null;
                // Questions are checked in display order. The first failure sends AnswerCheck and
                // returns without posting, after the local save above has already run.
                foreach (var question in QuestionMasters)
                {
                    switch (question.IndispensabilityDivision)
                    {
                        // 必須回答
                        case IndispensabilityDivision.Indispensable:
                            indispensabilityCheckFlg = this.CheckIndispensable(question);
                            break;

                        // 連携回答（必須）
                        case IndispensabilityDivision.LinkageIndispensable:

                            // A linked single-select question is the source. Its ID is kept so the
                            // next linked question of another selection division is checked
                            // against it, after which the ID is cleared.
                            if (question.SelectionDivision == SelectionDividion.SingleSelect)
                            {
                                // 連携回答の元となる回答の場合
                                linkageQuestionID = question.QuestionID;

                                indispensabilityCheckFlg = this.CheckIndispensable(question);
                            }
                            else
                            {
                                // 連携回答（必須）
                                indispensabilityCheckFlg = this.CheckIndispensable(question, linkageQuestionID);
                                linkageQuestionID = null;
                            }
                            break;

                        // 連携回答（任意）
                        case IndispensabilityDivision.LinkageOptional:

                            // Optional linked questions are never validated. They only set or
                            // clear the source ID, so a required free-text question after an
                            // optional source is checked against that source.
                            if (question.SelectionDivision == SelectionDividion.SingleSelect)
                            {
                                // 連携回答の元となる回答の場合
                                linkageQuestionID = question.QuestionID;
                            }
                            else
                            {
                                linkageQuestionID = null;
                            }
                            break;
                    }
                    // A question whose division matches no case keeps the previous flag. Since any
                    // false has already returned, that flag is always true here.
                    if (!indispensabilityCheckFlg)
                    {
                        MessagingCenter.Send(this, "AnswerCheck");
                        return;
                    }
                }

                // A copy is filtered so that Answers and the stored rows keep their unanswered
                // entries. For example, a multi-select question with rows 1 to 3 where only row 2
                // is selected sends just row 2.
                var sendAnswers = new List<AnswerModel>(this.Answers);
                foreach (var question in QuestionMasters)
                {
                    switch (question.SelectionDivision)
                    {
                        case SelectionDividion.SingleSelect:
                            var ans = (sendAnswers.Where(x => x.QuestionID == question.QuestionID)).FirstOrDefault();
                            if (ans.SelectedIndex == -1)
                            {
                                sendAnswers.Remove(ans);
                            }
                            break;
                        case SelectionDividion.MultiSelect:
                            // Removals are collected first, because removing from sendAnswers
                            // while enumerating its Where query would invalidate the enumeration.
                            List<AnswerModel> removeAnsList = new List<AnswerModel>();
                            foreach (var ans2 in sendAnswers.Where(x => x.QuestionID == question.QuestionID))
                            {
                                if (!ans2.IsSelected)
                                {
                                    removeAnsList.Add(ans2);
                                }
                            }

                            foreach (var ans2 in removeAnsList)
                            {
                                sendAnswers.Remove(ans2);
                            }
                            break;
                        case SelectionDividion.FreeText:
                            var ans3 = (sendAnswers.Where(x => x.QuestionID == question.QuestionID)).FirstOrDefault();
                            if (string.IsNullOrEmpty(ans3.AnswerText))
                            {
                                sendAnswers.Remove(ans3);
                            }
                            break;
                    }
                }
                // All remaining rows for the session are posted in one request.
                var insertResult = await api.InsertAnswerAsync(new RequestInsertAnswerModel { AnswerList = sendAnswers });
                if (insertResult.Result[0].Status == WebApiResultStatusCode.FAILURE)
                {
                    // 回答送信失敗時はメッセージを発行して終了
                    MessagingCenter.Send(this, "EnqueteNetworkError");
                    return;
                }
                // The local session is marked Sent only after the server accepts the answers, so a
                // failed post leaves its status unchanged.
                SessionModel.TheDayStatus = TheDayStatus.Sent;
                _dbSession.UpdateItem(SessionModel);

                // 送信完了
                MessagingCenter.Send(this, "SentComplete");
                return;
            }
            catch (System.Net.WebException)
            {
                // 通信失敗メッセージを表示して終了
                MessagingCenter.Send(this, "EnqueteNetworkError");
                // A WebException ends the send with the network error message and does not
                // propagate.
                return;
            }
            catch (Exception ex)
            {
                // 例外をログ送信して再スロー
                Logger.SendException(ex);
                // Other exceptions are logged and then rethrown to the command's caller.
                throw;
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
