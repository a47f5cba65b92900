/*
 * Exposes the current audio input signal of a zone, both on demand and as pushed notifications.
 * The constructor subscribes to the notify client's input signal event. Both the HTTP path and the
 * notification path pass the zone model through the same Convert method before returning or
 * raising OnStateChanged. A zone API is optional; the notify client is required.
 */
using System;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Zone;
using OneApp.Core.Events;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.InputSignal;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using DolbyIndicator = OneApp.Core.Models.Product.InputSignal.DolbyIndicator;
using ZoneInputChannelProcessing = OneApp.Dratedex.Api.Zone.Resources.InputSignal.InputChannelProcessing;
using ZoneDolbyIndicator = OneApp.Dratedex.Api.Zone.Resources.InputSignal.DolbyIndicator;
using ZoneInputSignal = OneApp.Dratedex.Api.Zone.Resources.InputSignal.InputSignal;
using OneApp.Utilities;

namespace OneApp.Dratedex.Managers.InputSignal;

public class DratedexInputSignalManager : IProductInputSignalManager
{
    private ZoneApi _zoneApi;
    private IRalvinexNotifyClient _notificationClient;

    public DratedexInputSignalManager(ZoneApi zoneApi, IRalvinexNotifyClient notificationClient)
    {
        // A null zone API is accepted and kept, after which GetInputSignalInfoAsync always returns
        // null.
        _zoneApi = zoneApi is null ? null : zoneApi.ThrowIfParameterIsNull(nameof(zoneApi));
        _notificationClient = notificationClient.ThrowIfParameterIsNull(nameof(notificationClient));

        _notificationClient.InputSignalNotification += HandleInputSignalDataChanged;
    }

    public event EventHandler<EventArg<InputSignalInfo>> OnStateChanged;

    public async Task<InputSignalInfo> GetInputSignalInfoAsync()
    {
        var request = _zoneApi?.InputSignalResource.BuildGetRequest();
        if (request is null)
        {
            return null;
        }

        var httpResult = await request.ExecuteAsync();
        // A response counts only when it reports success and carries no error; anything else
        // yields null rather than a partial result.
        if (!httpResult.IsSuccessful || httpResult.Error is not null)
        {
            return null;
        }

        var zoneInputSignal = httpResult.Body();
        return Convert(zoneInputSignal);
    }

    private void HandleInputSignalDataChanged(object sender, NotificationEventArgs<InputSignalNotification> e)
    {
        // Notifications with no input signal payload at any level are dropped without raising the
        // event.
        var inputSignalData = e?.Notification?.Data?.InputSignalInfo;
        if (inputSignalData is not null)
        {
            // Pushed data goes through the same Convert as fetched data, so subscribers and
            // callers see identical mappings.
            InputSignalInfo convertedInfo = Convert(inputSignalData);
            OnStateChanged?.Invoke(this, new EventArg<InputSignalInfo>(convertedInfo));
        }
    }

    private InputSignalInfo Convert(ZoneInputSignal data)
    {
        try
        {
            // Codec, container and output channel processing are converted by direct cast, while
            // Dolby indicators are matched by name through the overload below.
            return new InputSignalInfo
            {
                AudioBitDepth = data.AudioBitDepth,
                AudioCodec = (InputAudioCodec)data.AudioCodec,
                ChannelAllocation = data.ChannelAllocation,
                Container = (InputContainer)data.Container,
                DolbyIndicators = new InputDolbyIndicators
                {
                    AdditionalIndicator = Convert(data.DolbyIndicators?.AdditionalIndicator),
                    RequiredIndicator = Convert(data.DolbyIndicators?.RequiredIndicator)
                },
                NominalSamplingRate = data.NominalSamplingRate,
                ObjectRenderer = data.ObjectRenderer,
                Output = new InputOutput
                {
                    ChannelAllocation = data.Output?.ChannelAllocation,
                    ChannelProcessing = (InputChannelProcessing?)data.Output?.ChannelProcessing
                }
            };
        }
        catch (Exception)
        {
            // Any exception during mapping yields an empty info object instead of propagating, so
            // callers cannot tell a failure from a signal with no fields set.
            return new InputSignalInfo();
        }
    }

    /// <summary>
    /// Maps by enum member name. A value whose name exists in the core enum maps to that member,
    /// while null or an unmatched name gives 0.
    /// </summary>
    private DolbyIndicator Convert(ZoneDolbyIndicator? dolbyIndicator)
    {
        DolbyIndicator indicator = 0;
        if (!string.IsNullOrEmpty(dolbyIndicator?.ToString()))
        {
            // TryParse writes the default value on failure, so indicator is 0 whenever parsing
            // fails.
            Enum.TryParse(dolbyIndicator.ToString(), out indicator);
        }

        return indicator;
    }
}
