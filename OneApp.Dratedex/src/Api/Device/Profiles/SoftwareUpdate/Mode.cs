/*
 * Software update modes with camel-case wire strings in both attributes. The synchronised variants
 * are separate members beside Manual and Automatic, and Unknown is 0, the default.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.SoftwareUpdate;

public enum Mode {
	[JsonPropertyName("unknown")]
	[EnumMember(Value = "unknown")]
	Unknown,

	[JsonPropertyName("manual")]
	[EnumMember(Value = "manual")]
	Manual,

	[JsonPropertyName("automatic")]
	[EnumMember(Value = "automatic")]
	Automatic,

	[JsonPropertyName("synchronisedManual")]
	[EnumMember(Value = "synchronisedManual")]
	SynchronisedManual,

	[JsonPropertyName("synchronisedAutomatic")]
	[EnumMember(Value = "synchronisedAutomatic")]
	SynchronisedAutomatic
}
