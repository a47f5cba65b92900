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
    protected ConnectorInfo()
    {
    }

    /// <summary>
    /// Gets Type of physical connector
    /// </summary>
    public string Type { get; private set; }

    /// <summary>
    /// Gets Channel allocation
    /// </summary>
    public string Allocation { get; private set; }

    /// <summary>
    /// Gets Bnr resource number
    /// </summary>
    public int Number { get; private set; }
}
