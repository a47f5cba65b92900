/*
 * Pairs one chunk of analytics bytes with its chunk number.
 */
namespace OneApp.Syrotec.Api.Analytics;

public class AnalyticsData(byte[] data, uint chunkNumber)
{
    public byte[] Data { get; } = data;
    public uint ChunkNumber { get; } = chunkNumber;
}
