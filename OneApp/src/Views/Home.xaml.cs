/*
 * A Xamarin.Forms home page binds to a HomeViewModel built from the injected services, reloads its
 * data each time it appears, and marks the punch control that the view model reports as next. On
 * appearing it subscribes to the view model's HighlightNextLogicalPunch event (and, on iOS, to the
 * app's resume event), and on disappearing it unsubscribes from both, so these handlers run only
 * while the page is shown. The first appearance also ends the passed transaction logger for
 * registration and starts location permission handling. Highlighting resets every punch icon, maps
 * the punch type to a layout and icon pair, then shades that icon and scrolls to it.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using OneApp.Common;
using OneApp.Models;
using OneApp.Services;
using OneApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home : ContentPage
    {
        private bool isRegistration;
        private HomeViewModel viewModel;
        /// <summary>
        /// Guards the one-time work in OnAppearing; it is set only after that work has finished,
        /// not when it starts.
        /// </summary>
        private volatile bool isAppearedOnce;
        /// <summary>
        /// Set on each appearance so that the first highlight after it waits two seconds; cleared
        /// after that wait or when the page disappears.
        /// </summary>
        private volatile bool delayNextPunchHighlight;
        /// <summary>
        /// Holds the target picked by SetNextTransactionControlType, which the highlight handler
        /// reads immediately afterwards.
        /// </summary>
        private FlexLayout nxtLogicalPunchFlexLayout;
        private FFImageLoading.Svg.Forms.SvgCachedImage nxtLogicalPunchSvgCachedImage;
        private TransactionLogger transactionLogger;

        public Home(UserService userService, EmployeeHomeService empHomeService, PlatformServices platformService, PunchService punchService, LaborLevelService laborLevelService, bool isRegistration = false, TransactionLogger transactionLogger = null) : base()
        {
            this.isRegistration = isRegistration;
            this.transactionLogger = transactionLogger;
            // BindingContext is assigned before InitializeComponent, so XAML bindings resolve
            // against this view model as the page loads.
            this.viewModel = new HomeViewModel(userService, empHomeService, platformService, punchService, laborLevelService, Navigation);
            this.BindingContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Runs on iOS resume and performs the same data reload as OnAppearing.
        /// </summary>
        public async Task Handle_OnResume()
        {
            await this.viewModel.ReloadHomePageDataAsync();
        }

        protected override async void OnAppearing()
        {
            // If iOS device then handle the widget._onResume 
            if (Device.RuntimePlatform == Device.iOS)
            {
                (Application.Current as App).OnResumeEvent += Handle_OnResume;
            }
            base.OnAppearing();

            Logger.TrackEvent("P:Home");
            // Set before subscribing and reloading, so a highlight raised during the reload below
            // gets the delay.
            this.delayNextPunchHighlight = true;
            this.viewModel.HighlightNextLogicalPunch += ViewModel_HighlightNextLogicalPunch;
            await this.viewModel.ReloadHomePageDataAsync();

            // isRegistration is fixed for this page instance, so the transaction end runs at most
            // once per instance.
            if (!this.isAppearedOnce)
            {
                if (this.isRegistration)
                {
                    // End the transaction change (WRKFORC-118338).
                    if (this.transactionLogger != null)
                    {
                        await this.transactionLogger.End(string.Empty);
                    }
                }
                await this.viewModel.InitiateLocationPermission(this.isRegistration);
                this.isAppearedOnce = true;
            }
        }

        protected override void OnDisappearing()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                (Application.Current as App).OnResumeEvent -= Handle_OnResume;
            }

            base.OnDisappearing();
            // Cleared so a highlight raised while the page is hidden is not delayed.
            this.delayNextPunchHighlight = false;
            this.viewModel.HighlightNextLogicalPunch -= ViewModel_HighlightNextLogicalPunch;
        }

        /// <summary>
        /// To highlight the next punch control
        /// </summary>
        private async Task ViewModel_HighlightNextLogicalPunch(PunchRequestModel.TransactionTypes nextLogicalPunch)
        {
            try
            {
                this.ResetPunchControlBackgroundColor();
                this.SetNextTransactionControlType(nextLogicalPunch);

                // Only the first highlight after appearing waits: for example, the reload raises
                // ClockOut, which is shaded after two seconds, while a later StartBreak event is
                // shaded at once.
                if (this.delayNextPunchHighlight)
                {
                    await Task.Delay(2000);
                    this.delayNextPunchHighlight = false;
                }

                this.nxtLogicalPunchSvgCachedImage.BackgroundColor = Color.LightGray;
                // ClockOut and EndBreak scroll their layout to the end of the visible area; every
                // other type scrolls to the start.
                await this.scrollPunch.ScrollToAsync(this.nxtLogicalPunchFlexLayout, (nextLogicalPunch == PunchRequestModel.TransactionTypes.ClockOut || nextLogicalPunch == PunchRequestModel.TransactionTypes.EndBreak) ? ScrollToPosition.End : ScrollToPosition.Start, true);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failure can leave all icons reset with
                // none shaded.
                Logger.AddErrorLog(ex);
            }
        }

        /// <summary>
        /// To reset the punch widget control background color
        /// </summary>
        private void ResetPunchControlBackgroundColor()
        {
            // The chained assignment sets all seven icons back to Color.Default, so at most one
            // stays shaded after the handler.
            this.svgClockIn.BackgroundColor =
            this.svgClockOut.BackgroundColor =
            this.svgStartMeal.BackgroundColor =
            this.svgEndMeal.BackgroundColor =
            this.svgStartBreak.BackgroundColor =
            this.svgEndBreak.BackgroundColor =
            this.svgTransfer.BackgroundColor = Color.Default;
        }

        /// <summary>
        /// To set the next transaction widget type.
        /// </summary>
        private void SetNextTransactionControlType(PunchRequestModel.TransactionTypes punchType)
        {
            switch (punchType)
            {
                case PunchRequestModel.TransactionTypes.ClockOut:
                    this.nxtLogicalPunchFlexLayout = this.flxClockOut;
                    this.nxtLogicalPunchSvgCachedImage = this.svgClockOut;
                    break;
                case PunchRequestModel.TransactionTypes.StartLunch:
                    this.nxtLogicalPunchFlexLayout = this.flxStartMeal;
                    this.nxtLogicalPunchSvgCachedImage = this.svgStartMeal;
                    break;
                case PunchRequestModel.TransactionTypes.EndLunch:
                    this.nxtLogicalPunchFlexLayout = this.flxEndMeal;
                    this.nxtLogicalPunchSvgCachedImage = this.svgEndMeal;
                    break;
                case PunchRequestModel.TransactionTypes.StartBreak:
                    this.nxtLogicalPunchFlexLayout = this.flxStartBreak;
                    this.nxtLogicalPunchSvgCachedImage = this.svgStartBreak;
                    break;
                case PunchRequestModel.TransactionTypes.EndBreak:
                    this.nxtLogicalPunchFlexLayout = this.flxEndBreak;
                    this.nxtLogicalPunchSvgCachedImage = this.svgEndBreak;
                    break;
                case PunchRequestModel.TransactionTypes.Transfer:
                    this.nxtLogicalPunchFlexLayout = this.flxTransfer;
                    this.nxtLogicalPunchSvgCachedImage = this.svgTransfer;
                    break;
                // Covers ClockIn and any other type not listed above, which all fall back to the
                // clock-in control.
                default:
                    this.nxtLogicalPunchFlexLayout = this.flxClockIn;
                    this.nxtLogicalPunchSvgCachedImage = this.svgClockIn;
                    break;
            }
        }
    }
}
