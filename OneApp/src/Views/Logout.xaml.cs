using System;
using System.Threading.Tasks;
using OneApp.Common;
using OneApp.Resources;
using OneApp.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneApp.Views
{
    /// <summary>
    /// Shown over the shell while the device is signed out; on success the sign-in page replaces
    /// the shell, on failure the error is shown and the page closes.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Logout : ContentPage
    {
        private UserService userService;
        private PlatformServices platformService;
        private INavigation navigation;

        public Logout(UserService userService, PlatformServices platformService, INavigation navigation)
        {
            this.userService = userService;
            this.platformService = platformService;
            this.navigation = navigation;
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await LogoutUser();
        }

        public async Task LogoutUser()
        {
            try
            {
                await userService.Logout();
                Application.Current.MainPage = new Login(userService, platformService);
                platformService.ShowMessage(GlobalResource.LogoutSuccess);
            }
            catch (UserException ex)
            {
                await platformService.PlatformAlertAsync(GlobalResource.Error_Text, ex.Message, GlobalResource.OK);
                await navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
                Logger.AddErrorLog(ex);
                await platformService.PlatformAlertAsync(GlobalResource.Error_Text, GlobalResource.Error_Unknown, GlobalResource.OK);
                await navigation.PopModalAsync();
            }
        }
    }
}
