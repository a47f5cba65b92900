/*
 * Shared base for setup software update pages. On initialization it picks the product image, sets
 * ProductInfo and calls the subclass hook OnProductInfoSet. While the page is loaded, it replays
 * the monitor's last progress, then follows progress events and turns each into title, body and
 * meta text. It also disables the primary button while an update runs.
 * SoftwareUpdateDeveloperInfoHelper adds a per-product debug report and a stall check in internal
 * or debug builds. Load and Unload pair the event subscriptions, and page finalization finishes
 * both the monitor and the helper.
 */
using System.Collections.Generic;
using System.Text;
using System.Timers;
using OneApp.Application.Factories;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Application.SoftwareUpdate.ProductErrorHandling;
using OneApp.Application.SoftwareUpdate.SoftwareUpdates.NextGeneration;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Extensions;
using OneApp.Core.Managers;
using OneApp.Core.Models.Button;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.Product.Software.Developer;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.NetConnection;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes.Specifics;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using Unfinished;

namespace OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

public abstract class SetupSoftwareUpdatePageViewModelBase
        : UpdatingImageContentArchetypeViewModelBase
{
    /// <summary>
    /// The same monitor instance is handed to the developer helper, so both see one update session.
    /// </summary>
    private readonly ISoftwareUpdateMonitor _softwareUpdateMonitor;
    private readonly SoftwareUpdateDeveloperInfoHelper _developerInfoHelper;

    public SetupSoftwareUpdatePageViewModelBase(ISoftwareUpdateMonitor softwareUpdateMonitor)
    {
        _softwareUpdateMonitor = softwareUpdateMonitor;
        // The helper reports its debug text through this callback, which writes it into
        // DeveloperInfoText.
        _developerInfoHelper = new SoftwareUpdateDeveloperInfoHelper(softwareUpdateMonitor, DeveloperProgressUpdated);
    }

    /// <summary>
    /// Back navigation is disabled on every update page derived from this base.
    /// </summary>
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Disabled;

    protected bool IsPortableProduct => ProductTypeFactory.GetByProductInfo(ProductInfo).IsPortableProduct;

    private bool HasSecondaryProduct => SetupConductor.Parameters.SecondProduct is not null;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Must run before the secondary-product check below, which may overwrite the image type
        // with the setup progress animation.
        SetupProductSpecificFeatures();
        ProductInfo = SetupConductor.Parameters.ProductInfo;
        if (HasSecondaryProduct)
        {
            ProductImageType = ProductImageType.SetupProgressAnimation;
        }
        // Called after ProductInfo is assigned so the subclass hook can use it, and before the
        // base initialization.
        OnProductInfoSet();

        await base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // When we navigate back to page...
        UpdateProgressMessage(_softwareUpdateMonitor.LastProgress);
        // Subscribed on every load and removed on every unload, so repeated navigation does not
        // stack handlers.
        _softwareUpdateMonitor.SoftwareProgressUpdated += SoftwareProgressUpdated;

        _developerInfoHelper.Load();

        await base.OnDerivedLoadAsync();
    }

    protected override async Task OnDerivedUnloadAsync()
    {
        _softwareUpdateMonitor.SoftwareProgressUpdated -= SoftwareProgressUpdated;
        _developerInfoHelper.Unload();

        await base.OnDerivedUnloadAsync();
    }

    protected override async Task OnPageFinalizedAsync()
    {
        // Runs only at finalization, not on unload, so leaving and returning to the page keeps the
        // monitor's state.
        _softwareUpdateMonitor.Finish();

        _developerInfoHelper.Finish();

        await base.OnPageFinalizedAsync();
    }

    protected abstract void OnProductInfoSet();

    private void SoftwareProgressUpdated(object sender, SoftwareUpdateProgress updateMessage)
    {
        UpdateProgressMessage(updateMessage);
    }

    private void UpdateProgressMessage(SoftwareUpdateProgress updateMessage)
    {
        if (updateMessage == null)
        {
            return;
        }

        // Failed and Idle messages return before any UI change, so the previously shown texts and
        // button state stay as they were.
        if (updateMessage.CurrentSoftwareUpdateState == CommonSoftwareUpdateStatesEnum.Failed)
        {
            _logger.Warn("Failed update progress appeared...");
            return;
        }

        if (updateMessage.CurrentSoftwareUpdateState == CommonSoftwareUpdateStatesEnum.Idle)
        {
            _logger.Info("Do nothing when state is idle...");
            return;
        }

        // The bar is shown only above zero, so a 0% message still updates texts while keeping the
        // bar hidden.
        ShowProgress = updateMessage.UpdateProgressInPercentage > 0;
        Progress = updateMessage;
        IsUpdating = updateMessage.IsUpdateInProgress;

        // Passing HasSecondaryProduct lets the provider choose texts for a two-product setup.
        var textBlock = SoftwareUpdateTextProvider.GetCurrentUpdateProgressTextBlock(SetupConductor.Parameters.Product, updateMessage, HasSecondaryProduct);
        PageTitle = textBlock.Title;
        BodyText = textBlock.ProgressText;
        MetaText = textBlock.AdditionalDescriptionText;

        // The primary button is enabled only when the message says no update is in progress.
        FooterViewModel.Primary.IsEnabled = !IsUpdating;
    }

    private void SetupProductSpecificFeatures()
    {
        Unfinished.DE16.TODO_BEFORE_RELEASE("BleConnectedAudioProduct is null, because we are using BlePortableAudioProduct in the Parameters??. This happens in the FTS as well");
        // A BLE product type of Unknown falls back to the product type stored in the setup
        // parameters.
        var productTypeFromBleProduct = ProductTypeFactory.GetProductTypeByBleProduct(SetupConductor.Parameters?.BleConnectedAudioProduct);
        var productType = productTypeFromBleProduct != ProductType.Unknown ? productTypeFromBleProduct : SetupConductor.Parameters?.ProductSetup?.ProductType;
        ProductImageType = ProductPreferenceHelper.GetPreferredImageTypeForProductType(productType, SetupConductor.Parameters.CaseProduct);
    }

    private void DeveloperProgressUpdated(string developerInfoText)
    {
        DeveloperInfoText = developerInfoText;
    }

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SetupSoftwareUpdatePageViewModelBase));
}

/// <summary>
/// Builds developer-only progress text and watches for transfers that stop advancing. Each method
/// does nothing outside internal or debug builds.
/// </summary>
public class SoftwareUpdateDeveloperInfoHelper
{
    private readonly ISoftwareUpdateMonitor _softwareUpdateMonitor;
    private readonly Action<string> _progressUpdatedCallback;
    private readonly System.Timers.Timer _timer;
    /// <summary>
    /// Keyed by product name, so each product keeps only its most recent progress message.
    /// </summary>
    private readonly Dictionary<string, SoftwareUpdateProgress> _upgradeProgressDictionary = new();

    public SoftwareUpdateDeveloperInfoHelper(ISoftwareUpdateMonitor softwareUpdateMonitor, Action<string> progressUpdatedCallback)
    {
        _softwareUpdateMonitor = softwareUpdateMonitor;
        _progressUpdatedCallback = progressUpdatedCallback;

        // 5000 ms interval. The timer starts only in developer builds, and it has no effect until
        // Load attaches the Elapsed handler.
        _timer = new System.Timers.Timer(5000);
        if (IsDeveloping)
        {
            _timer.Start();
        }
    }

    private bool IsDeveloping => StaticBuildTypeManager.IsInternalOrDebug;

    /// <summary>
    /// Returns "no errors" for an empty list. Otherwise it returns one line per error, prefixed
    /// with its time as [HH:mm:ss].
    /// </summary>
    public static string GetErrorsAsFormattedText(ISoftwareUpdateMonitor softwareUpdateMonitor)
    {
        if (!softwareUpdateMonitor.DeveloperErrors.Any())
        {
            return "no errors";
        }

        var errors = new StringBuilder();

        foreach (var errorInfo in softwareUpdateMonitor.DeveloperErrors)
        {
            var timeStampText = errorInfo.TimeStamp.ToString("HH:mm:ss");
            errors.AppendLine($"[{timeStampText}]{errorInfo.GetErrorAsFormattedText()}");
        }

        return errors.ToString();
    }

    public void Load()
    {
        if (!IsDeveloping) return;

        _softwareUpdateMonitor.SoftwareProgressForDevelopersUpdated += OnProgressChanged;
        _timer.Elapsed += OnTimerElapsed;
    }

    public void Unload()
    {
        if (!IsDeveloping) return;

        _softwareUpdateMonitor.SoftwareProgressForDevelopersUpdated -= OnProgressChanged;
        _timer.Elapsed -= OnTimerElapsed;
    }

    public void Finish()
    {
        if (!IsDeveloping) return;

        // Stop and Dispose run only where the constructor started the timer.
        _timer.Stop();
        _timer.Dispose();
    }

    private void OnProgressChanged(object sender, SoftwareUpdateProgress progress)
    {
        // Exceptions are logged at debug level and not rethrown, so a bad progress message does
        // not escape into the monitor's event call.
        try
        {
            var progressText = GetDeveloperInfoText(progress);
            _progressUpdatedCallback?.Invoke(progressText);
        }
        catch (Exception ex)
        {
            _logger.Debug(() => "Error getting developer text, ex: " + ex.Message);
        }
    }

    private string GetDeveloperInfoText(SoftwareUpdateProgress updateMessage)
    {
        // A null message or an empty product name yields an empty string. The callback still
        // passes that string on, which clears the shown developer text.
        if (!StaticBuildTypeManager.IsInternalOrDebug || updateMessage == null) return string.Empty;
        var productName = updateMessage.DeveloperInfo.ProductName;
        if (string.IsNullOrEmpty(productName)) return string.Empty;
        // Storing before formatting means the report lists every product seen so far, for example
        // two blocks when two products are updating.
        _upgradeProgressDictionary[productName] = updateMessage;

        var sb = new StringBuilder();

        sb.AppendLine("DEBUG");

        foreach (var item in _upgradeProgressDictionary.Values)
        {
            var debugText = GetDeveloperInfoTextForOne(item);
            sb.AppendLine();
            sb.AppendLine(debugText);
        }

        sb.AppendLine("Errors");
        sb.AppendLine(GetErrorsAsFormattedText(_softwareUpdateMonitor));
        return sb.ToString();
    }

    private string GetDeveloperInfoTextForOne(SoftwareUpdateProgress updateMessage)
    {
        return new StringBuilder()
            .AppendLine($"Name={updateMessage.DeveloperInfo.ProductName}")
            .AppendLine($"VersionToUpdate={updateMessage.DeveloperInfo.VersionToUpdateTo}")
            .AppendLine($"Timestamp={updateMessage.DeveloperInfo.TransferringTimestamp:HH:mm:ss} (delta: {updateMessage.DeveloperInfo.ElapsedTransferringDeltaTime.TotalMilliseconds}ms)")
            .AppendLine($"State={updateMessage.CurrentSoftwareUpdateState}")
            .AppendLine($"MoreState={updateMessage.DeveloperInfo.LatestState}")
            .AppendLine($"PendingSignal={updateMessage.DeveloperInfo.IsWaitingForSignalToProceedReboot}")
            .AppendLine($"Progress={updateMessage.DeveloperInfo.Progress} %")
            .AppendLine($"timeRemaining={updateMessage.DeveloperInfo.EstimatedTimeRemainingInSec} sec]")
            .AppendLine($"Speed={updateMessage.DeveloperInfo.Speed} Kbps")
            .AppendLine($"BytesTransferred={ConvertBytesToMegabytes(updateMessage.DeveloperInfo.TransferredBytes)} mB")
            .AppendLine($"BytesToTransfer={ConvertBytesToMegabytes(updateMessage.DeveloperInfo.TotalBytesToTransfer)} mB")
            .AppendLine($"ElapsedTime={updateMessage.DeveloperInfo.ElapsedTransferringTime}")
            .ToString();
    }

    private void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
        CheckForStallUpgrades();
    }

    private void CheckForStallUpgrades()
    {
        // Runs every 5 s. A product below 100% whose last transfer timestamp is more than 15 s old
        // logs "OTA is stalling" on each tick until it moves again.
        foreach (var upgradeDetails in _upgradeProgressDictionary.Values)
        {
            var isCompletedProgress = upgradeDetails.DeveloperInfo.Progress >= 100;
            // Compares against local time with DateTime.Now, so the timestamp has to be in local
            // time as well.
            var isUpToDate = upgradeDetails.DeveloperInfo.TransferringTimestamp > DateTime.Now.AddSeconds(-15);

            // do nothing on completed progress
            if (isCompletedProgress) continue;

            if (!isUpToDate)
            {
                _logger.Debug(() => "OTA is stalling");
            }
        }
    }

    private static double ConvertBytesToMegabytes(long bytes)
    {
        // Divides by 1024 twice, for example 5,242,880 bytes gives 5.0.
        return (bytes / 1024f) / 1024f;
    }

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SoftwareUpdateDeveloperInfoHelper));
}
