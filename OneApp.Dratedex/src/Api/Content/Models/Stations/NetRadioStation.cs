/*
 * Station from the net radio provider, with its details mapped to the JSON key beoradio. The
 * parameterless constructor leaves NetRadio unset. The other constructors pass the id, name and
 * image to Station and either build NetRadio from an id or take a ready one.
 */
using OneApp.Dratedex.Api.Common;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Stations;

public class NetRadioStation : Station
{
    public NetRadioStation()
    {
    }
    public NetRadioStation(string id, string name, BnrImage image, string netRadioId) : base(id, name, image)
    {
        NetRadio = new NetRadio(netRadioId);
    }

    internal NetRadioStation(string id, string name, BnrImage image, NetRadio netRadio) : base(id, name, image)
    {
        NetRadio = netRadio;
    }

    [JsonPropertyName("beoradio")]
    public NetRadio? NetRadio { get; set; }

    public override ContentProvider? GetContentProvider() => ContentProvider.NetRadio;
}
