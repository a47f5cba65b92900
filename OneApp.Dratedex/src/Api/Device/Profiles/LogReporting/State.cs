/*
 * Log report states, each paired with a camel-case wire string through both JsonPropertyName and
 * EnumMember; Unknown is pinned to 0, the default.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.LogReporting;

public enum State
{
	[JsonPropertyName("unknown")]
	[EnumMember(Value = "unknown")]
	Unknown = 0,

	[JsonPropertyName("idle")]
	[EnumMember(Value = "idle")]
	Idle,

	[JsonPropertyName("preparing")]
	[EnumMember(Value = "preparing")]
	Preparing,

	[JsonPropertyName("preparingFailed")]
	[EnumMember(Value = "preparingFailed")]
	PreparingFailed,

	[JsonPropertyName("submitting")]
	[EnumMember(Value = "submitting")]
	Submitting,

	[JsonPropertyName("submissionFailed")]
	[EnumMember(Value = "submissionFailed")]
	SubmissionFailed,

	[JsonPropertyName("submissionSuccessful")]
	[EnumMember(Value = "submissionSuccessful")]
	SubmissionSuccessful,

	[JsonPropertyName("serverSideError")]
	[EnumMember(Value = "serverSideError")]
	ServerSideError,

	/// <summary>
	/// This is separate from Unknown: the wire string "unknownError" maps here, while "unknown"
	/// maps to Unknown.
	/// </summary>
	[JsonPropertyName("unknownError")]
	[EnumMember(Value = "unknownError")]
	UnknownError
}
