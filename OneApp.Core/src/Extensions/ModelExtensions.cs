/*
 * Tells whether a volume change from this origin includes followers: true for the slider and both
 * gesture origins, false for any other origin.
 */
using OneApp.Core.Models.Product.Sound;

namespace OneApp.Core.Extensions;

public static class ModelExtensions
{
    public static bool IncludeFollowers(this VolumeAdjustmentOrigin adjustmentOrigin)
    {
        return adjustmentOrigin switch
        {
            VolumeAdjustmentOrigin.VolumeSlider => true,
            VolumeAdjustmentOrigin.VolumeGestureUp => true,
            VolumeAdjustmentOrigin.VolumeGestureDown => true,
            _ => false
        };
    }
}
