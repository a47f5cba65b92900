namespace OneApp.Core.Models.Product.RoomCompensation;

/// <summary>
/// Microphone states. Unknown is the default.
/// </summary>
public enum MicrophoneState
{
	Unknown,
	On,
	Off,
	Error
}
