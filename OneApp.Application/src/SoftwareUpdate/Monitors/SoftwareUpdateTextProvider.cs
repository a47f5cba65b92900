/*
 * Turns a software-update progress message into the title, progress line and description shown
 * during an update. The state switch picks one of four cases: transfer, finishing, completed, or
 * unknown. The helpers then choose text by whether the product type is portable and by its update
 * indication. Estimated-time products show remaining minutes, percentage products show a
 * whole-number percent, and either falls back to finishing text near the end. Display names come
 * from the product type, with a default name when that is blank.
 */
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using System;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Core.Extensions;

namespace OneApp.Application.SoftwareUpdate.Monitors;

public static class SoftwareUpdateTextProvider
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SoftwareUpdateTextProvider");

    public static SoftwareUpdateTextBlock GetCurrentUpdateProgressTextBlock(IProduct product, SoftwareUpdateProgress progressMessage, bool hasSecondaryProduct = false)
    {
        return CreateSoftwareUpdateTextBlock(product, progressMessage, hasSecondaryProduct);
    }

    private static SoftwareUpdateTextBlock CreateSoftwareUpdateTextBlock(IProduct? product, SoftwareUpdateProgress progressMessage, bool hasSecondaryProduct)
    {
        string title = FeatureResources.GeneralUpdateInProgress;
        switch (progressMessage.CurrentSoftwareUpdateState)
        {
            case CommonSoftwareUpdateStatesEnum.ReceivingFile:
            case CommonSoftwareUpdateStatesEnum.ReceivingFilePart:
            case CommonSoftwareUpdateStatesEnum.TransferingFile:
            case CommonSoftwareUpdateStatesEnum.VerifyingFile:
                // Transfer and verification states, and the on-spot/upgrading group below, produce
                // the same block: live progress text plus the portable warning.
                return new SoftwareUpdateTextBlock(title, GetProgressText(product, progressMessage), GetAdditionalDescriptionText(product));
            case CommonSoftwareUpdateStatesEnum.TransferingFileOnSpot:
            case CommonSoftwareUpdateStatesEnum.Upgrading:
                return new SoftwareUpdateTextBlock(title, GetProgressText(product, progressMessage), GetAdditionalDescriptionText(product));
            case CommonSoftwareUpdateStatesEnum.Applying:
            case CommonSoftwareUpdateStatesEnum.Finalising:
            case CommonSoftwareUpdateStatesEnum.RebootingNeckMicro:
            case CommonSoftwareUpdateStatesEnum.RebootingLeftMicro:
            case CommonSoftwareUpdateStatesEnum.RebootingRightMicro:
            case CommonSoftwareUpdateStatesEnum.RebootingMainUnit:
                return new SoftwareUpdateTextBlock(title, GetFinishingProgressText(product), GetAdditionalDescriptionText(product));
            case CommonSoftwareUpdateStatesEnum.CompletionSuccesful:
                // On completion the up-to-date sentence goes into the progress-text slot under a
                // "complete" title, and the description is empty.
                return new SoftwareUpdateTextBlock(FeatureResources.GeneralUpdateComplete, GetFinishedTitle(product, hasSecondaryProduct), "");
            default:
                _logger.Info($"No texts provided for state {progressMessage.CurrentSoftwareUpdateState}");
                // An unknown state yields an all-empty block instead of throwing, so the UI shows
                // nothing for it.
                return new SoftwareUpdateTextBlock(string.Empty, string.Empty, string.Empty);
        }
    }

    private static string GetProgressText(IProduct? product, SoftwareUpdateProgress progressMessage)
    {
        // Only portable products get live time or percentage text; other products always get the
        // finishing/time-warning text.
        if (ProductTypeFactory.GetByProductInfo(product.ProductInfo).IsPortableProduct)
        {
            return GetPortableUpdateInProgressText(product, progressMessage);
        }
        return GetFinishingProgressText(product);
    }

    private static string? GetAdditionalDescriptionText(IProduct? product)
    {
        if (ProductTypeFactory.GetByProductInfo(product.ProductInfo).IsPortableProduct)
        {
            string displayName = GetDisplayName(product);
            // For this one type and software version, the warning resource is returned without
            // inserting the display name.
            if (product?.ProductType.Equals(ProductTypeFactory.AllProducts.DH14) == true && product.ProductInfo.ProductSoftwareVersion() == new Version(1, 0, 7))
            {
                return FeatureResources.UpdateBluetoothPleaseDoNotLeaveTheAppOrTurnOffXXXWhileUpdate;
            }
            return FeatureResources.UpdateBluetoothPleaseDoNotLeaveTheAppOrTurnOffXXXWhileUpdate.SafeFormat(displayName);
        }
        return string.Empty;
    }

    private static string GetDisplayName(IProduct? product)
    {
        string displayName = ProductTypeFactory.GetByProductInfo(product.ProductInfo).DisplayName;
        if (string.IsNullOrWhiteSpace(displayName))
        {
            displayName = FeatureResources.ProductDefaultName;
        }
        return displayName;
    }

    private static string GetPortableUpdateInProgressText(IProduct? product, SoftwareUpdateProgress progressMessage)
    {
        // A remaining time of -1 skips the time text. For example, an estimated-time product
        // reporting -1 also fails the percentage check and shows the calculating text.
        if (product?.ProductType.SoftwareUpdateIndication == SoftwareUpdateIndication.EstimatedTime && progressMessage.RemainingTimeInSec != -1)
        {
            return GetTimeRemaingText(product, progressMessage.RemainingTimeInSec);
        }
        if (product?.ProductType.SoftwareUpdateIndication == SoftwareUpdateIndication.Percentage && progressMessage.UpdateProgressInPercentage >= 0.0)
        {
            // Truncated to whole percent before formatting, e.g. 42.7 shows as "42% " followed by
            // the complete word.
            return GetUpdateProgressText(product, (int)progressMessage.UpdateProgressInPercentage);
        }
        return FeatureResources.CalculatingProgres;
    }

    private static string GetTimeRemaingText(IProduct? product, int timeRemainingInSeconds)
    {
        TimeSpan remainingTime = TimeSpan.FromSeconds(timeRemainingInSeconds);
        // TimeSpan.Minutes is the minutes component only, with hours dropped. So 150 s gives 2
        // (about-2-minutes text), 90 s gives 1 (one-minute text), and 30 s gives finishing text.
        if (remainingTime.Minutes >= 2)
        {
            return FeatureResources.SoftwareUpdateAboutXXXMinutesReamainingDotDotDot.SafeFormat(remainingTime.Minutes);
        }
        if (remainingTime.Minutes >= 1)
        {
            return FeatureResources.SoftwareUpdateTransferringUpdateEstimatedTimeOne;
        }
        return GetFinishingProgressText(product);
    }

    private static string GetUpdateProgressText(IProduct? product, double updateProgressInPercentages)
    {
        // Input is already an integer, so 99.9 arrives as 99 and still shows "99%"; only 100 and
        // above switch to finishing text.
        if (updateProgressInPercentages > 99.0)
        {
            return GetFinishingProgressText(product);
        }
        return updateProgressInPercentages.ToString() + "% " + FeatureResources.GeneralComplete;
    }

    private static string GetFinishingProgressText(IProduct? product)
    {
        if (ProductTypeFactory.GetByProductInfo(product.ProductInfo).IsPortableProduct)
        {
            // A portable product whose indication is neither case falls through to the empty
            // string at the end.
            switch (product?.ProductType.SoftwareUpdateIndication)
            {
                case SoftwareUpdateIndication.Percentage:
                    return FeatureResources.GeneralCleaningUp;
                case SoftwareUpdateIndication.EstimatedTime:
                    return FeatureResources.SoftwareUpdateTransferringUpdateEstimatedTimeNone;
            }
        }
        else
        {
            return FeatureResources.ProductSoftwareUpdateTimeWarning.SafeFormat(GetDisplayName(product));
        }
        return string.Empty;
    }

    private static string GetFinishedTitle(IProduct? product, bool hasSecondaryProduct)
    {
        string productName = GetDisplayName(product);
        if (hasSecondaryProduct)
        {
            // Dual setups get one sentence naming the display name for both products instead of
            // the formatted resource.
            return Unfinished.DualSetup.Text("Both " + productName + "'s is up to date");
        }
        return FeatureResources.GeneralYourXXXIsUpToDate.SafeFormat(productName);
    }
}
