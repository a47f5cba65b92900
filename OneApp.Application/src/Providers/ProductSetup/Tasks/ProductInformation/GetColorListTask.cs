/*
 * Builds the list of color choices for the product being set up and stores it in
 * parameters.Colors, or marks the phase or component to be skipped. It resolves the product type
 * from the product info and fetches color asset packages for it. For products that can be
 * transformed into a TV setup, it reads the screen size and stand to narrow the color data. The
 * fetched entries are mapped into view models and cleaned. If fewer than two remain, the picker
 * phase is skipped.
 */
using System.Linq;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.ViewModels.Products;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Models.Product.TvIntegration;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Mozart.Utilities;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation
{
    public class GetColorListTask: SetupTask<List<ProductColorViewModel>>
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(GetColorListTask));

        private readonly IAssetManager _assetManager;
        private readonly IABToggleManager _toggleManager;
        /// <summary>
        /// Set on each execution from the product info. It is null when the factory finds no match,
        /// in which case the multipart check below falls back to false.
        /// </summary>
        private ProductType? _productType;

        public GetColorListTask(IAssetManager assetManager, IAppLoader appLoader, IABToggleManager toggleManager) : base(appLoader)
        {
            _assetManager = assetManager.ThrowIfParameterIsNull(nameof(assetManager));
            _toggleManager = toggleManager;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            if (parameters.ProductInfo == null)
            {
                throw new SetupTaskException("ProductInfo null, probably coming back from the background on Android");
            }

            _productType = ProductTypeFactory.GetByProductInfo(parameters.ProductInfo);

            // Either condition ends the task before any assets are fetched, so parameters.Colors
            // is left unchanged.
            if ((_productType?.Capabilities.SetupCapabilities.SupportsMultipartColorPicker ?? false) ||
                (parameters.SetupProductPair != null))
            {
                executionContext.SkipCurrentPhase = true;
                return;
            }

            // A color that is already chosen skips only the picker component, unless the
            // ForceColorPicker toggle is on. Execution continues, so colors are still loaded.
            if (GetParameter<ColorParameter>(executionContext) is not null && !_toggleManager.ForceColorPicker.IsOn)
            {
                executionContext.SkipCurrentComponent = true;
            }

            await _assetManager.FetchColorAssetPackagesAsync(_productType, forceRefresh: false);

            StandType? standTypeForColor = null;
            int? tvSize = null;

            // Stand type and size stay null unless the product has this capability and reports a
            // positive screen size. The stand type is filled only when a stand is present.
            if (parameters.Product?.ProductType?.Capabilities.SetupCapabilities.SupportsTransformToBeovision == true)
            {
                TvIntegrationInfo integrationInfo = await parameters.Product.TvIntegration.GetIntegrationInfoAsync();

                if (integrationInfo.ScreenSize > 0)
                {
                    // The reported screen size is mapped through the helper, and the mapped value
                    // is what the color lookup receives.
                    tvSize = ProductTransformationHelper.GetMaxScreenSize(integrationInfo.ScreenSize!.Value);

                    StandInfo? standInfo = await parameters.Product.TvStand.GetStandInfoAsync();
                    if (standInfo is not null)
                    {
                        if (standInfo.GotStand)
                        {
                            standTypeForColor = standInfo.StandType;
                        }
                    }
                }
            }
            
            List<ProductColorViewModel> colors = (await _assetManager.GetColorPickerDataAsync(parameters.ProductInfo, standTypeForColor, tvSize)).Select(x => new ProductColorViewModel { ColorId = x.ColorId, ProductImage = x.Image, ColorCode = x.ColorCode, Name = x.ColorName }).ToList();
            // Names are all or nothing: if even one entry lacks a name, every name is cleared, so
            // names are shown for all colors or for none.
            if (colors.Any(x => string.IsNullOrEmpty(x.Name)))
            {
                _logger.Info($"Not all colors have a color name, so all will be set to empty.");
                colors.ForEach((c) => { c.Name = string.Empty; });
            }

            if (parameters.ProductSetup?.ProductType == ProductTypeFactory.AllProducts.JalnoroStage)
            {
                _logger.Info("Hide Contour images from Stage");
                // Entries whose ColorId starts with "contour" are dropped. Entries with a null
                // ColorId are dropped too, because null == false evaluates to false.
                colors = colors.Where(x => x.ColorId?.StartsWith("contour") == false).ToList();
            }

            // The count is taken after filtering. For example, three entries with two filtered out
            // leave one, so the phase is skipped and parameters.Colors is not set.
            if (colors.Count < 2)
            {
                // Only one possible color option. Skip the color picker.
                executionContext.SkipCurrentPhase = true;
                return;
            }

            _logger.Info("Colors to choose from: " + string.Join(",", colors.Select(x => x.ColorId)));
            parameters.Colors = colors;
        }
    }
}
