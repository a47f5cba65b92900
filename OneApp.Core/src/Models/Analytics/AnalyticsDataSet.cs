/*
 * Collects analytics data chunks and flattens their bytes, in chunk order, into one array for
 * upload. It reports that it is ready once at least two chunks are held.
 */
using OneApp.Syrotec.Api.Analytics;

namespace OneApp.Core.Models.Analytics;

public class AnalyticsDataSet
{
    public byte[] DataFromAllChunks => DataChunks.SelectMany(x => x.Data)
                                                 .Select(x => x)
                                                 .ToArray();
    public bool EncounteredAnError { get; set; }
    public bool HasMinimumChunksToPerformUpload => DataChunks.Count >= MinimumChunksBeforeUpload;
    public List<AnalyticsData> DataChunks { get; } = new();
    
    private const int MinimumChunksBeforeUpload = 2;
}
