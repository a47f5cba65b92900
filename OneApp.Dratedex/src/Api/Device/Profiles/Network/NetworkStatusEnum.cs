/*
 * Network connection states with camel-case wire strings given through both attributes. Unknown is
 * 0 and the default; numeric values follow declaration order, so adding a member anywhere but the
 * end renumbers those after it.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Network;

public enum NetworkStatusEnum {
	[JsonPropertyName("unknown")]
	[EnumMember(Value = "unknown")]
	Unknown,

	[JsonPropertyName("inactive")]
	[EnumMember(Value = "inactive")]
	Inactive,

	[JsonPropertyName("disconnected")]
	[EnumMember(Value = "disconnected")]
	Disconnected,

	[JsonPropertyName("associatingWithAp")]
	[EnumMember(Value = "associatingWithAp")]
	AssociatingWithAp,

	[JsonPropertyName("wrongPassphrase")]
	[EnumMember(Value = "wrongPassphrase")]
	WrongPassphrase,

	[JsonPropertyName("acquiringFromDhcp")]
	[EnumMember(Value = "acquiringFromDhcp")]
	AcquiringFromDhcp,

	[JsonPropertyName("connected")]
	[EnumMember(Value = "connected")]
	Connected
}
