/*
 * Lists the user's personalized feed items and opens a tapped item through navigation. Loading
 * runs on each page load before the base load, showing the shared overlay spinner while the feed
 * is fetched. HasFeedItems drives the empty view whose texts come from resources.
 */
using CommunityToolkit.Mvvm.Messaging;
using OneApp.Layouts.Archetypes;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.ArticleView;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Pages;
using OneApp.Utilities;
using System.Collections.ObjectModel;
using static OneApp.Strings.FeatureResources;

namespace OneApp.PageModels.Notifications
{
    public class NotificationCenterPageModel : FixedArchetypeModel
    {
        private readonly Lazy<INotificationManager> _notificationManager;
        private readonly Lazy<INavigationService> _navigationService;

        private ObservableCollection<PersonalizedFeed> _notifications = new ObservableCollection<PersonalizedFeed>();

        public NotificationCenterPageModel(
            Lazy<INotificationManager> notificationManager,
            Lazy<INavigationService> navigationService)
        {
            _notificationManager = notificationManager;
            _navigationService = navigationService;

            PageTitle = NotificationTitle;
        }

        public ObservableCollection<PersonalizedFeed> Notifications
        {
            get => _notifications;

            private set => Set(ref _notifications, value);
        }

        public string EmptyViewTitle => NotificationEmptyViewTitle;

        public string EmptyViewSubtitle => NotificationEmptyViewSubtitle;

        public bool HasFeedItems
        {
            get => _hasFeedItems;

            private set => Set(ref _hasFeedItems, value);
        }

        private bool _hasFeedItems;

        private INotificationManager NotificationManager => _notificationManager.Value;

        private INavigationService NavigationService => _navigationService.Value;

        protected override async Task OnDerivedLoadAsync()
        {
            await LoadNotificationsAsync();

            await base.OnDerivedLoadAsync();
        }

        private async Task LoadNotificationsAsync()
        {
            OverlayView.Instance.OverlayViewModel.IsLoading = true;

            var feed = await NotificationManager.GetFeedAsync(false);
            if (feed != null)
            {
                // The collection is cleared and refilled in place rather than replaced, so bound
                // views keep the same instance; a null feed leaves the previous items shown.
                Notifications.Clear();
                feed.ForEach(item =>
                {
                    // Each item gets its own tap command bound to OpenNotification, since the
                    // items arrive without one.
                    item.TapCommand = new Command<PersonalizedFeed>(OpenNotification);
                    Notifications.Add(item);
                });
            }

            // Recomputed even when the fetch returned null, so the empty view reflects what is
            // still in the list.
            HasFeedItems = Notifications?.Any() ?? false;

            OverlayView.Instance.OverlayViewModel.IsLoading = false;
        }

        private void OpenNotification(PersonalizedFeed? selectedNotification)
        {
            if (selectedNotification != null)
            {
                // The two false arguments are passed unchanged to the navigation call.
                NavigationService.NavigateToCampaignCompletePurchaseView(selectedNotification, false, false);
            }
        }
    }
}
