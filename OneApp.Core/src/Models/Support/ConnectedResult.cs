using System.Collections.Generic;

namespace OneApp.Core.Models.Support
{
    /// <summary>
    /// Support scan result that reports one nullable connection flag under the "Connected" section.
    /// </summary>
    public class ConnectedResult : ResultBase
    {
        public ConnectedResult(ScanStatus scanStatus) : base(scanStatus, "Connected")
        {
        }

        public bool? IsConnected { get; set; }

        /// <summary>
        /// A null IsConnected is reported with a null value.
        /// </summary>
        protected override IEnumerable<ReportValue> GetReportValues()
        {
            return new[] {
                new ReportValue(nameof(IsConnected), IsConnected?.ToString()),
            };
        }
    }
}
