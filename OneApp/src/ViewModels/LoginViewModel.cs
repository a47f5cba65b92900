/*
 * Backs the login screen. LoginCommand runs LoginUser, which requires all three fields and begins
 * a transaction log. It then awaits the login call and, on success, makes a new AppShell the app's
 * main page, passing it the services and the transaction logger. Failures set ErrorText instead of
 * throwing, and IsBusy stays true for the whole attempt.
 */
using OneApp.RestService;
using OneApp.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using OneApp.Common;
using OneApp.Repositories;
using OneApp.Views;

namespace OneApp.ViewModels
{
    class LoginViewModel : BaseViewModel
    {
        UserService userService;
        PlatformServices platformService;
        public string CustomerAlias { get; set; }
        public string LoginID { get; set; }
        public string Password { get; set; }
        public ICommand LoginCommand { get; private set; }

        public LoginViewModel(UserService userService, PlatformServices platformService)
        {
            this.userService = userService;
            this.platformService = platformService;
            // The async lambda awaits LoginUser, which catches its own exceptions so none escape
            // the command.
            LoginCommand = new Command(async () => await LoginUser());
        }

        async Task LoginUser()
        {
            IsBusy = true;
            #region HandleException
            try
            {
                // If any field is empty, the method returns before any network call, and the
                // finally block still clears IsBusy.
                if (string.IsNullOrEmpty(CustomerAlias) || string.IsNullOrEmpty(LoginID) || string.IsNullOrEmpty(Password))
                {
                    ErrorText = Resources.GlobalResource.LoginRequiredFieldsError;
                    return;
                }

                // The logger begins before the login call and is passed to AppShell while still
                // running.
                TransactionLogger transactionLogger = TransactionLogger.CreateInstance();
                transactionLogger.Begin("OneToOneMobileAppLogin");

                await userService.Login(CustomerAlias, LoginID, Password);
                EmployeeHomeService employeeHomeService = new EmployeeHomeService(new EmployeeHomeRepository(
                    RestClient.GetInstance()));
                // Setting MainPage replaces the root page, so the login screen is gone from
                // navigation after a successful login.
                Application.Current.MainPage = new AppShell(userService, employeeHomeService, platformService, true, transactionLogger);

            }
            catch (UserException UserEx)
            {
                // UserException text is shown as it stands. Any other exception is logged and the
                // user sees a generic message.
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
