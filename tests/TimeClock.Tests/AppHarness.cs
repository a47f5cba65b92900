using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using OneApp.Entities;
using OneApp.Globals;
using OneApp.RestService;
using OneApp.ViewModels;
using OneApp.Views;
using TimeClock.Host;
using TimeClockServer;
using Xamarin.Forms;
using Xunit;

namespace TimeClock.Tests
{
    /// <summary>
    /// The server stand-in on a free 127.0.0.1 port for the whole run; the app points at it
    /// through its base-address setting.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public Store Store { get; } = new Store();
        readonly WebApplication server;

        public ServerFixture()
        {
            server = ServerApp.Build(Array.Empty<string>(), "http://127.0.0.1:0", Store);
            server.Start();
            var address = server.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            Environment.SetEnvironmentVariable("TIMECLOCK_API_BASEURL", address + ServerApp.BasePath);
        }

        public void Dispose()
        {
            server.StopAsync().Wait();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// Starts the app afresh on the host for each test, as a new launch of the phone app.
    /// </summary>
    [Collection("app")]
    public abstract class AppTest
    {
        static App lastApp;
        protected ServerFixture Server { get; }
        protected Employee Employee => Server.Store.Employees[0];
        protected HostPlatformServices Platform { get; private set; }
        protected App App { get; private set; }
        protected Page Current => HostRunner.CurrentPage(App);

        protected AppTest(ServerFixture server)
        {
            Server = server;
        }

        /// <summary>A new launch; signedIn keeps the stored session of the last launch.</summary>
        protected void Launch(bool signedIn = false, bool cookiesAgreed = true)
        {
            Platform = new HostPlatformServices(Path.Combine(Path.GetTempPath(), "timeclock-tests", Guid.NewGuid().ToString("N")));
            if (cookiesAgreed)
            {
                Platform.SetCookieBannerExpiryDate();
            }
            // The last launch's page may still be loading on the client that is about to go.
            if (lastApp != null)
            {
                System.Threading.SpinWait.SpinUntil(() => !(HostRunner.CurrentPage(lastApp)?.BindingContext is BaseViewModel { IsBusy: true }), TimeSpan.FromSeconds(10));
            }
            FormsPlatform.Init();
            RestClient.GetInstance().Dispose();
            RestClient.Initialize(Platform);
            if (!signedIn)
            {
                var connection = DBAccess.GetConnection(Platform);
                DBAccess.InitTables(connection);
                connection.DeleteAll<UserAuth>();
            }
            App = lastApp = HostRunner.StartApp(Platform);
        }

        /// <summary>Signs the test employee in from the welcome page, as the user would.</summary>
        protected async Task<HomeViewModel> SignIn(string password = Store.TestPassword)
        {
            Launch();
            Execute(App.MainPage.BindingContext, "GetStarted");
            await WaitFor(() => Current is Login);
            var login = Current.BindingContext;
            Set(login, "CustomerAlias", Store.TestCustomerAlias);
            Set(login, "LoginID", Store.TestLoginID);
            Set(login, "Password", password);
            Execute(login, "LoginCommand");
            await WaitFor(() => App.MainPage is AppShell || !string.IsNullOrEmpty(((BaseViewModel)login).ErrorText));
            if (!(App.MainPage is AppShell))
            {
                return null;
            }
            return await Home();
        }

        /// <summary>The home page's view model once its data is loaded.</summary>
        protected async Task<HomeViewModel> Home()
        {
            await WaitFor(() => Current.BindingContext is HomeViewModel vm && vm.CurrentShiftHeader != null && !vm.IsBusy);
            return (HomeViewModel)Current.BindingContext;
        }

        protected static void Set(object target, string property, object value)
        {
            target.GetType().GetProperty(property).SetValue(target, value);
        }

        protected static void Execute(object target, string command, object parameter = null)
        {
            ((ICommand)target.GetType().GetProperty(command).GetValue(target)).Execute(parameter);
        }

        protected static async Task WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                await Task.Delay(25);
            }
            Assert.True(condition(), "timed out");
        }
    }
}
