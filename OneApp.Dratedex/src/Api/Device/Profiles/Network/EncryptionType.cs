/*
 * Wi-Fi encryption types with camel-case wire strings kept equal in both attributes. None is its
 * own wire value, separate from Unknown, which is first and therefore the default.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Network;

public enum EncryptionType {
	[JsonPropertyName("unknown")]
	[EnumMember(Value = "unknown")]
	Unknown,

	[JsonPropertyName("none")]
	[EnumMember(Value = "none")]
	None,

	[JsonPropertyName("wep")]
	[EnumMember(Value = "wep")]
	Wep,

	[JsonPropertyName("wpaPskTkip")]
	[EnumMember(Value = "wpaPskTkip")]
	WpaPskTkip,

	[JsonPropertyName("wpa2PskTkip")]
	[EnumMember(Value = "wpa2PskTkip")]
	Wpa2PskTkip,

	[JsonPropertyName("wpa2PskCcmp")]
	[EnumMember(Value = "wpa2PskCcmp")]
	Wpa2PskCcmp
}
