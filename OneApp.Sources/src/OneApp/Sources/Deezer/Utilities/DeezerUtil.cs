using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using OneApp.Core.Interfaces.Playback;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models;

namespace OneApp.Sources.Deezer.Utilities;

public static class DeezerUtil
{
    /// <summary>
    /// The API gives track lengths in whole seconds already.
    /// </summary>
    public static int ParseDurationToSeconds(int duration) => duration;

    /// <summary>
    /// The tracks of an album or playlist reply as app tracks, in reply order.
    /// </summary>
    public static List<ITrack> ToITracks(this DeezerApiResponse<DeezerTrack> tracks) =>
        tracks?.Data?.Select(track => (ITrack)new AppDeezerTrack(track)).ToList() ?? [];

    /// <summary>
    /// A reply body read as JSON.
    /// </summary>
    public static JsonNode? ToJsonNode(this string json) => JsonNode.Parse(json);
}
