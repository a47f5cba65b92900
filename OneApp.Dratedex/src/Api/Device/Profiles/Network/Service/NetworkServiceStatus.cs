/*
 * Status values of a network service, with camel-case wire strings in both attributes. Unknown
 * comes first and is the default, so an unset status is Unknown rather than Ok. Ok is declared
 * last, after the error states such as NetworkDown, AuthenticationError and RegionalRestriction.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Network.Service;

public enum NetworkServiceStatus {
	[JsonPropertyName("unknown")]
	[EnumMember(Value = "unknown")]
	Unknown,

	[JsonPropertyName("networkDown")]
	[EnumMember(Value = "networkDown")]
	NetworkDown,

	[JsonPropertyName("notReady")]
	[EnumMember(Value = "notReady")]
	NotReady,

	[JsonPropertyName("unreachable")]
	[EnumMember(Value = "unreachable")]
	Unreachable,

	[JsonPropertyName("authenticationError")]
	[EnumMember(Value = "authenticationError")]
	AuthenticationError,

	[JsonPropertyName("accountExpired")]
	[EnumMember(Value = "accountExpired")]
	AccountExpired,

	[JsonPropertyName("regionalRestriction")]
	[EnumMember(Value = "regionalRestriction")]
	RegionalRestriction,

	[JsonPropertyName("ok")]
	[EnumMember(Value = "ok")]
	Ok
}
