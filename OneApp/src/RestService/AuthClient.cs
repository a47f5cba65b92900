/*
 * Handles two session outcomes in the Xamarin.Forms UI. Reauthenticate shows a modal password
 * popup whose message is picked from the server's errors. RevokeMobileAccess wipes stored user
 * data, shows the login screen and then alerts the user.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Common;
using OneApp.Interfaces.Platform;
using OneApp.Interfaces.Repository;
using OneApp.Resources;
using OneApp.Services;
using OneApp.ViewModels;
using OneApp.Views;
using Xamarin.Forms;

namespace OneApp.RestService
{
    public class AuthClient: IAuthClient
    {
        #region Variables and Constructor
        UserService userService;

        public AuthClient(UserService userService)
        {
            this.userService = userService;
        }
        #endregion

        public async Task Reauthenticate(TaskCompletionSource<bool> taskCompletionSource, List<ErrorMessage> errorMessages)
        {
            var navigation = Application.Current.MainPage.Navigation;
            var errorMessage = string.Empty;
            // With a null list, or no password-expired code in it, the popup gets an empty
            // message; only the first match is used.
            if (errorMessages != null)
            {
                foreach(var message in errorMessages)
                {
                    if(message.Code == "MobileApp_Session_PasswordExpired")
                    {
                        errorMessage = message.Message;
                        break;
                    }
                }
            }
            // This Task ends once the modal is pushed; the TaskCompletionSource is only handed to
            // the view model and is not completed here.
            var vm = new PasswordPopUpViewModel(userService, navigation, taskCompletionSource);
            await navigation.PushModalAsync(new PasswordPopUp(vm, errorMessage));
        }

        public async Task RevokeMobileAccess(PlatformServices platformServices)
        {
            // If deletion throws, MainPage is not replaced and no alert appears.
            userService.DeleteUserDataFromMobile();
            var loginScreen = new Login(userService, platformServices);
            Application.Current.MainPage = loginScreen;
            await platformServices.PlatformAlertAsync(GlobalResource.Error_Text, GlobalResource.Error_AccessRevoked, GlobalResource.OK);
        }
    }
}
