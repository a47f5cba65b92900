/*
 * Runs a modal password prompt that reauthenticates the current user. When the password is
 * accepted, it completes the caller's TaskCompletionSource with true, waits 300 ms, then closes
 * the modal. An empty password or a failed reauthentication leaves the task pending and shows
 * ErrorText, so the user can try again.
 */
using OneApp.Common;
using OneApp.RestService;
using OneApp.Services;
using Xamarin.Forms;
using System;
using System.Windows.Input;
using OneApp.Views;
using System.Threading.Tasks;

namespace OneApp.ViewModels
{
    public class PasswordPopUpViewModel : BaseViewModel
    {
        UserService userService;
        INavigation navigation;
        TaskCompletionSource<bool> taskAuthenticate;
        public string Password { get; set; }
        public ICommand VerifyPasswordCommand { get; private set; }

        public PasswordPopUpViewModel(UserService userService, INavigation navigation, TaskCompletionSource<bool> taskCompletionSource)
        {
            this.userService = userService;
            this.navigation = navigation;
            // The caller owns this task and awaits it. This class only ever sets it to true.
            this.taskAuthenticate = taskCompletionSource;
            VerifyPasswordCommand = new Command(async () => await VerifyPassword());
        }
        async Task VerifyPassword()
        {
            IsBusy = true;
            #region HandleException
            try
            {
                // An empty password returns before any service call. The finally block still
                // clears IsBusy.
                if (string.IsNullOrEmpty(Password))
                {
                    ErrorText = Resources.GlobalResource.LoginRequiredFieldsError;
                    return;
                }

                await userService.Reauthenticate(Password);
                // TrySetResult does nothing if the task is already complete, so a repeated success
                // does not throw.
                this.taskAuthenticate.TrySetResult(true);

               // wait for 300 ms instead of Android.OS.Handler().PostDelayed(() => { }, 300 ); shared  
                await Task.Delay(300);
                // Closes the modal only after the result is set and the delay has passed.
                await navigation.PopModalAsync();
            }
            catch (UserException UserEx)
            {
                ErrorText = UserEx.Message;
            }
            catch (Exception ex)
            {
                Logger.AddErrorLog(ex);
                ErrorText = Resources.GlobalResource.Error_Unknown;
            }
            finally
            {
                IsBusy = false;
            }
            #endregion
        }
    }
}
