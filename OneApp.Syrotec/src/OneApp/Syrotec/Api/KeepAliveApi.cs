/*
 * Sends a keep-alive indication to the device over the control characteristic when the BLE link is
 * up, and does nothing when it is down. The write is fire-and-forget and doesn't take the
 * characteristic's write lock. The returned task is the write's own task.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Api;

internal class KeepAliveApi : BaldwinApi
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("KeepAliveApi");

    private readonly BaldwinControlCharacteristic _controlCharacteristic;

    public KeepAliveApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc) :
        base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
    }
    public Task SendKeepAliveAsync(CancellationToken token = default)
    {
        try
        {
            if (!IsBleConnected)
            {
                _logger.Debug(() => $"Cannot send keep alive when not connected");
                return Task.CompletedTask;
            }

            var keepAliveMessage = new hostToBaldwinMsg
            {
                keepAliveInd = new keepAliveIndt()
            };
            // The method isn't async, so the catch below only sees exceptions thrown while
            // starting the write. A fault inside the returned task reaches whoever awaits it and
            // isn't logged here.
            return _controlCharacteristic.PerformWriteFireAndForgetWithoutLockAsync(keepAliveMessage, token, $"keepAliveIndt");
        }
        catch(Exception ex)
        {
            _logger.Warn(ex ,"Failed to send keep alive", []);
            throw;
        }
    }
}
