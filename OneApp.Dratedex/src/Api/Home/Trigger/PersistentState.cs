/*
 * Yes is pinned to 0, so an unset value reads as Yes.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Home.Trigger;

public enum PersistentState {
	[JsonPropertyName("yes")]
	[EnumMember(Value = "yes")]
	Yes = 0,

	[JsonPropertyName("no")]
	[EnumMember(Value = "no")]
	No
}
