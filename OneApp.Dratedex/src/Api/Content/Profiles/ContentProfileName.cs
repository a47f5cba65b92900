/*
 * Names the content profiles with camel-case wire strings, set through both JsonPropertyName and
 * EnumMember so both serializers see the same text. Unknown comes first and is the default; values
 * follow declaration order, so inserting a member shifts later numbers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Profiles;

public enum ContentProfileName
{
	[JsonPropertyName("unknown")] [EnumMember(Value = "unknown")] Unknown,

	[JsonPropertyName("deezerProfile")] [EnumMember(Value = "deezerProfile")]
	DeezerProfile,

	[JsonPropertyName("dlnaProfile")] [EnumMember(Value = "dlnaProfile")]
	DlnaProfile,

	[JsonPropertyName("moodWheelProfile")] [EnumMember(Value = "moodWheelProfile")]
	MoodWheelProfile,

	[JsonPropertyName("netRadioProfile")] [EnumMember(Value = "netRadioProfile")]
	NetRadioProfile,

	[JsonPropertyName("dvbProfile")] [EnumMember(Value = "dvbProfile")]
	DvbProfile,

	[JsonPropertyName("stbProfile")] [EnumMember(Value = "stbProfile")]
	StbProfile
}
