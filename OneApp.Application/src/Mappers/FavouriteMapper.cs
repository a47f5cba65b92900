/*
 * Turns favourite preset data into what the UI shows for it: a display name for the source, and an
 * empty-slot image, menu icon and play animation for slots one to four. Every method is static and
 * falls back to a fixed value for inputs outside its cases.
 */
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Preset;
using OneApp.Strings;

namespace OneApp.Application.Mappers;

public class FavouriteMapper
{
	public static string ConvertToFriendlyName(PresetSource? source)
	{
		// Local, None, Unknown and Usb all share the generic unknown label. Chromecast and Flow
		// return fixed literals instead of resource strings. A null source or a value not listed
		// reaches the discard and yields an empty string.
		return source switch
		{
			PresetSource.AirPlay => FeatureResources.FavouriteAirPlay,
			PresetSource.Alexa => FeatureResources.FavouriteAlexa,
			PresetSource.Bluetooth => FeatureResources.FavouriteBluetooth,
			PresetSource.Chromecast => "Google Cast",
			PresetSource.Deezer => FeatureResources.FavouriteDeezer,
			PresetSource.Flow => "Flow",
			PresetSource.Local => FeatureResources.FavouriteUnknown,
			PresetSource.LineIn => FeatureResources.FavouriteLineIn,
			PresetSource.NetRadio => FeatureResources.FavouriteNetRadio,
			PresetSource.Spdif => FeatureResources.FavouriteSpdif,
			PresetSource.Spotify => FeatureResources.FavouriteSpotify,
			PresetSource.Unknown => FeatureResources.FavouriteUnknown,
			PresetSource.None => FeatureResources.FavouriteUnknown,
			PresetSource.Usb => FeatureResources.FavouriteUnknown,

			_ => string.Empty
		};
	}

	public static ImageType ConvertToImageType(PresetKey key)
	{
		// Keys other than the four slots fall back to the slot-one image, not to a neutral image.
		return key switch
		{
			PresetKey.First => ImageType.FavouriteEmptySlotOne,
			PresetKey.Second => ImageType.FavouriteEmptySlotTwo,
			PresetKey.Third => ImageType.FavouriteEmptySlotThree,
			PresetKey.Fourth => ImageType.FavouriteEmptySlotFour,
			_ => ImageType.FavouriteEmptySlotOne
		};
	}

	public static MenuIcons ConvertToMenuIcon(PresetKey? key)
	{
		// A null key matches no constant pattern, so it gets the default Copy icon, the same as
		// the first slot.
		return key switch
		{
			PresetKey.First => MenuIcons.Copy,
			PresetKey.Second => MenuIcons.Copy2,
			PresetKey.Third => MenuIcons.Copy3,
			PresetKey.Fourth => MenuIcons.Copy4,
			_ => MenuIcons.Copy
		};
	}

	public static LottieAnimationTypes ConvertToAnimation(PresetKey key)
	{
		// Unlike the image and icon mappings, unknown keys map to None, so no slot animation
		// plays.
		return key switch
		{
			PresetKey.First => LottieAnimationTypes.PlaySlotOne,
			PresetKey.Second => LottieAnimationTypes.PlaySlotTwo,
			PresetKey.Third => LottieAnimationTypes.PlaySlotThree,
			PresetKey.Fourth => LottieAnimationTypes.PlaySlotFour,
			_ => LottieAnimationTypes.None,
		};
	}
}
