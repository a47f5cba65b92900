/*
 * Reads and sets a device's voice assistant choice and locale by sending request/response messages
 * over a BLE control characteristic. Three fetches (assistant, current locale, supported locales)
 * are each started on the first access of their property and cached as tasks in fields, so later
 * reads reuse the same result. Successful writes swap the cached assistant or locale task for a
 * completed one holding the written value, so the next read skips the device. Supported locales
 * are read one index at a time until the device ends the list, reports a non-success status, or
 * 100 entries have been read.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Ble.WriteQueue;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Tracing;
using OneApp.Core.Models;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.VoiceAssistant;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;

namespace OneApp.Syrotec.Api;

internal class VoiceAssistantApi : BaldwinApi
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(VoiceAssistantApi));
    private readonly BaldwinControlCharacteristic _controlCharacteristic;
    private readonly bool _isVoiceAssistantSupported;
    /// <summary>
    /// Null until VoiceAssistantInfo is first read; after that it holds either the device fetch or
    /// a completed task set by OnVoiceAssistantWriteSuccess.
    /// </summary>
    private Task<VoiceAssistantData>? _voiceAssistantTask;
    private Task<VoiceAssistantInfo>? _voiceAssistantLocaleTask;
    private Task<VoiceAssistantInfo>? _voiceAssistantSupportedLocalesTask;

    internal event EventHandler<VoiceAssistantData>? VoiceAssistantDataChanged;

    internal VoiceAssistantApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub,
        Func<bool> isBleConnectedFunc, bool isVoiceAssistantSupported) : base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
        _isVoiceAssistantSupported = isVoiceAssistantSupported;
    }

    /// <summary>
    /// Because ??= evaluates its right side only when the field is null, GetVoiceAssistantDataAsync
    /// runs at most once per cached task; each read wraps that same task in a new LazyResultBlock.
    /// The lambda passed along raises VoiceAssistantDataChanged with the fetched data.
    /// </summary>
    internal LazyResultBlock<VoiceAssistantData> VoiceAssistantInfo => new(
        _voiceAssistantTask ??= LazilyInitiateAsync(GetVoiceAssistantDataAsync(),
            e => VoiceAssistantDataChanged?.Invoke(this, e)), null);

    internal LazyResultBlock<VoiceAssistantInfo> VoiceAssistantLocale => new(
        _voiceAssistantLocaleTask ??= LazilyInitiateAsync(GetCurrentVoiceAssistantLocaleAsync()), null);

    internal LazyResultBlock<VoiceAssistantInfo> VoiceAssistantSupportedLocales => new(
        _voiceAssistantSupportedLocalesTask ??= LazilyInitiateAsync(GetAllSupportedVoiceAssistantLocalesAsync()), null);


    /// <summary>
    /// The second delegate refreshes the cached assistant task with the value that was written.
    /// </summary>
    internal Task<BleApiResponse> WriteVoiceAssistantStatusAsync(VoiceAssistantStatusEnum voiceAssistant,
        CancellationToken token)
    {
        return PerformWriteSafelyAsync(() => SetVoiceAssistantAsync(voiceAssistant, _controlCharacteristic, token),
            () => OnVoiceAssistantWriteSuccess(voiceAssistant));
    }

    /// <summary>
    /// The second delegate refreshes the cached locale task with the locale that was written.
    /// </summary>
    internal Task<BleApiResponse> WriteCurrentVoiceAssistantLocaleAsync(string locale, CancellationToken token)
    {
        return PerformWriteSafelyAsync(() => SetVoiceAssistantLocaleAsync(locale, _controlCharacteristic, token),
            () => OnVoiceAssistantLocaleWriteSuccess(locale));
    }

    /// <summary>
    /// Unlike the assistant fetch, this does not check _isVoiceAssistantSupported; it only returns
    /// an empty NotSupported result when BLE is disconnected.
    /// </summary>
    internal async Task<VoiceAssistantInfo> GetAllSupportedVoiceAssistantLocalesAsync(
        CancellationToken token = default)
    {
        uint index = 0;
        List<string> locales = [];
        if (!IsBleConnected)
        {
            return new VoiceAssistantInfo(locales, "", VoiceAssistantInfoStatus.NotSupported);
        }

        VoiceAssistantInfoStatus status;

        // The index < 100 bound stops the loop after 100 queries even if the device never sends an
        // empty locale.
        do
        {
            var supportedLocalesResponse =
                await GetSupportedVoiceAssistantLocalesAtIndexAsync(_controlCharacteristic, index, token);

            // A transport-level failure throws here, so the caller gets an exception rather than a
            // partial list.
            supportedLocalesResponse.ThrowExceptionOnNonSuccess();

            // Status is overwritten on each pass, so the result carries the status of the last
            // response. Example: locales at indexes 0 and 1, then Busy at index 2, gives two
            // locales with status Busy.
            status = Convert(supportedLocalesResponse.Data?.Status);

            if (supportedLocalesResponse.Data?.Status == cmdStatust.CmdSuccess)
            {
                var locale = supportedLocalesResponse.Data.Locale;

                // An empty or whitespace locale marks the end of the device's list; the status is
                // still Success.
                if (string.IsNullOrWhiteSpace(locale))
                {
                    break;
                }

                locales.Add(locale);

                ++index;
            }
            else
            {
                _logger.Warn($"Failed to obtain supported locales. Query Result: {supportedLocalesResponse.Data?.Status}");

                break;
            }
        } while (index < 100);

        return new VoiceAssistantInfo(locales, "", status);
    }

    /// <summary>
    /// No connection check is made here; a transport failure throws from GetDataOrThrowException.
    /// </summary>
    private async Task<VoiceAssistantInfo> GetCurrentVoiceAssistantLocaleAsync(CancellationToken token = default)
    {
        var localeGetBaldwinResponse = await _controlCharacteristic.PerformRequestResponseAsync(
            hostToBaldwinMsg => hostToBaldwinMsg.voiceAssistantLocaleGetReq = new voiceAssistantLocaleGetReqt(),
            baldwinToHostMsg => baldwinToHostMsg.voiceAssistantLocaleGetRsp, token: token);

        var getCurrentLocaleResponse = localeGetBaldwinResponse.GetDataOrThrowException();

        // A non-success status is only logged; the response is still returned with its converted
        // status.
        if (getCurrentLocaleResponse is not { Status: cmdStatust.CmdSuccess })
        {
            _logger.Warn($"Baldwin unable to get current voice assistant locale. result: {localeGetBaldwinResponse.Data?.Status}");
        }

        // When the response data is null, Locale is null and Convert(null) yields NotSupported.
        return new VoiceAssistantInfo(null, getCurrentLocaleResponse?.Locale, Convert(getCurrentLocaleResponse?.Status));
    }

    /// <summary>
    /// Only Success and Busy are kept distinct; every other status, including null, falls to the
    /// discard arm and maps to NotSupported.
    /// </summary>
    private VoiceAssistantInfoStatus Convert(cmdStatust? status)
    {
        return status switch
        {
            cmdStatust.CmdSuccess => VoiceAssistantInfoStatus.Success,
            cmdStatust.CmdOperationBusy => VoiceAssistantInfoStatus.Busy,
            cmdStatust.CmdFailureInvalidParameters or cmdStatust.CmdOperationNotPermitted or cmdStatust.CmdFailureOther
                or cmdStatust.CmdFailureNotSupported
                or _ => VoiceAssistantInfoStatus.NotSupported
        };
    }

    /// <summary>
    /// The index goes into the request so the device returns the supported locale at that position.
    /// </summary>
    private Task<BaldwinResponse<voiceAssistantLocaleSupportedGetRspt>> GetSupportedVoiceAssistantLocalesAtIndexAsync(
        BaldwinControlCharacteristic controlCharacteristic, uint index,
        CancellationToken token)
    {
        return controlCharacteristic.PerformRequestResponseAsync(
            hostToBaldwinMsg => hostToBaldwinMsg.voiceAssistantLocaleSupportedGetReq = new voiceAssistantLocaleSupportedGetReqt
            {
                Index = index
            }, baldwinToHostMsg => baldwinToHostMsg.voiceAssistantLocaleSupportedGetRsp, token: token);
    }

    /// <summary>
    /// Replaces the cached task so the next VoiceAssistantInfo read returns the written value
    /// without querying the device.
    /// </summary>
    private void OnVoiceAssistantWriteSuccess(VoiceAssistantStatusEnum value)
    {
        _voiceAssistantTask = Task.FromResult(VoiceAssistantData.FromBaldwin(value));
    }

    /// <summary>
    /// Stores the written locale as a completed task with Success status, so VoiceAssistantLocale
    /// returns it without a device round trip.
    /// </summary>
    private void OnVoiceAssistantLocaleWriteSuccess(string locale)
    {
        _voiceAssistantLocaleTask = Task.FromResult(new VoiceAssistantInfo(null, locale, VoiceAssistantInfoStatus.Success));
    }

    /// <summary>
    /// Never throws: on unsupported devices, on failed responses or on exceptions it returns a
    /// default VoiceAssistantData, and only the last two are logged.
    /// </summary>
    private async Task<VoiceAssistantData> GetVoiceAssistantDataAsync(CancellationToken token = default)
    {
        try
        {
            if (_isVoiceAssistantSupported)
            {
                var baldwinResponse = await GetVoiceAssistantAsync(_controlCharacteristic, token);
                if (baldwinResponse.IsSuccess)
                {
                    // If Data is null, Convert(null) yields VoiceAssistantNa.
                    return VoiceAssistantData.FromBaldwin(Convert(baldwinResponse.Data?.voiceAssistant));
                }
                _logger.Error($"Baldwin VoiceAssistant Fetch failed");
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Baldwin VoiceAssistant Fetch failed");
        }

        return new VoiceAssistantData();
    }

    private Task<BaldwinResponse<voiceAssistantGetRspt>> GetVoiceAssistantAsync(
        BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
    {
        return controlCharacteristic.PerformRequestResponseAsync(
            msg => msg.voiceAssistantGetReq = new voiceAssistantGetReqt(),
            msg => msg.voiceAssistantGetRsp, token: token);
    }

    private Task<BaldwinResponse<voiceAssistantSetRspt>> SetVoiceAssistantAsync(VoiceAssistantStatusEnum voiceAssistantStatus, BaldwinControlCharacteristic controlCharacteristic, CancellationToken token)
    {
        return controlCharacteristic.PerformRequestResponseAsync(
            msg => msg.voiceAssistantSetReq = new voiceAssistantSetReqt { voiceAssistant = Convert(voiceAssistantStatus) },
            msg => msg.voiceAssistantSetRsp, token: token);
    }

    private Task<BaldwinResponse<voiceAssistantLocaleSetRspt>> SetVoiceAssistantLocaleAsync(string locale,
        BaldwinControlCharacteristic controlCharacteristic, CancellationToken token)
    {
        return controlCharacteristic.PerformRequestResponseAsync(msg => msg.voiceAssistantLocaleSetReq = new voiceAssistantLocaleSetReqt { Locale = locale },
            msg => msg.voiceAssistantLocaleSetRsp, token: token);
    }

    /// <summary>
    /// Maps the app enum to the protocol enum; any value not listed is sent as VoiceAssistantNa.
    /// </summary>
    private voiceAssistantt Convert(VoiceAssistantStatusEnum voiceAssistantStatus)
    {
        return voiceAssistantStatus switch
        {
            VoiceAssistantStatusEnum.NoVa => voiceAssistantt.NoAssistant,
            VoiceAssistantStatusEnum.Siri => voiceAssistantt.Siri,
            VoiceAssistantStatusEnum.Alexa => voiceAssistantt.Alexa,
            VoiceAssistantStatusEnum.Gva => voiceAssistantt.Gva,
            VoiceAssistantStatusEnum.Tencent => voiceAssistantt.Tencent,
            _ => voiceAssistantt.VoiceAssistantNa
        };
    }
    
    /// <summary>
    /// Reverse mapping of the one above; null or an unlisted protocol value becomes
    /// VoiceAssistantNa.
    /// </summary>
    private VoiceAssistantStatusEnum Convert(voiceAssistantt? voiceAssistant)
    {
        return voiceAssistant switch
        {
            voiceAssistantt.NoAssistant => VoiceAssistantStatusEnum.NoVa,
            voiceAssistantt.Siri => VoiceAssistantStatusEnum.Siri,
            voiceAssistantt.Alexa => VoiceAssistantStatusEnum.Alexa,
            voiceAssistantt.Gva => VoiceAssistantStatusEnum.Gva,
            voiceAssistantt.Tencent => VoiceAssistantStatusEnum.Tencent,
            _ => VoiceAssistantStatusEnum.VoiceAssistantNa
        };
    }
}
