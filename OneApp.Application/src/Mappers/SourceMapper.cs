/*
 * Sorts and groups source content items by their URI scheme, picks a logo image for a content URI,
 * and gives each group a localized heading. Grouping is done by the private GetSourceGroup, while
 * DetermineImageType and GetFriendlyGroupName are called independently by the UI.
 */
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Preset;
using OneApp.Core.Models.Product.Source;
using OneApp.Strings;

namespace OneApp.Application.Mappers;

public static class SourceMapper
{
	public static IEnumerable<IGrouping<SourceGroups, ContentItemData>> GroupContentItemData(
		IEnumerable<ContentItemData> contentItems)
	{
		// Sorting happens before grouping, and GroupBy keeps source order, so items stay
		// label-sorted within each group. Groups appear in the order of their first label-sorted
		// item. The query is deferred and runs on enumeration.
		return contentItems
			.OrderBy(x => x.Label)
			.GroupBy(x => GetSourceGroup(x.ContentUri));
	}

	public static string GetFriendlyGroupName(SourceGroups sourceGroup)
	{
		return sourceGroup switch
		{
			SourceGroups.MainTV => FeatureResources.SourceMapperSoundbar,
			SourceGroups.HDMI => FeatureResources.SourceMapperMusic,
			SourceGroups.TV => FeatureResources.SourceMapperTVSources,
			SourceGroups.HDMITVs => FeatureResources.SourceMapperTVHdmiInputs,
			SourceGroups.Music => FeatureResources.SourceMapperOther,
			SourceGroups.Netradio => FeatureResources.SourceMapperNetradio,
			_ => FeatureResources.UnknownLabel
		};
	}

	public static ImageType? DetermineImageType(string? contentUri)
	{
		var contentUriLower = contentUri!.ToLower();

		if (contentUriLower.Contains("hdmi"))
		{
			return ImageType.IconHdmi;
		}

		if (contentUriLower.Contains("deezer"))
		{
			return ImageType.IconDeezer;
		}

		if (contentUriLower.Contains("airplay"))
		{
			return ImageType.SourceLogoAirplay;
		}

		if (contentUriLower.Contains("dranolor"))
		{
			return ImageType.IconDranoLorWithTV;
		}

		if (contentUriLower.Contains("bluetooth"))
		{
			return ImageType.SourceLogoBluetooth;
		}

		if (contentUriLower.Contains("chromecast"))
		{
			return ImageType.SourceLogoChromecast;
		}

		if (contentUriLower.Contains("netradio"))
		{
			return ImageType.IconNetRadio;
		}

		if (contentUriLower.Contains("spotify"))
		{
			return ImageType.IconSpotify;
		}

		if (contentUriLower.Contains("linein"))
		{
			return ImageType.IconLineIn;
		}

		return contentUriLower.Contains("usb") ? ImageType.SourceLogoUsb : null;
	}

	private static SourceGroups GetSourceGroup(string? contentUri)
	{
		if (!contentUri!.Contains("tv://"))
		{
			return contentUri.Contains("netRadio://") ? SourceGroups.Netradio : SourceGroups.Music;
		}

		if (contentUri == "tv://mainTv")
		{
			return SourceGroups.MainTV;
		}

		if (!contentUri.Contains("hdmi"))
		{
			return SourceGroups.TV;
		}

		return contentUri.Contains("mainTv") ? SourceGroups.HDMITVs : SourceGroups.MainTV;
	}
}
