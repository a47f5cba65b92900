/*
 * Builds a local notification saying that a product's background software update is ready to
 * install, creates it through the injected manager and returns the id string the manager gives
 * back.
 */
using System.Threading.Tasks;
using OneApp.Core;
using OneApp.Core.Constants;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers.InAppNotificationManager;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Strings;

namespace OneApp.Services;

public class LocalNotificationHandler
{
    private readonly ILocalNotificationManager _localNotificationManager;

    public LocalNotificationHandler(ILocalNotificationManager localNotificationManager)
    {
        _localNotificationManager = localNotificationManager;
    }

    public async Task<string> SendTransferCompletedNotificationAsync(ProductInfo productInfo)
    {
        string invalidId = "-1";
        // A null product returns the sentinel id -1 without creating any notification.
        if (productInfo is null)
        {
            return invalidId;
        }

        // The message puts the friendly name into the localized ready-to-install text through
        // SafeFormat. The Android extras pair the InstallSoftwareUpdate action with the product's
        // jabber id, and the type marks this as a software-update install notification.
        var notification = new LocalNotificationBuilder()
            .SetTitle("Bang & Allavel")
            .SetMessage(FeatureResources.BackgroundOtaReadyToInstallNotificationText.SafeFormat(new object[] { productInfo.FriendlyName }))
            .SetImageType(ImageType.large_notification_icon)
            .AddExtraForAndroid("LocalNotificationAction", NotificationAction.InstallSoftwareUpdate)
            .AddExtraForAndroid("LocalNotificationActionParameter", productInfo.JabberId)
            .AddNotificationType(LocalNotificationTypeEnum.SoftwareUpdateInstall)
            .Build();

        return await _localNotificationManager.CreateLocalNotificationAsync(notification);
    }
}
