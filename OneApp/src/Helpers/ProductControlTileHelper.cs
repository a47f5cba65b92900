/*
 * Turns one tile configuration into the view model that draws that tile for a given product, as an
 * extension method on ProductControlTileConfiguration. The switch reads only TileType to choose a
 * class. It then passes the product plus, depending on the arm, Columns, NumberOfANCSteps or a
 * fixed number. Each call builds a new view model, which is returned as
 * ProductControlTileBaseViewModel so callers can lay out every tile kind through one base type. No
 * arm throws, but a null configuration fails when TileType is read, before any arm is chosen.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.ProductControl;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.Helpers
{
    /// <summary>
    /// A specific arm ignores configuration values it does not pass on. For example,
    /// NumberOfANCSteps reaches only the ANC slider tile, and Columns is never given to the
    /// Directivity or ANC hero tiles. Some arms build classes with different names:
    /// TVListeningPosition and PLAY_AND_WALL share the listening position tile, UserProfiles builds
    /// the remote tile, and AmbientMode builds the transparency tile. As an example, a
    /// configuration with TileType StereoPair and Columns 2 yields a stereo pair tile constructed
    /// with the product and 2.
    /// </summary>
    public static class ProductControlTileHelper
    {
        /// <summary>
        /// Unlisted tile types fall back to the generic ProductControlTileViewModel, which gets the
        /// whole configuration instead of throwing.
        /// </summary>
        public static ProductControlTileBaseViewModel GetTileViewModel(this ProductControlTileConfiguration setting, IProduct product)
        {
            // Tiles differ in which configuration values they receive. Some take only the product,
            // most take Columns, and the ANC slider takes NumberOfANCSteps. AdvancedANCLevels and
            // WindNoiseReductionLevel are given fixed numbers instead of configuration values.
            return setting.TileType switch
            {
                ProductControlTileTypes.Favourites => new ProductControlFavouriteTileViewModel(product, setting.Columns),

                ProductControlTileTypes.Directivity => new ProductControlDirectivityTileViewModel(product),

                ProductControlTileTypes.ActiveNoiseCancellation => new ProductControlANCHeroTileViewModel(product),

                ProductControlTileTypes.SingleActiveNoiseCancellation => new ProductControlSingleANCHeroTileViewModel(product),

                ProductControlTileTypes.AdvancedANCLevels => new ProductControlAdvancedANCTileViewModel(product, 4),

                ProductControlTileTypes.ActiveNoiseCancellationSlider => new ProductControlANCSliderTileViewModel(product, setting.NumberOfANCSteps),

                ProductControlTileTypes.AmbientMode => new ProductControlTransparencyTileViewModel(product),

                ProductControlTileTypes.GameChatSlider => new ProductControlGameChatSliderTileViewModel(product),

                ProductControlTileTypes.SoftwareUpdate => new ProductControlSoftwareTileViewModel(product, setting.Columns),

                ProductControlTileTypes.SpatialPreview => new ProductControlSpatialTileViewModel(product, setting.Columns),

                ProductControlTileTypes.SoundModes => new ProductControlSoundModesTileViewModel(product, setting.Columns),

                ProductControlTileTypes.GamingSoundModes => new ProductControlGamingSoundModesTileViewModel(product, setting.Columns),

                ProductControlTileTypes.AlarmsAndTimers => new ProductControlAlarmsAndTimersTileViewModel(product, setting.Columns),

                ProductControlTileTypes.ShapeSoundModes => new ProductControlShapeSoundModesTileViewModel(product, setting.Columns),

                ProductControlTileTypes.EdgeDirectivity => new ProductControlEdgeDirectivityTileViewModel(product, setting.Columns),

                ProductControlTileTypes.ZaldelioSpeakerVolume => new ProductControlZaldelioVolumeTileViewModel(product, setting.Columns),

                ProductControlTileTypes.WindNoiseReductionLevel => new ProductControlWindNoiseTileViewModel(product,
                    2),

                ProductControlTileTypes.Microphone => new ProductControlMicrophoneTileViewModel(product, setting.Columns),

                ProductControlTileTypes.EditListeningPosition => new ProductControlEditListeningPositionTileViewModel(product, setting.Columns),

                ProductControlTileTypes.SoundModeZaldelio50And90 => new ProductControlSoundModeZaldelio50And90TileViewModel(product, setting.Columns),

                ProductControlTileTypes.Input => new ProductControlInputTileViewModel(product, setting.Columns),

                ProductControlTileTypes.StereoPair => new ProductControlStereoPairTileViewModel(product, setting.Columns),

                ProductControlTileTypes.TVStand => new ProductControlTVStandTileViewModel(product, setting.Columns),

                ProductControlTileTypes.UserProfiles => new ProductControlRemoteTileViewModel(product, setting.Columns),

                ProductControlTileTypes.DRATEDEXUnitGroup => new ProductControlDRATEDEXSpeakerGroupTileViewModel(product, setting.Columns),

                ProductControlTileTypes.TVListeningPosition or ProductControlTileTypes.PLAY_AND_WALL => new ProductControlListeningPositionTileViewModel(product, setting.Columns),

                ProductControlTileTypes.TVListeningPositionTVStand => new ProductControlTVStandPositionTileViewModel(product, setting.Columns),

                _ => new ProductControlTileViewModel(product, setting),
            };
        }
    }
}
