/*
 * Model of one speaker in a speaker group, read with its capabilities and a modify link, plus
 * builders that change one setting per request. Each builder makes a new partial Speaker holding
 * the change, most of them with the current Role. It wraps that Speaker under a speaker key and
 * PUTs it through _modifyLink. BindBnrContext must run first, and without a link every builder
 * returns null. The capabilities give the allowed distance and level ranges and the sound types.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using Range = OneApp.Dratedex.Api.Core.Range;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

public class Speaker : IBnrObject
{
    [JsonConstructor]
    public Speaker()
    {
    }

    /// <summary>
    /// Used by the builders to make partial bodies: only the role and the passed values are set,
    /// and every other property keeps its default.
    /// </summary>
    public Speaker(Role role, SoundType? sound, Directivity? soundDirection,
        List<RadiationDirection>? soundRadiationDirection)
    {
        Role = role;
        Sound = sound;
        SoundDirection = soundDirection;
        SoundRadiationDirection = soundRadiationDirection;
    }

    [JsonPropertyName("id")] public string Id { get; init; }

    [JsonPropertyName("type")] public string Type { get; init; }

    [JsonPropertyName("role")] public Role Role { get; init; }

    [JsonPropertyName("distance")] public double? RawDistance { get; init; }

    [JsonIgnore]
    public double? ConvertedDistance => RawDistance.HasValue ? RawDistance : double.MinValue;

    [JsonPropertyName("level")] public double? RawLevel { get; init; }

    /// <summary>
    /// Same rule as ConvertedDistance: a missing level becomes double.MinValue, and a present one
    /// passes through unchanged.
    /// </summary>
    [JsonIgnore] public double? ConvertedLevel => RawLevel.HasValue ? RawLevel : double.MinValue;

    [JsonPropertyName("sound")] public SoundType? Sound { get; init; }

    [JsonPropertyName("directivity")] public Directivity? SoundDirection { get; init; }

    [JsonPropertyName("radiationDirection")]
    public List<RadiationDirection>? SoundRadiationDirection { get; init; }

    [JsonPropertyName("latency")] public int? Latency { get; set; }

    [JsonPropertyName("bassManagementEnableFiltering")]
    public bool? BassManagementEnableFiltering { get; init; }

    [JsonPropertyName("bassManagementPanning")]
    public int? BassManagementPanning { get; init; }

    [JsonPropertyName("bassManagementRedirectLevel")]
    public int? BassManagementRedirectLevel { get; init; }

    [JsonPropertyName("bassManagementRedirectBalance")]
    public int? BassManagementRedirectBalance { get; init; }

    /// <summary>
    /// Read from _links; when the device sent none, this stays null and every modify builder
    /// returns null.
    /// </summary>
    [JsonPropertyName("_links")] public BnrModifyLink<EmptyBody> _modifyLink { get; init; }

    [JsonPropertyName("_capabilities")] public BnrCapabilities _capabilities { get; init; }

    [JsonIgnore]
    public List<Range> DistanceRanges => _capabilities?.GetAvailableRange("distance");

    [JsonIgnore] public List<Range> LevelRanges => _capabilities?.GetAvailableRange("level");

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        _modifyLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Only the new role is carried, and the sound, directivity and radiation fields are passed as
    /// null.
    /// </summary>
    public BnrRequest<EmptyBody> BuildModifyRoleRequest(Role role)
    {
        var speaker = new Speaker(role, null, null, null);
        return BuildRequestFromSpeaker(speaker);
    }

    public BnrRequest<EmptyBody> BuildModifyDistanceRequest(double distance)
    {
        // Keeps the current Role alongside the new distance, so the body holds both.
        var speaker = new Speaker(Role, null, null, null)
        {
            RawDistance = distance
        };

        return BuildRequestFromSpeaker(speaker);
    }

    public BnrRequest<EmptyBody> BuildModifyLevelRequest(double level)
    {
        var speaker = new Speaker(Role, null, null, null)
        {
            RawLevel = level
        };

        return BuildRequestFromSpeaker(speaker);
    }

    public BnrRequest<EmptyBody> BuildModifySoundTypeRequest(SoundType sound)
    {
        // Unlike the other builders, this one sends Role.Unknown with the new sound type instead
        // of the current role.
        var speaker = new Speaker(Role.Unknown, sound, null, null);
        return BuildRequestFromSpeaker(speaker);
    }

    public BnrRequest<EmptyBody> BuildModifyDirectivityRequest(Directivity directivity)
    {
        var speaker = new Speaker(Role, null, directivity, null);
        return BuildRequestFromSpeaker(speaker);
    }

    public BnrRequest<EmptyBody> BuildModifyRadiationDirectionRequest(
        List<RadiationDirection> radiationDirections)
    {
        // Directivity is set to Medium together with the new radiation directions.
        var speaker = new Speaker(Role, null, Directivity.Medium, radiationDirections);
        return BuildRequestFromSpeaker(speaker);
    }

    public BnrRequest<EmptyBody> BuildModifyLatencyModeRequest(LatencyMode latencyMode)
    {
        // Maps the mode to a number: High gives 0, Low gives 2 and any other mode gives 100; for
        // example, LatencyMode.Low is sent as latency 2.
        var convertedLatency = ConvertLatency(this, latencyMode);
        var wrapper = new Wrapper<Speaker>(new Speaker(Role, null, null, null)
            { Latency = convertedLatency }, "speaker");
        // Same wrapping and PUT as BuildRequestFromSpeaker, written out inline for the latency
        // body.
        return _modifyLink?.GetRequestBuilder()?.UsePut(wrapper).UnwrapResponse().Build();
    }

    public List<string>? GetSoundTypeTestCapabilities()
    {
        // Lists the values the capabilities allow for the sound key, or null without capabilities.
        return _capabilities?.GetAvailableEnumeratedValues("sound");
    }

    private static int ConvertLatency(Speaker instance, LatencyMode latencyMode)
    {
        return latencyMode switch
        {
            LatencyMode.High => 0,
            LatencyMode.Low => 2,
            _ => 100
        };
    }

    /// <summary>
    /// Shared by the single-field builders; the null-conditional chain makes the whole expression
    /// null if _modifyLink or its builder is null.
    /// </summary>
    private BnrRequest<EmptyBody> BuildRequestFromSpeaker(Speaker speaker)
    {
        var wrapper = new Wrapper<Speaker>(speaker, "speaker");
        return _modifyLink?.GetRequestBuilder()?.UsePut(wrapper).UnwrapResponse().Build();
    }
}
