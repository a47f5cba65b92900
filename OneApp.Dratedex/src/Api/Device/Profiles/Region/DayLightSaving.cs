/*
 * Daylight saving choices with capitalized wire strings. Automatic, Yes and No are separate
 * members, and Unknown is the default.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Region;

public enum DayLightSaving {
	[JsonPropertyName("Unknown")]
	[EnumMember(Value = "Unknown")]
	Unknown,

	[JsonPropertyName("Automatic")]
	[EnumMember(Value = "Automatic")]
	Automatic,

	[JsonPropertyName("Yes")]
	[EnumMember(Value = "Yes")]
	Yes,

	[JsonPropertyName("No")]
	[EnumMember(Value = "No")]
	No
}
