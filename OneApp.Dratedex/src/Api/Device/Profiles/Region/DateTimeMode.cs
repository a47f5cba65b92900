/*
 * Date and time setting modes; unlike most enums here, the wire strings start with a capital
 * letter.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Region;

public enum DateTimeMode {
	[JsonPropertyName("Unknown")]
	[EnumMember(Value = "Unknown")]
	Unknown,

	[JsonPropertyName("Automatic")]
	[EnumMember(Value = "Automatic")]
	Automatic,

	[JsonPropertyName("Manually")]
	[EnumMember(Value = "Manually")]
	Manually
}
