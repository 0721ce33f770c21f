/*
 * Chooses the first page at startup and holds app-wide settings and session values in static
 * fields. The constructor creates the public client application from ClientID and then reads the
 * stored user through UserDao. With no stored user it opens the login page. Otherwise it copies
 * the saved access token and registration ID into the static fields and opens the Windows or
 * general main page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SQLite;
using ALLATIX.PelsaRix.Views;
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.ViewModels;
using Microsoft.Identity.Client;
using ALLATIX.PelsaRix.Daos;

namespace ALLATIX.PelsaRix
{
    public partial class App : Application
    {
        
        /// <summary>
        /// Set in the constructor so code without a reference can reach the running App instance.
        /// </summary>
        public static App current;

        public static string AuthToken = string.Empty;
        public static string RegistersID = string.Empty;
        public static PublicClientApplication PCA = null;
        public static string ClientID = "YOUR_CLIENT_ID";
        // The event's API and Microsoft Graph's profile endpoint; the platform part may point them
        // elsewhere before App is created.
        public static string ApiUrl = "https://api.event-service.example/Api.asmx/TechSummit2016";
        public static string GraphUrl = "https://graph.microsoft.com/v1.0/me";
        public static string[] Scopes = { "User.Read" };
        public static string Username = string.Empty;
        private readonly UserDao _db = new UserDao();
        public App()
        {
            current = this;

            InitializeComponent();

            // Created on every launch, whether or not a user is stored, using ClientID as it
            // stands when the constructor runs.
            PCA = new PublicClientApplication(ClientID);

            UserModel user = _db.GetItem();

            // A null result means no saved user, so the session fields keep their empty defaults.
            if (user == null)
            {
                MainPage = new UserLogin();
            }
            else
            {
                AuthToken = user.AccessToken;
                RegistersID = user.RegistersID;

                // Windows gets its own main page type, and every other platform uses MainPage.
                if (Device.OS == TargetPlatform.Windows)
                {
                    MainPage = new MainPage_Windows();
                }
                else
                {
                    MainPage = new MainPage();
                }
                
            }    
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
