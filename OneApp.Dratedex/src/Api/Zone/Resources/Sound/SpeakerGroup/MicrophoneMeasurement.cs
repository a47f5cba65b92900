using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;
/// <summary>
/// MicrophoneMeasurement
/// </summary>
/// <remarks>A MicrophoneMeasurement object.</remarks>
public class MicrophoneMeasurement
{
    /// <summary>
    /// Get or sets State
    /// </summary>
    public MeasurementState State { get; set; }
    /// <summary>
    /// Get or sets Error
    /// </summary>
    public MeasurementError Error { get; set; }
}
