/*
 * Active is pinned to 0, so an unset value reads as Active.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Home.Trigger;

public enum ActiveState {
	[JsonPropertyName("active")]
	[EnumMember(Value = "active")]
	Active = 0,

	[JsonPropertyName("inactive")]
	[EnumMember(Value = "inactive")]
	Inactive
}
