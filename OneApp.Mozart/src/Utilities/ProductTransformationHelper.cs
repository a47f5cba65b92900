using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Providers;
using OneApp.Logging;

namespace OneApp.Mozart.Utilities
{
    /// <summary>
    /// Keeps the image of a product joined to a TV in step with the TV. The images of such a product
    /// are named "{colour}-{screen size}-{stand}" in its asset package (as the colour picker asks for
    /// them), so the colour id of the "cover" placement carries the TV's size and stand.
    /// </summary>
    public static class ProductTransformationHelper
    {
        private const string CoverPlacement = "cover";
        private const string ContourColorPrefix = "contour";

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductTransformationHelper));

        /// <summary>
        /// The screen sizes the TV images come in, smallest first.
        /// </summary>
        private static readonly int[] ScreenSizes = { 42, 48, 55, 65, 77, 83, 97 };

        /// <summary>
        /// "black-55-floor" is split into "black", 55 and "floor".
        /// </summary>
        private static readonly Regex TvColorId = new Regex("^(?<color>.*)-(?<size>[0-9]+)-(?<stand>none|wall|floor)$");

        /// <summary>
        /// The size class a reported screen size falls in, named by its largest size: 54 gives 55,
        /// 55 gives 55 and 56 gives 65. A size above every class gives the largest.
        /// </summary>
        public static int GetMaxScreenSize(int screenSize)
        {
            return ScreenSizes.FirstOrDefault(size => size >= screenSize, ScreenSizes.Last());
        }

        /// <summary>
        /// Gives the product the image of it joined to its TV once the TV integration reports a
        /// screen size. True when the product's colour id was changed, so its owner stores it.
        /// </summary>
        public static async Task<bool> TransformToBeovisionAsync(IProduct product)
        {
            var integrationInfo = await product.TvIntegration.GetIntegrationInfoAsync();
            if (integrationInfo is not { IsIntegrated: true, ScreenSize: > 0 })
            {
                return false;
            }

            var standType = StandType.None;
            var standInfo = await product.TvStand.GetStandInfoAsync();
            if (standInfo is { GotStand: true })
            {
                standType = standInfo.StandType;
            }

            var colorId = product.ProductInfo.GetColorId(CoverPlacement);
            var match = TvColorId.Match(colorId);
            var color = match.Success ? match.Groups["color"].Value : colorId;
            var tvColorId = $"{color}-{GetMaxScreenSize(integrationInfo.ScreenSize.Value)}-{standType.GetStandTypeAssetString()}";
            if (tvColorId == colorId)
            {
                return false;
            }

            _logger.Info($"Transforming {product.ProductInfo.LogName} to its TV image: {colorId} -> {tvColorId}");
            product.ProductInfo.ColorMap ??= new();
            product.ProductInfo.ColorMap[CoverPlacement] = tvColorId;
            return true;
        }

        /// <summary>
        /// A Contour shows one of the Contour images of its asset package. False when its colour id
        /// was not one of them and has been replaced by the first, so its owner stores it.
        /// </summary>
        public static async Task<bool> CheckContourForCorrectProductImage(IProduct product, IAssetManager assetManager)
        {
            var colorId = product.ProductInfo.GetColorId(CoverPlacement);
            if (colorId.StartsWith(ContourColorPrefix))
            {
                return true;
            }

            await assetManager.FetchColorAssetPackagesAsync(product.ProductType);
            var colors = await assetManager.GetColorPickerDataAsync(product.ProductInfo);
            var contourColor = colors.FirstOrDefault(x => x.ColorId?.StartsWith(ContourColorPrefix) == true);
            if (contourColor is null)
            {
                return true;
            }

            _logger.Info($"Correcting the image of {product.ProductInfo.LogName}: {colorId} -> {contourColor.ColorId}");
            product.ProductInfo.ColorMap ??= new();
            product.ProductInfo.ColorMap[CoverPlacement] = contourColor.ColorId;
            return false;
        }
    }
}
