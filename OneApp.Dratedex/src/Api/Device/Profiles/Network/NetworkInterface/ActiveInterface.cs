/*
 * Tells which network interface is in use, by a lower-case wire string. None and Unknown are
 * separate members, and Unknown is the default.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Network.NetworkInterface;

public enum ActiveInterface {
	[JsonPropertyName("unknown")]
	[EnumMember(Value = "unknown")]
	Unknown,

	[JsonPropertyName("none")]
	[EnumMember(Value = "none")]
	None,

	[JsonPropertyName("wired")]
	[EnumMember(Value = "wired")]
	Wired,

	[JsonPropertyName("wireless")]
	[EnumMember(Value = "wireless")]
	Wireless
}
