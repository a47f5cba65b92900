/*
 * Collects static lookups from preset data to UI assets. Each lookup is a switch with a fixed
 * fallback. One gives a preset source's display name. Three take a preset key and give its
 * empty-slot image, menu icon or animation.
 */
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Preset;
using OneApp.Strings;

namespace OneApp.Controls.Converters;

public static class FavouriteConverter
{
    /// <summary>
    /// Most sources use localized resources. Two return fixed literal text. HDMI, RECENT, UNKNOWN
    /// and JUKEBOX share the unknown-source resource. A null source, or any value not listed, gives
    /// an empty string.
    /// </summary>
    public static string ConvertToFriendlyName(PresetSource? source)
    {
        return source switch
        {
            PresetSource.AIRPLAY => FeatureResources.FavouriteAirPlay,
            PresetSource.ALEXA => FeatureResources.FavouriteAlexa,
            PresetSource.BLUETOOTH => FeatureResources.FavouriteBluetooth,
            PresetSource.CAST => "Google Cast",
            PresetSource.DEEZER => FeatureResources.FavouriteDeezer,
            PresetSource.FLOW => "Flow",
            PresetSource.HDMI => FeatureResources.FavouriteUnknown,
            PresetSource.LINEIN => FeatureResources.FavouriteLineIn,
            PresetSource.NETRADIO => FeatureResources.FavouriteNetRadio,
            PresetSource.SPDIF => FeatureResources.FavouriteSpdif,
            PresetSource.SPOTIFY => FeatureResources.FavouriteSpotify,
            PresetSource.RECENT => FeatureResources.FavouriteUnknown,
            PresetSource.UNKNOWN => FeatureResources.FavouriteUnknown,
            PresetSource.JUKEBOX => FeatureResources.FavouriteUnknown,
            _ => string.Empty
        };
    }
    
    /// <summary>
    /// Keys other than First to Fourth fall back to the first preset's image.
    /// </summary>
    public static ImageType ConvertToImageType(PresetKey key)
    {
        return key switch
        {
            PresetKey.First => ImageType.PresetPreset1Empty,
            PresetKey.Second => ImageType.PresetPreset2Empty,
            PresetKey.Third => ImageType.PresetPreset3Empty,
            PresetKey.Fourth => ImageType.PresetPreset4Empty,
            _ => ImageType.PresetPreset1Empty
        };
    }

    /// <summary>
    /// This switch matches the Preset1 to Preset4 members, not First to Fourth. Null or any other
    /// key gives the first preset's icon.
    /// </summary>
    public static MenuIcons ConvertToMenuIcon(PresetKey? key)
    {
        return key switch
        {
            PresetKey.Preset1 => MenuIcons.Preset1Empty,
            PresetKey.Preset2 => MenuIcons.Preset2Empty,
            PresetKey.Preset3 => MenuIcons.Preset3Empty,
            PresetKey.Preset4 => MenuIcons.Preset4Empty,
            _ => MenuIcons.Preset1Empty
        };
    }
    
    /// <summary>
    /// Unlike the image and icon lookups, an unlisted key gives no animation (None) instead of the
    /// first preset's.
    /// </summary>
    public static LottieAnimationTypes ConvertToAnimation(PresetKey key)
    {
        return key switch
        {
            PresetKey.First => LottieAnimationTypes.PresetEmptyOne,
            PresetKey.Second => LottieAnimationTypes.PresetEmptyTwo,
            PresetKey.Third => LottieAnimationTypes.PresetEmptyThree,
            PresetKey.Fourth => LottieAnimationTypes.PresetEmptyFour,
            _ => LottieAnimationTypes.None
        };
    }
}
