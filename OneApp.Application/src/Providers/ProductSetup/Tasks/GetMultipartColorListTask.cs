/*
 * Fills the setup parameters' color list for products whose setup supports a multipart color
 * picker, and skips the phase for all others. The data comes from a MultiColorParameter stored
 * with the task executor when it carries a next multipart. Otherwise it comes from the asset
 * manager, after the manager downloads the color packages for the product type. Each picker entry
 * becomes one color view model, and a list shorter than two also skips the phase instead of
 * setting the colors.
 */
using OneApp.Application.IoC;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Color;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.ViewModels.Products;

namespace OneApp.Application.Providers.ProductSetup.Tasks
{
    public class GetMultipartColorListTask : SetupTask<List<ProductColorViewModel>>
    {
        private readonly IAssetManager _assetManager;

        public GetMultipartColorListTask(IAssetManager assetManager, IAppLoader appLoader) : base(appLoader)
        {
            _assetManager = assetManager.ThrowIfParameterIsNull(nameof(assetManager));
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext,
            CancellationToken cancellationToken = new CancellationToken())
        {
            var capabilities = ProductTypeFactory.GetByProductInfo(parameters.ProductInfo).Capabilities.SetupCapabilities;
            if (capabilities.SupportsMultipartColorPicker)
            {
                var colorParameter = GetParameter<MultiColorParameter>(executionContext);
                // A stored parameter with a next multipart reuses that data and avoids the
                // download; GetParameter returns null when no such parameter was added, so the
                // fetch path runs.
                if (colorParameter?.NextMultipart != null)
                {
                    var colors = GetColorsFromMultipart(colorParameter.NextMultipart);
                    ContinueBasedOnColorList(parameters, executionContext, colors);
                }
                else
                {
                    // Setting ProgressMessage forwards it to the app loader at once, so the fetch
                    // is visible while the download runs.
                    ProgressMessage = new MessageBlock(FeatureResources.AssetCheckerFetchingResources);

                    var productType = ProductTypeFactory.GetByProductInfo(parameters.ProductInfo);
                    // Picker data is read only after the fetch completes, so it reflects the
                    // downloaded packages.
                    await _assetManager.FetchColorAssetPackagesAsync(productType);

                    var colors = GetColorsFromMultipart(_assetManager.GetMultipartColorPickerData(productType));
                    ContinueBasedOnColorList(parameters, executionContext, colors);
                }
            }
            else
            {
                executionContext.SkipCurrentPhase = true;
            }
        }

        private static List<ProductColorViewModel> GetColorsFromMultipart(List<MultipartColorPickerData> multipart)
        {
            return multipart.Select((x, idx) => new ProductColorViewModel
            {
                ColorId = x.ColorId,
                ColorCode = x.ColorCode,
                ProductImage = x.Image,
                HighResImage = x.HighResImage,
                Material = x.Material,
                Sub = x.SubColorPickerData
            }).ToList();
        }

        private void ContinueBasedOnColorList(SetupParameters parameters, SetupExecutionContext executionContext, List<ProductColorViewModel> colors)
        {
            // A one-entry list counts as nothing to choose from: e.g. 1 color skips the phase and
            // leaves parameters.Colors unchanged, while 2 or more colors are stored.
            if (colors?.Count < 2)
            {
                Logger.Warn("Did not have any colors");
                executionContext.SkipCurrentPhase = true;
                return;
            }

            parameters.Colors = colors;
        }
    }
}
