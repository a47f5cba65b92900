/*
 * Proximity sensor on/off state; Unknown, the default, has no wire-name attributes.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Power;

public enum ProximitySensorState {
	Unknown,

	[JsonPropertyName("on")]
	[EnumMember(Value = "on")]
	On,

	[JsonPropertyName("off")]
	[EnumMember(Value = "off")]
	Off
}
