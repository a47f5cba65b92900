using System.Collections.Generic;

namespace OneApp.Core.Models.Support
{
    /// <summary>
    /// Support scan result holding the state of four streaming and connectivity services, reported
    /// under the "Services" section.
    /// </summary>
    public class ServicesResult : ResultBase
    {
        public ServicesResult(ScanStatus status) : base(status, "Services")
        {
        }

        public ServiceState Bluetooth { get; set; }
        public ServiceState ChromeCast { get; set; }
        public ServiceState AirPlay { get; set; }
        public ServiceState DranoLor { get; set; }

        /// <summary>
        /// Uses an iterator, so the entries are built lazily when the base class adds them to its
        /// report list.
        /// </summary>
        protected override IEnumerable<ReportValue> GetReportValues()
        {
            yield return new(nameof(Bluetooth), Bluetooth.ToString());
            yield return new(nameof(ChromeCast), ChromeCast.ToString());
            yield return new(nameof(AirPlay), AirPlay.ToString());
            yield return new(nameof(DranoLor), DranoLor.ToString());
        }
    }
}
