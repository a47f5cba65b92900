using OneApp.Cloud;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Analytics;
using OneApp.Core.Models.Product.Analytics;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers.Case;

namespace OneApp.Syrotec.Managers.Analytics;

/// <summary>
/// Analytics of the charging case: reads go through the shared manager on the case's analytics API,
/// and the analytics process uploads the case's data set to the cloud and then erases it on the case.
/// </summary>
public class SyrotecProductCaseAnalyticsManager : ProductCaseManagerBase, IProductAnalyticsManager
{
    /// <summary>
    /// Cloud file-upload project that receives the case's analytics data.
    /// </summary>
    private const string AnalyticsUploadProjectId = "syrotec-case-analytics";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecProductCaseAnalyticsManager));
    private readonly IRepository _repository;
    private readonly IAppContentClient _appContentClient;
    private readonly SyrotecSharedAnalyticsManager _sharedAnalyticsManager = new(nameof(SyrotecProductCaseAnalyticsManager));

    public SyrotecProductCaseAnalyticsManager(IRepository repository, IAppContentClient appContentClient)
    {
        _repository = repository;
        _appContentClient = appContentClient;
    }

    private SyrotecCaseBleProduct? ProductCase => RalvinexCaseBleProduct as SyrotecCaseBleProduct;

    public Task<bool> TriggerDeleteAnalyticsDataSetAsync()
        => _sharedAnalyticsManager.DeleteAnalyticsDataSetAsync(ProductCase?.AnalyticsApi);

    public Task<AnalyticsDataSet?> GetAnalyticsDataSetAsync()
        => _sharedAnalyticsManager.GetAnalyticsDataSetAsync(ProductCase?.AnalyticsApi);

    public Task<AnalyticEvents?> GetAnalyticsEventsAsync(int maxNumberOfCalls = -1, DateTime? time = null, Action<int>? callCountCallback = null)
        => _sharedAnalyticsManager.GetAnalyticsAsync(ProductCase?.AnalyticsApi, maxNumberOfCalls, time, ProductCase?.Serial, ProductCase?.SoftwareVersion, null, callCountCallback);

    public Task<bool> SetClockAsync(DateTime now)
        => _sharedAnalyticsManager.SetClockAsync(ProductCase?.AnalyticsApi, now);

    /// <summary>
    /// Reads the case's data set and, once it holds enough chunks, uploads it and erases it on the
    /// case. True when there was nothing to upload yet or the upload and erase succeeded.
    /// </summary>
    public async Task<bool> PerformAnalyticsProcessAsync()
    {
        var dataSet = await GetAnalyticsDataSetAsync();
        if (dataSet is null || dataSet.EncounteredAnError)
        {
            _logger.Warn("Could not read the case's analytics data set");
            return false;
        }

        if (!dataSet.HasMinimumChunksToPerformUpload)
        {
            _logger.Info($"Only {dataSet.DataChunks.Count} analytics chunks; upload waits for more");
            return true;
        }

        if (!await UploadAdaptiveBatteryAnalyticsAsync(dataSet.DataFromAllChunks))
        {
            return false;
        }

        // Erased only after the cloud has the data, so a failed upload keeps it on the case.
        return await TriggerDeleteAnalyticsDataSetAsync();
    }

    /// <summary>
    /// Uploads the case's (adaptive battery) analytics data to the cloud; the data stays on the case.
    /// </summary>
    public async Task<bool> UploadAdaptiveBatteryAnalyticsAsync(byte[] data)
    {
        var specification = await _repository.FileUploadRequestAsync(AnalyticsUploadProjectId);
        if (specification is null || !await _appContentClient.UploadBytesAsync(specification, data))
        {
            _logger.Warn("Uploading the case's analytics data failed");
            return false;
        }

        return true;
    }
}
