/*
 * Turns audio-scene debug indications from the device into AudioSceneDebugInd events for
 * subscribers. CanHandleIndication claims only messages that carry an audioSceneDebugInd.
 * OnHandleIndicatorMessageAsync copies that indication's raw scene scores into a model object and
 * raises AudioSceneDebugEvent with it.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Models.ML;
using OneApp.Core.Interfaces.Services;
using OneApp.Logging;
using System;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Api;

internal class MLPerformanceMonitorApi : BaldwinApi
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MLPerformanceMonitorApi");

    private BaldwinControlCharacteristic _controlCharacteristic;

    public event EventHandler<AudioSceneDebugInd>? AudioSceneDebugEvent;

    public MLPerformanceMonitorApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc) :
        base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
    }

    internal protected override bool CanHandleIndication(baldwinToHostMsg message) => message.audioSceneDebugInd is not null;
    protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
    {
        // The type pattern also filters out null, so a message without a debug indication falls
        // through and no event is raised. The handler awaits nothing and always returns a
        // completed task.
        switch(notificationMessage.audioSceneDebugInd)
        {
            case audioSceneDebugIndt debugInd:
                var audioSceneInd = new AudioSceneDebugInd()
                {
                    AudioScene = debugInd.audioScene,
                    CalmPassive = debugInd.calmPassiveRaw,
                    CalmActive = debugInd.calmActiveRaw,
                    BoringNoisy = debugInd.boringNoisyRaw,
                    ChaoticNoisy = debugInd.chaoticNoisyRaw,
                    Entropy = debugInd.entropyRaw,
                    HMM = debugInd.hmmRaw
                };

                // Subscribers run synchronously before the handler returns. With no subscribers,
                // the indication is dropped.
                AudioSceneDebugEvent?.Invoke(this, audioSceneInd); 
                break;
        }

        return Task.CompletedTask;

    }
}
