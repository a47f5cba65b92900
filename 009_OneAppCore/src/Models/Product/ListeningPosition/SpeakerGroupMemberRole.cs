namespace OneApp.Core.Models.Product.ListeningPosition;

public enum SpeakerGroupMemberRole
{
	/// <summary>
	/// None is 0 and Unassigned is 26; they are separate values, not aliases.
	/// </summary>
	None,
	FrontLeft,
	FrontRight,
	FrontCenter,
	LeftSideFiring,
	RightSideFiring,
	LeftUpFiring,
	RightUpFiring,
	FrontLeftWide,
	FrontRightWide,
	SurroundLeft,
	SurroundRight,
	BackLeft,
	BackRight,
	Ceiling,
	FrontLeftHeight,
	FrontRightHeight,
	SurroundLeftHeight,
	SurroundRightHeight,
	SubLeft,
	SubRight,
	SubCenter,
	LeftDownmix,
	RightDownmix,
	LeftDownmixLineLevel,
	RightDownmixLineLevel,
	Unassigned,
}
