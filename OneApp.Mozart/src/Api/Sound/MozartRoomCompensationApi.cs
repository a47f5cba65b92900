namespace OneApp.Mozart.Api.Sound;

/// <summary>
/// Room calibration wrappers; the start methods return the compensation info so callers can track
/// progress.
/// </summary>
internal class MozartRoomCompensationApi(MozartRequestExecutor executor)
{
    private readonly MozartRequestExecutor _executor = executor;




    /// <summary>
    /// Starts the room compensation. 
    /// The request tells the speaker to which slot of the preset we should "record" the measurement
    /// and also how we should handle the post processing of the measurement and which profile should be used.
    /// </summary>
    public async Task<MozartResponse<MozartRoomCompensationInfo>> StartRunCompensationAsync(MozartRoomCompensationTypeValue type)
    {
        // Starts the basic run: only the type is set, leaving speaker list, preset and latency
        // profile unset, unlike the advanced run below.
        return await _executor.Execute(api => api.StartSoundSettingsRoomCompensationAsync(new MozartRoomCompensationProperties
        {
            Value = type
        }));
    }

    /// <summary>
    /// Gets the room compensation information, including whether it is completed or not
    /// </summary>
    public async Task<MozartResponse<MozartRoomCompensationInfo>> GetRoomCompensationInfoAsync()
    {
        return await _executor.Execute(api => api.GetSoundSettingsRoomCompensationAsync());
    }

    /// <summary>
    /// Tells us to how the room compensation should be run (same room or all rooms)
    /// </summary>
    public async Task<MozartResponse<MozartPlacementEnum>> GetPlacementAsync()
    {
        return await _executor.Execute(api => api.GetPlacementAsync());
    }

    /// <summary>
    /// Activates / deactivates the room compensation
    /// </summary>
    public async Task<MozartEmptyResponse> SetRoomCompensationEnabledAsync(bool enabled)
    {
        return await _executor.Execute(api => api.SetSoundSettingsRoomcompensationAsync(new MozartRoomCompensationEnabled { 
            Value = enabled 
        }));
    }

    /// <summary>
    /// Gets whether the microphone is on or off and whether it has hardware support
    /// </summary>
    public async Task<MozartResponse<MozartMicrophonesState>> GetMicrophoneStatesAsync()
    {
        return await _executor.Execute(api => api.GetMicrophoneStateAsync());
    }

    /// <summary>
    /// Used when calling Advanced Room Compensation.
    /// </summary>
    public async Task<MozartResponse<MozartMicrophoneInputList>> GetMicrophoneInputStatesAsync()
    {
        return await _executor.Execute(api => api.GetMicrophoneInputStatesAsync());
    }

    /// <summary>
    /// "Advanced" Room Compensation API.
    /// Used to discover other speakers on the local network and run room compensation an using the microphones on all other speakers
    /// in addition to the one connected via GC2.
    /// </summary>
    public Task<MozartResponse<MozartRoomCompensationInfo>> RunAdvancedRoomCompensation(List<string>? speakers, bool roomCompOnly, int? presetNumber, bool shouldUseLowLatency)
    {
        // A null speaker list means apply compensation only; any list, even an empty one, switches
        // to discovering speakers and then applying, so pass null rather than an empty list to
        // skip discovery.
        var properties = new MozartRoomCompensationProperties
        {
            SkipAutomaticRoleAssignment = roomCompOnly,
            ContinueOnError = false,
            Action = speakers is null ? MozartRoomCompensationPropertiesAction.ApplyRoomcompensation : MozartRoomCompensationPropertiesAction.DiscoverSpeakersAndApplyRoomCompensation,
            Value = MozartRoomCompensationTypeValue.Advanced,
            SpeakerList = speakers,
            SpeakerPreset = presetNumber,
            LatencyProfile = new MozartLatencyProfile
            {
                Value = shouldUseLowLatency ? MozartLatencyProfileValue.Low : MozartLatencyProfileValue.Full
            }
        };
        return _executor.Execute(api => api.StartSoundSettingsRoomCompensationAsync(properties));
    }
}
