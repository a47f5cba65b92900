using OneApp.Common;
using OneApp.Services;
using OneApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneApp.Views
{
    /// <summary>
    /// First page for a device with no signed-in user; Get Started opens the sign-in page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Welcome : ContentPage
    {
        public Welcome(UserService userService, PlatformServices platformService)
        {
            BindingContext = new WelcomeViewModel(Navigation, userService, platformService);
            InitializeComponent();
        }
    }
}
