/*
 * Applies PUC source settings to a product and builds display labels for PUC setting ids and
 * standby options from localized resources. ApplySettingsAsync tells the user about a failure
 * through the notification manager only when the product rejects the setting, not when an argument
 * is null.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.PUC;
using OneApp.Strings;
using static OneApp.Core.Extensions.StringExtensions;

namespace OneApp.Helpers.Product;

public class PUCAssistant
{
    private readonly INotificationManager _notificationManager;

    public PUCAssistant(INotificationManager notificationManager)
    {
        _notificationManager = notificationManager;
    }

    public async Task<bool> ApplySettingsAsync(IProduct product, PUCSourceSetting setting, string? oldSettingId)
    {
        if (setting == null || product == null)
        {
            return false;
        }

        // The previous setting is reset before the new one is applied. The reset's result is not
        // checked, so the set is still attempted after a failed reset.
        if (oldSettingId is not null)
        {
            await product.PUC.ResetPUCSettingAsync(oldSettingId);
        }

        if (await product.PUC.SetPUCSettingsAsync(setting))
        {
            return true;
        }

        var settingFailedMessage = new NotificationMessage(FeatureResources.GeneralFailedApplyingSetting, NotificationType.Error);
        _notificationManager.ShowNotification(settingFailedMessage);

        return false;
    }

    public string GetFriendlyNameById(string pucSourceSettingId)
    {
        // Only these three ids have labels. Any other id, null included, gets the unknown label.
        return pucSourceSettingId switch
        {
            "hdmi_1" => "HDMI A",
            "hdmi_2" => "HDMI B",
            "hdmi_3" => "HDMI C",
            _ => FeatureResources.UnknownLabel,
        };
    }

    public string GetFriendlyNameByStandbyOption(PUCStandbyOption? standbyOption, IProduct product)
    {
        // A null product gives a null name, which is passed on to SafeFormat. A null standbyOption
        // falls through to the unknown label.
        var productName = product?.ProductInfo.FriendlyName;
        return standbyOption switch
        {
            PUCStandbyOption.AlwaysOn => FeatureResources.GeneralAlwaysOn,
            PUCStandbyOption.SameAsProduct => FeatureResources.GeneralSameAs.SafeFormat(productName),
            PUCStandbyOption.ManualControl => FeatureResources.GeneralManualControl,
            PUCStandbyOption.SourceChanged => FeatureResources.GeneralSourceChanged,
            _ => FeatureResources.UnknownLabel,
        };
    }
}
