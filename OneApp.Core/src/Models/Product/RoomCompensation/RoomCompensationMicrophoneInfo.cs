namespace OneApp.Core.Models.Product.RoomCompensation;

/// <summary>
/// The state of a product's microphones: the hardware switch and the software setting. A run
/// needs both on.
/// </summary>
public class RoomCompensationMicrophoneInfo
{
    /// <summary>
    /// Both states unknown, for when they could not be read.
    /// </summary>
    public static RoomCompensationMicrophoneInfo Unknown => new();

    public MicrophoneState HardwareMicrophone { get; set; }

    public MicrophoneState SoftwareMicrophone { get; set; }

    public bool AnyMicrophonesOff => HardwareMicrophone == MicrophoneState.Off || SoftwareMicrophone == MicrophoneState.Off;
}
