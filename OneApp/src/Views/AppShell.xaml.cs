/*
 * Builds the app's Shell with one Home page and a Logout menu entry. The constructor stores the
 * services it is given, then builds the items. The Home page is created once, over new punch and
 * labor-level services that share the RestClient instance, and the shell takes on its binding
 * context. Logout asks for confirmation, opens the Logout page modally on yes, and logs the answer
 * either way.
 */
using Microsoft.AppCenter.Analytics;
using OneApp.Common;
using OneApp.Repositories;
using OneApp.Resources;
using OneApp.RestService;
using OneApp.Services;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppShell : Shell
    {
        private bool isFirstTimeRegistration;
        private UserService userService;
        private EmployeeHomeService employeeHomeService;
        private PlatformServices platformService;
        private INavigation navigation;
        private TransactionLogger transactionLogger;
        public AppShell(UserService userService, EmployeeHomeService empHomeService, PlatformServices platformService, bool isFirstTimeRegistration = false, TransactionLogger transactionLogger = null)
        {
            this.isFirstTimeRegistration = isFirstTimeRegistration;
            this.userService = userService;
            this.employeeHomeService = empHomeService;
            this.platformService = platformService;
            // Keeps the shell's own Navigation so the logout command can push the Logout page
            // modally through it.
            this.navigation = Navigation;
            this.transactionLogger = transactionLogger;

            InitializeComponent();
            // Items are added only after the XAML is loaded by InitializeComponent.
            CreateShellItems();
        }

        //Creates Shell Items(Home, Logout)
        void CreateShellItems()
        {
            var punchService = new PunchService(new PunchRepository(RestClient.GetInstance()));
            var laborLevelService = new LaborLevelService(new LaborLevelRepository(RestClient.GetInstance()));

            // The page is built eagerly, and the DataTemplate below returns this same instance
            // rather than a new page.
            var homePage = new Home(userService, employeeHomeService, platformService, punchService, laborLevelService, isFirstTimeRegistration, transactionLogger);
            // Bindings in the shell resolve against the same object as the Home page.
            this.BindingContext = homePage.BindingContext;

            Items.Add(new ShellContent
            {
                Title = "Home",
                AutomationId = "lblHome",
                FlyoutIcon = "\uF015", //This is used to display Icon @Flyout header
                ContentTemplate = new DataTemplate(() => homePage)
            });

            Items.Add(new MenuItem() { Text = "Logout", AutomationId = "lblLogOut", Command = LogOutCommand });
        }

        /// <summary>
        /// The property creates a new Command on each read, but it is read only once, in
        /// CreateShellItems.
        /// </summary>
        ICommand LogOutCommand => new Command(async () =>
        {
            try
            {
                var result = await DisplayAlert(GlobalResource.LogoutText, GlobalResource.ConfirmLogoutText, GlobalResource.LogoutBtn, GlobalResource.CancelButton);
                if (result)
                {
                    // The flyout is closed before the modal page is pushed over it.
                    Shell.Current.FlyoutIsPresented = false;
                    await navigation.PushModalAsync(new Logout(userService, platformService, navigation));

                    // Log Transaction when user taps on UnRegister
                    var properties = new Dictionary<string, string>
                    {
                        { "Result", "Yes" }
                    };

                    Logger.TrackEvent("UA:UnRegister", properties);
                }
                else
                {
                    // Log Transaction when user taps on UnRegister
                    var properties = new Dictionary<string, string>
                    {
                        { "Result", "No" }
                    };

                    // A cancel is logged under the same event name with Result "No".
                    Logger.TrackEvent("UA:UnRegister", properties);
                }
            }
            catch (UserException ex)
            {
                // A UserException's message is shown to the user as is. Any other exception is
                // logged and gets a generic message instead.
                await platformService.PlatformAlertAsync(GlobalResource.Error_Text, ex.Message, GlobalResource.OK);
            }
            catch (Exception e)
            {
                Logger.AddErrorLog(e);
                await platformService.PlatformAlertAsync(GlobalResource.Error_Text, GlobalResource.Error_Unknown, GlobalResource.OK);
            }
        });
    }
}
