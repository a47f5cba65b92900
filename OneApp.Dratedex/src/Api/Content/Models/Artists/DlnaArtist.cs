/*
 * Artist from a DLNA source. The short constructor wraps the DLNA id with a null second Dlna
 * argument and passes no links. The other constructor takes links and a ready Dlna object, and the
 * class reports Dlna as its provider.
 */
using OneApp.Dratedex.Api.Common;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Artists;

public class DlnaArtist : Artist
{
    public DlnaArtist(string id, string name, string nameNormalized, BnrImage bnrImage, string dlnaId) : base(id, name, nameNormalized, bnrImage, null)
    {
        Dlna = new Dlna(dlnaId, null);
    }

    public DlnaArtist(string id, string name, string nameNormalized, BnrImage bnrImage, ArtistLinks? links, Dlna dlna) : base(id, name, nameNormalized, bnrImage, links)
    {
        Dlna = dlna;
    }
    [JsonPropertyName("dlna")]
    public Dlna? Dlna { get; set; }
    public override ContentProvider? GetContentProvider() => ContentProvider.Dlna;
}
