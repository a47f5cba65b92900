/*
 * Login page that binds a view model built from the user and platform services, and logs a
 * tracking event each time the page appears.
 */
using OneApp.Common;
using OneApp.Services;
using OneApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
        public Login(UserService userService, PlatformServices platformService)
        {
            // Set before InitializeComponent so bindings created while the XAML loads already have
            // the view model as their source.
            BindingContext = new LoginViewModel(userService, platformService);
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Logger.TrackEvent("P:Login");
        }
    }
}
