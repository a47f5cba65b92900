/*
 * Builds the app's single navigation stack at startup and reports foreground and background
 * changes. The constructor resolves its services through ServiceHelper and chooses the root page:
 * a signed-in user with products gets a control page sized for tablet or phone, an account with no
 * products gets a product picker, and anyone else gets a welcome page. It stores that page in the
 * static NavigationPage. CreateWindow later hands that same instance to the window, so the
 * constructor must run first. The China terms check runs in the background and pushes onto that
 * stack once it exists.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using OneApp.Application.Services;
using OneApp.Controls.Platforms.Android;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Managers;
using OneApp.Pages;
using OneApp.Pages.Auth;
using OneApp.Pages.ChinaSpecific;
using OneApp.Pages.ProductControl;
using OneApp.Pages.Products.Selector;
using OneApp.Platforms.Android;
using OneApp.Utilities.App;
using OneApp.Utilities.Threading;

namespace OneApp
{
	public class App : Microsoft.Maui.Controls.Application
	{
		/// <summary>
		/// Assigned only in the constructor. CreateWindow and the China terms check both read it,
		/// so it is set once App has been constructed.
		/// </summary>
		public static RalvinexNavigationPage NavigationPage { get; private set; } = null!;

        private ApplicationStateHandler? _applicationStateHandler;

		public App()
		{
			UserAppTheme = AppTheme.Light;
			// Captures the context current on the constructing thread, before any page or service
			// below is created.
			UiContext.Initialize(SynchronizationContext.Current);

			AndroidWindowProperties.SetWindowProperties();
            IAuthenticationManager authenticationManager = ServiceHelper.GetService<IAuthenticationManager>();
            Core.Interfaces.Managers.IAccountManager accountManager = ServiceHelper.GetService<Core.Interfaces.Managers.IAccountManager>();
            IStartFlowManager startFlowMan = ServiceHelper.GetService<IStartFlowManager>();
            IRegionalCapabilityService regionalCapabilityService = ServiceHelper.GetService<IRegionalCapabilityService>();
            IStorageService storageService = ServiceHelper.GetService<IStorageService>();

            if (authenticationManager.IsAutomaticallySignedInOnApplicationStart())
            {
                // The start-up task is created here and handed off without awaiting, so page
                // selection goes on while it runs.
                BackgroundTask.RunNonBlocking(startFlowMan.StartUpInControlPageAsync());
                OverlayView.Instance.OverlayViewModel.SetContentSize(true, true, true, false);
                BasePage page = DeviceInfo.Idiom == DeviceIdiom.Tablet ? ServiceHelper.GetService<ProductControlTabletPage>() :
                                                                         ServiceHelper.GetService<ProductControlPage>();
                page.SetParameters(null);

                // An account with no products replaces the control page already chosen, so the
                // user is sent to add one first.
                if (!accountManager.GetProducts().Any())
                {
                    page = ServiceHelper.GetService<AddProductSelectNewProductPage>();
                    page.SetParameters(null);
                }
                NavigationPage = new RalvinexNavigationPage(page);
            }
            else
            {
                WelcomePage page = ServiceHelper.GetService<WelcomePage>();
                page.SetParameters(null);
                NavigationPage = new RalvinexNavigationPage(page);
                // Runs after NavigationPage is set, because the check pushes the terms page onto
                // it.
                BackgroundTask.RunNonBlocking(CheckIfUserInChinaAndNavigateAsync(startFlowMan, regionalCapabilityService, storageService));
            }

            // Created last and marked Active right away; OnResume and OnSleep then switch it
            // between Active and Background.
            _applicationStateHandler = new ApplicationStateHandler();
            _applicationStateHandler.SetApplicationState(ApplicationState.Active);

            Unfinished.MAUITransition.TODO("Add syrotec specific pages");
		}

        public async Task CheckIfUserInChinaAndNavigateAsync(IStartFlowManager startFlowManager, IRegionalCapabilityService regionalCapabilityService,
            IStorageService storageService)
        {
            if (!startFlowManager.CheckIfShowChinaTerms())
            {
                return;
            }

            storageService.SavePreference("UserIsInChinaStorageKey", true);

            var page = ServiceHelper.GetService<AcceptTermsAndConditionsForChinaPage>();
            page.SetParameters(null);
            await NavigationPage.PushAsync(page, false);
        }

		protected override Microsoft.Maui.Controls.Window CreateWindow(IActivationState? activationState)
		{
			var window = new AndroidWindow();
			window.Page = NavigationPage;

            CommunityToolkit.Maui.Core.Platform.StatusBar.SetStyle(CommunityToolkit.Maui.Core.StatusBarStyle.DarkContent);

            return window;
		}

		protected override void OnResume()
		{
			base.OnResume();

			_applicationStateHandler?.SetApplicationState(ApplicationState.Active);
		}

		protected override void OnSleep()
		{
			base.OnSleep();

			_applicationStateHandler?.SetApplicationState(ApplicationState.Background);
		}
	}
}
