/*
 * Backs the page that shows a registered user's details for confirmation. The constructor takes a
 * UserModel and exposes it through a notifying property, and EditCommand opens an external web
 * page in the device browser for editing.
 */
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;
using MvvmHelpers;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.ViewModels
{
    /// <summary>
    /// ユーザー登録情報確認ページのデータバインド定義クラスです。
    /// </summary>
    public class MyPagePreviewViewModel : BaseViewModel
    {
        /// <summary>
        /// DB問い合わせ用オブジェクト
        /// </summary>
        private readonly UserDao _db = new UserDao();

        /// <summary>
        /// ユーザー情報
        /// </summary>
        private UserModel _userModel = new UserModel();

        /// <summary>
        /// ユーザー登録情報確認ページのデータバインド定義クラスのコンストラクタです。
        /// </summary>
        public MyPagePreviewViewModel(UserModel userModel)
        {
            Title = "登録内容確認";

            //DB格納のユーザー情報をコンストラクタのデータにバインド
            UserModel = userModel;
        }

        /// <summary>
        /// DB格納のユーザー情報へのアクセッサ
        /// </summary>
        public UserModel UserModel
        {
            get { return this._userModel; }
            set
            {
                this._userModel = value;
                OnPropertyChanged("UserModel");
            }
        }

        #region EditCommandMethod
        private ICommand _editCommand;

        public ICommand EditCommand
            => _editCommand ?? (_editCommand = new Command(ExecuteEditCommand));

        void ExecuteEditCommand()
        {
            try
            {
                // Editing happens outside the app. Nothing here reloads UserModel afterwards, so
                // the shown data changes only when a new model is assigned.
                Device.OpenUri(new Uri("https://registration.example/mypage.aspx"));
            }
            catch (Exception ex)
            {
                // A failure to open the page is logged and then rethrown to the command's caller.
                Logger.SendException(ex);
                throw;
            }
        }
        #endregion

    }
}
