using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using System.Collections.Generic;

namespace OneApp.Core.Models.Media;

public class NetRadioInfo 
{
    /// <summary>
    /// No member here sorts by Order.
    /// </summary>
    public int Order { get; set; }
    public string Id { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public string Slogan { get; set; }

    /// <summary>
    /// This is used when sorting the ranked list in Recommendations
    /// </summary>
    public long Popularity { get; set; }

    /// <summary>
    /// Starts as an empty dictionary so that readers need no null check unless it is replaced.
    /// </summary>
    public Dictionary<string, string> ImageDictionary { get; set; } = new Dictionary<string, string>();

    /// <summary>
    /// The country where the radio has it location
    /// </summary>
    public string Country { get; set; }

    public string Language { get; set; }

    public bool IsAvailable { get; set; }

    /// <summary>
    /// Returns the title, which may be null.
    /// </summary>
    public override string ToString()
    {
        return Title;
    }

    /// <summary>
    /// Show this item in places where lossless audio can be experienced.
    /// </summary>
    public bool Lossless { get; set; }
}
