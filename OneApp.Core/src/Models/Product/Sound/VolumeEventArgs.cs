/*
 * Carries the same volume, origin and mute fields as VolumeData for change notifications. It does
 * not derive from EventArgs.
 */
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.Sound;

namespace OneApp.Core.Models.Product.Sound
{
    public class VolumeEventArgs
    {
        /// <summary>
        /// Defaults match VolumeData's parameterless constructor: RangeValue(0, 0, 0), origin
        /// Other, not muted.
        /// </summary>
        public VolumeEventArgs() : this(new RangeValue(0, 0, 0), VolumeAdjustmentOrigin.Other, false)
        {
        }

        public VolumeEventArgs(RangeValue volume, VolumeAdjustmentOrigin origin, bool volumeMuted)
        {
            Volume = volume;
            Origin = origin;
            VolumeMuted = volumeMuted;
        }

        public RangeValue Volume { get; }

        public VolumeAdjustmentOrigin Origin { get; }

        public bool VolumeMuted { get; }
    }
}
