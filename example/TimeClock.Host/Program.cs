// Host example for the time-clock app. Usage:
//   dotnet run --project example/TimeClock.Host [-- --login ALIAS LOGINID PASSWORD]
// TIMECLOCK_API_BASEURL points the app at its server (the stand-in: stubs/TimeClockServer);
// TIMECLOCK_HOST_DATA is the phone's app data folder (default: a folder under the temp folder).
using System;
using System.IO;
using System.Threading.Tasks;
using OneApp.ViewModels;
using OneApp.Views;
using Xamarin.Forms;

namespace TimeClock.Host
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            var dataDirectory = Environment.GetEnvironmentVariable("TIMECLOCK_HOST_DATA") ?? Path.Combine(Path.GetTempPath(), "timeclock-host");
            var app = HostRunner.StartApp(new HostPlatformServices(dataDirectory));
            await WaitForHome(HostRunner.CurrentPage(app));
            Console.Write(HostRunner.Describe(HostRunner.CurrentPage(app)));

            if (args.Length == 4 && args[0] == "--login")
            {
                // The user agrees to the cookie banner and taps Get Started when those show.
                if (HostRunner.CurrentPage(app) is CookieBanner banner)
                {
                    ((CookieBannerViewModel)banner.BindingContext).AgreeCommand.Execute(null);
                }
                if (app.MainPage is Welcome welcome)
                {
                    ((WelcomeViewModel)welcome.BindingContext).GetStarted.Execute(null);
                    await WaitFor(() => HostRunner.CurrentPage(app) is Login);
                }
                var login = HostRunner.CurrentPage(app);
                Console.Write(HostRunner.Describe(login));
                if (login is Login)
                {
                    var viewModel = login.BindingContext;
                    viewModel.GetType().GetProperty("CustomerAlias").SetValue(viewModel, args[1]);
                    viewModel.GetType().GetProperty("LoginID").SetValue(viewModel, args[2]);
                    viewModel.GetType().GetProperty("Password").SetValue(viewModel, args[3]);
                    ((System.Windows.Input.ICommand)viewModel.GetType().GetProperty("LoginCommand").GetValue(viewModel)).Execute(null);
                    await WaitFor(() => app.MainPage is AppShell || !string.IsNullOrEmpty(((BaseViewModel)viewModel).ErrorText));
                    if (app.MainPage is not AppShell)
                    {
                        Console.WriteLine($"Login failed: {((BaseViewModel)viewModel).ErrorText}");
                        return 1;
                    }
                }
                var home = HostRunner.CurrentPage(app);
                await WaitForHome(home);
                Console.Write(HostRunner.Describe(home));
            }
            return 0;
        }

        /// <summary>On the home page, waits until its data is loaded.</summary>
        static async Task WaitForHome(Page page)
        {
            if (page.BindingContext is HomeViewModel)
            {
                await WaitFor(() => page.BindingContext is HomeViewModel vm && vm.CurrentShiftHeader != null && !vm.IsBusy);
            }
        }

        static async Task WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                await Task.Delay(50);
            }
        }
    }
}
