/*
 * Terms-and-conditions acknowledgement; Undecided is first, so it is 0 and the default, and there
 * is no separate Unknown member.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.TermsAndConditions;

public enum AcknowledgementState {
	[JsonPropertyName("undecided")]
	[EnumMember(Value = "undecided")]
	Undecided,

	[JsonPropertyName("accepted")]
	[EnumMember(Value = "accepted")]
	Accepted,


	[JsonPropertyName("declined")]
	[EnumMember(Value = "declined")]
	Declined
}
