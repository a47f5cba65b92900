/*
 * Weekdays with lower-case wire strings, numbered from Monday = 0 to Sunday = 6. This differs from
 * System.DayOfWeek, where Sunday = 0, so a numeric cast between the two shifts the days.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Home.Trigger;

public enum Day
{
	[JsonPropertyName("monday")] [EnumMember(Value = "monday")]
	Monday,

	[JsonPropertyName("tuesday")] [EnumMember(Value = "tuesday")]
	Tuesday,

	[JsonPropertyName("wednesday")] [EnumMember(Value = "wednesday")]
	Wednesday,

	[JsonPropertyName("thursday")] [EnumMember(Value = "thursday")]
	Thursday,

	[JsonPropertyName("friday")] [EnumMember(Value = "friday")]
	Friday,

	[JsonPropertyName("saturday")] [EnumMember(Value = "saturday")]
	Saturday,

	[JsonPropertyName("sunday")] [EnumMember(Value = "sunday")]
	Sunday
}
