/*
 * One entry in SpeakerLinkDiagnosticsItem.Counters, with its value as text, a count, an age, a
 * label and a warning flag.
 */
namespace OneApp.Core.Models.Product.SpeakerLink
{
    public class SpeakerLinkDiagnosticCounter
    {
        public string? CounterValue { get; set; }

        public double Age { get; set; }

        public int Count { get; set; }

        public string? Label { get; set; }

        public string? HealthStatus { get; set; }

        public bool HasWarning { get; set; }
    }
}
