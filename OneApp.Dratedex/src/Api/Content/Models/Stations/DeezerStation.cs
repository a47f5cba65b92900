/*
 * Station from Deezer. The public constructor builds the Deezer object from a numeric id and a
 * station type, while the internal one takes a ready Deezer object. Both pass the id, name and
 * image to Station.
 */
using OneApp.Dratedex.Api.Common;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Stations;

public class DeezerStation : Station
{
    public DeezerStation(string id, string name, BnrImage bnrImage, long deezerId, string stationType) : base(id, name, bnrImage)
    {
        Deezer = new Deezer(deezerId, stationType);
    }

    internal DeezerStation(string id, string name, BnrImage bnrImage, Deezer deezer) : base(id, name, bnrImage)
    {
        Deezer = deezer;
    }

    [JsonPropertyName("deezer")]
    public Deezer? Deezer { get; set; }
    public override ContentProvider? GetContentProvider() => ContentProvider.Deezer;
}
