/*
 * Bridges the product-level output interface to the Mozart output API. Each public call builds a
 * request model and sends it through MozartOutputApi, then reduces the response to its success
 * flag or converts it into a core model. Connected-speaker queries also refresh a cached connected
 * flag, which AreSpeakersConnectedAsync can return without another request. The constructor
 * subscribes to two notification handler events and re-raises them as core-typed events, so no
 * call order is needed beyond construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.Output;
using OneApp.Mozart.Api.ConnectedSpeakers;
using OneApp.Mozart.Extensions;
using OneApp.Mozart.Notifications;

namespace OneApp.Mozart.Managers.ConnectedSpeakers;

internal class MozartOutputManager : IProductOutputManager
{
    private readonly IMozartNotificationHandler _mozartNotificationHandler;
    private readonly MozartOutputApi _mozartOutputApi;
    /// <summary>
    /// Null until the first speaker query finishes. After that it is true when any returned speaker
    /// had a non-empty Type, and false otherwise or after a failed request.
    /// </summary>
    private bool? _areSpeakersConnected;

    public MozartOutputManager(IMozartNotificationHandler notificationHandler, MozartOutputApi mozartOutputApi)
    {
        _mozartNotificationHandler = notificationHandler;
        _mozartOutputApi = mozartOutputApi;

        _mozartNotificationHandler.OnWisaStateChanged += OnDiscoveryStateChanged;
        _mozartNotificationHandler.OnGenericNotificationEvent += OnGenericNotificationEvent;
    }

    public event EventHandler<NotificationEventArgs<WisaOutState>> OnWisaDiscoveryStateChanged;
    public event EventHandler OnOutputsChanged;

    public async Task<List<OutputSpeaker>> GetConnectedSpeakersAsync(bool showAll = false, bool excludeWiSA = false)
    {
        var response = await _mozartOutputApi.GetConnectedSpeakersAsync(showAll);

        if (response.IsSuccessful)
        {
            var speakers = response.Result.Items.ToList();
            // The flag is computed over the raw items before the Wisa filter below, so a Wisa-only
            // setup still counts as connected even when excludeWiSA hides it. It also reflects
            // whichever list showAll asked for.
            _areSpeakersConnected = speakers.Any(x => !string.IsNullOrEmpty(x.Type));
            // Example: three items, one with output type Wisa. With excludeWiSA false all three
            // are returned converted; with true, two are returned.
            return speakers.Select(x => x.Convert()).Where(x => !excludeWiSA || x.OutputType != OutputType.Wisa).ToList();
        }

        // A failed request is treated as no speakers: the cache becomes false and callers get an
        // empty list, not null.
        _areSpeakersConnected = false;

        return new List<OutputSpeaker>();
    }

    public async Task<ICollection<string>> GetSupportedSpeakersAsync()
    {
        var result = await _mozartOutputApi.GetSupportedSpeakersAsync();

        // Unlike the connected-speaker query, failure yields null here rather than an empty
        // collection, so callers must check for null.
        return result.IsSuccessful ? result.Result.Items : null;
    }

    public async Task<bool> StartWisaDiscoveryAsync()
    {
        var response = await _mozartOutputApi.StartWisaDiscoveryAsync();
        return response.IsSuccessful;
    }

    public async Task<bool> StartStopSoundForChannelAsync(string channelId, bool start, bool repeat = true, bool longSound = true)
    {
        // The same call both starts and stops the sound: start false sends Enabled false.
        // longSound picks the long or short sound, and repeat is passed through unchanged.
        var mozartIdentificationSound = new MozartIdentificationSound
        {
            Enabled = start,
            Repeat = repeat,
            Sound = longSound ? MozartIdentificationSoundSound.LongSound : MozartIdentificationSoundSound.ShortSound,
        };

        var response = await _mozartOutputApi.StartStopSoundForChannelAsync(channelId, mozartIdentificationSound);
        return response.IsSuccessful;
    }

    public async Task<bool> ToggleCalibrationNoiseAsync(string channelId, bool start)
    {
        var mozartEnableValue = new MozartRequiredEnable
        {
            Enabled = start
        };

        var response = await _mozartOutputApi.ToggleCalibrationNoiseAsync(channelId, mozartEnableValue);
        return response.IsSuccessful;
    }

    public async Task<bool> ModifySpeakerTypeAsync(string channelId, string productType)
    {
        var mozartSpeakerUpdate = new MozartSpeaker
        {
            Type = productType
        };

        var response = await _mozartOutputApi.ModifySpeakerTypeAsync(channelId, mozartSpeakerUpdate);
        return response.IsSuccessful;
    }

    public async Task<bool> RemoveConnectionAsync(string channelId)
    {
        var response = await _mozartOutputApi.DisconnectWisaProductAsync(channelId);

        return response.IsSuccessful;
    }

    public async Task<bool> RemoveMultipleConnectionsAsync(List<string> ids)
    {
        var response = await _mozartOutputApi.DeleteMultipleSpeakersAsync(ids);

        return response.IsSuccessful;
    }

    public async Task<bool> UpdateForceOnModeAsync(bool enabled)
    {
        var response = await _mozartOutputApi.UpdateForceOnMode(enabled);

        return response.IsSuccessful;
    }

    public async Task<bool> AreSpeakersConnectedAsync(bool useCachedValue = false)
    {
        // The cache is used only when the caller asks for it and it is already filled. Otherwise a
        // fresh query with default arguments (showAll false, no Wisa exclusion) refills it.
        if (useCachedValue && _areSpeakersConnected != null)
        {
            return (bool)_areSpeakersConnected;
        }

        await GetConnectedSpeakersAsync();

        // GetConnectedSpeakersAsync writes the field on both of its return paths, so this reads
        // the value just written; GetValueOrDefault only bridges the nullable type.
        return _areSpeakersConnected.GetValueOrDefault();
    }

    public async Task<bool> PlayTextToSpeechAsync(string text, int volume = 40)
    {
        var response = await _mozartOutputApi.PlayTextToSpeech(text, volume);

        return response.IsSuccessful;
    }

    public async Task<ShapeStatus> GetJalnoroShapeStatusAsync()
    {
        var ralvinexShapeStatus = await _mozartOutputApi.GetJalnoroShapeStatusAsync();
        // The state is carried across by enum member name. A null response or Result makes the
        // string null, and a name ShapeState lacks makes TryParse fail; either case returns null
        // instead of a partial status.
        if (!Enum.TryParse(ralvinexShapeStatus?.Result?.State.ToString(), out ShapeState state))
        {
            return null;
        }

        return new ShapeStatus
        {
            AmplifierTilesConfigured = ralvinexShapeStatus.Result.AmplifierTilesConfigured,
            DesignId = ralvinexShapeStatus.Result.DesignId,
            DesignName = ralvinexShapeStatus.Result.DesignName,
            AmplifierTilesOnline = ralvinexShapeStatus.Result.AmplifierTilesOnline,
            SpeakerTilesConfigured = ralvinexShapeStatus.Result.SpeakerTilesConfigured,
            State = state,
            SoundProfile = new SoundProfile
            {
                ActiveDirectivity = ralvinexShapeStatus.Result.SoundProfile.ActiveDirectivity,
                SupportedDirectivity = ralvinexShapeStatus.Result.SoundProfile.SupportedDirectivity,
                SpeakerId = ralvinexShapeStatus.Result.SoundProfile.SpeakerId,
            },
        };
    }

    public async Task<bool> SetJalnoroShapeConfigAsync(ShapeConfig shapeConfig)
    {
        MozartRalvinexShapeConfig mozartRalvinexShapeConfig = new MozartRalvinexShapeConfig
        {
            DesignId = shapeConfig.DesignId,
        };

        var response = await _mozartOutputApi.SetJalnoroShapeConfigAsync(mozartRalvinexShapeConfig);
        return response.IsSuccessful;
    }

    public async Task<bool> StartSpeakerIdentificationSoundAsync(int amplifier, int speaker, bool activate)
    {
        var response = await _mozartOutputApi.StartSpeakerIdentificationSoundAsync(amplifier, speaker, activate);

        return response.IsSuccessful;
    }

    private void OnDiscoveryStateChanged(object sender, NotificationEventArgs<MozartWisaOutState> discoveryState)
    {
        // Converts between the two state enums by name. States with no matching WisaOutState
        // member are dropped without raising the event, and the re-raised event passes null as
        // sender.
        if (Enum.TryParse(discoveryState.Notification.State.ToString(), out WisaOutState wisaDiscoveryState))
        {
            OnWisaDiscoveryStateChanged?.Invoke(null, new NotificationEventArgs<WisaOutState>(wisaDiscoveryState));
        }
    }

    private void OnGenericNotificationEvent(object sender, NotificationEventArgs<MozartWebsocketNotificationTagValue> e)
    {
        // Of all generic notification tags, only OutputsChanged is forwarded. The event carries no
        // data, so listeners must query again to see the new outputs.
        if (e != null && e.Notification == MozartWebsocketNotificationTagValue.OutputsChanged)
        {
            OnOutputsChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
