/*
 * Starts installing a PUC record on a product and waits for the product to report the install
 * state through PUCInstallRecordIdStateChanged. The handler unsubscribes itself and completes the
 * TaskCompletionSource that InstallRecordAndWaitAsync awaits, so each started install waits for
 * one event.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.PUC;
using OneApp.Logging;

namespace OneApp.Helpers.Product;

public class PUCRecordInstaller
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("PUCRecordInstaller");
    private readonly IProduct _product;
    /// <summary>
    /// A new instance is created for each install that starts. The handler completes whichever
    /// instance is current.
    /// </summary>
    private TaskCompletionSource<PUCInstallRecordIdState>? _installStateTaskCompletionSource;

    public PUCRecordInstaller(IProduct product)
    {
        _product = product;
    }

    public async Task<bool> InstallRecordAndWaitAsync(string? recordId)
    {
        // A null or empty id returns false without contacting the product. An install the product
        // refuses to start also returns false.
        if (!string.IsNullOrEmpty(recordId))
        {
            var isInstalling = await _product.PUC.InstallRecordAsync(recordId!);
            if (isInstalling)
            {
                _installStateTaskCompletionSource = new();
                _product.PUC.PUCInstallRecordIdStateChanged += OnInstallRecordIdStateChanged;

                // No timeout applies here. The call stays suspended until the handler sets a
                // result.
                var recordIdInstallationState = await _installStateTaskCompletionSource.Task;
                if (recordIdInstallationState == PUCInstallRecordIdState.Success || recordIdInstallationState == PUCInstallRecordIdState.Ongoing)
                {
                    return true;
                }
            }
        }

        return false;
    }

    private void OnInstallRecordIdStateChanged(object sender, PUCInstallRecordIdState installState)
    {
        _logger.Debug(() => $"InstallRecordId State changed; state={installState}");
        // Every state completes the task and detaches the handler; the waiter counts only
        // Success and Ongoing as installed.
        _product.PUC.PUCInstallRecordIdStateChanged -= OnInstallRecordIdStateChanged;
        _installStateTaskCompletionSource?.SetResult(installState);
    }
}
