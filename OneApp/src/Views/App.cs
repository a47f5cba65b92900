using System;
using System.Threading.Tasks;
using OneApp.Common;
using OneApp.Globals;
using OneApp.Repositories;
using OneApp.RestService;
using OneApp.Services;
using OneApp.ViewModels;
using Xamarin.Forms;

namespace OneApp.Views
{
    /// <summary>
    /// The time-clock application: sets up logging, the REST client, the local database and the
    /// services, then shows the shell for a signed-in device or the welcome page otherwise.
    /// </summary>
    public class App : Application
    {
        private PlatformServices platformService;

        /// <summary>
        /// Raised when the app comes back to the foreground; the home page reloads on it.
        /// </summary>
        public event Func<Task> OnResumeEvent;

        public App() : this(new PlatformServices())
        {
        }

        public App(PlatformServices platformService)
        {
            this.platformService = platformService;
            SetResources();

            Logger.Initialize(Device.RuntimePlatform.ToLowerInvariant());
            RestClient.Initialize(platformService);
            var restClient = RestClient.GetInstance();
            TransactionLogger.SetRestClient(restClient);

            var connection = DBAccess.GetConnection(platformService);
            DBAccess.InitTables(connection);
            var userRepository = new UserRepository(connection, restClient);
            var userService = new UserService(platformService, userRepository);
            restClient.SetAuthClient(new AuthClient(userService));

            if (userService.IsUserRegistered())
            {
                restClient.SetAuthorizationHeader(userRepository);
                MainPage = new AppShell(userService, new EmployeeHomeService(new EmployeeHomeRepository(restClient)), platformService);
            }
            else
            {
                MainPage = new Welcome(userService, platformService);
            }
        }

        protected override async void OnStart()
        {
            if (platformService.IsCookieBannerExpired())
            {
                await MainPage.Navigation.PushModalAsync(new CookieBanner(new CookieBannerViewModel(platformService, MainPage.Navigation)));
            }
        }

        protected override async void OnResume()
        {
            var onResume = OnResumeEvent;
            if (onResume != null)
            {
                await onResume();
            }
        }

        /// <summary>
        /// Colours, font and styles the pages read as static resources.
        /// </summary>
        void SetResources()
        {
            var errorLabel = new Style(typeof(Label));
            errorLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Red });
            var secondaryButton = new Style(typeof(Button));
            secondaryButton.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
            secondaryButton.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.FromHex("#0369B1") });

            Resources = new ResourceDictionary
            {
                { "PrimaryHeaderBackgroundColor", Color.FromHex("#0369B1") },
                { "FontAwesomeSolid", "FontAwesomeSolid" },
                { "ErrorLabel", errorLabel },
                { "SecondaryButton", secondaryButton }
            };
        }
    }
}
