/*
 * Chooses the control-screen layout for a product: GetFromProductType matches the product type
 * against a fixed list of known models and returns that model's tiles, links and cards, or the
 * Default layout when nothing matches. Each layout is an expression-bodied property, so every read
 * builds a fresh configuration with fresh tile and link collections, and calls share no state.
 * Most layouts take Default.Cards, which builds a whole Default configuration only to read its
 * cards, and Default was given an empty card list. The two Portal layouts add a tile set that
 * pairs a source-type predicate, defined at the end, with an alternate tile list.
 */
using OneApp.Syrotec.Interfaces.Providers;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.ProductControl;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.SharedPortableAudio.Factories;

namespace OneApp.Syrotec.Providers.ProductControl
{
    /// <summary>
    /// Holds only static members; the layouts are private, so GetFromProductType is the only way to
    /// reach them.
    /// </summary>
    public class SyrotecProductControlConfigurations
    {
        /// <summary>
        /// Fallback layout, and the source of the empty card list the model layouts borrow; its
        /// tile second arguments add up to 8 (4 + 2 + 2).
        /// </summary>
        private static ProductControlConfiguration Default
            => new(
                new[]
                {
                    new ProductControlTileConfiguration(ProductControlTileTypes.Volume, 4),
                    new ProductControlTileConfiguration(ProductControlTileTypes.Playback, 2),
                    new ProductControlTileConfiguration(ProductControlTileTypes.Guide, 2)
                },
                new[]
                {
                    ProductControlLinkTypes.GoogleAssistant,
                    ProductControlLinkTypes.Custom,
                    ProductControlLinkTypes.FindMyRalvinex,
                    ProductControlLinkTypes.Help,
                    ProductControlLinkTypes.Settings
                },
                new List<ProductControlCardTypes>() { }
            );

        /// <summary>
        /// The FutureHook tile takes a third argument that differs by model (17 here, 5 for DE16,
        /// 11 for Calranex980 and DH3), so copying a configuration means checking that value too.
        /// </summary>
        private static ProductControlConfiguration DH14
            => new(
                new[]
                {
                    new ProductControlTileConfiguration(ProductControlTileTypes.FutureHook, 4, 17),
                    new ProductControlTileConfiguration(ProductControlTileTypes.Playback, 2),
                    new ProductControlTileConfiguration(ProductControlTileTypes.Track, 2)
                },
                new[]
                {
                    ProductControlLinkTypes.Source,
                    ProductControlLinkTypes.Sound,
                    ProductControlLinkTypes.FindMyRalvinex,
                    ProductControlLinkTypes.Help,
                    ProductControlLinkTypes.Settings
                },
                Default.Cards
            );

        /// <summary>
        /// Same tiles and links as DH14; only the FutureHook third argument differs, 5 instead of
        /// 17.
        /// </summary>
        private static ProductControlConfiguration DE16
            => new(
                new[]
                {
                    new ProductControlTileConfiguration(ProductControlTileTypes.FutureHook, 4, 5),
                    new ProductControlTileConfiguration(ProductControlTileTypes.Playback, 2),
                    new ProductControlTileConfiguration(ProductControlTileTypes.Track, 2)
                },
                new[]
                {
                    ProductControlLinkTypes.Source,
                    ProductControlLinkTypes.Sound,
                    ProductControlLinkTypes.FindMyRalvinex,
                    ProductControlLinkTypes.Help,
                    ProductControlLinkTypes.Settings
                },
                Default.Cards
            );

        /// <summary>
        /// Shares its tiles with DH3 exactly and differs only in the second link, Siri where DH3
        /// has Custom.
        /// </summary>
        private static ProductControlConfiguration Calranex980
            => new(
                new[]
                {
                    new ProductControlTileConfiguration(ProductControlTileTypes.FutureHook, 4, 11),
                    new ProductControlTileConfiguration(ProductControlTileTypes.Playback, 2),
                    new ProductControlTileConfiguration(ProductControlTileTypes.Guide, 2)
                },
                new[]
                {
                    ProductControlLinkTypes.GoogleAssistant,
                    ProductControlLinkTypes.Siri,
                    ProductControlLinkTypes.FindMyRalvinex,
                    ProductControlLinkTypes.Help,
                    ProductControlLinkTypes.Settings
                },
                Default.Cards
            );

        /// <summary>
        /// Two tiles whose second arguments add to 4 rather than 8, and four links with no Source
        /// or Sound entry; its contents match DP9 entry for entry, but as a separate property it
        /// can be edited without changing DP9.
        /// </summary>
        private static ProductControlConfiguration DP3
            => new(
                new[]
                {
                    new ProductControlTileConfiguration(ProductControlTileTypes.Playback, 2),
                    new ProductControlTileConfiguration(ProductControlTileTypes.LoopedTrack, 2)
                },
                new[]
                {
                    ProductControlLinkTypes.GoogleAssistant,
                    ProductControlLinkTypes.FindMyRalvinex,
                    ProductControlLinkTypes.Help,
                    ProductControlLinkTypes.Settings
                },
                Default.Cards
            );

        /// <summary>
        /// Same tiles as DP3 and DP9; the links add JalnoroMoonaModeName in second place, giving
        /// five instead of four.
        /// </summary>
        private static ProductControlConfiguration DP8
            => new(
                new[]
                {
                    new ProductControlTileConfiguration(ProductControlTileTypes.Playback, 2),
                    new ProductControlTileConfiguration(ProductControlTileTypes.LoopedTrack, 2)
                },
                new[]
                {
                    ProductControlLinkTypes.GoogleAssistant,
                    ProductControlLinkTypes.JalnoroMoonaModeName,
                    ProductControlLinkTypes.FindMyRalvinex,
                    ProductControlLinkTypes.Help,
                    ProductControlLinkTypes.Settings
                },
                Default.Cards
            );

        /// <summary>
        /// Identical to DP3 in tiles and links; GetFromProductType maps the DP9 product type here.
        /// </summary>
        private static ProductControlConfiguration DP9
            => new(
                new[]
                {
                    new ProductControlTileConfiguration(ProductControlTileTypes.Playback, 2),
                    new ProductControlTileConfiguration(ProductControlTileTypes.LoopedTrack, 2)
                },
                new[]
                {
                    ProductControlLinkTypes.GoogleAssistant,
                    ProductControlLinkTypes.FindMyRalvinex,
                    ProductControlLinkTypes.Help,
                    ProductControlLinkTypes.Settings
                },
                Default.Cards
            );

        /// <summary>
        /// Base tiles come from PortalXboxNoXboxSource, and the fourth argument adds one tile set
        /// pairing CheckIfXboxSourceActive with PortalXboxXboxSource; its four links leave out
        /// Settings, unlike the model layouts above.
        /// </summary>
        private static ProductControlConfiguration PortalXbox => new(
            PortalXboxNoXboxSource,
            new[]
            {
                ProductControlLinkTypes.GoogleAssistant,
                ProductControlLinkTypes.Alexa,
                ProductControlLinkTypes.FindMyRalvinex,
                ProductControlLinkTypes.Help
            },
            Default.Cards,
            new List<ProductControlTileSet>()
            {
                new ProductControlTileSet(CheckIfXboxSourceActive, PortalXboxXboxSource)
            }
            );

        /// <summary>
        /// Base tile list for the Xbox Portal layout; its second arguments add to 8 (4 + 2 + 2),
        /// the same total as the alternate list below.
        /// </summary>
        private static List<ProductControlTileConfiguration> PortalXboxNoXboxSource =>
            [
                new ProductControlTileConfiguration(ProductControlTileTypes.Volume, 4),
                new ProductControlTileConfiguration(ProductControlTileTypes.Playback, 2),
                new ProductControlTileConfiguration(ProductControlTileTypes.Xbox, 2)
            ];

        /// <summary>
        /// Alternate tiles tied to CheckIfXboxSourceActive; XboxMenu and XboxGuide take 1 each,
        /// together filling the 2 that a single entry takes elsewhere, so the total stays 8 (4 + 2
        /// + 1 + 1).
        /// </summary>
        private static List<ProductControlTileConfiguration> PortalXboxXboxSource =>
            [
                new ProductControlTileConfiguration(ProductControlTileTypes.XboxVolume, 4),
                new ProductControlTileConfiguration(ProductControlTileTypes.XboxControls, 2),
                new ProductControlTileConfiguration(ProductControlTileTypes.XboxMenu, 1),
                new ProductControlTileConfiguration(ProductControlTileTypes.XboxGuide, 1)
            ];

        /// <summary>
        /// Built like PortalXbox, but with five links, PlayStation added second, and a tile set
        /// keyed on CheckIfPSGamingSourceActive instead.
        /// </summary>
        private static ProductControlConfiguration PortalPS => new(
            PortalPSNonGamingSource,
            new[]
            {
                ProductControlLinkTypes.GoogleAssistant,
                ProductControlLinkTypes.PlayStation,
                ProductControlLinkTypes.Alexa,
                ProductControlLinkTypes.FindMyRalvinex,
                ProductControlLinkTypes.Help
            },
            Default.Cards,
            new List<ProductControlTileSet>()
            {
                new ProductControlTileSet(CheckIfPSGamingSourceActive, PortalPSGamingSource)
            }
            );

        /// <summary>
        /// Same entries as PortalXboxNoXboxSource, Xbox tile included; as a separate property it
        /// can be edited without changing the Xbox layout.
        /// </summary>
        private static List<ProductControlTileConfiguration> PortalPSNonGamingSource =>
            [
                new ProductControlTileConfiguration(ProductControlTileTypes.Volume, 4),
                new ProductControlTileConfiguration(ProductControlTileTypes.Playback, 2),
                new ProductControlTileConfiguration(ProductControlTileTypes.Xbox, 2)
            ];

        /// <summary>
        /// Keeps the plain Volume tile rather than XboxVolume and has no XboxGuide, with XboxMenu
        /// at 2, so the total stays 8 (4 + 2 + 2).
        /// </summary>
        private static List<ProductControlTileConfiguration> PortalPSGamingSource =>
            [
                new ProductControlTileConfiguration(ProductControlTileTypes.Volume, 4),
                new ProductControlTileConfiguration(ProductControlTileTypes.XboxControls, 2),
                new ProductControlTileConfiguration(ProductControlTileTypes.XboxMenu, 2)
            ];

        /// <summary>
        /// Tiles match Calranex980, FutureHook third argument 11 included; the links match Default,
        /// with Custom second.
        /// </summary>
        private static ProductControlConfiguration DH3
            => new(
                new[]
                {
                    new ProductControlTileConfiguration(ProductControlTileTypes.FutureHook, 4, 11),
                    new ProductControlTileConfiguration(ProductControlTileTypes.Playback, 2),
                    new ProductControlTileConfiguration(ProductControlTileTypes.Guide, 2)
                },
                new[]
                {
                    ProductControlLinkTypes.GoogleAssistant,
                    ProductControlLinkTypes.Custom,
                    ProductControlLinkTypes.FindMyRalvinex,
                    ProductControlLinkTypes.Help,
                    ProductControlLinkTypes.Settings
                },
                Default.Cards
            );

        /// <summary>
        /// Compares the type with == against each known type in turn and returns on the first
        /// match, building a new layout on each call; a type that matches none falls through to
        /// Default. For example, DP9 fails the DH14, DE16, Calranex980 and DP8 checks and returns
        /// at the fifth.
        /// </summary>
        public static ProductControlConfiguration GetFromProductType(Core.Models.Product.ProductType productType)
        {
            if (productType == PortableAudioProductTypeFactory.All.DH14)
                return DH14;

            if (productType == PortableAudioProductTypeFactory.All.DE16)
                return DE16;

            if (productType == PortableAudioProductTypeFactory.All.Calranex980)
                return Calranex980;

            if (productType == PortableAudioProductTypeFactory.All.DP8)
                return DP8;

            if (productType == PortableAudioProductTypeFactory.All.DP9)
                return DP9;

            if (productType == PortableAudioProductTypeFactory.All.DP3)
                return DP3;

            // DH2 maps to the Xbox Portal layout, not to a property of its own name.
            if (productType == PortableAudioProductTypeFactory.All.DH2)
                return PortalXbox;

            // DH2PS maps to the PlayStation Portal layout.
            if (productType == PortableAudioProductTypeFactory.All.DH2PS)
                return PortalPS;

            if (productType == PortableAudioProductTypeFactory.All.TelveRoDH3)
                return DH3;

            // Reached for any type not matched above, so a new model needs both a layout property
            // and a check placed before this return.
            return Default;
        }

        /// <summary>
        /// Predicate for the PortalXbox tile set; it reads the product's current playback source
        /// type on every call.
        /// </summary>
        private static bool CheckIfXboxSourceActive(IProduct product, object? parameter)
        {
            // True only when the source type is exactly Xbox; XboxPlayStationGaming or any other
            // value gives false.
            return product.NewPlayback.SourceBehavior.Value.SourceType == SourceType.Xbox;
        }

        /// <summary>
        /// Predicate for the PortalPS tile set, built the same way as the Xbox check.
        /// </summary>
        private static bool CheckIfPSGamingSourceActive(IProduct product, object? parameter)
        {
            // True only for XboxPlayStationGaming, so a plain Xbox source does not satisfy this
            // check.
            return product.NewPlayback.SourceBehavior.Value.SourceType == SourceType.XboxPlayStationGaming;
        }

    }
}
