/*
 * Spatial processing options, valued 0 to 3 in declaration order.
 */
namespace OneApp.Core.Models.Product.Sound.SoundFeatures
{
    public enum SoundFeatureSpatialProcessing
    {
        Direct,
        Trueimage,
        Downmix,
        DolbyMode,
    }
}
