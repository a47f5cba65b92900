/*
 * Log-reporting actions with lower-case wire strings; Unknown comes first, so an unset value reads
 * as Unknown.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.LogReporting;

public enum Action
{
	[JsonPropertyName("unknown")]
	[EnumMember(Value = "unknown")]
	Unknown,

	[JsonPropertyName("start")]
	[EnumMember(Value = "start")]
	Start,

	[JsonPropertyName("cancel")]
	[EnumMember(Value = "cancel")]
	Cancel,
}
