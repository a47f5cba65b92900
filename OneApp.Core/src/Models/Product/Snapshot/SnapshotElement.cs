namespace OneApp.Core.Models.Product.Snapshot;

/// <summary>
/// The product settings a snapshot can capture, such as source, volume or picture.
/// </summary>
public enum SnapshotElement
{
	Unknown,
	Source,
	SourceContent,
	SoundMode,
	SpeakerGroup,
	SpeakerVolumeLevel,
	PictureMode,
	PictureFormat,
	StandPosition,
	RoomSetting,
	GoogleVoicePreset
}
