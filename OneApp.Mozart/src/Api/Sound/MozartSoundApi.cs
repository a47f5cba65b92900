/*
 * Reads and writes the device's volume and sound adjustments, such as bass, treble, loudness,
 * spatial and compression settings, through the shared request executor. Each setter wraps the
 * caller's value in a small request object built for that call and hands a lambda to the executor.
 * The executor supplies the client and returns the task, which is passed back unawaited; most
 * setters return an empty response. The class holds no state beyond the executor and does no range
 * checks, and its calls don't depend on one another's order.
 */
namespace OneApp.Mozart.Api.Sound;

internal class MozartSoundApi(MozartRequestExecutor executor)
{
    private readonly MozartRequestExecutor _executor = executor;



    /// <summary>
    /// GetSoundSettingsVolumeV1
    /// </summary>
    public Task<MozartResponse<MozartVolumeState>> GetVolumeState()
    {
        return _executor.Execute(api => api.GetCurrentVolumeAsync());
    }


    /// <summary>
    /// SetSoundSettingsVolumeV1
    /// </summary>
    public Task<MozartEmptyResponse> SetVolume(int volume)
    {
        // The integer goes into Level with no clamping or validation here. For example, 35 is sent
        // as Level 35, and out-of-range values reach the request unchanged.
        return _executor.Execute(api => api.SetCurrentVolumeLevelAsync(new MozartVolumeLevel
        {
            Level = volume
        }));
    }


    /// <summary>
    /// GetSoundSettingsAdjustmentsV1
    /// </summary>
    public Task<MozartResponse<MozartSoundAdjustments>> GetSoundAdjustments()
    {
        // One read returns all adjustments together, while each setter below sends a single value.
        return _executor.Execute(api => api.GetSoundSettingsAdjustmentsAsync());
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsAdvancedBeamformingV1
    /// </summary>
    public Task<MozartEmptyResponse> SetAdvancedBeamformingAdjustment(int advancedBeamForming)
    {
        // The int is placed in Value unchanged.
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsAdvancedBeamformingAsync(new MozartAdvancedBeamforming { 
            Value = advancedBeamForming
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsBassV1
    /// </summary>
    public Task<MozartEmptyResponse> SetBassAdjustment(int bass)
    {
        // Bass and treble are ints here, while speech enhance, ambience, balance, fader and the
        // spatial setters take doubles.
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsBassAsync(new MozartBass { 
            Value = bass
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsTrebleV1
    /// </summary>
    public Task<MozartEmptyResponse> SetTrebleAdjustment(int treble)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsTrebleAsync(new MozartTreble { 
            Value = treble
        }));
    }

    /// <summary>
    /// SetVolumeMuteV1
    /// </summary>
    public Task<MozartEmptyResponse> SetVolumeMuted(bool muted)
    {
        // Muting is a separate request with a bool body and sends no volume level.
        return _executor.Execute(api => api.SetVolumeMuteAsync(new MozartVolumeMute { 
            Muted = muted
        }));
    }


    /// <summary>
    /// SetSoundSettingsAdjustmentsFadeInV1
    /// </summary>
    public Task<MozartEmptyResponse> SetFadeIn(bool fadeIn)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsFadeInAsync(new MozartFadeIn { 
            Value = fadeIn
        }));
    }

    /// <summary>
    /// SetVolumeSettingsV1
    /// </summary>
    public Task<MozartEmptyResponse> SetVolumeSettings(MozartVolumeSettings volumeSettings)
    {
        // The caller's settings object is passed through as the body rather than wrapped in a new
        // one, so the caller decides every field sent.
        return _executor.Execute(api => api.SetVolumeSettingsAsync(volumeSettings));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsLoudnessV1
    /// </summary>
    public Task<MozartEmptyResponse> SetLoudness(bool loudness)
    {
        // Loudness, like fade-in, is a bool flag sent as Value.
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsLoudnessAsync(new MozartLoudness
        {
           Value = loudness
        }));
    }

    /// <summary>
    /// GetSoundSettingsAdjustmentsLinein
    /// </summary>
    public Task<MozartResponse<MozartLineInSettings>> GetLineInSetting()
    {
        // Reads line-in settings as one object, the same type that SetLineInSetting sends back.
        return _executor.Execute(api => api.GetLineinSettingsAsync());
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsLinein
    /// </summary>
    public Task SetLineInSetting(MozartLineInSettings lineInSettings)
    {
        // Declared as plain Task, so callers can await completion but get no typed response here.
        return _executor.Execute(api => api.SetLineinSettingsAsync(lineInSettings));
    }


    /// <summary>
    /// SetSoundSettingsAdjustmentsFadeInV1
    /// </summary>
    public Task<MozartEmptyResponse> SetFadeInSetting(bool fadeIn)
    {
        // Builds the same MozartFadeIn body and calls the same client method as SetFadeIn, so both
        // behave alike.
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsFadeInAsync(new MozartFadeIn { 
            Value = fadeIn
        }));
    }


    /// <summary>
    /// SetSoundSettingsAdjustmentsSpeechEnhanceV1
    /// </summary>
    public Task<MozartEmptyResponse> SetSpeechEnhancementAsync(double value)
    {
        // The double passes through unscaled, with no bounds applied in this class. For example,
        // 0.5 is sent as Value 0.5.
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsSpeechEnhanceAsync(new MozartSpeechEnhance { 
            Value = value
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsAmbienceV1
    /// </summary>
    public Task<MozartEmptyResponse> SetAmbienceAsync(double value)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsAmbienceAsync(new MozartAmbience { 
            Value = value
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsBalanceV1
    /// </summary>
    public Task<MozartEmptyResponse> SetBalanceAsync(double value)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsBalanceAsync(new MozartBalance { 
            Value = value
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsFaderV1
    /// </summary>
    public Task<MozartEmptyResponse> SetFaderAsync(double value)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsFaderAsync(new MozartFader { 
            Value = value
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsSpatialSurroundV1
    /// </summary>
    public Task<MozartEmptyResponse> SetSpatialSurroundAsync(double value)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsSpatialSurroundAsync(new MozartSpatialSurround { 
            Value = value
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsSpatialHeightV1
    /// </summary>
    public Task<MozartEmptyResponse> SetSpatialHeightAsync(double value)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsSpatialHeightAsync(new MozartSpatialHeight { 
            Value = value
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsSpatialWidthV1
    /// </summary>
    public Task<MozartEmptyResponse> SetSpatialWidthAsync(double value)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsSpatialWidthAsync(new MozartSpatialWidth { 
            Value = value
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsSpatialEnvelopmentV1
    /// </summary>
    public Task<MozartEmptyResponse> SetSpatialEnvelopmentAsync(double value)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsSpatialEnvelopmentAsync(new MozartSpatialEnvelopment { 
            Value = value
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsCompressionV1
    /// </summary>
    public Task<MozartEmptyResponse> SetDynamicCompressionAsync(MozartCompressionValue value)
    {
        // The caller picks a MozartCompressionValue directly, and it goes into the body without
        // mapping.
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsCompressionAsync(new MozartCompression { 
            Value = value
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsBassManagementV1
    /// </summary>
    public Task<MozartEmptyResponse> SetBassManagementAsync(bool value)
    {
        // Unlike the other bool setters, this one maps the flag onto an enum: true becomes
        // MozartBassManagementValue.On and false becomes Off.
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsBassManagementAsync(new MozartBassManagement
        {
            Value = value ? MozartBassManagementValue.On : MozartBassManagementValue.Off
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsSpatialProcessingV1
    /// </summary>
    public Task<MozartEmptyResponse> SetSpatialProcessingAsync(MozartSpatialProcessingValue value)
    {
        // Like compression, spatial processing and directivity take enum values chosen by the
        // caller.
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsSpatialProcessingAsync(new MozartSpatialProcessing { 
            Value = value
        }));
    }

    /// <summary>
    /// SetSoundSettingsAdjustmentsDirectivityV1
    /// </summary>
    public Task<MozartEmptyResponse> SetDirectivityAsync(MozartDirectivityValue value)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsDirectivityAsync(new MozartDirectivity { 
            Value = value
        }));
    }
}
