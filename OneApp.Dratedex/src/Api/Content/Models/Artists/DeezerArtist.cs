/*
 * Artist from the Deezer provider, carrying its Deezer details. The public constructor builds the
 * Deezer object from a numeric id and passes no links. The internal constructor takes links and a
 * ready Deezer object.
 */
using OneApp.Dratedex.Api.Common;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Artists;

public class DeezerArtist : Artist
{
    public DeezerArtist(string id, string name, string nameNormalized, BnrImage bnrImage, long deezerId) : base(id, name, nameNormalized, bnrImage, null)
    {
        Deezer = new Deezer(deezerId);
    }
    internal DeezerArtist(string id, string name, string nameNormalized, BnrImage bnrImage, ArtistLinks? links, Deezer deezer) : base(id, name, nameNormalized, bnrImage, links)
    {
        Deezer = deezer;
    }

    [JsonPropertyName("deezer")]
    public Deezer? Deezer { get; set; }

    public override ContentProvider? GetContentProvider() => ContentProvider.Deezer;
}
