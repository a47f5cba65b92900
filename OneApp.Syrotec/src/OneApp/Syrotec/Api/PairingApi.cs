/*
 * Reads and writes an earbud pair's pairing-mode flag and true-wireless (TWS) status over the
 * Baldwin control characteristic, and keeps both current from device indications. Each read builds
 * a request message, sends it through PerformRequestResponseAsync and maps the typed response into
 * app models through the Convert overloads. The cached reads live in _pairingModeTask and
 * _trueWirelessTask, which are handed by ref to the lazy blocks. The indication handler overwrites
 * those same fields with completed tasks and then raises PairingModeChanged or
 * TrueWirelessChanged. The write methods assign neither cached field.
 */
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Earbuds;
using OneApp.Core.Models.Product.Pairing;
using OneApp.Core.Models.TrueWireless;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;
using System.Collections.Concurrent;

namespace OneApp.Syrotec.Api;

internal class PairingApi : BaldwinApi
{
    private readonly ILogger _logger;
    private readonly BaldwinControlCharacteristic _controlCharacteristic;
    /// <summary>
    /// When false, both reads return empty values without sending any request. The two write
    /// methods do not check this flag.
    /// </summary>
    private readonly bool _isTrueWireLessSupported;

    /// <summary>
    /// Shared by the TrueWirelessRead lazy block, which gets it by ref, and the indication handler,
    /// which replaces it with a completed task holding the pushed status. _pairingModeTask is
    /// shared the same way by IsInPairingMode.
    /// </summary>
    private Task<TrueWirelessRead>? _trueWirelessTask;
    private Task<bool>? _pairingModeTask;


    internal PairingApi(
        BaldwinControlCharacteristic controlCharacteristic,
        ITinyMessengerHub tinyMessengerHub,
        Func<bool> isBleConnectedFunc,
        bool isTrueWirelessSupported,
        string loggingName) : base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
        _isTrueWireLessSupported = isTrueWirelessSupported;
        _logger = LoggerFactory.CreateLogger("PairingApi:" + loggingName);
    }

    internal event EventHandler<bool>? PairingModeChanged;

    internal event EventHandler<TrueWirelessRead>? TrueWirelessChanged;

    internal LazyResultBlock<bool> IsInPairingMode => CreateAndAssignLazyResultBlock(ref _pairingModeTask, () => GetPairingModeAsync(), PairingModeChanged);

    internal LazyResultBlock<TrueWirelessRead> TrueWirelessRead => CreateAndAssignLazyResultBlock(ref _trueWirelessTask, () => GetTrueWirelessAsync(), TrueWirelessChanged);

    /// <summary>
    /// Falls back to a new, empty TrueWirelessRead when the lazy block has no result or no value,
    /// so this property never returns null.
    /// </summary>
    internal TrueWirelessRead WirelessRead => TrueWirelessRead.Result?.Value ?? new TrueWirelessRead();

    /// <summary>
    /// Returns true only when the response status is Completed; any other status gives false. The
    /// cached TWS status is not updated here.
    /// </summary>
    internal async Task<bool> WriteTrueWirelessStatusAsync(TrueWirelessWrite trueWirelessWrite, CancellationToken token)
    {
        var result = await PerformWriteSafelyAsync(
            () => SetIsTrueWirelessAsync(trueWirelessWrite, _controlCharacteristic, token),
            null);
        return result.Status == BleApiResponseStatus.Completed;
    }

    /// <summary>
    /// The command is reduced to an enter-or-leave flag by SetPairingModeAsync. Returns true only
    /// on a Completed response.
    /// </summary>
    internal async Task<bool> WritePairingModeAsync(AudioConnectActionCommand audioConnectActionCommand, CancellationToken token)
    {
        var result = await PerformWriteSafelyAsync(
            () => SetPairingModeAsync(audioConnectActionCommand, _controlCharacteristic, token),
            null);
        return result.Status == BleApiResponseStatus.Completed;
    }

    /// <summary>
    /// Without TWS support this returns false, the default bool, and sends nothing. Otherwise the
    /// response is projected to its inPairingMode flag.
    /// </summary>
    private async Task<bool> GetPairingModeAsync(CancellationToken token = default)
    {
        if (!_isTrueWireLessSupported)
        {
            return default;
        }
        return await PerformGetSafelyAsync(
            GetPairingModeAsync(_controlCharacteristic, token),
            data => data.inPairingMode,
            false,
            "Baldwin PairingMode Fetch");
    }

    /// <summary>
    /// Without TWS support this returns an empty TrueWirelessRead and sends nothing. Otherwise the
    /// response is mapped through Convert.
    /// </summary>
    private async Task<TrueWirelessRead> GetTrueWirelessAsync(CancellationToken token = default)
    {
        if (!_isTrueWireLessSupported)
        {
            return new TrueWirelessRead();
        }

        return await PerformGetSafelyAsync(
            GetIsTrueWirelessAsync(_controlCharacteristic, token),
            data => Convert(data),
            new TrueWirelessRead(),
            "Baldwin TrueWireless Fetch");
    }

    /// <summary>
    /// Builds a host message with an empty pairingModeGetReq and selects pairingModeGetRsp from the
    /// reply. The other three request helpers follow the same pattern of a request setter and a
    /// response selector.
    /// </summary>
    private Task<BaldwinResponse<pairingModeGetRspt>> GetPairingModeAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        CancellationToken token = default)
    {
        return controlCharacteristic.PerformRequestResponseAsync(
            msg => msg.pairingModeGetReq = new pairingModeGetReqt(),
            msg => msg.pairingModeGetRsp,
            token: token);
    }

    private Task<BaldwinResponse<pairingModeSetRspt>> SetPairingModeAsync(
        AudioConnectActionCommand connectCommand,
        BaldwinControlCharacteristic controlCharacteristic,
        CancellationToken token = default)
    {
        // Pairing, PairingStart (the callers' start of pairing) and Connect enter pairing mode; every
        // other command sends inPairingMode = false, which leaves pairing mode.
        bool enterPairing = connectCommand is AudioConnectActionCommand.Pairing or AudioConnectActionCommand.PairingStart or AudioConnectActionCommand.Connect;
        return controlCharacteristic.PerformRequestResponseAsync(
            msg => msg.pairingModeSetReq = new pairingModeSetReqt { inPairingMode = enterPairing },
            msg => msg.pairingModeSetRsp,
            token: token);
    }


    private Task<BaldwinResponse<trueWirelessStatusGetRspt>> GetIsTrueWirelessAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        CancellationToken token = default)
    {
        return controlCharacteristic.PerformRequestResponseAsync(
            msg => msg.trueWirelessStatusGetReq = new trueWirelessStatusGetReqt(),
            msg => msg.trueWirelessStatusGetRsp,
            token: token);
    }

    private Task<BaldwinResponse<trueWirelessCommandSetRspt>> SetIsTrueWirelessAsync(
        TrueWirelessWrite trueWirelessWrite,
        BaldwinControlCharacteristic controlCharacteristic,
        CancellationToken token = default)
    {
        return controlCharacteristic.PerformRequestResponseAsync(
            msg => msg.trueWirelessCommandSetReq = ConvertToRequest(trueWirelessWrite),
            msg => msg.trueWirelessCommandSetRsp,
            token: token);
    }

    /// <summary>
    /// Maps the wire status and channel through the enum overloads. For example, Connected and
    /// Right become TWSStatus.Connected and ChannelSettings.Right, and unlisted values become
    /// Undefined.
    /// </summary>
    private TrueWirelessRead Convert(trueWirelessStatusGetRspt trueWirelessStatus)
    {
        return new TrueWirelessRead(Convert(trueWirelessStatus.twsStatus), Convert(trueWirelessStatus.twsChannelSetting));
    }

    /// <summary>
    /// Same mapping as the response overload, used for indications, whose two fields are passed
    /// separately.
    /// </summary>
    private TrueWirelessRead Convert(twsStatust status, twsChannelSettingt twsChannelSetting)
    {
        return new TrueWirelessRead(Convert(status), Convert(twsChannelSetting));
    }

    /// <inheritdoc/>
    protected internal override bool CanHandleIndication(baldwinToHostMsg message)
    {
        // Claims a message that carries either indication. If both are present,
        // OnHandleIndicatorMessageAsync handles only the pairing-mode one because it checks that
        // one first.
        return message.pairingModeInd is not null || message.trueWirelessStatusInd is not null;
    }

    protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
    {
        if (notificationMessage.pairingModeInd is not null)
        {
            bool inPairingMode = notificationMessage.pairingModeInd.inPairingMode;
            // Replaces the cached task with a completed one holding the pushed value before
            // subscribers are told.
            _pairingModeTask = Task.FromResult(inPairingMode);
            PairingModeChanged?.Invoke(this, inPairingMode);
        }
        else if (notificationMessage.trueWirelessStatusInd is not null)
        {
            TrueWirelessRead trueWirelessStatus = Convert(notificationMessage.trueWirelessStatusInd.twsStatus, notificationMessage.trueWirelessStatusInd.twsChannelSetting);
            _logger.Debug(() => $"ChannelSettings: {trueWirelessStatus.ChannelSettings}");
            _logger.Debug(() => $"TwsStatus: {trueWirelessStatus.TwsStatus}");
            _logger.Debug(() => $"Is paired: {trueWirelessStatus.IsTwsPaired}");
            _trueWirelessTask = Task.FromResult(trueWirelessStatus);
            // The event argument is read back through WirelessRead, not taken from the local
            // value. WirelessRead falls back to an empty TrueWirelessRead if the block has no
            // value.
            TrueWirelessChanged?.Invoke(this, WirelessRead);
        }
        else
        {
            // A message with neither indication completes without changing state or raising an
            // event.
            return Task.CompletedTask;
        }

        return Task.FromResult(true);
    }

    private trueWirelessCommandSetReqt ConvertToRequest(TrueWirelessWrite trueWirelessWrite)
    {
        // A write without a command body defaults to the Left channel. For example, a Disconnect
        // with no body sends channelSwitch Left with twsCommandId cmdDisconnect.
        TWSChannelSwitchCmdBody commandbody = trueWirelessWrite.CommandBody ?? new TWSChannelSwitchCmdBody(ChannelSettings.Left);
        return new trueWirelessCommandSetReqt
        {
            channelSwitch = Convert(commandbody.ChannelSettings),
            twsCommandId = Convert(trueWirelessWrite.TWSWriteCommand)
        };
    }

    private twsChannelSettingt Convert(ChannelSettings channelSettings)
    {
        switch (channelSettings)
        {
            case ChannelSettings.Party:
                return twsChannelSettingt.Party;
            case ChannelSettings.Left:
                return twsChannelSettingt.Left;
            case ChannelSettings.Right:
                return twsChannelSettingt.Right;
            // Undefined, or any other value, maps to the not-applicable wire value without the log
            // line that the other converters write.
            default:
                return twsChannelSettingt.twsChannelSettingna;
        }
    }

    private twsCommandIdt Convert(TWSWriteCommand writeCommand)
    {
        switch (writeCommand)
        {
            case TWSWriteCommand.ChannelSwitch:
                return twsCommandIdt.cmdChannelSwitch;
            case TWSWriteCommand.Disconnect:
                return twsCommandIdt.cmdDisconnect;
            // Pair and PairingInitiator both send cmdPair, so the device cannot tell the two
            // commands apart.
            case TWSWriteCommand.Pair:
            case TWSWriteCommand.PairingInitiator:
                return twsCommandIdt.cmdPair;
            default:
                _logger.Info($"Encountered unmapped truewireless status '{writeCommand}', mapping to undefined");
                return twsCommandIdt.twsCommandIdna;
        }
    }

    private TWSStatus Convert(twsStatust status)
    {
        switch (status)
        {
            case twsStatust.Disconnected:
                return TWSStatus.Disconnected;
            case twsStatust.Connected:
                return TWSStatus.Connected;
            case twsStatust.Pairing:
                return TWSStatus.Pairing;
            case twsStatust.Reconnecting:
                return TWSStatus.Reconnecting;
            default:
                _logger.Info($"Encountered unmapped truewireless status '{status}', mapping to undefined");
                return TWSStatus.Undefined;
        }
    }

    private ChannelSettings Convert(twsChannelSettingt settings)
    {
        switch (settings)
        {
            case twsChannelSettingt.Party:
                return ChannelSettings.Party;
            case twsChannelSettingt.Left:
                return ChannelSettings.Left;
            case twsChannelSettingt.Right:
                return ChannelSettings.Right;
            default:
                _logger.Info($"Encountered unmapped truewireless channel settings '{settings}', mapping to undefined");
                return ChannelSettings.Undefined;
        }
    }
}
