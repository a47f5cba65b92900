/*
 * Trigger action kinds with camel-case wire strings in both attributes. Unknown, first and
 * therefore the default, has no wire-name attributes. IActionValue exposes one of these members
 * through its ActionType property.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Home.Trigger;

public enum ActionType {
	Unknown,

	[JsonPropertyName("addToPlayQueue")]
	[EnumMember(Value = "addToPlayQueue")]
	AddToPlayQueue,

	[JsonPropertyName("setActiveSource")]
	[EnumMember(Value = "setActiveSource")]
	SetActiveSource,

	[JsonPropertyName("setPowerState")]
	[EnumMember(Value = "setPowerState")]
	SetPowerState,

	[JsonPropertyName("activateSnapshot")]
	[EnumMember(Value = "activateSnapshot")]
	ActivateSnapshot,

	[JsonPropertyName("pausePlaying")]
	[EnumMember(Value = "pausePlaying")]
	PausePlaying,

	[JsonPropertyName("join")] [EnumMember(Value = "join")]
	Join
}
