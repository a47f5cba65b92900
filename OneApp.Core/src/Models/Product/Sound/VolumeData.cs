/*
 * Immutable volume reading: a RangeValue, the VolumeAdjustmentOrigin that caused it, and a mute
 * flag.
 */
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.Sound;

namespace OneApp.Core.Models.Product.Sound
{
    public class VolumeData
    {
        /// <summary>
        /// The parameterless form uses RangeValue(0, 0, 0), origin Other and unmuted, so Volume is
        /// not null by default.
        /// </summary>
        public VolumeData() : this(new RangeValue(0, 0, 0), VolumeAdjustmentOrigin.Other, false)
        {
        }

        public VolumeData(RangeValue volume, VolumeAdjustmentOrigin origin, bool volumeMuted)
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
