namespace OneApp.Cloud.DTO.NetRadio;

/// <summary>
/// The codec of a station stream.
/// </summary>
public class CodecDto
{
    public string Name { get; set; }

    public int Bitrate { get; set; }

    public int Sampling { get; set; }
}
