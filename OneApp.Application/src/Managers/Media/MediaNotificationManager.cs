/*
 * Publishes a warning notification over the messenger hub, carrying an action that opens a sign-in
 * page. Both dependencies are lazy: the hub is first resolved when a notification is published.
 * The navigation service is resolved only when the action runs, because the lambda reads
 * NavigationService at that point.
 */
using System;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Strings;

namespace OneApp.Application.Managers.Media
{
    public class MediaNotificationManager : IMediaNotificationManager
    {
        private readonly Lazy<ITinyMessengerHub> _messengerHub;
        private readonly Lazy<INavigationService> _navigationService;

        private ITinyMessengerHub MessengerHub => _messengerHub.Value;
        private INavigationService NavigationService => _navigationService.Value;

        public MediaNotificationManager(Lazy<ITinyMessengerHub> messengerHub,
                                        Lazy<INavigationService> navigationService)
        {
            _messengerHub = messengerHub;
            _navigationService = navigationService;
        }

        public void ShowDeezerNoSubscriptionNotification()
        {
            // The message uses no cooldown and an extended display time. Its action text and body
            // both come from FeatureResources.
            MessengerHub.Publish(new NotificationMessage(
                                     FeatureResources.NotificationAccountManagerNoDeezer,
                                     NotificationType.Warning,
                                     CooldownDuration.None,
                                     NotificationDuration.Extended,
                                     () => NavigationService.NavigateToDeezerSignIn(),
                                     FeatureResources.NotificationAccountManagerNoDeezerActionText));
        }
    }
}
