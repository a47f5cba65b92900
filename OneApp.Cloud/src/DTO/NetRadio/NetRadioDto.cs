using System.Collections.Generic;

namespace OneApp.Cloud.DTO.NetRadio;

/// <summary>
/// An internet radio station as api/v1/netradio lists it.
/// </summary>
public class NetRadioDto
{
    public string Id { get; set; }

    public int Order { get; set; }

    public string Title { get; set; }

    public string Description { get; set; }

    public string Slogan { get; set; }

    public long Popularity { get; set; }

    public Dictionary<string, string> ImageDictionary { get; set; }

    public string Country { get; set; }

    public string Language { get; set; }

    public bool IsAvailable { get; set; }

    public bool Lossless { get; set; }
}
