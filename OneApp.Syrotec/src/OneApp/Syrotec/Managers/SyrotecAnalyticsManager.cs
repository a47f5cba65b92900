/*
 * Serves analytics requests for a Syrotec product by forwarding each one to a
 * SyrotecSharedAnalyticsManager built once in the constructor. The product's AnalyticsApi is read
 * afresh on every call, and the event query also carries identifying details from the ProductInfo
 * given at construction.
 */
using OneApp.Core.Models.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Analytics;
using OneApp.Core.Interfaces.Product;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Syrotec.Managers.Analytics;
using System.Threading.Tasks;
using System;

namespace OneApp.Syrotec.Managers;

/// <summary>
/// Delegates all analytics work to a SyrotecSharedAnalyticsManager, passing the product's
/// AnalyticsApi. That API may be null when no Syrotec product is attached, and null handling is
/// left to the shared manager.
/// </summary>
public class SyrotecAnalyticsManager : PortableAudioProductManagerBase, IProductAnalyticsManager
{
    /// <summary>
    /// Only GetAnalyticsEventsAsync reads this, taking Serial, SoftwareVersion and TypeNumber from
    /// it.
    /// </summary>
    private readonly ProductInfo _productInfo;
    private readonly SyrotecSharedAnalyticsManager _sharedAnalyticsManager;

    private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;

    public SyrotecAnalyticsManager(ProductInfo productInfo)
    {
        _productInfo = productInfo;
        // The shared manager receives this class's name as its only constructor argument.
        _sharedAnalyticsManager = new SyrotecSharedAnalyticsManager(nameof(SyrotecAnalyticsManager));
    }

    public Task<bool> TriggerDeleteAnalyticsDataSetAsync()
    {
        return _sharedAnalyticsManager.DeleteAnalyticsDataSetAsync(Product?.AnalyticsApi);
    }

    public Task<AnalyticsDataSet?> GetAnalyticsDataSetAsync()
    {
        return _sharedAnalyticsManager.GetAnalyticsDataSetAsync(Product?.AnalyticsApi);
    }

    /// <summary>
    /// maxNumberOfCalls (default -1), time and callCountCallback pass through unchanged, and the
    /// shared manager decides what they mean.
    /// </summary>
    public async Task<AnalyticEvents?> GetAnalyticsEventsAsync(int maxNumberOfCalls = -1, DateTime? time = null, Action<int>? callCountCallback = null)
    {
        return await _sharedAnalyticsManager.GetAnalyticsAsync(Product?.AnalyticsApi, maxNumberOfCalls, time, _productInfo.Serial, _productInfo.SoftwareVersion, _productInfo.TypeNumber, callCountCallback);
    }

    public async Task<bool> SetClockAsync(DateTime time)
    {
        return await _sharedAnalyticsManager.SetClockAsync(Product?.AnalyticsApi, time);
    }

    #region PortableAudioManagerBase methods

    /// <summary>
    /// There is nothing to prepare, so an already completed task is returned.
    /// </summary>
    protected override Task InitAsync()
    {
        return Task.FromResult(true);
    }

    #endregion
}
