using System.Windows.Input;
using OneApp.Interfaces.Platform;
using Xamarin.Forms;

namespace OneApp.ViewModels
{
    /// <summary>
    /// Backs the cookie banner: agreeing keeps it hidden for six months and closes it.
    /// </summary>
    public class CookieBannerViewModel
    {
        IPlatformServices platformService;
        INavigation navigation;
        public ICommand AgreeCommand { get; private set; }

        public CookieBannerViewModel(IPlatformServices platformService, INavigation navigation)
        {
            this.platformService = platformService;
            this.navigation = navigation;
            AgreeCommand = new Command(async () =>
            {
                this.platformService.SetCookieBannerExpiryDate();
                await this.navigation.PopModalAsync();
            });
        }
    }
}
