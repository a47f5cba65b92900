/*
 * Reads, writes and tracks a device's tone-touch setting over a BLE control characteristic,
 * turning integer X/Y/Z coefficients scaled by 32767 into fractional levels and back. A lazily
 * fetched get request, incoming indications and successful set requests all store their result in
 * one cached task, `_tonetouchTask`. Indications and writes replace that cache with an already
 * completed task, so a later read through the lazy result sees the newest model without another
 * request. Indications also raise `ToneTouchModelChanged`.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;
using OneApp.SharedPortableAudio.Providers;

namespace OneApp.Syrotec.Api;

internal class ToneTouchApi : BaldwinApi
{
    private readonly BaldwinControlCharacteristic _controlCharacteristic;
    private readonly ProductType _productType;
    /// <summary>
    /// Shared cache read through ToneTouchResult; overwritten by indications and by successful
    /// writes, never by failed ones.
    /// </summary>
    private Task<ToneTouchModel> _tonetouchTask;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ToneTouchApi");
    
    internal ToneTouchApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc, ProductType productType) 
        : base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
        _productType = productType;
    }

    internal event EventHandler<ToneTouchModel> ToneTouchModelChanged;

    /// <summary>
    /// The cache field is passed by reference with the fetch delegate and change event, so the
    /// block works from the same task the other paths overwrite.
    /// </summary>
    internal LazyResultBlock<ToneTouchModel> ToneTouchResult => CreateAndAssignLazyResultBlock(ref _tonetouchTask,
        () => GetToneTouchAsync(), ToneTouchModelChanged);

    /// <summary>
    /// Claims only messages that carry a tone-touch indication; every other message is left for
    /// other handlers.
    /// </summary>
    protected internal override bool CanHandleIndication(baldwinToHostMsg message) => message.toneTouchInd != null;

    protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
    {
        if (notificationMessage.toneTouchInd != null)
        {
            var toneTouchModel = Convert(notificationMessage.toneTouchInd.Coefficients, _productType);
            // The cache is replaced before the event fires.
            _tonetouchTask = Task.FromResult(toneTouchModel);
            ToneTouchModelChanged?.Invoke(this, toneTouchModel);
        }
        
        // Completes with true whether or not the message held an indication.
        return Task.FromResult(true);
    }
    
    internal async Task<bool> WriteToneTouchAsync(ToneTouchConfiguration configuration, CancellationToken token)
    {
        var response = await PerformWriteSafelyAsync(() => SetToneTouchAsync(configuration, _controlCharacteristic, token));
        // Any status other than Success, including failures the safe wrapper catches, yields
        // false.
        return response.Status == BleApiResponseStatus.Success;
    }
    
    private async Task<ToneTouchModel> GetToneTouchAsync(CancellationToken token = default)
    {
        // Fallback model with all-zero levels; when the mapper has no limits for this product
        // type, default limits are used.
        var defaultModel = new ToneTouchModel(new ToneTouchConfiguration(0f, 0f, 0f, 0f, 0f, false), PortableToneTouchMapper.GetToneTouchLimit(_productType) ?? new ToneTouchLimiting());
        return await PerformGetSafelyAsync(
            GetToneTouchAsync(_controlCharacteristic, token), 
            (data) => Convert(data, _productType),
            defaultModel,
            "Baldwin ToneTouch Fetch"
        );
    }
    
    private Task<BaldwinResponse<toneTouchGetRspt>> GetToneTouchAsync(BaldwinControlCharacteristic controlCharacteristic, 
        CancellationToken token = default)
    {
        return controlCharacteristic.PerformRequestResponseAsync(
            msg =>
            {
                // The request builder fills in only the get field; the selector below picks the
                // matching response field out of the reply.
                msg.toneTouchGetReq = new toneTouchGetReqt();
            },
            msg => msg.toneTouchGetRsp,
            token: token);
    }
    
    private async Task<BaldwinResponse<toneTouchSetRspt>> SetToneTouchAsync(ToneTouchConfiguration configuration, 
        BaldwinControlCharacteristic controlCharacteristic, CancellationToken token)
    {
        var response = await controlCharacteristic.PerformRequestResponseAsync(
            msg =>
            {
                msg.toneTouchSetReq = new toneTouchSetReqt()
                {
                    Coefficients = Convert(configuration)
                };
            },
            msg => msg.toneTouchSetRsp,
            isFireAndForget: false,
            token: token);

        // On success the cache holds the configuration that was sent, not a value read back from
        // the device.
        if (response.IsSuccess)
            _tonetouchTask = Task.FromResult(new ToneTouchModel(configuration, PortableToneTouchMapper.GetToneTouchLimit(_productType) ?? new ToneTouchLimiting()));
        
        return response;
    }
    
    /// <summary>
    /// Missing coefficients count as zero on every axis.
    /// </summary>
    private ToneTouchModel Convert(toneTouchGetRspt toneTouchStatus, ProductType productType)
        => Convert(toneTouchStatus.Coefficients?.X ?? 0, toneTouchStatus.Coefficients?.Y ?? 0, toneTouchStatus.Coefficients?.Z ?? 0, productType);
    
    private ToneTouchModel Convert(CoefficientsT coefficients, ProductType productType) 
        => Convert(coefficients?.X ?? 0, coefficients?.Y ?? 0, coefficients?.Z ?? 0, productType);
    
    private ToneTouchModel Convert(int x, int y, int z, ProductType productType)
    {
        // X and Y keep their sign: x = 16384 gives about 0.50002, x = -32767 gives -1.0.
        var xLevel = x / 32767.0;
        var yLevel = y / 32767.0;
        // Z is clamped at zero, so z = -100 becomes 0.0.
        var zLevel = z > 0 ? z / 32767.0 : 0.0;
        
        return new ToneTouchModel(new ToneTouchConfiguration(xLevel, yLevel, zLevel, true, string.Empty, ""),  
            PortableToneTouchMapper.GetToneTouchLimit(productType) ?? new ToneTouchLimiting());
    }
    
    private CoefficientsT Convert(ToneTouchConfiguration configuration)
    {
        // The cast truncates toward zero: X = 0.5 gives 16383.5, stored as 16383, which reads back
        // as about 0.49998.
        return new CoefficientsT()
        {
            X = (int)(configuration.X * 32767f),
            Y = (int)(configuration.Y * 32767f),
            Z = (int)(configuration.Z * 32767f),
        };
    }
}
