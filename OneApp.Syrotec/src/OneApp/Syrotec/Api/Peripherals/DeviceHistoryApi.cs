/*
 * Reads and updates the product's device-history entries over the control characteristic.
 * GetDeviceHistoryAsync requests an entry with a First or Next search, and UpdateDeviceAsync
 * applies connect, disconnect or remove to an entry by index. Each public method converts app
 * enums to protocol enums, starts a request-response task, and passes it to PerformGetSafelyAsync
 * with a fallback response whose status is CmdFailureOther. A response that cannot be obtained
 * therefore fails the same CmdSuccess check as a rejected one.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Models.Peripherals;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.DeviceHistory;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Api.Peripherals;

internal class DeviceHistoryApi : BaldwinApi
{
    private readonly BaldwinControlCharacteristic _controlCharacteristic;

    internal DeviceHistoryApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc)
        : base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
    }

    public async Task<OneApp.Core.Models.ResultBlock<DeviceHistoryData>> GetDeviceHistoryAsync(DeviceHistorySearchTypesEnum searchType, CancellationToken token = default)
    {
        var baldwinSearch = ConvertToBaldwin(searchType);
        // The task starts here and is awaited inside PerformGetSafelyAsync.
        var response = GetDeviceHistoryAsync(_controlCharacteristic, baldwinSearch, token);

        // The identity selector keeps the whole response, so status, index, device status and
        // friendly name are all available below.
        var result = await PerformGetSafelyAsync(response, data => data, new deviceHistoryGetRspt()
        {
            Status = cmdStatust.CmdFailureOther
        }, "Baldwin Device History Fetch");

        if (result.Status == cmdStatust.CmdSuccess)
        {
            // On success, the protocol status is converted to the app enum and returned with the
            // entry's index and friendly name. Any other status gives a failed result with no
            // data.
            return Core.Models.ResultBlock<DeviceHistoryData>.Success(new DeviceHistoryData(ConvertToApp(result.deviceStatus), result.Index, result.friendlyName));
        }
        return Core.Models.ResultBlock<DeviceHistoryData>.Failed();
    }

    public async Task<bool> UpdateDeviceAsync(int index, DeviceHistoryActionsEnum action, CancellationToken token = default)
    {
        var baldwinAction = ConvertToBaldwin(action);
        var response = UpdateDeviceAsync(_controlCharacteristic, index, baldwinAction, token);

        // The fallback status makes an update with no response report false, the same as a
        // rejected update.
        var result = await PerformGetSafelyAsync(response, data => data, new deviceHistorySetRspt()
        {
            Status = cmdStatust.CmdFailureOther
        }, "Baldwin Device History Update");

        return result.Status == cmdStatust.CmdSuccess;
    }

    /// <summary>
    /// Sends the index and protocol action unchanged, so the index must refer to an entry the
    /// product knows.
    /// </summary>
    private Task<BaldwinResponse<deviceHistorySetRspt>> UpdateDeviceAsync(BaldwinControlCharacteristic controlCharacteristic, int index, deviceHistoryActiont action, CancellationToken token = default)
    {
        return controlCharacteristic.PerformRequestResponseAsync(
            msg => msg.deviceHistorySetReq = new deviceHistorySetReqt
            {
                Index = index,
                deviceAction = action
            },
            msg => msg.deviceHistorySetRsp,
            token: token);
    }

    /// <summary>
    /// Only the search mode is sent, so which entry comes back depends on that mode alone.
    /// </summary>
    private Task<BaldwinResponse<deviceHistoryGetRspt>> GetDeviceHistoryAsync(BaldwinControlCharacteristic controlCharacteristic, deviceHistorySearcht deviceHistorySearch, CancellationToken token = default)
    {
        return controlCharacteristic.PerformRequestResponseAsync(
            msg => msg.deviceHistoryGetReq = new deviceHistoryGetReqt { Search = deviceHistorySearch },
            msg => msg.deviceHistoryGetRsp,
            token: token);
    }

    /// <summary>
    /// The Na status and any unrecognised value both map to Remove.
    /// </summary>
    private DeviceHistoryStatusEnum ConvertToApp(deviceHistoryStatust status)
    {
        switch (status)
        {
            case deviceHistoryStatust.DeviceHistoryStatusConnected:
                return DeviceHistoryStatusEnum.Connected;
            case deviceHistoryStatust.DeviceHistoryStatusDisconnected:
                return DeviceHistoryStatusEnum.Disconnected;
            case deviceHistoryStatust.DeviceHistoryStatusNa:
            default:
                return DeviceHistoryStatusEnum.Remove;
        }
    }

    /// <summary>
    /// Undefined and any unrecognised search type become the Na search.
    /// </summary>
    private deviceHistorySearcht ConvertToBaldwin(DeviceHistorySearchTypesEnum searchType)
    {
        switch(searchType)
        {
            case DeviceHistorySearchTypesEnum.First:
                return deviceHistorySearcht.DeviceHistorySearchFirst;
            case DeviceHistorySearchTypesEnum.Next:
                return deviceHistorySearcht.DeviceHistorySearchNext;
            case DeviceHistorySearchTypesEnum.Undefined:
            default:
                return deviceHistorySearcht.DeviceHistorySearchNa;
        }
    }

    /// <summary>
    /// Any action other than Connect, Disconnect or Remove is sent as the Na action.
    /// </summary>
    private deviceHistoryActiont ConvertToBaldwin(DeviceHistoryActionsEnum appDeviceHistoryAction)
    {
        switch (appDeviceHistoryAction)
        {
            case DeviceHistoryActionsEnum.Connect:
                return deviceHistoryActiont.DeviceHistoryActionConnect;
            case DeviceHistoryActionsEnum.Disconnect:
                return deviceHistoryActiont.DeviceHistoryActionDisconnect;
            case DeviceHistoryActionsEnum.Remove:
                return deviceHistoryActiont.DeviceHistoryActionRemove;
            default:
                return deviceHistoryActiont.DeviceHistoryActionNa;
        }
    }
}
