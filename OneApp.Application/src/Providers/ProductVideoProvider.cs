/*
 * Resolves a product video URL through the asset data storage service. A missing or unknown
 * product type, a missing asset or any other exception all end in a null result, so callers only
 * need a null check.
 */
using OneApp.Application.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.AppContent;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Product;
using OneApp.Logging;

namespace OneApp.Application.Providers
{
    public class ProductVideoProvider
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductVideoProvider");

        public static string GetProductVideoUrlOrNull(ProductType productType, VideoType videoType)
        {
            try
            {
                // A null or Unknown product type skips the lookup and falls through to return null
                // without logging.
                if (productType != null && productType != ProductType.Unknown)
                {
                    try
                    {
                        return GetFromAssetDataStorage(productType, videoType);
                    }
                    catch (AssetNotFoundException)
                    {
                        // A missing asset is caught here, so it logs its own message instead of
                        // reaching the outer catch.
                        _logger.Warn($"Video url not found in AssetDataStorage for '{productType.DisplayName}'.");
                    }
                }
            }
            catch
            {
                _logger.Warn($"Could not retrieve video for product type '{productType?.DisplayName ?? string.Empty}'");
            }

            return null;
        }

        private static string GetFromAssetDataStorage(ProductType productType, VideoType videoType)
        {
            // The service is resolved on every call, and if none is returned the null-conditional
            // call yields null.
            return ServiceHelper.GetService<IAssetDataStorage>()?.GetProductVideoUrl(productType, videoType);
        }
    }
}
