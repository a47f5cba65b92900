/*
 * Reports each earbud's placement (in case, in ear, outside) along with a side value, both on
 * request and when the device pushes an earbud-location indication. GetBudsPositionAsync sends an
 * earbudLocationGetReq over the control characteristic and maps the Local, Remote and Side fields
 * of the reply. OnHandleIndicatorMessageAsync maps an earbudLocationInd the same way and raises
 * EarbudPlacementChanged. Both paths share the Convert overloads, so a reply and an indication
 * with the same fields give the same mapped values.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Models.Placement;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Earbuds;
using System.Collections.Concurrent;

namespace OneApp.Syrotec.Api;

internal class PlacementApi : BaldwinApi
{
    private readonly BaldwinControlCharacteristic _controlCharacteristic;
    private readonly bool _isPlacementSupported;

    public PlacementApi(
        BaldwinControlCharacteristic controlCharacteristic,
        ITinyMessengerHub tinyMessengerHub,
        Func<bool> isBleConnectedFunc,
        bool isPlacementSupported) : base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
        _isPlacementSupported = isPlacementSupported;
    }

    public event EventHandler<SyrotecEarbudPlacementInfo>? EarbudPlacementChanged;

    /// <summary>
    /// Returns null without sending a request when placement is unsupported.
    /// </summary>
    public async Task<SyrotecEarbudPlacementInfo?> GetBudsPositionAsync(CancellationToken token = default)
    {
        if (!_isPlacementSupported)
        {
            return default;
        }

        return await PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.earbudLocationGetReq = new earbudLocationGetReqt(),
                msg => msg.earbudLocationGetRsp,
                token: token),
            location => Convert(location.Local, location.Remote, location.Side),
            null,
            "GetEarbudsPosition");
    }

    /// <inheritdoc/>
    protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTimestamp = null)
    {
        earbudLocationIndt? earbudLocationInd = notificationMessage.earbudLocationInd;

        if (earbudLocationInd is not null)
        {
            SyrotecEarbudPlacementInfo deviceLocation = Convert(earbudLocationInd.Local, earbudLocationInd.Remote, earbudLocationInd.Side);
            EarbudPlacementChanged?.Invoke(this, deviceLocation);
        }

        // Forwards to the base handler after raising the event, whether or not the message carried
        // a location.
        return base.OnHandleIndicatorMessageAsync(notificationMessage);
    }

    /// <inheritdoc/>
    protected internal override bool CanHandleIndication(baldwinToHostMsg message)
    {
        return message.earbudLocationInd is not null;
    }

    private SyrotecEarbudPlacementInfo Convert(EarbudLocationt local, EarbudLocationt remote, SideT side)
    {
        return new SyrotecEarbudPlacementInfo(Convert(local), Convert(remote), Convert(side));
    }

    /// <summary>
    /// Any side other than left or right, including an unknown one, maps to
    /// BatterySidesEnum.Undefined.
    /// </summary>
    private BatterySidesEnum Convert(SideT side)
    {
        return side switch
        {
            SideT.SideLeft => BatterySidesEnum.Left,
            SideT.SideRight => BatterySidesEnum.Right,
            _ => BatterySidesEnum.Undefined
        };
    }

    /// <summary>
    /// The Unknown wire value and any unlisted value both map to EarbudPlacement.Undefined.
    /// </summary>
    private EarbudPlacement Convert(EarbudLocationt earbudLocation)
    {
        return earbudLocation switch
        {
            EarbudLocationt.EarbudLocationUnknown => EarbudPlacement.Undefined,
            EarbudLocationt.EarbudLocationInCase => EarbudPlacement.InCase,
            EarbudLocationt.EarbudLocationInEar => EarbudPlacement.InEar,
            EarbudLocationt.EarbudLocationOutside => EarbudPlacement.Outside,
            _ => EarbudPlacement.Undefined
        };
    }
}
