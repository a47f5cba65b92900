/*
 * Describes which streaming services and content behaviours a product supports. It mixes fixed
 * flags with delegates that decide per product info or firmware version.
 */
using System;

namespace OneApp.Core.Models.Product.Capability
{
    public class DranoLorCapabilities
    {
        public bool ChangeSourceFromMusicToDeezerDlna { get; set; }

        public bool FavoriteSupportDependsOnMetadata { get; set; }

        public bool SupportsDeezer { get; set; } = true;

        /// <summary>
        /// True when any of the four flags is set. With the defaults, Deezer alone makes it true.
        /// Turning off Deezer, TuneIn and Spotify Connect leaves it false unless the content-free
        /// flag is set.
        /// </summary>
        public bool SupportsDranolor => SupportsDeezer || SupportsSpotifyConnect || SupportsTuneIn || SupportsDranolorWithoutContent;

        public bool ShowOverrideCanBeSelected { get; set; }

        public bool SupportsDranolorWithoutContent { get; set; }

        public bool SupportsTuneIn { get; set; } = true;

        /// <summary>
        /// Each delegate keeps its default answer until replaced: Tidal always false, Spotify user
        /// removal always false, content awareness always true.
        /// </summary>
        public Func<ProductInfo, bool> SupportsTidal { get; set; } = info => false;

        public bool SupportsSpotifyConnect { get; internal set; } = true;

        public Func<Version, bool> FirmwareSupportsRemoveCurrentSpotifyUser { get; set; } = v => false;

        public Func<ProductInfo, bool> IsContentAware { get; set; } = info => true;
    }

}
