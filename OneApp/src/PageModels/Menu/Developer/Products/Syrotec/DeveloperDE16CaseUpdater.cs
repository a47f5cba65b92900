/*
 * Runs a software update on a product case once the user confirms a notes dialog. The update comes
 * either from a locally retrieved zip package or from the case's own update process for an
 * optional target version. Progress callbacks from the update manager and any caught failure both
 * go to ProgressUpdated. That method builds a summary of state, remaining seconds, percentage and
 * exception text, and passes it to ProgressUpdatedCommand. The case given to
 * StartSoftwareUpdateAsync is stored, so later progress callbacks read that case's update manager.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec.Managers.Case;
using OneApp.Syrotec.Managers.DFU.Case;
using OneApp.Application.Developer.DFU;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Software;
using OneApp.Core.Models.Product.Software;
using OneApp.Developer.Bluetooth.BleHelpers;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using System;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;

namespace OneApp.PageModels.Menu.Developer.Products.Syrotec;

public class DeveloperDE16CaseUpdater
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeveloperDE16CaseUpdater));
    private readonly IAppServices _appServices;
    private readonly DeveloperSyrotecCaseLocalSoftwarePackageRetriever _localSoftwarePackageRetriever;
    private readonly IProductDiscoveryManager _productDiscoveryManager;
    /// <summary>
    /// Set at the start of every StartSoftwareUpdateAsync call and read by ProgressUpdated; while
    /// it is null, progress reports are dropped.
    /// </summary>
    private IProductCase? _productCase;
    /// <summary>
    /// Cleared once the user confirms and set by the outer catch, so a summary shows only a failure
    /// from the current run.
    /// </summary>
    private Exception? _lastException;

    public DeveloperDE16CaseUpdater(IAppServices appServices, IProductDiscoveryManager productDiscoveryManager)
    {
        _appServices = appServices;
        _productDiscoveryManager = productDiscoveryManager;
        _localSoftwarePackageRetriever = new DeveloperSyrotecCaseLocalSoftwarePackageRetriever();
    }

    /// <summary>
    /// Receives each formatted progress summary; when it is null the summaries are discarded.
    /// </summary>
    public RelayCommand<string?>? ProgressUpdatedCommand { get; set; }

    public async Task StartSoftwareUpdateAsync(IProductCase? appCase, string? targetVersion = null, bool useLocalFile = false)
    {
        try
        {
            // Stored before the prompt, so even a declined run replaces the case that later
            // progress reports read.
            _productCase = appCase;

            var text = new StringBuilder()
                .AppendLine("Estimates:")
                .AppendLine("are not necessarily correct, just be patient.")
                .AppendLine()
                .AppendLine("Reconnection:")
                .AppendLine("unstable sometimes. Might result in 'successful' update even though we failed to reconnect.")
                .ToString();

            var confirmed = await _appServices.Dialog.ShowPromptAsync(DebugStrings.NoNeedForTranslation(text), title: "A few notes!");
            // Declining returns before the last exception is cleared or any update starts.
            if (!confirmed)
                return;
            _lastException = null;
            // appCase is dereferenced without a check, so a null case throws here and is reported
            // through the outer catch.
            var softwareUpdateManager = appCase!.SoftwareUpdateManager;
            if (useLocalFile)
            {
                // A local-file request whose manager lacks the local-file interface, or whose
                // retriever returns no package, ends the method with no update and no progress
                // report.
                if (softwareUpdateManager is ILocalFileProductSoftwareUpdateManager localFileSoftwareUpdateManger)
                {
                    var localZipPackage = await _localSoftwarePackageRetriever.GetLocalZipDownloadPackageAsync();
                    if (localZipPackage is not null)
                    {
                        Exception? anySwappedException = null;
                        try
                        {
                            // Bluetooth discovery is stopped for the local update and restarted in
                            // finally, whether the update succeeds or throws.
                            await _productDiscoveryManager.StopBluetoothDiscoveryAsync();
                            await localFileSoftwareUpdateManger.RunUpdateProcessFromLocalPackageAsync(OnUpdateProgressChanged, localZipPackage);
                        }
                        catch (Exception ex)
                        {
                            // The exception is held rather than rethrown here, so the discovery
                            // restart in finally completes first.
                            anySwappedException = ex;
                        }
                        finally
                        {
                            await _productDiscoveryManager.StartBleDiscoveryIfNeededAsync();
                        }

                        // ExceptionDispatchInfo rethrows with the original stack trace; the outer
                        // catch then logs it and sends a final summary.
                        if (anySwappedException is not null)
                            ExceptionDispatchInfo.Capture(anySwappedException).Throw();
                    }
                }
            }
            else
            {
                await softwareUpdateManager.RunUpdateProcessAsync(OnUpdateProgressChanged, targetVersion);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error occured during software update");
            _lastException = ex;
            ProgressUpdated();
        }
    }

    private void OnUpdateProgressChanged(SoftwareUpdateProgress softwareUpdateProgress)
        => ProgressUpdated();

    /// <summary>
    /// A summary is only sent when the stored case uses the Syrotec case update manager and that
    /// manager already has update info; otherwise nothing is reported, even after a failure.
    /// </summary>
    private void ProgressUpdated()
    {
        if (_productCase?.SoftwareUpdateManager is not SyrotecProductCaseSoftwareUpdateManager updateManager)
            return;

        var info = updateManager.LatestSoftwareUpdateInfo;
        if (info is null)
            return;

        var state = info.SoftwareUpdateProgress.CurrentSoftwareUpdateState;
        var secondsLeft = info.SoftwareUpdateProgress.RemainingTimeInSec.ToString();
        // Example: a message "timeout" with no inner exception gives "timeout - inner=", because
        // the null inner message concatenates as empty.
        var exception = _lastException != null
            ? _lastException.Message + " - inner=" + _lastException.InnerException?.Message
            : "no exception message";

        var builder = new StringBuilder()
            .AppendLine($"commonState={state}")
            .AppendLine($"innerState={info.InnerUpdateState}")
            .AppendLine($"secondsLeft={secondsLeft} ({info.SoftwareUpdateProgress.UpdateProgressInPercentage}%)")
            .AppendLine($"exception={exception}");

        ProgressUpdatedCommand?.TryExecute(builder.ToString());

        // The progress info itself can ask for BLE discovery to be turned back on during the
        // update.
        if (info.SoftwareUpdateProgress.ShouldEnableBLEScanIfDisabled)
            _productDiscoveryManager.StartBleDiscoveryIfNeededAsync();
    }
}
