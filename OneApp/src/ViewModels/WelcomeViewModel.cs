/*
 * Backs the welcome screen, which shows a brand name and a GetStarted command that opens the login
 * page as a modal. The command turns itself off while the modal push is in progress, so repeated
 * taps cannot push more than one login page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using OneApp.Common;
using OneApp.RestService;
using OneApp.Services;
using OneApp.Views;
using Xamarin.Forms;

namespace OneApp.ViewModels
{
    public class WelcomeViewModel
    {
        UserService userService;
        INavigation navigation;
        PlatformServices platformService;

        public string BrandName { get; set; }
        public ICommand GetStarted { get; private set; }
        bool canExecute = true;
        public WelcomeViewModel(INavigation navigation, UserService userService, PlatformServices platformService)
        {
            this.navigation = navigation;
            this.userService = userService;
            this.platformService = platformService;
            BrandName = "stratustime";
            canExecute = true;
            // The second lambda is the CanExecute check, which reads canExecute.
            GetStarted = new Command(async () => await GetUserStarted(), () => canExecute);
        }


        async Task GetUserStarted()
        {
            try
            {
                // Clearing the flag and calling ChangeCanExecute makes bound controls re-query the
                // command and disable themselves.
                canExecute = false;
                // This cast works because the constructor sets GetStarted to a Command.
                Command commandObj = (Command)GetStarted;
                commandObj.ChangeCanExecute();
                await navigation.PushModalAsync(new Login(userService, platformService));
                // The command is turned back on once the push task completes, with the login page
                // now on top.
                canExecute = true;
                commandObj.ChangeCanExecute();
            }
            catch (Exception ex)
            {
                // Navigation errors are only logged; nothing is shown to the user.
                Logger.AddErrorLog(ex);
            }
        }

    }
}
