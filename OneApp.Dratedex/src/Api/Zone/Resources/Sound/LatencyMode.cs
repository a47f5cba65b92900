/*
 * Latency settings with fixed numbers that are not in order; High is 0, so default(LatencyMode) is
 * High, not Auto.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    public enum LatencyMode
    {
        Auto = 100,
        High = 0,
        Low = 2
    }
}
