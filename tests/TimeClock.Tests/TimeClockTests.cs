using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Models;
using OneApp.Resources;
using OneApp.ViewModels;
using OneApp.Views;
using TimeClock.Host;
using TimeClockServer;
using Xamarin.Forms;
using Xunit;

namespace TimeClock.Tests
{
    public class TimeClockTests : AppTest
    {
        public TimeClockTests(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public async Task Login_reaches_home_and_a_wrong_password_is_refused()
        {
            Assert.Null(await SignIn("wrong"));
            Assert.Equal("Invalid customer alias, login ID or password.", ((BaseViewModel)Current.BindingContext).ErrorText);
            Assert.IsType<Welcome>(App.MainPage);

            var home = await SignIn();
            Assert.Equal("Test Employee", home.EmployeeFullName);
            Assert.Equal(GlobalResource.CurrentStatus_ClockOut, home.CurrentShiftHeader);
            await WaitFor(() => Server.Store.TransactionLogs.Any(l => l.StartsWith("TransactionType=OneToOneMobileAppLogin")));

            // A new launch with the stored session opens the shell directly.
            Launch(signedIn: true);
            Assert.Equal("Test Employee", (await Home()).EmployeeFullName);
        }

        [Fact]
        public async Task Each_punch_kind_is_sent_and_moves_the_status_board()
        {
            Employee.Punches.Clear();
            var home = await SignIn();
            Assert.True(home.ClockInAvailable);

            // Clock In prompts for labor levels: the defaults are saved as they are.
            Execute(home, "ClockInCommand", "2");
            await WaitFor(() => Current is LLDetailsModalPage);
            Execute(Current.BindingContext, "SaveCommand");
            await WaitFor(() => home.WorkStatus == StatusBoardModel.StatusTypes.Working && !home.IsBusy);
            Assert.Equal(new[] { 101, 201 }, Employee.Punches.Last().LLDetailIDs);
            Assert.Equal(10, Employee.Punches.Last().Accuracy);
            Assert.Equal("CSH - Cashier", home.CurrentPunchLLName.Split(" / ")[1]);

            foreach (var (command, parameter, status) in new[] {
                ("StartMealCommand", "4", StatusBoardModel.StatusTypes.AtLunch), ("EndMealCommand", "5", StatusBoardModel.StatusTypes.Working),
                ("StartBreakCommand", "6", StatusBoardModel.StatusTypes.OnBreak), ("EndBreakCommand", "7", StatusBoardModel.StatusTypes.Working),
                ("ClockOutCommand", "3", StatusBoardModel.StatusTypes.Out) })
            {
                Execute(home, command, parameter);
                await WaitFor(() => home.WorkStatus == status && !home.IsBusy);
            }
            Assert.Equal(new[] { TransactionType.ClockIn, TransactionType.StartLunch, TransactionType.EndLunch, TransactionType.StartBreak, TransactionType.EndBreak, TransactionType.ClockOut },
                Employee.Punches.Select(p => p.Type));
            Assert.True(home.ClockInAvailable && !home.ClockOutAvailable && !home.TransferAvailable);

            // A punch the server refuses is shown to the user and changes nothing.
            Execute(home, "EndMealCommand", "5");
            await WaitFor(() => FormsPlatform.Alerts.LastOrDefault()?.EndsWith("EndLunch is not allowed now.") == true);
            Assert.Equal(6, Employee.Punches.Count);
        }

        [Fact]
        public async Task Transfer_picks_labor_levels_narrowed_by_the_level_above()
        {
            Employee.Punches.Clear();
            Employee.Punches.Add(new Punch { Type = TransactionType.ClockIn, UtcTime = System.DateTime.UtcNow, LLDetailIDs = { 101, 201 } });
            var home = await SignIn();
            Assert.True(home.TransferAvailable);

            Execute(home, "TransferCommand", "8");
            await WaitFor(() => Current is LLDetailsModalPage);
            var details = (LLDetailsViewModel)Current.BindingContext;

            await Pick(details.LLDetailItems[0], "SRV - Service", 2);
            await Pick(details.LLDetailItems[1], "REP - Repair", 1);
            Execute(details, "SaveCommand");
            await WaitFor(() => Employee.Punches.Count == 2 && !home.IsBusy);

            Assert.Equal(TransactionType.Transfer, Employee.Punches.Last().Type);
            Assert.Equal(new[] { 102, 203 }, Employee.Punches.Last().LLDetailIDs);
            await WaitFor(() => home.CurrentPunchLLName == "SRV - Service / REP - Repair");
        }

        async Task Pick(LLDetailsViewModel.LLDetailItem item, string name, int choices)
        {
            item.ItemTapCommand.Execute(null);
            await WaitFor(() => Current is LLDetailSelectModalPage);
            var select = (LLDetailSelectViewModal)Current.BindingContext;
            Assert.Equal(choices, select.FilteredLLDetails.Count);
            select.SelectedEmployeeLaborLevelDetail = select.FilteredLLDetails.Single(d => d.LLDetailDisplayName == name);
            Execute(select, "ItemTappedCommand");
            await WaitFor(() => item.Details == name);
        }

        [Fact]
        public async Task An_expired_session_is_renewed_and_else_the_password_is_asked_again()
        {
            var home = await SignIn();
            var sessionsBefore = Server.Store.SessionCount(Employee);

            // Access token expired: renewed with the refresh token, the request goes through.
            Server.Store.ExpireTokens();
            Employee.FullName = "Renewed Employee";
            await home.ReloadHomePageDataAsync();
            Assert.Equal("Renewed Employee", home.EmployeeFullName);

            // Refresh token expired too: the password pop-up asks again, then the request goes on.
            Server.Store.ExpireTokens(refreshTokensToo: true);
            Employee.FullName = "Test Employee";
            var reload = home.ReloadHomePageDataAsync();
            await WaitFor(() => Current is PasswordPopUp);
            var popUp = (PasswordPopUpViewModel)Current.BindingContext;
            popUp.Password = Store.TestPassword;
            Execute(popUp, "VerifyPasswordCommand");
            await reload;
            Assert.Equal("Test Employee", home.EmployeeFullName);
            Assert.Equal(sessionsBefore, Server.Store.SessionCount(Employee));
        }

        [Fact]
        public async Task A_renewed_token_the_server_still_refuses_ends_in_an_error_not_endless_retries()
        {
            var home = await SignIn();
            // Every renewed access token is already expired, so the server keeps answering 401.
            Server.Store.AccessTokenLifetime = TimeSpan.Zero;
            try
            {
                Server.Store.ExpireTokens();
                var reload = home.ReloadHomePageDataAsync();
                Assert.Same(reload, await Task.WhenAny(reload, Task.Delay(TimeSpan.FromSeconds(30))));
                Assert.EndsWith(GlobalResource.Error_TryAgain, FormsPlatform.Alerts.Last());
            }
            finally
            {
                Server.Store.AccessTokenLifetime = TimeSpan.FromMinutes(15);
            }
        }

        [Fact]
        public async Task Logout_ends_the_session_and_returns_to_sign_in()
        {
            await SignIn();
            var sessions = Server.Store.SessionCount(Employee);
            var shell = (AppShell)App.MainPage;
            var logout = shell.Items.Select(i => i.GetType().GetProperty("MenuItem")?.GetValue(i)).OfType<MenuItem>().Single();
            logout.Command.Execute(null);

            await WaitFor(() => App.MainPage is Login);
            Assert.Equal(sessions - 1, Server.Store.SessionCount(Employee));
            Assert.Equal(GlobalResource.LogoutSuccess, ToastMessage.LastMessage);
            Launch(signedIn: true);
            Assert.IsType<Welcome>(App.MainPage);
        }

        [Fact]
        public void Cookie_banner_shows_until_agreed_then_stays_away_six_months()
        {
            Launch(cookiesAgreed: false);
            Assert.IsType<CookieBanner>(Current);
            Assert.True(Platform.IsCookieBannerExpired());

            Execute(Current.BindingContext, "AgreeCommand");
            Assert.IsType<Welcome>(Current);
            Assert.False(Platform.IsCookieBannerExpired());
        }

        [Fact]
        public async Task The_banner_privacy_link_reaches_the_phone_browser_and_the_app_goes_on()
        {
            Launch(cookiesAgreed: false);
            var link = Descendants(Current).OfType<Label>()
                .SelectMany(label => label.FormattedText?.Spans ?? Enumerable.Empty<Span>()).OfType<OneApp.ResuableElements.HyperlinkSpan>().Single();
            var output = new System.IO.StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                ((TapGestureRecognizer)link.GestureRecognizers[0]).Command.Execute(null);
                await WaitFor(() => output.ToString().Contains(link.Url));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.IsType<CookieBanner>(Current);
        }

        static IEnumerable<Element> Descendants(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants));
    }
}
