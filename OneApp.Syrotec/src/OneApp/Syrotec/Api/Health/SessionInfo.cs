/*
 * Plain data holder: session type, total time, counts and time buckets.
 */
namespace OneApp.Syrotec.Api.Health;

public class SessionInfo
{
    public string? Type { get; set; }
    public uint TotalTime { get; set; }
    public uint[]? Counts { get; set; }
    public uint[]? TimeBuckets { get; set; }
}
