/*
 * Bridges the device-history part of the Baldwin control protocol to the app. Device-history
 * indications are claimed by CanHandleIndication and re-raised through DeviceStatusChanged.
 * GetDeviceAsync pulls one history entry per request/response exchange over the control
 * characteristic. Entries are walked like a cursor: a call with first set starts the search, later
 * calls continue it, and HasMore tells the caller whether another call is worthwhile.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using OneApp.Logging;

namespace OneApp.Syrotec.Api.BluetoothManagement;

internal class SyrotecBluetoothManagementApi : BaldwinApi
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecBluetoothManagementApi));

    private readonly BaldwinControlCharacteristic _controlCharacteristic;

    internal SyrotecBluetoothManagementApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc) : base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
    }

    public event EventHandler<SyrotecBluetoothManagementDevice?>? DeviceStatusChanged;

    /// <summary>
    /// Claims only messages that carry a device-history indication; messages without one are not
    /// handled here.
    /// </summary>
    protected internal override bool CanHandleIndication(baldwinToHostMsg message) => message.deviceHistoryInd is not null;

    protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = default)
    {
        if (notificationMessage.deviceHistoryInd != null)
        {
            // The event is raised synchronously, before the completed task is returned, and
            // handlers receive whatever Convert yields for the indication.
            DeviceStatusChanged?.Invoke(this, notificationMessage.deviceHistoryInd.Convert());
        }

        return Task.CompletedTask;
    }

    public async Task<(SyrotecBluetoothManagementDevice Device, bool HasMore)?> GetDeviceAsync(bool first, bool onlyGetConnected = false, CancellationToken token = default)
    {

        // First restarts the search and Next continues from the previous entry; the criteria can
        // narrow the search to connected devices only.
        var request = new deviceHistoryGetReqt
        {
            Search = first ? deviceHistorySearcht.DeviceHistorySearchFirst : deviceHistorySearcht.DeviceHistorySearchNext,
            Criteria = onlyGetConnected ? deviceHistorySearchCriteriat.DeviceHistorySearchCriteriaConnectedOnly : deviceHistorySearchCriteriat.DeviceHistorySearchCriteriaAll,
        };

        var response = await PerformGetSafelyAsync(_controlCharacteristic.PerformRequestResponseAsync(
                                                        msg =>
                                                        {
                                                            msg.deviceHistoryGetReq = request;
                                                        },
                                                        rsp => rsp.deviceHistoryGetRsp,
                                                        token: token
                                                    ),
                                                    data => data,
                                                    debugName: "SyrotecGetConnectedDevice"
        );
        if (response is not null)
        {
            // HasNext is compared with true, so a missing flag counts as no further entries.
            return new(response.Convert(), response.HasNext == true);
        }

        // A null response yields null, so callers must check the result before reading Device or
        // HasMore.
        return null;
    }
}
