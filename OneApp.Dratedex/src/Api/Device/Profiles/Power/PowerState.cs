/*
 * Device power states with camel-case wire strings. Unknown carries neither JsonPropertyName nor
 * EnumMember, unlike every other member, but as the first member it is 0 and the default.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Power;

public enum PowerState {
	Unknown,

	[JsonPropertyName("on")]
	[EnumMember(Value = "on")]
	On,

	[JsonPropertyName("standby")]
	[EnumMember(Value = "standby")]
	Standby,

	[JsonPropertyName("allStandby")]
	[EnumMember(Value = "allStandby")]
	AllStandby,

	[JsonPropertyName("shallowSleep")]
	[EnumMember(Value = "shallowSleep")]
	ShallowSleep,

	[JsonPropertyName("deepSleep")]
	[EnumMember(Value = "deepSleep")]
	DeepSleep,

	[JsonPropertyName("sleep")]
	[EnumMember(Value = "sleep")]
	Sleep,

	[JsonPropertyName("reboot")]
	[EnumMember(Value = "reboot")]
	Reboot
}
