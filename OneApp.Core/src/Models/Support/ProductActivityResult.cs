/*
 * Support scan result describing what a product is doing and how it is networked. It reports
 * playback state, active source, multiroom membership, Wi-Fi and Ethernet connection, and signal
 * strength under the "ProductActivity" section.
 */
using System.Collections.Generic;
using OneApp.Core.Models.Product.Source;

namespace OneApp.Core.Models.Support
{
    public class ProductActivityResult : ResultBase
    {
        public ProductActivityResult(ScanStatus status) : base(status, "ProductActivity")
        {
        }

        public bool? IsPlaying { get; set; }
        public Source? ActiveSource { get; set; }
        public bool IsInMultiroom { get; set; }
        public bool IsWifiConnected { get; set; }
        public bool IsEthernetConnected { get; set; }
        public int? WirelessRssi { get; set; }

        /// <summary>
        /// The nullable values IsPlaying, ActiveSource and WirelessRssi are reported as null when
        /// unset. The plain booleans always produce "True" or "False".
        /// </summary>
        protected override IEnumerable<ReportValue> GetReportValues()
        {
            return
                [
                    new(nameof(IsPlaying), IsPlaying?.ToString()),
                    new(nameof(ActiveSource), ActiveSource?.ToString()),
                    new(nameof(IsInMultiroom), IsInMultiroom.ToString()),
                    new(nameof(IsWifiConnected), IsWifiConnected.ToString()),
                    new(nameof(IsEthernetConnected), IsEthernetConnected.ToString()),
                    new(nameof(WirelessRssi), WirelessRssi?.ToString())
                ];
        }
    }
}
