/*
 * TuneIn station together with the TuneIn details it carries. The public constructor wraps a
 * TuneIn station id. The internal constructor also takes a live description and a ready TuneIn
 * that may be null.
 */
using OneApp.Dratedex.Api.Common;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Stations;

public class TuneInStation : Station
{
    public TuneInStation(string id, string name, BnrImage bnrImage, string tuneInStationId) : base(id, name, bnrImage)
    {
        TuneIn = new TuneIn(tuneInStationId);
    }

    internal TuneInStation(string id, string name, string liveDescription, BnrImage bnrImage, TuneIn? tuneIn) : base(id, name, bnrImage)
    {
        TuneIn = tuneIn;
        LiveDescription = liveDescription;
    }

    [JsonPropertyName("tuneIn")]
    public TuneIn? TuneIn { get; set; }

    [JsonPropertyName("liveDescription")]
    public string? LiveDescription { get; set; }

    public override ContentProvider? GetContentProvider() => ContentProvider.TuneIn;
}

/// <summary>
/// TuneIn details: the station id, set by the constructor, and a location that defaults to an empty
/// string rather than null until JSON sets it.
/// </summary>
public class TuneIn
{
    [JsonPropertyName("location")]
    public string Location { get; set; } = string.Empty;

    public TuneIn(string stationId)
    {
        StationId = stationId;
    }

    [JsonPropertyName("stationId")]
    public string StationId { get; set; }
}
