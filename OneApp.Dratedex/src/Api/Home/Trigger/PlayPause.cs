/*
 * Play or pause with lower-case wire strings; Play is 0, the default.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Home.Trigger;

public enum PlayPause {
	[JsonPropertyName("play")]
	[EnumMember(Value = "play")]
	Play,

	[JsonPropertyName("pause")]
	[EnumMember(Value = "pause")]
	Pause
}
