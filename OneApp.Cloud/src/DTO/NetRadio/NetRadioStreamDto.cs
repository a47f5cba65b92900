namespace OneApp.Cloud.DTO.NetRadio;

/// <summary>
/// One stream of a station (api/v1/netradio/{id}/streams).
/// </summary>
public class NetRadioStreamDto
{
    public string Id { get; set; }

    public string Type { get; set; }

    public string Url { get; set; }

    public double Reliability { get; set; }

    public CodecDto Codec { get; set; }
}
