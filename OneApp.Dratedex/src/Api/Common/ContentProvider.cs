/*
 * Lists the content sources, each paired with an upper-case, underscored wire string through both
 * a System.Text.Json JsonPropertyName attribute and a DataContract EnumMember attribute; keep the
 * two values equal when adding a member. Unknown is first, so it is 0 and the default.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Common;

public enum ContentProvider {
	[JsonPropertyName("UNKNOWN")]
	[EnumMember(Value = "UNKNOWN")]
	Unknown,

	[JsonPropertyName("DEEZER")]
	[EnumMember(Value = "DEEZER")]
	Deezer,

	[JsonPropertyName("TIDAL")]
	[EnumMember(Value = "TIDAL")]
	Tidal,

	[JsonPropertyName("DLNA")]
	[EnumMember(Value = "DLNA")]
	Dlna,

	[JsonPropertyName("LOCAL_MUSIC")]
	[EnumMember(Value = "LOCAL_MUSIC")]
	LocalMusic,

	[JsonPropertyName("NET_RADIO")]
	[EnumMember(Value = "NET_RADIO")]
	NetRadio,

	[JsonPropertyName("TUNE_IN")]
	[EnumMember(Value = "TUNE_IN")]
	TuneIn,

	[JsonPropertyName("SOUND_HEART")]
	[EnumMember(Value = "SOUND_HEART")]
	SoundHeart
}
