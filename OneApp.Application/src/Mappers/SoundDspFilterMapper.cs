/*
 * Converts DSP filter names and enum values into localized labels, and filter names into enum
 * values. Both name-based methods match against the same four constants, so a name that NameToType
 * recognises also has a translated label.
 */
using OneApp.Core.Models.Enums;
using OneApp.Strings;

namespace OneApp.Application.Mappers;

public static class SoundDspFilterMapper
{
	public const string Free = "Free";
	public const string Corner = "Corner";
	public const string Wall = "Wall";
	public const string Table = "Table";

	public static string GetTranslatedName(string name)
	{
		// Matching is exact and case-sensitive, so "free" or " Free" yields an empty string rather
		// than the Free label.
		return name switch
		{
			Free => FeatureResources.DspFilterFreeLabel,
			Corner => FeatureResources.DspFilterCornerLabel,
			Wall => FeatureResources.DspFilterWallLabel,
			Table => FeatureResources.DspFilterTableLabel,
			_ => string.Empty
		};
	}

	public static string GetTranslatedName(SoundDspFilterType filterType)
	{
		return filterType switch
		{
			SoundDspFilterType.Free => FeatureResources.DspFilterFreeLabel,
			SoundDspFilterType.Corner => FeatureResources.DspFilterCornerLabel,
			SoundDspFilterType.Wall => FeatureResources.DspFilterWallLabel,
			SoundDspFilterType.Table => FeatureResources.DspFilterTableLabel,
			_ => string.Empty
		};
	}

	public static SoundDspFilterType NameToType(string name)
	{
		// Unrecognised names, including wrong casing, map to Unknown, not an exception.
		return name switch
		{
			Free => SoundDspFilterType.Free,
			Corner => SoundDspFilterType.Corner,
			Wall => SoundDspFilterType.Wall,
			Table => SoundDspFilterType.Table,
			_ => SoundDspFilterType.Unknown,
		};
	}
}
