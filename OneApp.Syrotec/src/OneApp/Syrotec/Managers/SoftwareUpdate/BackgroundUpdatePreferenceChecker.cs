/*
 * Stores, reads and deletes a per-product on/off preference for background updates through the
 * storage service, keyed by the product's serial number.
 */
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Product;

namespace OneApp.Syrotec.Managers.SoftwareUpdate;

/// <summary>
/// Holds no state of its own beyond the storage service, so several instances see the same stored
/// values.
/// </summary>
public class BackgroundUpdatePreferenceChecker
{
    private readonly IStorageService _storageService;

    public BackgroundUpdatePreferenceChecker(IStorageService storageService)
    {
        _storageService = storageService;
    }

    /// <summary>
    /// The defaultValue is handed to the storage lookup along with the key; with the default
    /// argument, callers get true unless they pass otherwise.
    /// </summary>
    public bool IsBackgroundUpdateEnabledForProduct(ProductInfo? productInfo, bool defaultValue = true) =>
        _storageService.LoadPreference(GetBackgroundUpdatePreferenceKey(productInfo?.Serial), defaultValue);

    public void SetBackgroundUpdateEnabledKeyProduct(Core.Interfaces.IProduct product, bool value)
    {
        _storageService.SavePreference(GetBackgroundUpdatePreferenceKey(product.ProductInfo?.Serial), value);
    }

    public void ResetBackgroundUpdatePreference(ProductInfo? productInfo)
    {
        _storageService.DeletePreference(GetBackgroundUpdatePreferenceKey(productInfo?.Serial));
    }

    /// <summary>
    /// A null product info or serial yields the key "BackgroundUpdateEnabled-", which every product
    /// lacking a serial then shares.
    /// </summary>
    private string GetBackgroundUpdatePreferenceKey(string? productSerial) =>
        $"BackgroundUpdateEnabled-{productSerial}";
}
