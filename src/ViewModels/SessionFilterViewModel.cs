/*
 * Backs the session filter screen and holds the SessionFilterModel passed in by the caller. Its
 * filter command only sends a FilterWithCondition message to whoever subscribes, and it logs and
 * rethrows any exception.
 */
using System;
using System.Windows.Input;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;

using MvvmHelpers;

using Xamarin.Forms;

namespace ALLATIX.PelsaRix.ViewModels
{
	public class SessionFilterViewModel : BaseViewModel
	{
		private ICommand _filterCommand;

		public SessionFilterModel SessionFilterModel { get; set; }

		public SessionFilterViewModel(SessionFilterModel sessionFilterModel)
		{
			Title = "スケジュールビルダー";

			SessionFilterModel = sessionFilterModel;
		}

		/// <summary>検索ボタン.</summary>
		/// <value>コマンド.</value>
		public ICommand FilterCommand
		{
			get
			{
				// Created once on first access and then reused.
				return _filterCommand ?? (_filterCommand = new Command(ExecuteFilterCommand));
			}
		}

		/// <summary>検索ボタンが押された際の処理.</summary>
		void ExecuteFilterCommand()
		{
			try
			{
				MessagingCenter.Send(this, "FilterWithCondition");
			}
			catch (Exception ex)
			{
				Logger.SendException(ex);
				throw;
			}
		}
	}
}
