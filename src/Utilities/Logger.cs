/*
 * Reports an exception to the mobile engagement service obtained from DependencyService. The stack
 * trace is cut into chunks of at most 900 characters, and one error is sent per chunk, each
 * carrying the same message.
 */
using System;
using System.Collections.Generic;

using ALLATIX.PelsaRix.Interfaces;

using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Utilities
{
	class Logger
	{
		#region Public Methods

		/// <summary>
		/// shark の analyticsServer に送信する
		/// <para>900char以上の場合は文字列を分割してKey/Valueを生成する</para>
		/// </summary>
		/// <param name="ex">例外クラス</param>
		public static void SendException(Exception ex)
		{
			// Blank messages and stack traces are replaced with fixed text, so the split below
			// always gets at least one character.
			string mrssage = string.IsNullOrWhiteSpace(ex.Message) ? "Unexpected error" : ex.Message;
			string stackTrace = string.IsNullOrWhiteSpace(ex.StackTrace) ? "unknown" : ex.StackTrace;

			// shark用処理
			foreach (var dic in splitStackTrace(stackTrace, 900))
			{
				var mobileEngagement = DependencyService.Get<IMobileEngagement>();
				mobileEngagement.SendError(mrssage, new Dictionary<string, string> { { dic.Key, dic.Value } });
			};
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// 文字列を指定文字数ごとに分割する
		/// </summary>
		/// <param name="stackTrace">分割対象文字列</param>
		/// <param name="count">指定文字数（max 900）</param>
		/// <returns>sharkへ送信するparameters</returns>
		static Dictionary<string, string> splitStackTrace(string stackTrace, int count)
		{
			// 分割数を算出する
			int loopCount = (int)Math.Ceiling((double)stackTrace.Length / count);

			// sharkへ送信するリストを作成する
			var dictionary = new Dictionary<string, string>();

			string tmp = string.Empty;

			for (int i = 0; i < loopCount; i++)
			{
				// 開始位置を算出
				int stratIndex = count * i;

				if (stratIndex >= stackTrace.Length)
				{
					break;
				}

				// Only the last chunk can be shorter than count; Substring without a length takes
				// the rest of the text.
				if (stratIndex + count > stackTrace.Length)
				{
					// 末尾までを前詰めする場合
					tmp = stackTrace.Substring(stratIndex);
				}
				else
				{
					// 指定文字数を前詰めする場合
					tmp = stackTrace.Substring(stratIndex, count);
				}

				// A single chunk gets the key Detail, and several get Detail1, Detail2 and so on.
				// For example, 1900 characters become Detail1 (900), Detail2 (900) and Detail3
				// (100).
				dictionary.Add("Detail" + (loopCount == 1 ? string.Empty : (i + 1).ToString()), tmp);
			}

			return dictionary;
		}
		#endregion
	}
}
