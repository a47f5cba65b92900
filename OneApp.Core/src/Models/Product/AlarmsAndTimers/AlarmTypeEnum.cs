/*
 * Lists alarm and timer kinds. Undefined is 0, so it is the default for an unset field.
 */
namespace OneApp.Core.Models.Product.AlarmsAndTimers;

public enum AlarmTypeEnum
{
	Undefined,
	Standby,
	Tone,
	Radio,
	Preset,
	AllStandby,
	Timer,
	Volume,
	Playlist,
	Flow,
	Alarm,
	AlarmList,
	AlarmVolume,
	Buzzer,
	Clock,
	CustomContainer,
	MusicProvider,
	Product,
	Source,
	Spotify,
	WakeUp,
	/// <summary>
	/// Each alias below shares the value of the member it names, so ZoneStandby and StandBy both
	/// equal Standby.
	/// </summary>
	StandBy = Standby,
	AlarmPreset = Preset,
	PlaylistAndFavorite = Playlist,
	ZoneStandby = Standby,
	NetRadio = Radio
}
