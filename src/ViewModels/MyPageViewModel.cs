/*
 * View model for the user's own page. The constructor loads the user and payment records from the
 * local database, and the bound properties expose them to the view. Two commands hand work to the
 * outside: one opens a fixed web page and one sends a navigation message. The appearing command
 * refreshes the payment status from the web API while the QR flag is still unset. It then writes
 * the result to the local database and reads it back into the bound properties.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using MvvmHelpers;
using Xamarin.Forms;
using System.Windows.Input;
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;

namespace ALLATIX.PelsaRix.ViewModels
{
    public class MyPageViewModel : BaseViewModel
    {
        //DB
        private readonly UserDao _dbUser = new UserDao();
        /// <summary>
        /// Payment-record store; the constructor and the appearing command both read the single
        /// record it returns.
        /// </summary>
        private readonly NyukinDao _dbNyukin = new NyukinDao();

        //Property
        private UserModel _userModel = new UserModel();
        public UserModel UserModel
        {
            get { return _userModel; }
            set
            {
                _userModel = value; OnPropertyChanged();
            }
        }

        private NyukinModel _nyukinModel = new NyukinModel();
        public NyukinModel NyukinModel
        {
            get { return _nyukinModel; }
            set
            {
                _nyukinModel = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// Always the inverse of the stored QRDisplayedFlag. It stays false when no payment record
        /// exists yet.
        /// </summary>
        private bool _nyukinLabelDisplay;
        public bool NyukinLabelDisplay
        {
            get { return _nyukinLabelDisplay; }
            set
            {
                _nyukinLabelDisplay = value; OnPropertyChanged();
            }
        }

        //Command
        private ICommand _openEditPageCommand;
        private ICommand _openPreviewPageCommand;
        private ICommand _onAppearingCommand;

        /// <summary>
        /// Loads data synchronously at construction. If no payment record is found, NyukinModel
        /// stays an empty new model and the label stays hidden until the appearing command stores
        /// one.
        /// </summary>
        public MyPageViewModel()
        {
            Title = "マイページ";

            UserModel = _dbUser.GetItem();

            var nyukin = _dbNyukin.GetItem();
            if (nyukin != null)
            {
                NyukinModel = nyukin;
                // Example: a stored QRDisplayedFlag of false makes this true, so the label is
                // shown.
                NyukinLabelDisplay = !nyukin.QRDisplayedFlag;
            }
        }

        #region Command

        //OpenEdit
        public ICommand OpenEditPageCommand => _openEditPageCommand ?? (_openEditPageCommand = new Command(ExecuteOpenEditPageCommand));
        void ExecuteOpenEditPageCommand()
        {
            try
            {
                //参加申込後編集画面を開く
                var url = "https://conference-portal.example/mypage.aspx";
                // Any failure to open the link is logged and then rethrown, so the caller of the
                // command still sees it.
                Device.OpenUri(new Uri(url));
            }
            catch (Exception e)
            {
                Logger.SendException(e);
                throw;
            }
        }

        //OpenPreview
        public ICommand OpenPreviewPageCommand => _openPreviewPageCommand ?? (_openPreviewPageCommand = new Command(ExecuteOpenPreviewPageCommand));
        void ExecuteOpenPreviewPageCommand()
        {
            try
            {
                // This view model does not navigate itself; a subscriber to this message with this
                // sender type does.
                MessagingCenter.Send(this, "GoToMyPagePreview");
            }
            catch (Exception e)
            {
                Logger.SendException(e);
                throw;
            }
        }

        //OnAppearing
        public ICommand OnAppearingCommand => _onAppearingCommand ?? (_onAppearingCommand = new Command(async () => { await ExecuteOnAppearingCommand(); }));
        /// <summary>
        /// The server is only queried while there is no local record or its QR flag is false. Once
        /// a paid status has been stored, later appearances make no request.
        /// </summary>
        async Task ExecuteOnAppearingCommand()
        {
            try
            {
                //入金情報の取得
                var nyukinInfo = _dbNyukin.GetItem();

                if (nyukinInfo == null || !nyukinInfo.QRDisplayedFlag)
                {
                    var api = new WebAPI();

                    //申込番号取得
                    var responseGetRegisterInfo = await api.GetRegisterInfoAsync(new RequestGetRegisterInfoModel { RegistersID = App.RegistersID });
                    //Failure
                    if (responseGetRegisterInfo.Result[0].Status == WebApiResultStatusCode.FAILURE)
                    {
                        // A failure status leaves the local record and the bound properties
                        // unchanged.
                        return;
                    }

                    //入金情報の更新
                    if (nyukinInfo == null)
                    {
                        // Example: NyukinFlag "1" stores QRDisplayedFlag true; "2" stores false,
                        // so the next appearance queries again.
                        _dbNyukin.InsertItem(new NyukinModel
                        {
                            NyukinFlag = responseGetRegisterInfo.Result[0].NyukinFlag,
                            //result.NyukinFlag=1:入金済み,result.NyukinFlag=2:入金待ち
                            QRDisplayedFlag = responseGetRegisterInfo.Result[0].NyukinFlag == "1"
                        });
                    }
                    else
                    {
                        _dbNyukin.UpdateItem(new NyukinModel
                        {
                            NyukinFlag = responseGetRegisterInfo.Result[0].NyukinFlag,
                            //result.NyukinFlag=1:入金済み,result.NyukinFlag=2:入金待ち
                            QRDisplayedFlag = responseGetRegisterInfo.Result[0].NyukinFlag == "1"
                        });
                    }

                    // Reads back from the database so the bound model matches what was stored, not
                    // the object built above.
                    NyukinModel = _dbNyukin.GetItem();

                    //QR表示フラグに応じて「入金状況及びQRコード」ラベルを非表示とする
                    NyukinLabelDisplay = !NyukinModel.QRDisplayedFlag;
                }
            }
            catch (WebException) { }
            catch (Exception e)
            {
                // A WebException is caught above and ignored without logging, so network errors
                // leave the state as it was. Any other exception is logged and rethrown.
                Logger.SendException(e);
                throw;
            }
        }

        #endregion
    }
}
