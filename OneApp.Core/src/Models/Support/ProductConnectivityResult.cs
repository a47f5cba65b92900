using System.Collections.Generic;

namespace OneApp.Core.Models.Support
{
    /// <summary>
    /// Support scan result reporting whether a product is reachable and connected, under the
    /// "Connectivity" section.
    /// </summary>
    public class ProductConnectivityResult : ResultBase
    {
        public ProductConnectivityResult(ScanStatus status) : base(status, "Connectivity")
        {
        }

        public bool? IsConnected { get; set; }
        public bool? IsReachable { get; set; }

        /// <summary>
        /// Reachability is listed before connection. An unset nullable flag becomes an empty
        /// string, not null.
        /// </summary>
        protected override IEnumerable<ReportValue> GetReportValues()
        {
            return
            [
                new(nameof(IsReachable), IsReachable.ToString()),
                new(nameof(IsConnected), IsConnected.ToString()),
            ];
        }
    }
}
