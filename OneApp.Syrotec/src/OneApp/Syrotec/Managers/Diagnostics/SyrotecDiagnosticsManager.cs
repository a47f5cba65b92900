/*
 * Exposes sensor diagnostics and wake history for a Syrotec product. FetchWakeHistoryAsync reads
 * the wake counter and its ring buffer and orders the reasons newest first. ResetWakeHistoryAsync
 * forwards a reset to the device. OnLoad subscribes to the diagnostics API's DiagnosticEvent and
 * CleanUp unsubscribes, both only when the product type supports sensor diagnostics. Each
 * indication is re-raised as SensorDiagnosticsEvent.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Models.Diagnostics;
using OneApp.Core.Interfaces.Managers;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.Diagnostics;

public class SyrotecDiagnosticsManager : PortableAudioProductManagerBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecDiagnosticsManager));
    public event EventHandler<SensorDiagnosticInd> SensorDiagnosticsEvent;

    public bool IsSupported => SyrotecProduct?.ProductType?.Capabilities.TypeCapabilities.SupportsSensorDiagnostics == true;
    /// <summary>
    /// Null when the loaded product is not a SyrotecPortableAudioProduct, which makes the methods
    /// below return null or a completed task.
    /// </summary>
    private SyrotecPortableAudioProduct SyrotecProduct => PortableProduct as SyrotecPortableAudioProduct;

    /// <summary>
    /// Example: with 14 wakeups, LastWakeup 2 and a 12-slot buffer, the order is slots 2, 1, 0,
    /// then 11 down to 3. With 5 wakeups and LastWakeup 4, only slots 4 down to 0 are read.
    /// </summary>
    public async Task<WakeHistory> FetchWakeHistoryAsync()
    {
        var diagnosticsApi = SyrotecProduct?.DiagnosticsApi;
        if (diagnosticsApi != null)
        {
            var rsp = await diagnosticsApi.RequestWakeCounterAsync();
            var wakeHistory = new WakeHistory { WakeCount = (int)rsp.NumberOfWakeups };
            var lastWakeupIndex = (int)rsp.LastWakeup;
            _logger.Info($"Total wakeups: {rsp.NumberOfWakeups}");
            _logger.Info($"Last wake index: {rsp.LastWakeup}");

            // A zero count returns an empty list without reading the buffer.
            if (wakeHistory.WakeCount == 0)
            {
                return wakeHistory;
            }

            for (var i = lastWakeupIndex; i >= 0; i--)
            {
                wakeHistory.WakeReasons.Add(rsp.Histories[i]);
            }

            // If more as total 12 wakes, the history continue downwards.
            // If ring buffer has been overwritten, we should grab the remaining history.
            if (rsp.NumberOfWakeups >= 12)
            {
                // Walks from the buffer's actual end back to just after the newest slot, so these
                // older entries follow the newer ones.
                for (var i = rsp.Histories.Count() - 1; i > lastWakeupIndex; i--)
                {
                    wakeHistory.WakeReasons.Add(rsp.Histories[i]);
                }
            }

            _logger.Info($"Total wake reasons collected: {wakeHistory.WakeReasons.Count}");

            return wakeHistory;
        }
        // Null means the product offers no diagnostics API.
        return null;
    }

    public Task ResetWakeHistoryAsync()
    {
        // A missing product or API gives an already completed task, so callers can always await
        // the result.
        return SyrotecProduct?.DiagnosticsApi?.ResetWakeCounterAsync(CancellationToken.None) ?? Task.CompletedTask;
    }

    protected override Task InitAsync()
    {
        return Task.CompletedTask;
    }

    protected override void OnLoad()
    {
        base.OnLoad();

        if (IsSupported)
        {
            var diagnosticsApi = SyrotecProduct?.DiagnosticsApi;
            if (diagnosticsApi != null)
            {
                diagnosticsApi.DiagnosticEvent += OnDiagnosticsIndicationReceived;
            }
        }
    }

    protected override void CleanUp()
    {
        base.CleanUp();

        // Mirrors the subscription in OnLoad, so the handler is removed under the same support
        // check.
        if (IsSupported)
        {
            var diagnosticsApi = SyrotecProduct?.DiagnosticsApi;
            if (diagnosticsApi != null)
            {
                diagnosticsApi.DiagnosticEvent -= OnDiagnosticsIndicationReceived;
            }
        }
    }

    private void OnDiagnosticsIndicationReceived(object sender, SensorDiagnosticInd ind)
    {
        SensorDiagnosticsEvent?.Invoke(this, ind);
    }
}
