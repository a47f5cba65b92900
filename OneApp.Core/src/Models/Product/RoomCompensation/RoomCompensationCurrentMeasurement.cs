namespace OneApp.Core.Models.Product.RoomCompensation;

/// <summary>
/// The speaker an advanced room compensation run is measuring now, and how far it is.
/// </summary>
public class RoomCompensationCurrentMeasurement
{
    public string? SpeakerId { get; set; }

    public RoomCompensationCurrentMeasurementState State { get; set; }
}
