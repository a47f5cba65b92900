/*
 * Reads, writes and tracks the volume of a Baldwin device over its BLE control characteristic.
 * Reads send a volumeGetReq and take Volume from the volumeGetRsp, and writes send an absolute
 * volumeSetReq. A write or an incoming volumeInd replaces _volumeLevelTask with a completed task
 * holding the new level and raises VolumeChanged. Volume hands that same field by ref to
 * CreateAndAssignLazyResultBlock.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Common.Extensions;
using OneApp.Core.Interfaces.LifeCycle;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Lazy;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;

namespace OneApp.Syrotec.Api;

internal class VolumeApi : BaldwinApi
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("VolumeApi");

    private readonly BaldwinControlCharacteristic _controlCharacteristic;

    /// <summary>
    /// Starts null. It is written here by writes and indications, and passed by ref from Volume.
    /// </summary>
    private Task<int>? _volumeLevelTask;

    internal VolumeApi(BaldwinControlCharacteristic controlCharacteristic,
        ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc)
        : base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
    }

    internal event EventHandler<int> VolumeChanged;

    internal LazyResultBlock<int> Volume
        => CreateAndAssignLazyResultBlock(ref _volumeLevelTask, () => GetVolumeAsync(), VolumeChanged);

    public Task<int> ReadVolumeFromProductAsync(CancellationToken token = default)
        => GetVolumeAsync(token);

    internal async Task<bool> WriteVolumeAsync(int volumeStep, CancellationToken token)
    {
        var result = await PerformWriteSafelyAsync(
            () => SetVolumeAsync(volumeStep, _controlCharacteristic, token));

        // A completed task, so the cached value is volumeStep without another device round-trip;
        // for example, after writing 7 the field holds Task.FromResult(7).
        _volumeLevelTask = Task.FromResult(volumeStep);

        VolumeChanged?.Invoke(this, volumeStep);

        // Only BleApiResponseStatus.Success yields true; any other status returns false.
        return result.Status == BleApiResponseStatus.Success;
    }

    protected internal override bool CanHandleIndication(baldwinToHostMsg message)
        => message.volumeInd is not null;

    protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
    {
        if (notificationMessage.volumeInd is not null)
        {
            // The indication carries an unsigned volume, which is cast to int to match the cache
            // and the event argument type.
            int newVolume = (int)notificationMessage.volumeInd.Volume;
            _volumeLevelTask = Task.FromResult(newVolume);
            VolumeChanged?.Invoke(this, newVolume);
        }

        return Task.FromResult(true);
    }

    /// <summary>
    /// The selector unwraps the uint Volume from the response, and 0u is passed with the same type.
    /// The awaited uint is then cast to int.
    /// </summary>
    private async Task<int> GetVolumeAsync(CancellationToken token = default)
        => (int)await PerformGetSafelyAsync(
            GetVolumeAsync(_controlCharacteristic, token),
             data => data.Volume,
            0u,
            "Baldwin Volume fetch");

    private Task<BaldwinResponse<volumeGetRspt>> GetVolumeAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        CancellationToken token = default)
        => controlCharacteristic.PerformRequestResponseAsync(
            msg => msg.volumeGetReq = new volumeGetReqt(),
            msg => msg.volumeGetRsp, token: token);

    /// <summary>
    /// Builds an Absolute set request, so the value is the target level rather than a change.
    /// Convert.ToUInt32 throws OverflowException for a negative value.
    /// </summary>
    private Task<BaldwinResponse<volumeSetRspt>> SetVolumeAsync(
        int newVolume,
        BaldwinControlCharacteristic controlCharacteristic,
        CancellationToken token = default)
        => controlCharacteristic.PerformRequestResponseAsync(
            msg => msg.volumeSetReq = new volumeSetReqt
            {
                setMode = volumeSetReqt.setModet.Absolute,
                Volume = Convert.ToUInt32(newVolume),
            }, msg => msg.volumeSetRsp, token: token,
            isFireAndForget: false);
}
