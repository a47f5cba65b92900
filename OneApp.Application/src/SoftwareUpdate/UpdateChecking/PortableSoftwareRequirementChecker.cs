/*
 * Decides whether a portable audio product may start a software update, and turns a failed
 * requirement into text for the user. GetProductUpdateRequirementIfAnyAsync runs its checks in a
 * fixed order and returns the first requirement that fails as an enum value, or None if all pass.
 * CanStartUpdate runs a shorter chain that returns a bool. GetRequirementTextIfAny and
 * GetRequirementDescriptionIfAny map the enum value to localized strings, and the descriptions are
 * formatted with the battery thresholds declared here. The class keeps no instance state, so the
 * caller passes the product and case manager on every call.
 */
using System;
using System.Threading.Tasks;
using OneApp.Syrotec;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Case;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.SoftwareUpdate.UpdateChecking;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Managers;
using OneApp.Core.Models.Earbuds;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Core.Models.TrueWireless;
using OneApp.Core.Models.Volume;
using OneApp.Core.Models.Wireless;
using OneApp.Logging;
using OneApp.Play;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.Strings;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.SoftwareUpdate.UpdateChecking;

public class PortableSoftwareRequirementChecker
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("PortableSoftwareRequirementChecker");

    // 20% for Baldwin
    public const int BaldwinMinimumBatteryLevel = 20;

    // 30% for Play
    public const int PlayMinimumBatteryLevel = 30;

    /// <summary>
    /// Used only in the case-battery-too-low description text. The case battery checks themselves
    /// compare against PlayMinimumBatteryLevel, which has the same value, 30.
    /// </summary>
    public const int EarbudCaseMinimumBatteryLevelForEarbudUpdate = 30;
    public const int EarbudCaseMinimumBatteryLevelForCaseUpdate = 10;

    /// <summary>
    /// Returns false at the first failing step, in this order: no update package, an invalid audio
    /// source on a Baldwin product, then low product battery. The connection, earbud, case and
    /// combined-OTA checks are not part of this chain.
    /// </summary>
    public async Task<bool> CanStartUpdate(IProduct product)
    {
        // Check if the product has a software package available
        if (await HasSoftwareUpdateAsync(product) == false)
        {
            _logger.Error("No software update info could be retrieved");
            return false;
        }

        // Product have a valid audio source to continue update
        if ((await HasValidAudioSourceForUpdateAsync(product)).IsValidAudioSourceForUpdate == false) return false;

        // Check if the product has sufficient battery left for continuing
        if (await DoesPortableProductHaveSufficientBatteryAsync(product) == false) return false;

        return true;
    }

    /// <summary>
    /// Checks if the product fulfills requirements for being able to do a software update.
    /// Requirements: <br/>
    /// - The product should be connected.
    /// - The product should have a current version.
    /// - If the product is a Baldwin product, the audio source should not be Xbox, USB-C or line-in.
    /// - The product should have enough battery charge for performing a software update.
    /// - If the product is stereo paired, it should not continue
    /// - For combined OTA firmware updates between earbuds and the case, the software version on both should be the same
    /// </summary>
    /// <param name="isCheckingForABackgroundUpdate">set if this is a doing background checks of software update. NOTE: should be false if a manual check is done from the user</param>
    public async Task<PortableSoftwareUnfullfilledRequirementsEnum> GetProductUpdateRequirementIfAnyAsync(
        IProduct product, ICaseManager caseManager, bool isCheckingForABackgroundUpdate = false
    )
    {
        // Order matters because the first failing check decides the result. A product that is
        // disconnected and also low on battery reports NotConnected.
        if (IsConnected(product) == false)
            return PortableSoftwareUnfullfilledRequirementsEnum.NotConnected;
        if (HasCurrentSoftwareVersion(product) == false)
            return PortableSoftwareUnfullfilledRequirementsEnum.NoCurrentSoftwareVersion;
        // Only Baldwin-capable products can fail this check. The result carries the offending
        // source so it can be mapped to its own enum value below.
        var invalidSource = await HasValidAudioSourceForUpdateAsync(product);
        if (invalidSource.IsValidAudioSourceForUpdate == false)
        {
            try
            {
                return invalidSource.AudioSource switch
                {
                    AppAudioSource.XboxSource => PortableSoftwareUnfullfilledRequirementsEnum.InvalidAudioSourceXbox,
                    AppAudioSource.UsbCSource => PortableSoftwareUnfullfilledRequirementsEnum.InvalidAudioSourceUSB,
                    AppAudioSource.LineIn => PortableSoftwareUnfullfilledRequirementsEnum.InvalidAudioSourceLineIn,
                    _ => throw new ArgumentOutOfRangeException(
                        nameof(invalidSource.AudioSource),
                        "Value is not expected to be an invalid audio source")
                };
            }
            catch (Exception e)
            {
                // Any source other than Xbox, USB-C or line-in throws in the switch above, and
                // that case is reported as the USB-C requirement.
                _logger.Error(e, "Error getting audio source invalid");
                return PortableSoftwareUnfullfilledRequirementsEnum.InvalidAudioSourceUSB;
            }
        }

        if (AreBothEarbudsConnected(product) == false)
            return PortableSoftwareUnfullfilledRequirementsEnum.IsSingleEarbud;
        // Thresholds are 20 for Baldwin and 30 otherwise, compared strictly, so a Play product at
        // exactly 30% fails.
        if (await DoesPortableProductHaveSufficientBatteryAsync(product) == false) 
            return PortableSoftwareUnfullfilledRequirementsEnum.BatteryLevelTooLow;
        // In a background check this step always passes, so earbuds outside the case do not block
        // it.
        if (await AreEarbudsChargingStateOkAsync(product, isCheckingForABackgroundUpdate) == false) 
            return PortableSoftwareUnfullfilledRequirementsEnum.EarbudsAreNotCharging;
        // IsStereoPairedStateOk returns true when stereo pairing is supported and the TWS status
        // is neither PrimaryWithNoCompanion nor Unknown22. That true result is what yields
        // IsStereoPaired here.
        if (IsStereoPairedStateOk(product)) 
            return PortableSoftwareUnfullfilledRequirementsEnum.IsStereoPaired;
        if (HaveCaseAndIsConnected(product, caseManager) == false) 
            return PortableSoftwareUnfullfilledRequirementsEnum.NoCaseFound;
        // Runs after the case connection check, so a case that is missing or disconnected reports
        // NoCaseFound rather than a battery problem.
        if (await DoesCurrentCaseHaveEnoughPowerAsync(product, caseManager) == false) 
            return PortableSoftwareUnfullfilledRequirementsEnum.CaseBatteryLevelTooLow;
        // Runs only for product types flagged for combined OTA, and only when the product is an
        // ISyrotecProduct; other products skip the version match.
        if (product?.ProductType?.Capabilities.PortableAudioCapabilities.SupportsCombinedOTA is true)
        {
            if (product is ISyrotecProduct syrotecProduct)
            {
                if (await IsUpdateAvailableForBothPartsAsync(syrotecProduct) == false)
                    return PortableSoftwareUnfullfilledRequirementsEnum.SoftwareVersionNotMatchingForCombinedOta;
            }
        }
        


        return PortableSoftwareUnfullfilledRequirementsEnum.None;
    }

    // Placing the combined OTA check here for UI to be able to show an error message if the issue happens. 🤝
    private async Task<bool> IsUpdateAvailableForBothPartsAsync(ISyrotecProduct syrotecProduct)
    {
        // Without an earbud update manager the combined check fails, and the caller reports a
        // version mismatch.
        if (syrotecProduct.SoftwareUpdate == null)
        {
            _logger.Error("Syrotec product has no software update manager");
            return false;
        }

        // The three lookups below assume SyrotecProductCaseManager and its ProductCase are set;
        // only SoftwareUpdate is null-checked.
        var availableEarbudUpdate = await syrotecProduct.SoftwareUpdate.GetNewFullSoftwareUpdateInfoIfAnyAsync();
        // A null update info leaves the available earbud version null, and every comparison that
        // uses it below is then false.
        var availableEarbudVersion = availableEarbudUpdate?.NewVersion?.Version;
        var availableCaseVersion = (await syrotecProduct.SyrotecProductCaseManager.ProductCase.SoftwareUpdateManager.GetNewFullSoftwareUpdateInfoIfAnyAsync())?.NewVersion?.Version;

        var currentCaseFirmwareVersion = syrotecProduct.SyrotecProductCaseManager.ProductCase.RalvinexCaseBleProduct?.SoftwareVersion;

        // The current versions of both parts must be non-empty before they are parsed.
        if (string.IsNullOrEmpty(syrotecProduct.ProductInfo?.SoftwareVersion))
        {
            _logger.Error("Syrotec product software update version is null or empty for combined OTA");
            return false;
        }

        if (string.IsNullOrEmpty(currentCaseFirmwareVersion))
        {
            _logger.Error("Syrotec product software update version is null or empty for combined OTA");
            return false;
        }

        // The Version constructor throws on a string it cannot parse, such as one with a single
        // component. That exception is not caught in this method.
        var currentEarbudVersion = new Version(syrotecProduct.ProductInfo?.SoftwareVersion ?? string.Empty);
        var currentCaseVersion = new Version(currentCaseFirmwareVersion);

        if (string.IsNullOrEmpty(currentEarbudVersion.ToString()))
        {
            _logger.Error("Could not retrieve current earbud version");
            return false;
        }
        if (string.IsNullOrEmpty(currentCaseVersion.ToString()))
        {
            _logger.Error("Could not retrieve current case version");
            return false;
        }

        // First rule: both parts have an update and the two available versions are equal, for
        // example case 2.1.0 and earbuds 2.1.0. A null case version makes this false.
        var casePartHasUpdate = availableCaseVersion?.Equals(availableEarbudVersion) is true;

        if (casePartHasUpdate)
        {
            _logger.Error("There is an update for both case and earbuds, and the available version match");
            return true;
        }

        _logger.Error("There is a mismatch between the available versions for case and earbuds. This is likely a configuration error in the cloud or by the release manager. Doing additional checks, to see if we can proceed with the update...");

        // Second rule: the case's available version equals the earbuds' current version. Example:
        // earbuds already on 2.1.0 and case offered 2.1.0 passes, even with no earbud update.
        var caseHasUpdate = availableCaseVersion?.Equals(currentEarbudVersion) is true;

        if (caseHasUpdate)
        {
            _logger.Error("Case has update, but current earbud version is already on same version as the new available case version. Can proceed with update");
            return true;
        }

        _logger.Error("Case has update, but current earbud version are not on same version as the new available case version");
        
        // Third rule, the mirror of the second: the earbuds' available version equals the case's
        // current firmware version.
        var earbudHasUpdate = availableEarbudVersion?.Equals(currentCaseVersion) is true;

        if (earbudHasUpdate)
        {
            _logger.Error("Earbuds has update, but current case version is already on same version as the new available earbud version. Can proceed with update");
            return true;
        }

        // Non-live builds are given an exception to the rule. Live builds block OTA if this error occurs
        if (!StaticBuildTypeManager.IsLiveAnyWhere && availableEarbudUpdate != null)
        {
            // Reached only when none of the three version rules held. A non-live build still lets
            // the update through if an earbud update exists. A live build, or one with no earbud
            // update, falls through to false.
            return true;
        }

        _logger.Error("Earbuds has update, but current case version are not on same version as the new available earbud version");
        return false;
    }

    public string GetRequirementTextIfAny(PortableSoftwareUnfullfilledRequirementsEnum unfulfilledRequirement)
    {
        // Nightly and debug builds get a fixed, untranslated short text for the combined-OTA
        // mismatch. The check runs before the switch, so it takes precedence.
        if (StaticBuildTypeManager.IsNightlyOrDebug && unfulfilledRequirement == PortableSoftwareUnfullfilledRequirementsEnum.SoftwareVersionNotMatchingForCombinedOta)
        {
            return DebugStrings.NoNeedForTranslation("[Non-live] version mismatch for earbuds and case");
        }
        
        // Only battery, charging, case and combined-OTA values have a short title. Every other
        // value, None included, maps to an empty string.
        return unfulfilledRequirement switch
        {
            PortableSoftwareUnfullfilledRequirementsEnum.BatteryLevelTooLow => FeatureResources
                .ProductSupportLightMeaningEarbudsBatteryLow,
            PortableSoftwareUnfullfilledRequirementsEnum.EarbudsAreNotCharging => FeatureResources
                .GeneralEarbudsNotInCase,
            PortableSoftwareUnfullfilledRequirementsEnum.NoCaseFound => FeatureResources
                .SoftwareUpdateCannotReachCase,
            PortableSoftwareUnfullfilledRequirementsEnum.CaseBatteryLevelTooLow => FeatureResources
                .ProductSupportLightMeaningCaseBatteryLow,
            PortableSoftwareUnfullfilledRequirementsEnum.SoftwareVersionNotMatchingForCombinedOta => 
                StaticBuildTypeManager.IsInternalOrDebug ?  DebugStrings.NoNeedForTranslation("DEBUG ONLY: FW version mismatch for earbuds and case. Make sure both parts have an update available in cloud") : string.Empty,
            _ => string.Empty
        };
    }
    
    public string GetRequirementDescriptionIfAny(IProduct product, PortableSoftwareUnfullfilledRequirementsEnum unfulfilledRequirement)
    {
        // Picks the threshold shown in the text by interface: 20 for an IBaldwinProduct, otherwise
        // 30. A null product gets 30 and a null display name.
        var batteryLevelWhenInvalid = product is IBaldwinProduct ? BaldwinMinimumBatteryLevel : PlayMinimumBatteryLevel;
        
        return unfulfilledRequirement switch
        {
            PortableSoftwareUnfullfilledRequirementsEnum.BatteryLevelTooLow => FeatureResources.SoftwareUpdateMissingRequirementProductBatteryTooLow
                .SafeFormat(product?.ProductType.DisplayName, batteryLevelWhenInvalid),
            PortableSoftwareUnfullfilledRequirementsEnum.IsStereoPaired => FeatureResources
                .SoftwareUpdateRequirementIsStereoPaired,
            PortableSoftwareUnfullfilledRequirementsEnum.NoCurrentSoftwareVersion => FeatureResources
                .SoftwareUpdateRequirementMissingVersionOnProduct,
            PortableSoftwareUnfullfilledRequirementsEnum.NotConnected => FeatureResources
                .SoftwareUpdateRequirementProductIsNotConnected,
            PortableSoftwareUnfullfilledRequirementsEnum.EarbudsAreNotCharging => FeatureResources
                .SoftwareUpdateMissingRequirementEarbudsNotCharging,
            PortableSoftwareUnfullfilledRequirementsEnum.IsSingleEarbud => FeatureResources
                .SoftwareUpdateMissingRequirementOnlyOneEarbudConnected,
            PortableSoftwareUnfullfilledRequirementsEnum.NoCaseFound => FeatureResources
                .GeneralCouldNotFindChargingCaseDotOpenLidOnCaseAndSearchAgain,
            PortableSoftwareUnfullfilledRequirementsEnum.CaseBatteryLevelTooLow => FeatureResources
                .SoftwareUpdateMissingRequirementCaseBatteryTooLow.SafeFormat(product?.ProductType.DisplayName, EarbudCaseMinimumBatteryLevelForEarbudUpdate),
            PortableSoftwareUnfullfilledRequirementsEnum.InvalidAudioSourceUSB => FeatureResources
                .SoftwareUpdateRequirementUSBCCableConnected,
            PortableSoftwareUnfullfilledRequirementsEnum.InvalidAudioSourceLineIn => FeatureResources
                .SoftwareUpdateRequirementLineInCableConnected,
            PortableSoftwareUnfullfilledRequirementsEnum.InvalidAudioSourceXbox => FeatureResources
                .SoftwareUpdateRequirementXboxMode,
            _ => string.Empty
        };
    }

    /// <summary>
    /// A null product counts as not connected.
    /// </summary>
    public bool IsConnected(IProduct product)
    {
        return product?.IsConnected == true;
    }

    /// <summary>
    /// Expects SoftwareUpdate to be set, because the null-forgiving access dereferences it
    /// directly. Any non-null update info counts as an available update.
    /// </summary>
    public async Task<bool> HasSoftwareUpdateAsync(IProduct product)
    {
        var hasSoftwareUpdate =
            await product.SoftwareUpdate!.GetNewFullSoftwareUpdateInfoIfAnyAsync() != null;
        if (hasSoftwareUpdate == false)
        {
            _logger.Error("No software update info could be retrieved");
        }

        return hasSoftwareUpdate;
    }

    public async Task<PortableAudioSourceRequirementResult> HasValidAudioSourceForUpdateAsync(IProduct product)
    {
        // Only products whose type is flagged as Baldwin are checked. All others get a valid
        // result with the default audio source.
        if (ProductTypeFactory.GetByProductInfo(product.ProductInfo).Capabilities.TypeCapabilities.SupportsBaldwin)
        {
            var audioSource = await product.Playback.GetAudioSourceAsync();

            Unfinished.DH14.TODO("https://issues.example/browse/APP-3197");
            // A null audio source, or a product allowed to update regardless of source, skips the
            // source test and falls through to the valid result.
            if (audioSource != null && product.CanProductUpdateRegardlessOfSource() == false)
            {
                var isValidAudioSource = audioSource.AudioSource != AppAudioSource.LineIn &&
                    audioSource.AudioSource != AppAudioSource.UsbCSource && audioSource.AudioSource != AppAudioSource.XboxSource;

                if (!isValidAudioSource)
                    _logger.Error($"Baldwin product has invalid audio source, audioSource={audioSource.AudioSource}");

                return new PortableAudioSourceRequirementResult(isValidAudioSource, audioSource.AudioSource);
            }
        }

        return new PortableAudioSourceRequirementResult(true, default);
    }

    public async Task<bool> DoesPortableProductHaveSufficientBatteryAsync(IProduct product)
    {
        // Non-portable products always pass. The Baldwin flag comes from the type capabilities,
        // and the battery info is fetched fresh rather than read from the cache.
        if (product is IPortableProduct portableProduct)
        {
            var isBaldwin = ProductTypeFactory.GetByProductInfo(product.ProductInfo).Capabilities.TypeCapabilities.SupportsBaldwin;
            var minBatteryLevel = isBaldwin ? BaldwinMinimumBatteryLevel : PlayMinimumBatteryLevel;
            var productBatteryInfo = await portableProduct.BatteryManager.GetBatteryInfoAsync();
            if (AreExistingBatteriesHigherThanMinimum(productBatteryInfo, minBatteryLevel) == false)
            {
                _logger.Error(
                    $"BatteryLevel is too low" +
                    $", minLevel={minBatteryLevel}, defaultBattery={productBatteryInfo?.SingleOrRightBatteryInfo?.BatteryLevel}, leftBattery={productBatteryInfo?.LeftBatteryInfo?.BatteryLevel}");

                return false;
            }
        }

        return true;
    }

    public bool AreBothEarbudsConnected(IProduct product)
    {
        // Only EX-type portable products are checked. Both earbuds count as connected when the
        // cached battery info reports a TWS or TWS-BLE connection. Missing battery info becomes
        // None and fails.
        if (product.CheckIfProductIsEXType() && product is IPortableProduct portableProduct)
        {
            var earbudConnectionType = portableProduct.BatteryManager.CurrentBatteryInfo?.GetEarbudConnectionType() ?? EarbudsConnectionTypes.None;
            return earbudConnectionType is EarbudsConnectionTypes.TwsConnected or EarbudsConnectionTypes.TwsBleConnected;
        }

        return true;
    }

    public async Task<bool> AreEarbudsChargingStateOkAsync(IProduct product, bool isCheckingForABackgroundUpdate)
    {
        // If the check is done as a background check, we do not do the check if the product has all the requirements for starting OTA.
        if (isCheckingForABackgroundUpdate)
            return true;

        // Only portable products of the buds type are checked further. Everything else passes.
        bool isBudsProduct = product.CheckIfProductIsPortableBudsType();

        if (product is not IPortableProduct portableProduct || isBudsProduct == false)
            return true;

        // A buds product with no PowerStandBy feature fails this check.
        if (portableProduct.PowerStandBy == null)
            return false;

        // The placement path applies when the product type supports earbud placement for the
        // current software version (a missing version is passed as an empty Version) and the
        // product is a Syrotec product. The earbuds must be in the case and the case must be
        // connected.
        if (portableProduct.ProductType?.Capabilities.PortableAudioCapabilities.SupportsEarbudsPlacement
                .Invoke(product.ProductInfo?.ProductSoftwareVersion() ?? new Version()) == true)
        {
            if (product is ISyrotecProduct syrotecProduct)
            {
                var areEarbudsInCase = await syrotecProduct.SyrotecEarbudPlacementManager.GetAreEarbudsInCaseStateAsync();
                var isCaseConnected = syrotecProduct.SyrotecProductCaseManager.ProductCase.IsConnected;
                return areEarbudsInCase && isCaseConnected;
            }
        }

        // Fallback: being in the case is inferred from a TWS connection type, and charging from
        // the single-or-right battery's state. Both must hold.
        var batteryInfo = await portableProduct.BatteryManager.GetBatteryInfoAsync();
        var earbudsConnectionType = batteryInfo?.GetEarbudConnectionType() ?? EarbudsConnectionTypes.None;
        var earbudsInCase = earbudsConnectionType is EarbudsConnectionTypes.TwsConnected or EarbudsConnectionTypes.TwsBleConnected;
        var isCharging = batteryInfo?.SingleOrRightBatteryInfo?.ChargingState is BatteryChargeState.Charging;

        return earbudsInCase && isCharging;
    }

    public bool HaveCaseAndIsConnected(IProduct product, ICaseManager caseManager)
    {
        // EX-type portable products need the case manager's case product to be BLE-connected and
        // to carry the same serial as the product. A missing or disconnected case fails, and so
        // does a null serial on either side.
        if (product.CheckIfProductIsEXType())
        {
            if (product is IPortableProduct portableProduct)
            {
                var caseBleProduct = caseManager.CaseProduct;

                if (caseBleProduct != null)
                {
                    if (caseBleProduct.IsBleConnected)
                        return caseBleProduct.Serial?.Equals(portableProduct.ProductInfo?.Serial) == true;
                    else
                        _logger.Info("Has case, but case is disconnected");
                }

                return false;
            }

            // If we have no portable product, then allow update to be triggered
        }

        // Syrotec earbud products only need their own product case to be connected. Products that
        // match neither branch pass.
        if (product.IsEarbudProduct())
        {
            if (product is ISyrotecProduct syrotecProduct)
            {
                return syrotecProduct.SyrotecProductCaseManager.ProductCase.IsConnected;
            }
        }

        // return true so it will not fail for other variants than EX
        return true;
    }

    /// <summary>
    /// For EX types, only a PlayCaseBleProduct with a battery value can pass. It needs at least
    /// 30%, inclusive, so 30 passes here while the product battery check needs above 30.
    /// </summary>
    public async Task<bool> DoesCurrentCaseHaveEnoughPowerAsync(IProduct product, ICaseManager caseManager)
    {
        // if this is a non-portable product, we should allow update by returning true
        if (product.CheckIfProductIsEXType() == true)
        {
            if (caseManager.CaseProduct is PlayCaseBleProduct ble)
            {
                if (ble.Battery is not null)
                {
                    return (await ble.Battery.Value.ValueTask).Value >= PlayMinimumBatteryLevel;
                }
            }

            // if we do not have case manager or battery for ble, we cannot check for battery level, so we
            // must block update
            return false;
        }

        // Syrotec earbud products use the case's cached battery info and fetch it only when the
        // cached level is null. A level still null after the fetch makes the comparison false. The
        // case must also be connected.
        if (product is SyrotecProduct syrotecProduct)
        {
            if (syrotecProduct.IsEarbudProduct() == true)
            {
                var casePortableProduct = syrotecProduct.SyrotecProductCaseManager.ProductCase;
                var batteryInfo = casePortableProduct.BatteryManager.CurrentBatteryInfo;
                if (batteryInfo?.SingleOrRightBatteryInfo?.BatteryLevel == null)
                {
                    _logger.Info("Case battery level is null, doing a get request");
                    batteryInfo = await casePortableProduct.BatteryManager.GetBatteryInfoAsync();
                }

                var hasEnoughBatteryPower = batteryInfo?.SingleOrRightBatteryInfo?.BatteryLevel >=
                                            PlayMinimumBatteryLevel;
                return casePortableProduct.IsConnected && hasEnoughBatteryPower;
            }
        }

        return true;
    }

    /// <summary>
    /// True for non-portable products. A portable product passes only when GetPortableProduct
    /// returns non-null.
    /// </summary>
    public bool HasPortableAudioProduct(IProduct product)
    {
        return (product is IPortableProduct portableProduct) == false ||
               portableProduct.GetPortableProduct() != null;
    }

    /// <summary>
    /// Property pattern: true only for a portable product with stereo pairing supported and a TWS
    /// status other than the two listed. A null product or null nested value does not match and
    /// gives false.
    /// </summary>
    public bool IsStereoPairedStateOk(IProduct product)
    {
        return
            product is IPortableProduct
            {
                StereoPairing.IsSupported: true,
                StereoPairing.PortableProduct.WirelessRead.TwsStatus:
                not TWSStatus.PrimaryWithNoCompanion
                and not TWSStatus.Unknown22
            };
    }

    public bool HasCurrentSoftwareVersion(IProduct product)
    {
        // Only portable products need a non-empty software version on their portable product.
        // Others pass.
        if (product is IPortableProduct portableProduct)
        {
            return string.IsNullOrEmpty(portableProduct?.GetPortableProduct()?.SoftwareVersion) == false;
        }

        return true;
    }

    /// <summary>
    /// Uses a strict comparison on each battery that is present. With a minimum of 20, levels 21
    /// and 25 pass while 20 fails. A null single-or-right level gives false. The left battery is
    /// checked only when its info exists.
    /// </summary>
    private bool AreExistingBatteriesHigherThanMinimum(ProductBatteryInfo productBatteryInfo, int minBatteryLevel)
    {
        var isDefaultBatteryLevelHighEnough = productBatteryInfo?.SingleOrRightBatteryInfo?.BatteryLevel > minBatteryLevel;

        if (productBatteryInfo?.LeftBatteryInfo != null)
        {
            var isLeftBatteryLevelHighEnough = productBatteryInfo?.LeftBatteryInfo?.BatteryLevel > minBatteryLevel;

            return isDefaultBatteryLevelHighEnough && isLeftBatteryLevelHighEnough;
        }
        else
        {
            return isDefaultBatteryLevelHighEnough;
        }
    }
}
