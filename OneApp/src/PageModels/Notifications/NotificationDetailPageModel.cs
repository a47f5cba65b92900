/*
 * Shows one personalized feed item passed in as JSON in the navigation parameters: its header,
 * image and message, a hero button and an optional secondary button, plus a delete action in the
 * navigation bar. The buttons are created empty in the constructor and receive their texts once
 * the item is deserialized. Pressing a button runs an action chosen by the item's primary or
 * secondary type: opening a tracked URL, opening an FAQ page, or stopping the page loader.
 * Deleting asks the notification manager to remove the item and navigates back on success.
 */
using CommunityToolkit.Mvvm.Messaging;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Common;
using OneApp.Core.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Ecom;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Messaging;
using OneApp.Utilities;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Messaging;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Strings;
using System.Text.Json;

namespace OneApp.PageModels.Notifications
{
    public class NotificationDetailPageModel : ImageTextArchetypeViewModel
    {
        /// <summary>
        /// Navigation parameter key whose value is the feed item serialized as JSON.
        /// </summary>
        public const string ParamNotificationItemKey = "ParamNotificationItemKey";
        public const string ParamIsCartOperation = "ParamIsCartOperation";
        public const int TimerDelayInMs = 500;
        private const int MaxTitleCharacters = 22;

        private static readonly Logging.ILogger _logger = Logging.LoggerFactory.CreateLogger(nameof(NotificationDetailPageModel));

        private readonly Lazy<IAppConfiguration> _appConfiguration;
        private readonly Lazy<IBrowserService> _browserService;
        private readonly Lazy<INotificationManager> _notificationManager;
        private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;
        private readonly Lazy<INavigationService> _navigationService;
        private readonly Lazy<IEcomUrlManager> _ecomUrlManager;
        private readonly IProductList _productList;

        private ThrottlingExecutor<bool>? _automaticallyUpdateExecutor;
        private string _cartId = string.Empty;
        private PersonalizedFeed? _feed;

        public NotificationDetailPageModel(
            Lazy<IAppConfiguration> appConfiguration,
            Lazy<IBrowserService> browserService,
            Lazy<INotificationManager> notificationManager,
            Lazy<ITinyMessengerHub> tinyMessengerHub,
            Lazy<INavigationService> navigationService,
            Lazy<IEcomUrlManager> ecomUrlManager,
            IProductList productList)
        {
            _appConfiguration = appConfiguration;
            _browserService = browserService;
            _notificationManager = notificationManager;
            _tinyMessengerHub = tinyMessengerHub;
            _navigationService = navigationService;
            _ecomUrlManager = ecomUrlManager;
            _productList = productList;

            DeleteItemCommand = new GuardedRelayCommand(DeleteFeedItemAsymc);

            RightNavigationItems = new List<NavigationItem>
            {
               new NavigationItem(FontImageEnum.delete, DeleteItemCommand)
            };

            // Texts start empty and are filled from the feed item in OnViewInitializedAsync.
            FooterViewModel.UseSecondaryButton(string.Empty, new GuardedRelayCommand(SecondaryAction));
            FooterViewModel.UseHeroButton(string.Empty, new GuardedRelayCommand(PrimaryActionAsync));
        }

        public string SoftwareAutomaticUpdatesInfo => FeatureResources.SoftwareAutomaticUpdatesInfo;

        public string SoftwareAutomaticUpdates => FeatureResources.SoftwareAutomaticUpdates;

        public string SoftwareUpdateNews => FeatureResources.SoftwareUpdateNews.ToUpper();

        public GuardedRelayCommand DeleteItemCommand { get; }

        public PersonalizedFeed? Feed
        {
            get => _feed;

            private set => Set(ref _feed, value);
        }

        private IProduct? Product { get; set; }

        private IAppConfiguration AppConfiguration => _appConfiguration.Value;

        private IBrowserService BrowserService => _browserService.Value;

        private INotificationManager NotificationManager => _notificationManager.Value;

        private ITinyMessengerHub MessengerHub => _tinyMessengerHub.Value;

        private INavigationService NavigationService => _navigationService.Value;

        private IEcomUrlManager EcomUrlManager => _ecomUrlManager.Value;

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // Both keys are read through the dictionary indexer, so a missing key throws
            // KeyNotFoundException before anything is shown.
            Convert.ToBoolean(parameters[ParamIsCartOperation]);
            Feed = JsonSerializer.Deserialize<PersonalizedFeed>(parameters[ParamNotificationItemKey]);

            // If the JSON deserializes to null, the buttons keep their empty texts and no content
            // is set.
            if (Feed is not null)
            {
                FooterViewModel.Hero.Text = Feed.ButtonText;

                // The secondary text is only set when the item declares a secondary action.
                if (Feed.HasSecondaryAction)
                {
                    FooterViewModel.Secondary.Text = Feed.SecondaryButtonText;
                }

                ImageUrl = Feed.ImageUrl;
                PageTitle = Feed.Header;
                FormattedText = new FormattedText(Feed.Message, false);
            }

            await base.OnViewInitializedAsync(parameters);
        }

        private async void PrimaryActionAsync()
        {
            try
            {
                if (_feed is not null)
                {
                    // Analytics and the acted-on report are sent only for non-general, valid
                    // items; the report runs in the background without blocking the action below.
                    if (_feed.Type != FeedType.general && _feed.IsValidFeed)
                    {
                        MessengerHub.Publish(NotificationCenterAnalyticsMessage.ReadFeedItemAndTookAction(_feed.FeedItemId, _feed.Type.ToString()));
                        BackgroundTask.RunNonBlocking(NotificationManager.ActedOnFeedItemAsync(_feed.FeedItemId));
                    }
                    await DetermineActionAsync(_feed, true);
                }
            }
            catch (Exception ex)
            {
                // Failures from analytics, reporting or the action are logged as warnings and
                // otherwise swallowed, since this handler is async void.
                _logger.Warn(ex, $"something went wrong determining p.feed primary action");
            }
        }

        private void SecondaryAction()
        {
            if (_feed != null)
            {
                // The returned task is not awaited, so this handler returns before the action
                // finishes.
                DetermineActionAsync(_feed, false);
            }
        }

        private async void DeleteFeedItemAsymc()
        {
            // The loading scope stays active until the delete call completes, on success and on
            // failure.
            using var _ = PageLoader.CreateLoadingScope();

            // On success the page closes; on failure it stays open with an error notification and
            // an info log entry.
            if (await NotificationManager.DeleteFeedAsync(Feed?.FeedItemId))
            {
                NavigationService.GoBack();
            }
            else
            {
                NotificationManager.ShowNotification(new(FeatureResources.PersonalizedFeedDeleteItemError, NotificationType.Error));
                _logger.Info($"failed to delete item {Feed?.FeedItemId}");
            }
        }

        private async Task DetermineActionAsync(PersonalizedFeed feed, bool usePrimaryType)
        {
            // The pressed button selects both the type and, for URLs, which button action string
            // is opened.
            var type = usePrimaryType ? feed.Type : feed.SecondaryType;

            if (type == FeedType.url)
            {
                // URL actions get tracking added and open with the system-preferred browser launch
                // mode.
                await BrowserService.OpenUrlInBrowserAsync(EcomUrlManager.AddTracking(usePrimaryType ? feed.ButtonAction : feed.SecondaryButtonAction), Application.Interfaces.Services.Browser.AppBrowserLaunchMode.SystemPreferred);
            }
            else if (type == FeedType.faq)
            {
                // The FAQ target depends on SecondaryButtonAction matching the multiroom value
                // case-insensitively, for both buttons; a match opens the expanded FAQ URL.
                var url = feed.SecondaryButtonAction.Equals(Strings.Constants.EcomValues.Multiroom, StringComparison.InvariantCultureIgnoreCase) ? FaqConstants.FaqUrlExpand : FaqConstants.FaqUrl;
                _ = BrowserService.OpenUrlInBrowserAsync(url);
            }
            else if (PageLoader.IsLoading)
            {
                // Any other type performs no navigation and only stops a running page loader.
                PageLoader.SetLoadingState(PageLoadingState.Stop());
            }
        }
    }
}
