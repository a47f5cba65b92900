/*
 * Net radio track with only an id, name and image set; every other Track field is null or zero.
 */
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Content.Models.Tracks;

public class NetRadioTrack : Track
{
    public NetRadioTrack(string id, string name, BnrImage image)
         : base(id, name, null, null, null, 0, null, 0, image, null, null, null)
    {
    }

    public override ContentProvider? GetContentProvider() => ContentProvider.NetRadio;
}
