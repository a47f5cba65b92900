using System.Collections.Generic;

namespace OneApp.Core.Models.Support
{
    /// <summary>
    /// Base for support scan results. It holds the scan status, an optional error message and a
    /// section name. GetReportSection assembles a ReportSection in a fixed order: status first,
    /// then the error message, then the entries that each subclass supplies through
    /// GetReportValues.
    /// </summary>
    public abstract class ResultBase
    {
        private readonly string _reportName;

        protected abstract IEnumerable<ReportValue> GetReportValues();

        protected ResultBase(ScanStatus status, string reportName)
        {
            _reportName = reportName;
            Status = status;
        }

        public ScanStatus Status { get; protected set; }

        public bool IsValueReady => Status.IsScanValueReady();
        public bool FailedToObtainResult => Status == ScanStatus.Failed;

        public string? ErrorMessage { get; set; }

        public ReportSection GetReportSection()
        {
            var list = new List<ReportValue> { new(nameof(Status), Status.ToString()) };

            // An error message that is empty or only whitespace is left out of the report.
            if (!string.IsNullOrWhiteSpace(ErrorMessage))
            {
                list.Add(new(nameof(ErrorMessage), ErrorMessage));
            }

            list.AddRange(GetReportValues());

            return new ReportSection(_reportName, [.. list]);
        }
    }
}
