using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Models;

namespace ALLATIX.PelsaRix.Utilities
{
    /// <summary>
    /// Builds a JSON-RPC 2.0 envelope around the request model and posts it to App.ApiUrl.
    /// </summary>
    class WebService
    {
        /// <summary>
        /// PelsaRix 2016アプリケーション用APIメソッド実行
        /// </summary>
        /// <typeparam name="T">戻り値用ジェネリック型</typeparam>
        /// <param name="apiName">APIメソッド名</param>
        /// <param name="methodType">HTTPメソッド</param>
        /// <param name="requestModel">リクエストモデル</param>
        /// <returns>json文字列→ジェネリック型変換結果</returns>
        public async Task<T> ExcuteRestAsync<T>(string apiName, string methodType, object requestModel = null)
        {
            // The Id is fixed at "1", so responses cannot be matched to requests by id.
            string id = "1";
            // Login runs before any token exists, so it sends an empty AccessToken; every other
            // call sends App.AuthToken.
            string accessToken = apiName == WebAPIName.LOGIN ? string.Empty : App.AuthToken;
            // A null requestModel serializes to "null", giving Params of [null].
            string requestJson = JsonConvert.SerializeObject(requestModel);

            // The envelope is joined as text, so apiName and accessToken go in unescaped; a quote
            // in either would break the JSON.
            var requestBody = @"{ ""JsonRPC"":""2.0"","
                            + @"""Method"":""" + apiName + @""","
                            + @"""Id"":""" + id + @""","
                            + @"""AccessToken"":""" + accessToken + @""","
                            + @"""Params"":[" + requestJson
                            + @" ]}";

            var responseText = await executeRestAsync(methodType, requestBody);

            // Returns null for an empty response body and throws on JSON that does not fit T.
            return JsonConvert.DeserializeObject<T>(responseText);

        }

        /// <summary>
        /// 非同期URL実行メソッド
        /// </summary>
        /// <param name="httpMethod">HTTPメソッド</param>
        /// <param name="body">リクエストボディ</param>
        /// <returns>リクエスト結果(json)</returns>
        private async static Task<string> executeRestAsync(string httpMethod, string body)
        {
            string responseText = string.Empty;

            // HttpWebRequest is used instead of HttpClient, so each call opens its own request to
            // the TechSummit2016 API URL.
            var request = (HttpWebRequest)WebRequest.Create(App.ApiUrl);

            // The body is JSON but the content type is form-urlencoded; the server reads it that
            // way, so changing it may break parsing.
            request.ContentType = "application/x-www-form-urlencoded";
            request.Method = httpMethod;

            using (StreamWriter sendStream =
                        new StreamWriter(await request.GetRequestStreamAsync()))
            {
                sendStream.Write(body);
                sendStream.Flush();
                sendStream.Dispose();
            }

            // A non-success HTTP status throws a WebException here, which reaches the caller
            // unhandled.
            var response = await request.GetResponseAsync();
            using (var receiveStream = new StreamReader(response.GetResponseStream()))
            {
                responseText = receiveStream.ReadToEnd();
            }

            return responseText;
        }
    }
}
