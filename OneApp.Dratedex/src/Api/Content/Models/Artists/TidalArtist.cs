/*
 * Artist from the Tidal provider. The parameterless JsonConstructor leaves Tidal unset until
 * deserialization fills it. The other constructor wraps a numeric Tidal id and passes no links.
 */
using OneApp.Dratedex.Api.Common;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Artists;

public class TidalArtist : Artist
{
    [JsonConstructor]
    public TidalArtist()
    {
    }

    public TidalArtist(string id, string name, string nameNormalized, BnrImage bnrImage, long tidalId)
        : base(id, name, nameNormalized, bnrImage, null)
    {
        Tidal = new Tidal(tidalId);
    }

    [JsonPropertyName("tidal")]
    public Tidal? Tidal { get; set; }

    public override ContentProvider? GetContentProvider() => ContentProvider.Tidal;
}
