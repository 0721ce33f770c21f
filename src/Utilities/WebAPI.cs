/*
 * Each method creates a WebService and passes its typed request to ExcuteRestAsync with a
 * WebAPIName constant and "Post", returning the response deserialized into the matching response
 * model. WebService serializes the request into the Params array of a JSON-RPC style envelope,
 * sends App.AuthToken as AccessToken on every call except LOGIN, posts to App.ApiUrl and
 * deserializes the reply text. Nothing here catches exceptions, so network, HTTP status and JSON
 * errors reach the caller. WebService keeps no state, so calls share nothing but App.AuthToken and
 * App.ApiUrl.
 */
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Models;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace ALLATIX.PelsaRix.Utilities
{
    class WebAPI
    {
        /// <summary>非同期ログイン</summary>
        /// <param name="requestBody">ログインリクエストモデル</param>
        /// <returns>ログインレスポンスモデル</returns>
        public async Task<ResponseLoginModel> LoginAsync(RequestLoginModel requestBody)
        {
            // For LOGIN the AccessToken is sent empty, so this call works before any token exists.
            WebService webservice = new WebService();
            // "Post" is assigned as the HttpWebRequest method, and the body goes out with content
            // type application/x-www-form-urlencoded.
            var response = await webservice.ExcuteRestAsync<ResponseLoginModel>(
                WebAPIName.LOGIN, "Post", requestBody);

            return response;
        }

        /// <summary>非同期ログアウト</summary>
        /// <param name="requestBody">ログアウトリクエストモデル</param>
        /// <returns>ログアウトレスポンスモデル</returns>
        public async Task<ResponseLogoutModel> LogoutAsync(RequestLogoutModel requestBody)
        {
            // Logout sends App.AuthToken, so it must still hold the session's token when this
            // runs.
            WebService webservice = new WebService();
            var response = await webservice.ExcuteRestAsync<ResponseLogoutModel>(
                WebAPIName.LOGOUT, "Post", requestBody);

            return response;
        }

        /// <summary>非同期セッション情報取得</summary>
        /// <param name="requestBody">セッション情報取得リクエストモデル</param>
        /// <returns>セッション情報取得レスポンスモデル</returns>
        public async Task<ResponseGetSessionInfoModel> GetSessionInfoAsync(RequestGetSessionInfoModel requestBody)
        {
            // The request adds no fields of its own, so Params holds only RequestModelBase
            // members.
            WebService webservice = new WebService();
            var response = await webservice.ExcuteRestAsync<ResponseGetSessionInfoModel>(
                WebAPIName.GET_SESSION_INFO, "Post", requestBody);

            return response;
        }

        /// <summary>非同期参加セッション取得</summary>
        /// <param name="requestBody">参加セッション取得リクエストモデル</param>
        /// <returns>参加セッション取得レスポンスモデル</returns>
        public async Task<ResponseGetParticipateSessionModel> GetParticipateSessionAsync(RequestGetParticipateSessionModel requestBody)
        {
            // Asks for the registrant's joined sessions by RegistersID, with App.AuthToken
            // attached.
            WebService webservice = new WebService();
            var response = await webservice.ExcuteRestAsync<ResponseGetParticipateSessionModel>(
                WebAPIName.GET_PARTICIPATE_SESSION, "Post", requestBody);

            return response;
        }

        /// <summary>非同期セッション申し込み人数取得</summary>
        /// <param name="requestBody">セッション申し込み人数取得リクエストモデル</param>
        /// <returns>セッション申し込み人数取得レスポンスモデル</returns>
        public async Task<ResponseGetSessionEntrantsNumModel> GetSessionEntrantsNumAsync(RequestGetSessionEntrantsNumModel requestBody)
        {
            // Sends the hall and session ID pairs whose entrant counts are wanted; results come
            // back as SessionModel lists.
            WebService webservice = new WebService();
            var response = await webservice.ExcuteRestAsync<ResponseGetSessionEntrantsNumModel>(
                WebAPIName.GET_SESSION_ENTRANTS_NUM, "Post", requestBody);

            return response;
        }

        /// <summary>非同期アンケート情報取得</summary>
        /// <param name="requestBody">アンケート情報取得リクエストモデル</param>
        /// <returns>アンケート情報取得レスポンスモデル</returns>
        public async Task<ResponseGetEnqueteModel> GetEnqueteAsync(RequestGetEnqueteModel requestBody)
        {
            // The response bundles sessions, questions and answer choices for the registrant in
            // one reply.
            WebService webservice = new WebService();
            var response = await webservice.ExcuteRestAsync<ResponseGetEnqueteModel>(
                WebAPIName.GET_ENQUETE, "Post", requestBody);

            return response;
        }

        /// <summary>非同期アンケート回答結果送信</summary>
        /// <param name="requestBody">アンケート回答送信リクエストモデル</param>
        /// <returns>アンケート回答送信レスポンスモデル</returns>
        public async Task<ResponseInsertAnswerModel> InsertAnswerAsync(RequestInsertAnswerModel requestBody)
        {
            // Each AnswerModel serializes without its local key, SelectedIndex or IsSelected, and
            // TheDayStatus goes out as Sent unless the caller changed it.
            WebService webservice = new WebService();
            var response = await webservice.ExcuteRestAsync<ResponseInsertAnswerModel>(
                WebAPIName.INSERT_ANSWER, "Post", requestBody);

            return response;
        }

        /// <summary>非同期参加セッション登録</summary>
        /// <param name="requestBody">参加セッション登録リクエストモデル</param>
        /// <returns>参加セッション登録レスポンスモデル</returns>
        public async Task<ResponseAddParticipateSessionModel> AddParticipateSessionAsync(RequestAddParticipateSessionModel requestBody)
        {
            // The session list carries hall ID, session ID and agree flag for each entry.
            WebService webservice = new WebService();
            var response = await webservice.ExcuteRestAsync<ResponseAddParticipateSessionModel>(
                WebAPIName.ADD_PARTICIPATE_SESSION, "Post", requestBody);

            return response;
        }

        /// <summary>非同期参加セッション削除</summary>
        /// <param name="requestBody">参加セッション削除リクエストモデル</param>
        /// <returns>参加セッション削除レスポンスモデル</returns>
        public async Task<ResponseDeleteParticipateSessionModel> DeleteParticipateSessionAsync(RequestDeleteParticipateSessionModel requestBody)
        {
            // Sends hall and session ID pairs to remove from the registrant's joined sessions.
            WebService webservice = new WebService();
            var response = await webservice.ExcuteRestAsync<ResponseDeleteParticipateSessionModel>(
                WebAPIName.DELETE_PATICIPATE_SESSION, "Post", requestBody);

            return response;
        }

        /// <summary>非同期登録情報取得</summary>
        /// <param name="requestBody">登録情報取得リクエストモデル</param>
        /// <returns>登録情報取得レスポンスモデル</returns>
        public async Task<ResponseGetRegisterInfoModel> GetRegisterInfoAsync(RequestGetRegisterInfoModel requestBody)
        {
            // The result can be pushed into a UserModel with
            // GetRegisterInfoResult.CopyToUserModel.
            WebService webservice = new WebService();
            var response = await webservice.ExcuteRestAsync<ResponseGetRegisterInfoModel>(
                WebAPIName.GET_REGISTER_INFO, "Post", requestBody);

            return response;
        }

        /// <summary>非同期セッション聴講登録</summary>
        /// <param name="requestBody">セッション聴講登録</param>
        /// <returns>セッション聴講登録レスポンスモデル</returns>
        public async Task<ResponseAddSessionAdmissionModel> AddSessionAdmissionAsync(RequestAddSessionAdmissionModel requestBody)
        {
            // Registers admission for one session by registrant and session ID.
            WebService webservice = new WebService();
            var response = await webservice.ExcuteRestAsync<ResponseAddSessionAdmissionModel>(
                WebAPIName.ADD_SESSION_ADMISSION, "Post", requestBody);

            return response;
        }

        /// <summary>非同期セッション聴講情報取得</summary>
        /// <param name="requestBody">セッション聴講情報取得リクエストモデル</param>
        /// <returns>セッション聴講情報取得レスポンスモデル</returns>
        public async Task<ResponseGetSessionAdmissionModel> GetSessionAdmissionAsync(RequestGetSessionAdmissionModel requestBody)
        {
            // The result carries a TheDayStatus for the given registrant and session.
            WebService webservice = new WebService();
            var response = await webservice.ExcuteRestAsync<ResponseGetSessionAdmissionModel>(
                WebAPIName.GET_SESSION_ADMISSION, "Post", requestBody);

            return response;
        }
    }
}
