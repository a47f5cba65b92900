using System.Collections.Generic;

namespace OneApp.Core.Models.Support
{
    /// <summary>
    /// Support scan result holding a product's mute state and volume level, reported under the
    /// "Volume" section.
    /// </summary>
    public class ProductVolumeResult : ResultBase
    {
        public ProductVolumeResult(ScanStatus status) : base(status, "Volume")
        {
        }

        public bool? IsMuted { get; set; }
        public int? Level { get; set; }

        /// <summary>
        /// False until the scan value is ready. An unknown mute state counts as not muted, and an
        /// unknown level never counts as zero.
        /// </summary>
        public bool MutedOrNoVolume => IsValueReady && (IsMuted.GetValueOrDefault(false) || Level == 0);

        protected override IEnumerable<ReportValue> GetReportValues()
        {
            return
                [
                    new(nameof(IsMuted), IsMuted.ToString()),
                    new(nameof(Level), Level.ToString())
                ];
        }
    }
}
