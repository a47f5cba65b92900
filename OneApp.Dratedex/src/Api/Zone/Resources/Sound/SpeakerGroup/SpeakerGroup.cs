/*
 * Model of one speaker group as the device returns it, with identity, measurement and room
 * settings and bass and subwoofer values. It also holds its speakers and its delete, modify and
 * reset links. BindBnrContext gives the same context to the links and to each speaker, so their
 * requests can be built afterwards. A private capabilities object answers which measurement states
 * and crossover ranges are allowed.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using Range = OneApp.Dratedex.Api.Core.Range;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

public class SpeakerGroup : IBnrObject
{
    [JsonPropertyName("_capabilities")]
    [JsonInclude]
    private BnrCapabilities _capabilities;

    [JsonPropertyName("id")] public int? Id { get; init; }

    [JsonPropertyName("friendlyName")] public string FriendlyName { get; init; }

    [JsonPropertyName("digit")] public int? Digit { get; init; }

    [JsonPropertyName("microphoneMeasurement")]
    public MicrophoneMeasurement? Measurement { get; init; }

    [JsonPropertyName("roomCompensation")]
    public List<string> RoomCompensation { get; init; }

    /// <summary>
    /// Preset, BassManagementCrossover and the subwoofer values have no JsonPropertyName, so their
    /// JSON names follow the serializer options in use.
    /// </summary>
    public int? Preset { get; set; }

    [JsonPropertyName("lfeInputToCeiling")]
    public bool? LfeInputToCeilling { get; init; }

    public int? BassManagementCrossover { get; init; }
    public int? SubwooferTimeAlignment { get; init; }
    public int? SubwooferAllpassFrequency { get; init; }

    [JsonPropertyName("list")] public List<Speaker> Speakers { get; init; }

    [JsonPropertyName("_links")] public SpeakerGroupLinks Links { get; init; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Links?.BindBnrContext(protocolApi, path);

        // A group without a speaker list skips speaker binding and raises no error.
        if (Speakers != null)
        {
            foreach (var speaker in Speakers)
            {
                // Each speaker gets the group's path rather than one of its own.
                speaker.BindBnrContext(protocolApi, path);
            }
        }
    }

    public List<string> GetMeasurementStateCapabilities()
    {
        // Queries the nested key microphoneMeasurement.state and returns null when no capabilities
        // arrived.
        return _capabilities?.GetAvailableEnumeratedValues("microphoneMeasurement.state");
    }

    public List<Range> GetBassManagementCrossoverRange()
    {
        // Returns the crossover range list, or null when no capabilities arrived.
        return _capabilities?.GetAvailableRange("bassManagementCrossover");
    }
}
