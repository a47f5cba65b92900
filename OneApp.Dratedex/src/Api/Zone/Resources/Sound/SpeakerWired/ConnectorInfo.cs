using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerWired;

/// <summary>
/// Provides physical connector information
/// </summary>
public class ConnectorInfo
{
    /// <summary>
    /// The constructor is protected, so instances are expected to come from deserialization or
    /// subclasses.
    /// </summary>
    [JsonConstructor]
    protected ConnectorInfo()
    {
    }

    /// <summary>
    /// Gets Type of physical connector
    /// </summary>
    [JsonInclude]
    public string Type { get; private set; }

    /// <summary>
    /// Gets Channel allocation
    /// </summary>
    [JsonInclude]
    public string Allocation { get; private set; }

    /// <summary>
    /// Gets Bnr resource number
    /// </summary>
    [JsonInclude]
    public int Number { get; private set; }
}
