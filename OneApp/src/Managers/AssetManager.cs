/*
 * Downloads zipped image packages for products from the cloud, stores them through the asset
 * storage, and builds color and color-picker data from each package's metadata. A fetch looks up
 * the image metadata list for a package name through the repository, keeps it in memory, and
 * retries when it comes back null. It then picks the entry that matches the product type's scale
 * name and the package type (generic or a color id), downloads its CDN URL, unzips it into storage
 * and records the URL so later calls skip it. Color fetches for one product type share a single
 * running task kept in a dictionary. The batch fetch methods raise ImagesUpdated when they finish.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Color;
using OneApp.Core.Models.Product.Shape;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Providers;
using OneApp.Logging;
using OneApp.Managers.Product;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using ColorPickerData = OneApp.Core.Models.Content.Color.ColorPickerData;

namespace OneApp.Managers
{
    using Factories = OneApp.Application.Factories;

    public class AssetManager : IAssetManager
    {
        /// <summary>
        /// Marks generic packages: it is the Type of generic metadata entries, the package type
        /// under which they are saved, a cover color id meaning "no color", and a group key that
        /// the multipart picker skips.
        /// </summary>
        private const string SetupGenericPackageName = "setup_generic";
        /// <summary>
        /// Package type returned by GetPackageTypeName for any real cover color id. It is compared
        /// against metadata entry Types.
        /// </summary>
        private const string ColorPackageName = "color";
        /// <summary>
        /// A ColorMapping key with this value is turned into an empty color id before images are
        /// looked up.
        /// </summary>
        private const string DefaultColorName = "default";

        /// <summary>
        /// One static logger is shared by every instance.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("AssetManager");

        /// <summary>
        /// All dependencies are lazy and are only resolved when the private properties below are
        /// first read.
        /// </summary>
        private readonly Lazy<IAppContentClient> _appContentClient;
        private readonly Lazy<IAssetDataStorage> _assetDataStorage;
        private readonly Lazy<IRepository> _repository;
        private readonly Lazy<IProductList> _productList;
        private readonly Lazy<IScaleService> _scaleService;

        /// <summary>
        /// Image metadata lists keyed by asset package name. Only non-empty lists are added and
        /// entries are never removed, so a package's metadata is fetched from the cloud at most
        /// once per successful result.
        /// </summary>
        private readonly IDictionary<string, List<ProductImage>> _cachedImageMetadata;
        /// <summary>
        /// The running color-fetch task for each product type. The dictionary is also the lock
        /// object that guards the check, remove and add steps in FetchColorAssetPackagesAsync.
        /// </summary>
        private readonly IDictionary<ProductType, Task> _colorFetchingTasks;
        /// <summary>
        /// CDN URLs whose packages were downloaded and saved. GetAndSaveAssetPackageAsync checks
        /// this bag to skip repeat downloads unless forceUpdate is set. Nothing is ever removed
        /// from it.
        /// </summary>
        private readonly ConcurrentBag<string> _cachedAssetPackages;

        public AssetManager(Lazy<IAppContentClient> appContentClient, Lazy<IAssetDataStorage> assetDataStorage, Lazy<IRepository> repository, Lazy<IProductList> productList, Lazy<IScaleService> scaleService)
        {
            _appContentClient = appContentClient.ThrowIfParameterIsNull(nameof(appContentClient));
            _assetDataStorage = assetDataStorage.ThrowIfParameterIsNull(nameof(assetDataStorage));
            _repository = repository.ThrowIfParameterIsNull(nameof(repository));
            _productList = productList.ThrowIfParameterIsNull(nameof(productList));
            _scaleService = scaleService.ThrowIfParameterIsNull(nameof(scaleService));

            // Concurrent collections are used, but the code also locks around them, because a
            // contains-then-read or contains-then-add pair has to happen as one step.
            _cachedImageMetadata = new ConcurrentDictionary<string, List<ProductImage>>();
            _colorFetchingTasks = new ConcurrentDictionary<ProductType, Task>();
            _cachedAssetPackages = new ConcurrentBag<string>();
        }

        /// <summary>
        /// Raised after the batch fetch methods complete and whenever SetImageUpdated is called.
        /// </summary>
        public event EventHandler? ImagesUpdated;

        /// <summary>
        /// True when every released product already has the package its cover color needs in
        /// storage. This also holds for an empty product list.
        /// </summary>
        public bool HasImagesReadyForAllProducts
        {
            get
            {
                // Products flagged ProductNotReleased are excluded, so they never make this false.
                var notIgnoredProductsInfo = ProductList.Products
                    .Where(product => !product.ProductType.Capabilities.TypeCapabilities.ProductNotReleased)
                    .Select(x => x.ProductInfo)
                    .ToList();
                // Collects the products that still need a package. The result is true only when
                // this list is empty.
                var filteredProducts = notIgnoredProductsInfo
                    .Where(productInfo =>
                    {
                        var productType = Factories.ProductTypeFactory.GetByProductInfo(productInfo);
                        var assetPackageName = AssetDataStorage.GetAssetPackageName(productType);
                        // A product type with no package name cannot be fetched. It is not counted
                        // as missing, so it does not block readiness.
                        if (string.IsNullOrWhiteSpace(assetPackageName))
                        {
                            return false;
                        }

                        // Example: cover id "black" gives the color type, so the check is
                        // ContainsColorAssetPackage(name, "black"). An empty cover id or
                        // "setup_generic" checks the generic package instead.
                        var coverColorId = productInfo.GetColorId("cover");
                        var packageType = GetPackageTypeName(coverColorId);
                        return packageType == SetupGenericPackageName
                               ? !AssetDataStorage.ContainsGenericAssetPackage(assetPackageName)
                               : !AssetDataStorage.ContainsColorAssetPackage(assetPackageName, coverColorId);
                    })
                    .ToList();

                var shouldFetch = filteredProducts.Any();
                return !shouldFetch;
            }
        }

        private IAppContentClient AppContentClient => _appContentClient.Value;

        private IAssetDataStorage AssetDataStorage => _assetDataStorage.Value;

        private IRepository Repository => _repository.Value;

        private IProductList ProductList => _productList.Value;

        private IScaleService ScaleService => _scaleService.Value;

        /// <summary>
        /// Storage errors are logged and swallowed. Callers go on and later reads see whatever
        /// storage holds.
        /// </summary>
        public async Task InitializeAsync()
        {
            try
            {
                await AssetDataStorage.InitializeAsync();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to get assets");
            }
        }

        /// <summary>
        /// Only checks storage. Nothing is downloaded here.
        /// </summary>
        public bool HasGenericAssetPackage(ProductType productType)
        {
            return AssetDataStorage.ContainsGenericAssetPackage(AssetDataStorage.GetAssetPackageName(productType));
        }

        /// <summary>
        /// Fetches the package for each product's cover color in parallel and raises ImagesUpdated
        /// once the whole run has been awaited. Failures per product are logged inside
        /// GetAssetPackageForSelectedColorAsync.
        /// </summary>
        public async Task FetchAssetPackagesForSelectedColorsAsync()
        {
            await TaskUtil.ExecuteInParallelAsync(ProductList.Products.Select(x => x.ProductInfo), GetAssetPackageForSelectedColorAsync);
            ImagesUpdated?.Invoke(this, EventArgs.Empty);
        }

        public async Task FetchAssetPackagesShapeImagesAsync()
        {
            // Only products whose cloud configuration sets UseShapeImage to true are included. A
            // product whose shape PNG is already stored is skipped by the one-argument overload.
            await TaskUtil.ExecuteInParallelAsync(ProductList.Products.Where(x => x.ProductInfo.DeviceCloudConfiguration?.ProductImages?.UseShapeImage == true).Select(x => x.ProductInfo), FetchProductShapeAssetAsync);
            ImagesUpdated?.Invoke(this, EventArgs.Empty);
        }

        public async Task FetchExternalSpeakersAssetsIfNeededAsync()
        {
            // The shared passive-speaker package is fetched once for all such products. No event
            // is raised when no product supports external speakers.
            var productsThatUseExternalSpeakers = ProductList.Products.Where(x => x.ProductType.Capabilities.TypeCapabilities.SupportsExternalSpeakers);
            if (productsThatUseExternalSpeakers.Count() > 0)
            {
                await FetchExternalSpeakersAssetPackageAsync();

                // Only products that have a PrimaryAsset configured are told to refresh. The
                // others are left alone.
                foreach (var product in productsThatUseExternalSpeakers.Where(x => !string.IsNullOrEmpty(x.ProductInfo.DeviceCloudConfiguration?.ProductImages?.PrimaryAsset)))
                {
                    //Notify that the product has been updated
                    product.ProductInfo.TriggerProductUpdate();
                }

                ImagesUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        public async Task FetchAllAssetPackagesForProductsOnAccountAsync()
        {
            // Runs FetchForProductAsync for each distinct product type on the account: generic
            // package, all color packages, and the speaker package where supported.
            await TaskUtil.ExecuteInParallelAsync(ProductList.GetProductTypes(), FetchForProductAsync);
            ImagesUpdated?.Invoke(this, EventArgs.Empty);
        }

        public async Task FetchAppAssetPackagesAsync()
        {
            try
            {
                // A fixed product type name that identifies the app-wide package. It is fetched
                // and saved as a generic package.
                var productType = new ProductType("ONEAPP_ANDROID");
                var assetPackageName = AssetDataStorage.GetAssetPackageName(productType);
                ProductImage? productImage = await GetGenericPackageImageUrlAsync(assetPackageName, productType);
                await GetAndSaveAssetPackageAsync(productImage, SetupGenericPackageName, productType);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to fetch the app asset package.");
            }
        }

        public async Task FetchExternalSpeakersAssetPackageAsync()
        {
            try
            {
                // Fixed product type name for the passive external speakers package. It is saved
                // as a generic package like the app package.
                var productType = new ProductType("ONEAPP_PASSIVE");
                var assetPackageName = AssetDataStorage.GetAssetPackageName(productType);
                ProductImage? productImage = await GetGenericPackageImageUrlAsync(assetPackageName, productType);
                await GetAndSaveAssetPackageAsync(productImage, SetupGenericPackageName, productType);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to fetch the external speakers asset package.");
            }
        }

        /// <summary>
        /// Turns the package's ColorMapping (color id to hex) into ColorMetadata. A missing package
        /// or mapping, an unknown product type, or any exception gives an empty list.
        /// </summary>
        public List<ColorMetadata> GetListOfColorMetadata(ProductInfo productInfo)
        {
            try
            {
                var productType = Factories.ProductTypeFactory.GetByProductInfo(productInfo);
                if (productType is not null)
                {
                    var assetPackage = AssetDataStorage.GetAssetPackageMetadata(AssetDataStorage.GetAssetPackageName(productType));
                    return [
                        .. (assetPackage?.ColorMapping?.ToList() ?? [])
                        .Select(x => new ColorMetadata(x.Key, x.Value))
                        ?? []];
                }

                _logger.Error("Product type was null");
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error getting color information");
            }

            return [];
        }

        /// <summary>
        /// Builds one picker entry per ColorMapping entry. The name comes from the repository
        /// materials and the image comes from stored low-quality images. Only
        /// AssetNotFoundException is caught here, so other failures reach the caller.
        /// </summary>
        public async Task<List<ColorPickerData>> GetColorPickerDataAsync(ProductInfo productInfo, StandType? standType = default, int? tvSize = default)
        {
            try
            {
                var productType = Factories.ProductTypeFactory.GetByProductInfo(productInfo);
                if (productType is null)
                {
                    _logger.Error("Product type was null");
                    return [];
                }

                var materials = await Repository.GetMaterialsAsync(productInfo.TypeNumber);
                var assetPackageName = AssetDataStorage.GetAssetPackageName(productType);
                var assetPackage = AssetDataStorage.GetAssetPackageMetadata(assetPackageName);
                // ColorID maps each package color id to the cloud color number, stored as a
                // string.
                var colorIDs = assetPackage.ColorID;

                return [.. assetPackage.ColorMapping.Select(mapping =>
                {
                    var cloudColorId = default(int);

                    var assetPackageId = mapping.Key;
                    // The "default" entry uses an empty color id when images are looked up.
                    var colorId = assetPackageId == DefaultColorName
                        ? string.Empty
                        : assetPackageId;

                    var colorCode = mapping.Value;

                    // Example: colorId "black", tvSize 55 and no stand give "black-55-none". The
                    // "default" entry gives "-55-none".
                    if (tvSize.HasValue)
                    {
                        var standPostFix = standType?.GetStandTypeAssetString() ?? "none";
                        colorId = $"{colorId}-{tvSize}-{standPostFix}";
                    }

                    // The ColorID lookup uses the original mapping key, not the colorId that may
                    // have been extended with the TV size.
                    var productColor = colorIDs.Any(m => m.Key == assetPackageId)
                        ? (KeyValuePair<string, string>?)colorIDs.First(m => m.Key == assetPackageId)
                        : null;

                    var mayBeNull = productColor.HasValue
                        ? productColor.GetValueOrDefault().Value
                        : null;

                    var productColorValue = mayBeNull ?? string.Empty;
                    // A missing or non-numeric value leaves cloudColorId at 0, and 0 is then the
                    // number used to match materials.
                    int.TryParse(productColorValue, out cloudColorId);

                    // With no matching material, ColorName becomes an empty string.
                    var materialInfo = materials.FirstOrDefault(m => m.Color == cloudColorId);
                    // The composed colorId is used here, so TV variants load their size- and
                    // stand-specific image.
                    var image = AssetDataStorage.GetProductImage(assetPackageName, ProductImageType.LowQuality.ToString(), colorId);
                    return new ColorPickerData
                    {
                        ColorCode = colorCode,
                        ColorId = colorId,
                        ColorName = materialInfo?.ColorDescription ?? string.Empty,
                        Image = image,
                    };
                })];
            }
            catch (AssetNotFoundException e)
            {
                _logger.Error(e, "Error getting color mapping");
                return [];
            }
        }

        /// <summary>
        /// Builds a tree of picker data of up to three levels from the package ids in the metadata.
        /// A missing package gives an empty list.
        /// </summary>
        public List<MultipartColorPickerData> GetMultipartColorPickerData(ProductType productType)
        {
            try
            {
                var assetPackage = AssetDataStorage.GetAssetPackageMetadata(AssetDataStorage.GetAssetPackageName(productType));

                // Example: "black-oak-steel", "black-oak-brass" and "white-oak-steel" group into
                // "black" and "white". Each group is split again by its second segment during
                // recursion.
                var organizedPackages = assetPackage.Packages.GroupBy(x => x.Split('-')[0]);
                return RecursivelyGetMultipartColorPickerData(productType, assetPackage, organizedPackages) ?? [];
            }
            catch (AssetNotFoundException e)
            {
                _logger.Error(e, "Error getting color mapping");
                return [];
            }
        }

        /// <summary>
        /// Runs on the thread pool. All failures are logged, so the returned task never faults.
        /// </summary>
        public Task FetchGenericAssetPackageAsync(ProductType productType, bool forceUpdate = false)
        {
            _logger.Debug(() => "Fetching generic asset package " + productType.DisplayName);
            return Task.Run(async () =>
            {
                try
                {
                    var assetPackageName = AssetDataStorage.GetAssetPackageName(productType);
                    if (string.IsNullOrEmpty(assetPackageName))
                    {
                        _logger.Warn($"Asset package name for product type {productType} was empty. Not fetching anything");
                        return;
                    }

                    ProductImage? productImage = await GetGenericPackageImageUrlAsync(assetPackageName, productType);
                    await GetAndSaveAssetPackageAsync(productImage, SetupGenericPackageName, productType, forceUpdate);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Failed to fetch the asset package.");
                }
            });
        }

        public Task FetchColorAssetPackagesAsync(ProductType productType, bool forceUpdate = false)
        {
            // If a task for this type is still running, callers share it. A finished, faulted or
            // canceled entry is removed so that a fresh download starts.
            lock (_colorFetchingTasks)
            {
                if (_colorFetchingTasks.ContainsKey(productType))
                {
                    if (ShouldUseOngoingTask(productType))
                    {
                        _logger.Debug(() => "Fetching colored asset packages for " + productType.DisplayName + " has already been started");
                        return _colorFetchingTasks[productType];
                    }

                    _colorFetchingTasks.Remove(productType);
                }
            }

            _logger.Debug(() => "Fetching colored asset packages for " + productType.DisplayName);
            // The task starts outside the lock. If another caller registered a task in the
            // meantime, this one still runs and is returned to its caller, but it is not stored.
            var task = Task.Run(async () =>
            {
                try
                {
                    var assetPackageName = AssetDataStorage.GetAssetPackageName(productType);
                    if (string.IsNullOrEmpty(assetPackageName))
                    {
                        _logger.Warn($"Asset package name for product type {productType} was empty. Not fetching anything");
                        return;
                    }

                    var productImages = await GetColorAssetPackageMetadataAsync(assetPackageName, productType);
                    // Color packages download one after another. Each is saved with its own
                    // ColorId as the package type, and a null metadata result means nothing is
                    // fetched.
                    foreach (var productImage in productImages ?? Enumerable.Empty<ProductImage>())
                    {
                        await GetAndSaveAssetPackageAsync(productImage, productImage.ColorId, productType, forceUpdate);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Failed to fetch the asset package.");
                }
            });

            lock (_colorFetchingTasks)
            {
                if (!_colorFetchingTasks.ContainsKey(productType))
                {
                    _colorFetchingTasks.Add(productType, task);
                }
            }

            return task;
        }

        /// <summary>
        /// Finds the color id whose hex equals the material's ColorHex, ignoring case. With no
        /// match the key is null, and because color entries always have a ColorId, no package is
        /// downloaded.
        /// </summary>
        public Task FetchColorAssetPackageAsync(ProductType productType, MaterialInformation materialInfo)
        {
            var colorId = GetColorMappings(productType)
                .FirstOrDefault(x => x.Value.Equals(materialInfo.ColorHex, StringComparison.InvariantCultureIgnoreCase)).Key;

            return FetchColorAssetPackageAsync(productType, colorId);
        }

        /// <summary>
        /// Downloads only the package whose metadata ColorId equals colorId. An unknown id does
        /// nothing, and errors are logged, not thrown.
        /// </summary>
        public Task FetchColorAssetPackageAsync(ProductType productType, string colorId)
        {
            return Task.Run(async () =>
            {
                try
                {
                    var assetPackageName = AssetDataStorage.GetAssetPackageName(productType);
                    if (string.IsNullOrEmpty(assetPackageName))
                    {
                        _logger.Warn($"Asset package name for product type {productType} was empty. Not fetching anything");
                        return;
                    }

                    var productImages = await GetColorAssetPackageMetadataAsync(assetPackageName, productType);
                    var productImage = productImages?.FirstOrDefault(i => i.ColorId == colorId);
                    if (productImage is not null)
                    {
                        await GetAndSaveAssetPackageAsync(productImage, productImage.ColorId, productType);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Failed to fetch the color asset package.");
                }
            });
        }

        /// <summary>
        /// Downloads the shape image only when the PNG for this product is not already stored.
        /// </summary>
        public async Task FetchProductShapeAssetAsync(ProductInfo productInfo)
        {
            var assetPackageName = AssetDataStorage.GetAssetPackageNameForOther(productInfo);
            if (!AssetDataStorage.HasProductAssetAsync(assetPackageName, ProductImageType.ShapeImage.ToString(), "png"))
            {
                await FetchProductShapeAssetAsync(productInfo, null);
            }
        }

        /// <summary>
        /// A null configuration is looked up from the repository. The image is requested at 400 by
        /// 400 and saved as the product's shape PNG. When either lookup returns null, nothing is
        /// saved.
        /// </summary>
        public async Task FetchProductShapeAssetAsync(ProductInfo productInfo, ShapeConfiguration? shapeConfiguration)
        {
            _logger.Debug(() => "Trying to fetch shape image data from: " + productInfo.FriendlyName);
            shapeConfiguration ??= await Repository.GetShapeConfigurationFromProductInfoAsync(productInfo);

            if (shapeConfiguration != null)
            {
                _logger.Info("Getting shape configuration id for fetching data, configurationid: " + shapeConfiguration.Id);
                var shapeAssetData = await Repository.GetShapeConfigurationImageAsync(shapeConfiguration.Id, shapeConfiguration.ReadOnlyToken, true, 400, 400);
                if (shapeAssetData != null)
                {
                    _logger.Info($"Fetched shape image data for {shapeConfiguration.Id}, got data length: {shapeAssetData.Length}");
                    var assetPackageName = AssetDataStorage.GetAssetPackageNameForOther(productInfo);
                    await AssetDataStorage.SaveProductAssetAsync(assetPackageName, shapeAssetData, ProductImageType.ShapeImage.ToString(), "png");
                }
            }
        }

        /// <summary>
        /// Maps color id to hex from the stored package metadata. When the package is not found, an
        /// empty dictionary is returned.
        /// </summary>
        public Dictionary<string, string> GetColorMappings(ProductType productType)
        {
            try
            {
                return AssetDataStorage.GetAssetPackageMetadata(AssetDataStorage.GetAssetPackageName(productType)).ColorMapping;
            }
            catch (AssetNotFoundException)
            {
                return [];
            }
        }

        /// <summary>
        /// Returns the first mapping whose hex equals materialInfo's ColorHex, ignoring case, and
        /// drops entries that FromKeyValuePair cannot convert. If nothing matches, the default
        /// value is returned and its Id is empty.
        /// </summary>
        public ColorMetadata GetColorUsingCloudColorMappings(ProductType productType, MaterialInformation? materialInfo)
        {
            return GetColorMappings(productType)
                   .Select(kvp => ColorMetadata.FromKeyValuePair(kvp))
                   .Where(c => c.HasValue)
                   .Cast<ColorMetadata>()
                   .FirstOrDefault(x => x.Hex.Equals(materialInfo?.ColorHex, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Downloads a single color package when the material's hex is known. Otherwise it
        /// downloads everything for the type.
        /// </summary>
        public async Task<ColorMetadata> GetColorAndFetchAssetsAsync(ProductType productType, MaterialInformation materialInfo)
        {
            var colorMap = GetColorUsingCloudColorMappings(productType, materialInfo);

            // if color does not exist in asset package, we fallback to get all
            if (string.IsNullOrEmpty(colorMap.Id))
            {
                // Generic and all color packages are downloaded in parallel.
                await Task.WhenAll(
                    FetchGenericAssetPackageAsync(productType),
                    FetchColorAssetPackagesAsync(productType));
            }
            else
            {
                await FetchColorAssetPackageAsync(productType, colorMap.Id);
            }

            return colorMap;
        }

        /// <summary>
        /// Example: colorNumber 12 finds the ColorID entry whose value is "12", say "black", then
        /// reads its hex from ColorMapping. It returns null when there is no number, no package, no
        /// matching entry or no hex.
        /// </summary>
        public ColorMetadata? GetColorFromAssetPackageMetadata(ProductType productType, int? colorNumber)
        {
            if (colorNumber.HasValue == false)
            {
                return null;
            }

            AssetMetadata? assetPackage = null;
            try
            {
                assetPackage = AssetDataStorage.GetAssetPackageMetadata(AssetDataStorage.GetAssetPackageName(productType));
            }
            catch (AssetNotFoundException)
            {
                return null;
            }

            if (assetPackage is null)
            {
                return null;
            }

            var colorIDs = assetPackage.ColorID;
            var colorMappings = assetPackage.ColorMapping;
            var colorId = colorIDs.FirstOrDefault(kvp => kvp.Value == $"{colorNumber}").Key;

            if (string.IsNullOrEmpty(colorId))
            {
                return null;
            }

            if (colorMappings.ContainsKey(colorId))
            {
                var hex = colorMappings[colorId];

                return new ColorMetadata(colorId, hex);
            }

            return null;
        }

        /// <summary>
        /// Tries the cloud color number first and the hex match second. An empty color id makes it
        /// fetch every color package for the type.
        /// </summary>
        public async Task<ColorMetadata?> GetAndFetchColorAsync(ProductType productType, MaterialInformation? materialInfo)
        {
            var colorMap = GetColorFromAssetPackageMetadata(productType, materialInfo?.Color);

            if (colorMap is null)
            {
                colorMap = GetColorUsingCloudColorMappings(productType, materialInfo);
            }

            if (colorMap.HasValue)
            {
                if (string.IsNullOrEmpty(colorMap.Value.Id))
                {
                    await FetchColorAssetPackagesAsync(productType);
                }
                else
                {
                    await FetchColorAssetPackageAsync(productType, colorMap.Value.Id);
                }
            }
            else
            {
                await FetchColorAssetPackagesAsync(productType);
            }

            return colorMap;
        }

        public void SetImageUpdated()
        {
            ImagesUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Maps recursion depth to material: level 0 is cloth, 1 is metal, 2 is wood. Any deeper
        /// level is Unknown.
        /// </summary>
        private static Material GetMaterial(int groupIndex) => groupIndex switch
        {
            0 => Material.Cloth,
            1 => Material.Metal,
            2 => Material.Wood,
            _ => Material.Unknown,
        };

        /// <summary>
        /// True only while the stored task is still running. IsCompleted is also true for faulted
        /// and canceled tasks. Call only under the lock, after checking that the key exists.
        /// </summary>
        private bool ShouldUseOngoingTask(ProductType productType)
        {
            var notCompleted = !_colorFetchingTasks[productType].IsCompleted;
            var completeAndNotFailed = !_colorFetchingTasks[productType].IsFaulted && !_colorFetchingTasks[productType].IsCanceled;
            return completeAndNotFailed && notCompleted;
        }

        /// <summary>
        /// Picks the generic entry whose ImageSize equals the scale name for this product type. It
        /// is null if there is none or the metadata is null.
        /// </summary>
        private async Task<ProductImage?> GetGenericPackageImageUrlAsync(string assetPackageName, ProductType productType)
        {
            var imageMetadataList = await AttemptToGetProductImageMetadataAsync(assetPackageName);
            return imageMetadataList?.FirstOrDefault(x => x.ImageSize == ScaleService.GetAssetPackageScaleName(productType) && x.Type == SetupGenericPackageName);
        }

        private async Task<List<ProductImage>?> GetColorAssetPackageMetadataAsync(string name, ProductType productType)
        {
            var metaDataImages = await AttemptToGetProductImageMetadataAsync(name);

            // Keeps only color entries: same scale name, a Type other than generic, and a non-null
            // ColorId.
            return metaDataImages
                   ?.Where(x => x.ImageSize == ScaleService.GetAssetPackageScaleName(productType) && x.Type != SetupGenericPackageName && x.ColorId != null)
                   .ToList();
        }

        /// <summary>
        /// While the result is null, the lookup is repeated at once, up to six more times
        /// (numberOfTries 0 to 5). A non-null empty list is not retried.
        /// </summary>
        private async Task<List<ProductImage>?> AttemptToGetProductImageMetadataAsync(string assetPackageName)
        {
            var metaDataImages = await GetProductImageMetadataAsync(assetPackageName);

            for (var numberOfTries = 0; metaDataImages is null && numberOfTries <= 5; numberOfTries++)
            {
                metaDataImages = await GetProductImageMetadataAsync(assetPackageName);
            }

            return metaDataImages;
        }

        /// <summary>
        /// An empty package name returns an empty list without touching the cache or the cloud.
        /// </summary>
        private async Task<List<ProductImage>> GetProductImageMetadataAsync(string assetPackageName)
        {
            if (string.IsNullOrEmpty(assetPackageName))
            {
                return [];
            }

            // The cache is read under the lock, but the cloud call happens outside it, because
            // await cannot run inside a lock. Two concurrent misses both query the cloud.
            lock (_cachedImageMetadata)
            {
                if (_cachedImageMetadata.ContainsKey(assetPackageName))
                {
                    _logger.Debug(() => "Getting image metadata for " + assetPackageName + " from memory");
                    return _cachedImageMetadata[assetPackageName];
                }
            }

            _logger.Debug(() => "Getting image metadata for " + assetPackageName + " from cloud");
            var metaDataImages = await Repository.GetImagePackageMetaDataAsync(assetPackageName);

            lock (_cachedImageMetadata)
            {
                // Null or empty results are not cached, so the next call asks the cloud again. The
                // first result stored wins over later ones.
                if (metaDataImages != null && metaDataImages.Any() && !_cachedImageMetadata.ContainsKey(assetPackageName))
                {
                    _cachedImageMetadata.Add(assetPackageName, metaDataImages);
                }
            }

            return metaDataImages;
        }

        /// <summary>
        /// Returns true only when a package was downloaded and saved. A null entry, an empty CdnUrl
        /// or a null package type logs a warning and returns false.
        /// </summary>
        private async Task<bool> GetAndSaveAssetPackageAsync(ProductImage? imageMetadataNullable, string? packageTypeNullable, ProductType productType, bool forceUpdate = false)
        {
            if (imageMetadataNullable is not null
                && !string.IsNullOrEmpty(imageMetadataNullable.CdnUrl)
                && packageTypeNullable is not null)
            {
                var imageMetadata = imageMetadataNullable;
                var packageType = packageTypeNullable;
                // A URL already downloaded is skipped and returns false unless forceUpdate is set.
                // The inverse of forceUpdate is passed as the client's second argument.
                if (!_cachedAssetPackages.Contains(imageMetadata.CdnUrl) || forceUpdate)
                {
                    _logger.Debug(() => "Getting asset package " + productType.DisplayName + " from cdn");
                    using (var assetPackageStream = await AppContentClient.GetProductIconAsync(imageMetadata.CdnUrl, !forceUpdate))
                    {
                        if (assetPackageStream is not null)
                        {
                            await UnzipAndSaveToStorageAsync(productType, packageType, assetPackageStream);

                            // The URL is recorded only after the save succeeds. If unzipping
                            // throws, a later call downloads it again.
                            _cachedAssetPackages.Add(imageMetadata.CdnUrl);

                            return true;
                        }
                    }
                }
            }
            else
            {
                _logger.Warn($"Failed to get the image url when fetching assets for {productType.DisplayName}. Image metadata was {imageMetadataNullable} and packageType was {packageTypeNullable}.");
            }

            return false;
        }

        /// <summary>
        /// The archive is read while storage saves it under the product's package name and the
        /// given package type. Disposing the archive also closes the downloaded stream.
        /// </summary>
        private async Task UnzipAndSaveToStorageAsync(ProductType productType, string packageType, Stream assetPackageStream)
        {
            PerfTrace.TimeMark("AssetManagerUnZip", "Before unzipping");

            using (var zip = new ZipArchive(assetPackageStream))
            {
                await AssetDataStorage.SaveAssetPackageAsync(AssetDataStorage.GetAssetPackageName(productType), packageType, zip);

                _logger.Debug(() => "Saved asset package to storage");
            }

            PerfTrace.TimeMark("AssetManagerUnZip", "After unzipping");
        }

        /// <summary>
        /// Recursion stops after three levels, and each level maps its index to a material (0
        /// cloth, 1 metal, 2 wood). Package ids with fewer than groupIndex + 2 segments are left
        /// out of the next level.
        /// </summary>
        private List<MultipartColorPickerData>? RecursivelyGetMultipartColorPickerData(ProductType productType, AssetMetadata metadata, IEnumerable<IGrouping<string, string>> groupList, int groupIndex = 0)
        {
            // Returning null here leaves SubColorPickerData null on the deepest level, and where
            // no package id has a next segment.
            if (groupIndex >= 3 || !groupList.Any())
            {
                return null;
            }

            var retval = new List<MultipartColorPickerData>();
            foreach (var grouping in groupList)
            {
                // The generic group is not a color, so it gets no picker entry.
                if (grouping.Key != SetupGenericPackageName)
                {
                    var mpcpd = new MultipartColorPickerData();
                    // Looks up the hex by the group key. When the key is absent, the default pair
                    // gives a null ColorCode.
                    var colorPair = metadata.ColorMapping.FirstOrDefault(x => x.Key.Equals(grouping.Key));
                    // The first full package id in the group, for example "black-oak-steel", is
                    // used as the color id for image lookups.
                    var packageId = grouping.FirstOrDefault();

                    FillWithData(mpcpd, productType, colorPair.Value, packageId, groupIndex);

                    var nextGroupIndex = groupIndex + 1;
                    // Example at level 0 for group "black": ids with at least two segments are
                    // regrouped by segment 1, giving "oak". At the next level, segment 2 gives
                    // "steel" and "brass".
                    var currentSubGroup = grouping.Where(x => x.Split('-').Length > nextGroupIndex).GroupBy(x => x.Split('-')[nextGroupIndex]);
                    mpcpd.SubColorPickerData = RecursivelyGetMultipartColorPickerData(productType, metadata, currentSubGroup, nextGroupIndex);

                    retval.Add(mpcpd);
                }
            }

            return retval;
        }

        /// <summary>
        /// The "default" id becomes empty before images are looked up. The high-quality image falls
        /// back to the low-quality one when storage throws AssetNotFoundException.
        /// </summary>
        private void FillWithData(MultipartColorPickerData colorPickerData, ProductType productType, string colorCode, string colorId, int groupIndex)
        {
            if (colorId == DefaultColorName)
            {
                colorId = string.Empty;
            }

            var assetPackageName = AssetDataStorage.GetAssetPackageName(productType);
            var image = AssetDataStorage.GetProductImage(assetPackageName, ProductImageType.LowQuality.ToString(), colorId);

            colorPickerData.ColorCode = colorCode;
            colorPickerData.ColorId = colorId;
            colorPickerData.Image = image;
            colorPickerData.Material = GetMaterial(groupIndex);

            try
            {
                colorPickerData.HighResImage = AssetDataStorage.GetProductImage(assetPackageName, ProductImageType.HighQuality.ToString(), colorId);
            }
            catch (AssetNotFoundException)
            {
                colorPickerData.HighResImage = AssetDataStorage.GetProductImage(assetPackageName, ProductImageType.LowQuality.ToString(), colorId);
            }
        }

        /// <summary>
        /// Generic and color packages, plus the speaker package for types that support external
        /// speakers, are fetched in parallel. Each of them logs its own failures.
        /// </summary>
        private Task FetchForProductAsync(ProductType productType)
        {
            var tasks = new List<Task>
            {
                FetchGenericAssetPackageAsync(productType),
                FetchColorAssetPackagesAsync(productType),
            };

            if (productType.Capabilities.TypeCapabilities.SupportsExternalSpeakers)
            {
                tasks.Add(FetchExternalSpeakersAssetPackageAsync());
            }

            return Task.WhenAll(tasks);
        }

        /// <summary>
        /// Downloads only the package that matches the product's current cover color. The product
        /// is refreshed only when a new package was saved.
        /// </summary>
        private async Task GetAssetPackageForSelectedColorAsync(ProductInfo productInfo)
        {
            var productType = Factories.ProductTypeFactory.GetByProductInfo(productInfo);
            var selectedColorId = productInfo.GetColorId("cover");
            var assetPackageName = AssetDataStorage.GetAssetPackageName(productType);

            if (string.IsNullOrEmpty(assetPackageName))
            {
                _logger.Warn($"Asset package name for product type {productType} was empty. Not fetching anything");
                return;
            }

            // The type is worked out before the id is normalized. An empty or "setup_generic"
            // cover then matches entries with a null ColorId.
            var type = GetPackageTypeName(selectedColorId);

            if (string.IsNullOrEmpty(selectedColorId) || selectedColorId == SetupGenericPackageName)
            {
                selectedColorId = null;
            }

            await Task.Run(async () =>
            {
                try
                {
                    var productImages = await AttemptToGetProductImageMetadataAsync(assetPackageName);
                    // An entry must match the scale name, the package type and the normalized
                    // color id. Otherwise nothing is fetched.
                    var productImage = productImages?.FirstOrDefault(x => x.ImageSize == ScaleService.GetAssetPackageScaleName(productType) && x.Type == type && x.ColorId == selectedColorId);

                    if (productImage is not null)
                    {
                        // Generic packages are saved under "setup_generic" and color packages
                        // under their ColorId.
                        var colorId = SetupGenericPackageName;
                        if (type != SetupGenericPackageName)
                        {
                            colorId = productImage.ColorId;
                        }

                        if (await GetAndSaveAssetPackageAsync(productImage, colorId, productType))
                        {
                            // A URL that was already downloaded returns false, so products are not
                            // refreshed again for the same package.
                            productInfo.TriggerProductUpdate();
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Couldn't fetch asset package for selected color. Product: {productType.DisplayName}");
                }
            });
        }

        /// <summary>
        /// Example: "" or "setup_generic" gives "setup_generic", and "black" gives "color".
        /// </summary>
        private string GetPackageTypeName(string selectedColorId)
        {
            var type = SetupGenericPackageName;

            if (!string.IsNullOrEmpty(selectedColorId) && selectedColorId != SetupGenericPackageName)
            {
                type = ColorPackageName;
            }

            return type;
        }
    }
}
