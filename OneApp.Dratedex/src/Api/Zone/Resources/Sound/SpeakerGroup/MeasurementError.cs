using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

/// <summary>
/// MeasurementError
/// </summary>
/// <remarks>A MeasurementError object.</remarks>
public class MeasurementError
{
    /// <summary>
    /// Get or sets State
    /// </summary>
    public MeasurementState State { get; set; }

    /// <summary>
    /// Get or sets Code
    /// </summary>
    public MeasurementErrorCode Code { get; set; }

    /// <summary>
    /// Get or sets Description
    /// </summary>
    public string Description { get; set; }
}
