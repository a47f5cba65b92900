/*
 * Reads and writes the sound-adjustment and sweet-spot values through the shared executor.
 * Directivity and ambience are both read from the same adjustments call, and each getter keeps
 * only its own field, while the setters each call their own endpoint. The sweet spot is read, read
 * for limits, and set through separate endpoints.
 */
namespace OneApp.Mozart.Api.Sound;

internal class MozartDirectivityApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartDirectivityApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    public Task<MozartResponse<MozartDirectivity>> GetDirectivityAsync()
    {
        return _executor.Execute(async api =>
        {
            var settingsAdjustments = await api.GetSoundSettingsAdjustmentsAsync();
            // The parse ignores case, so a value written in lowercase still matches the enum
            // member of the same name. If adjustments or Directivity is null, or the text matches
            // no member, the return value of TryParse is ignored and value keeps the enum's
            // default.
            Enum.TryParse(settingsAdjustments?.Directivity, true, out MozartDirectivityValue value);
            return new MozartDirectivity { Value = value };
        });
    }

    public Task<MozartEmptyResponse> SetDirectivityAsync(MozartDirectivity directivity)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsDirectivityAsync(directivity));
    }
    
    public Task<MozartResponse<double>> GetAmbienceAsync()
    {
        return _executor.Execute(async api =>
        {
            var settingsAdjustments = await api.GetSoundSettingsAdjustmentsAsync();
            // A null response or a missing ambience value both read as 0.
            return settingsAdjustments?.Ambience ?? 0;
        });
    }

    public Task<MozartEmptyResponse> SetAmbienceAsync(MozartAmbience ambience)
    {
        return _executor.Execute(api => api.SetSoundSettingsAdjustmentsAmbienceAsync(ambience));
    }
    
    public Task<MozartResponse<MozartSweetSpotLimits>> GetSweetSpotLimitsAsync(CancellationToken cancellationToken)
    {
        return _executor.Execute(api => api.GetSweetspotLimitsAsync(cancellationToken));
    }

    public Task<MozartResponse<MozartSweetSpotRequest>>  GetSweetSpotAsync(CancellationToken cancellationToken)
    {
        return _executor.Execute(api => api.GetSweetspotAsync(cancellationToken));
    }

    public Task<MozartResponse<MozartSweetSpotRequest>> SetSweetSpotAsync(double distanceToLeft, double distanceToRight, CancellationToken cancellationToken)
    {
        // The two distances go into Left and Right unchanged; the call returns the sweet spot that
        // the endpoint sends back.
        var body = new MozartSweetSpotRequest
        {
            Left = distanceToLeft,
            Right = distanceToRight
        };

        return _executor.Execute(api => api.PostSweetspotAsync(body, cancellationToken));
    }
}
