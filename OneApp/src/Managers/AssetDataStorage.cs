/*
 * Stores and looks up product asset packages on the device file system. Each package is a folder
 * with a setup_generic subfolder (generic images plus Metadata.json), optional per-colour
 * subfolders and loose named assets. Package names come from the product-type cache, from
 * family-name markers, from a serial number or directly from a speaker-type string. Most lookups
 * first call PatchFolderIfNessecary so a lower-cased folder is renamed to the requested casing
 * before it is read. Writes unpack a zip archive or a single asset under an async lock, and
 * several read methods log failures and return null or an empty result instead of throwing.
 */
using System.IO.Compression;
using System.Text.Json;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Caches;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.AppContent;
using OneApp.Core.Interfaces.PowerLink;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities.IO;
using OneApp.Utilities.Threading;

namespace OneApp.Managers {
    public class AssetDataStorage : IAssetDataStorage {
        private const string GenericFolderName = "setup_generic";
        private const string MetadataFileName = "Metadata.json";

        private readonly Lazy<IFileSystem> _fileSystem;
        private readonly Lazy<ICollectionCache<ProductTypeInfo>> _productTypeCache;
        private readonly Lazy<IPowerLinkSpeakerTypeCache> _powerLinkSpeakerTypeCache;
        /// <summary>
        /// Taken only by the two save methods, so concurrent saves run one at a time. Read methods
        /// run without it.
        /// </summary>
        private readonly AsyncLock _storageLock = new AsyncLock();

        public AssetDataStorage(Lazy<IFileSystem> fileSystem,
            Lazy<ICollectionCache<ProductTypeInfo>> productTypeCache,
            Lazy<IPowerLinkSpeakerTypeCache> powerLinkSpeakerTypeCache) {
            _fileSystem = fileSystem;
            _productTypeCache = productTypeCache;
            _powerLinkSpeakerTypeCache = powerLinkSpeakerTypeCache;
        }

        private IFileSystem FileSystem => _fileSystem.Value;
        private ICollectionCache<ProductTypeInfo> ProductTypeCache => _productTypeCache.Value;
        private IPowerLinkSpeakerTypeCache PowerLinkSpeakerTypeCache => _powerLinkSpeakerTypeCache.Value;

        /// <summary>
        /// Starts initialisation of both caches at once and completes when both have completed.
        /// GetAssetPackageName(ProductType) reads ProductTypeCache.
        /// </summary>
        public Task InitializeAsync() => Task.WhenAll(ProductTypeCache.InitializeAsync(), PowerLinkSpeakerTypeCache.InitializeAsync());

        /// <summary>
        /// True only when the package has a setup_generic folder containing, at any depth, a file
        /// that GetFormatFromFileExtension reports as WebP. That helper also maps unknown or
        /// missing extensions to WebP, so a lone readme.txt makes this true, while a folder holding
        /// only .png files makes it false.
        /// </summary>
        public bool ContainsGenericAssetPackage(string assetPackageName) {
            if (!string.IsNullOrEmpty(assetPackageName)) {
                string pathForGenericPackage = Path.Combine(assetPackageName, GenericFolderName);
                if (FileSystem.FolderExists(pathForGenericPackage)) {
                    IEnumerable<string> allFilesInDirectory = FileSystem.GetAllFilesInDirectory(pathForGenericPackage, true);
                    return allFilesInDirectory.Any(x => GetFormatFromFileExtension(x) == FileFormat.WebP);
                }
            }

            return false;
        }

        /// <summary>
        /// Checks only that the colour folder exists, not that it holds any files.
        /// </summary>
        public bool ContainsColorAssetPackage(string assetPackageName, string colorCode) =>
            !string.IsNullOrEmpty(assetPackageName) && !string.IsNullOrEmpty(colorCode) && FileSystem.FolderExists(Path.Combine(assetPackageName, colorCode));

        /// <summary>
        /// Never returns null. A missing file, unreadable JSON or a JSON null literal each yield an
        /// empty AssetMetadata and a logged warning. A null package name makes Path.Combine throw
        /// ArgumentNullException, which the first catch also turns into an empty result.
        /// </summary>
        public AssetMetadata GetAssetPackageMetadata(string assetPackageName) {
            try {
                var path = Path.Combine(assetPackageName, GenericFolderName, MetadataFileName);
                var assetMetadata = JsonSerializer.Deserialize<AssetMetadata>(FileSystem.ReadTextFromFile(path));
                if (assetMetadata != null) {
                    return assetMetadata;
                }

                _logger.Warn($"Asset package " + assetPackageName + " is null");
                return new AssetMetadata();
            }
            catch (Exception ex) when (ex is ArgumentNullException or JsonException or NotSupportedException) {
                _logger.Warn($"Json parsing of the asset package " + assetPackageName + " failed: " + ex.Message);
                return new AssetMetadata();
            }
            catch (IOException ex) {
                _logger.Warn("couldn't find metadata for package " + assetPackageName + " failed: " + ex.Message);
                return new AssetMetadata();
            }
        }

        /// <summary>
        /// Resolves the package from the product type, reads its metadata and indexes VideoLinks by
        /// videoType. A package whose metadata has no video links raises AssetNotFoundException.
        /// </summary>
        public string GetProductVideoUrl(ProductType productType, VideoType videoType) {
            try {
                var metadata = GetAssetPackageMetadata(GetAssetPackageName(productType));
                if (metadata.VideoLinks == null) {
                    throw new AssetNotFoundException("Couldn't find any links in the asset package for " + productType?.DisplayName);
                }

                return metadata.VideoLinks?[videoType];
            }
            catch (IOException ex) {
                throw new AssetNotFoundException("Couldn't find asset package metadata for " + productType?.DisplayName, ex);
            }
        }

        /// <summary>
        /// Searches basePackageName's setup_generic folders for a file whose name without extension
        /// equals assetPackageName, and returns its bytes. Any failure, including finding no match,
        /// is logged and yields null.
        /// </summary>
        public byte[] GetProductSelectorImages(string basePackageName, string assetPackageName) {
            try {
                string imagePath = null;
                PatchFolderIfNessecary(assetPackageName);
                if (imagePath == null) {
                    imagePath = GetImagePathForNaturalOrDefaultGeneric(basePackageName, assetPackageName);
                }

                if (string.IsNullOrEmpty(imagePath)) {
                    throw new AssetNotFoundException();
                }

                return FileSystem.ReadFileBytes(imagePath);
            }
            catch (IOException) {
                _logger.Warn($"Couldn't find product image {assetPackageName} for asset package {assetPackageName}");
            }
            catch (Exception exception) {
                _logger.Warn($"Failed getting product selector images, ex={exception.Message}");
            }

            return null;
        }

        /// <summary>
        /// Tries, in order: the colorCode folder, the same colour with "-0-none" removed (for
        /// example "black-0-none" becomes "black"), the package's setup_generic image, then
        /// setup_generic's avatar image. The first path found is read.
        /// </summary>
        public byte[] GetProductImage(string assetPackageName, string imageName, string colorCode = "") {
            try {
                PatchFolderIfNessecary(assetPackageName);

                imageName.ThrowIfParameterIsNullOrWhiteSpace(nameof(imageName));
                imageName = imageName.ToLower();
                _logger.Debug(() => $"Getting image from {nameof(AssetDataStorage)} color {colorCode} name {imageName} for {assetPackageName}");
                string imagePath = null;
                if (!string.IsNullOrEmpty(colorCode)) {
                    imagePath = GetImagePathForColorCode(assetPackageName, imageName, colorCode);
                }

                if (imagePath == null) {
                    if (colorCode?.Contains("-0-none") == true) {
                        imagePath = GetImagePathForColorCode(assetPackageName, imageName, colorCode.Replace("-0-none", string.Empty));
                    }
                }

                if (imagePath == null) {
                    imagePath = GetImagePathForNaturalOrDefaultGeneric(assetPackageName, imageName);
                }

                _logger.Debug(() => $"Selected image path is: " + imagePath);

                if (string.IsNullOrEmpty(imagePath)) {
                    // Skips the avatar fallback when the request was already for the avatar, so a
                    // missing avatar returns null instead of repeating the same search.
                    if (imageName != ProductImageType.Avatar.ToString().ToLower()) {
                        _logger.Info($"Couldn't find product image {imageName} for asset package {assetPackageName} with color code {colorCode}, so trying to default to {ProductImageType.Avatar.ToString().ToLower()}");
                        imagePath = GetImagePathForNaturalOrDefaultGeneric(assetPackageName, ProductImageType.Avatar.ToString().ToLower());
                    }
                }

                if (string.IsNullOrEmpty(imagePath)) {
                    return null;
                }

                return FileSystem.ReadFileBytes(imagePath);
            }
            catch (IOException) {
                _logger.Info($"Couldn't find product image {imageName} for asset package {assetPackageName} with color code {colorCode}");
            }

            return null;
        }

        /// <summary>
        /// Unpacks into assetPackageName/packageType, then deletes files that existed beforehand if
        /// their file name matches no archive entry's name. Matching uses file names only, so an
        /// existing setup_generic/avatar.webp survives if the archive holds avatar.webp in any
        /// folder.
        /// </summary>
        public async Task SaveAssetPackageAsync(string assetPackageName, string packageType, ZipArchive assetPackage) {
            using (await _storageLock.LockAsync()) {
                PatchFolderIfNessecary(assetPackageName);
                if (string.IsNullOrEmpty(assetPackageName))
                    return;

                var packagePath = Path.Combine(assetPackageName, packageType);
                // Snapshot of the files already present before unpacking; only these are
                // candidates for deletion below.
                var allFilesBeforePackageIsUnpacked = GetAllFilesInFolder(packagePath);

                foreach (var entry in assetPackage.Entries) {
                    var path = Path.Combine(packagePath, entry.FullName);
                    // Entries such as "../x.webp" resolve outside packagePath and are skipped
                    // rather than written.
                    if (!IsPathInsideFolder(packagePath, path)) {
                        _logger.Warn("Skipping entry " + entry.FullName + " in asset package " + assetPackageName + " as it points outside the package folder");
                        continue;
                    }

                    using (var zipStream = entry.Open()) {
                        await FileSystem.SaveStreamAsync(path, zipStream);
                    }
                }

                // Entry.Name is the last path segment, which is empty for directory entries, so a
                // directory entry never keeps a file from being deleted.
                foreach (var existingFile in allFilesBeforePackageIsUnpacked.Where(x => !assetPackage.Entries.Any(y => string.Equals(y.Name, Path.GetFileName(x))))) {
                    FileSystem.DeleteFileIfExists(existingFile);
                }
            }
        }

        /// <summary>
        /// Writes the bytes to assetPackageName/assetName.extensionType at the package root.
        /// Returns without writing when the package name is null or empty.
        /// </summary>
        public async Task SaveProductAssetAsync(string assetPackageName, byte[] bytes, string assetName, string extensionType) {
            using (await _storageLock.LockAsync()) {
                PatchFolderIfNessecary(assetPackageName);

                if (string.IsNullOrEmpty(assetPackageName))
                    return;

                var path = Path.Combine(assetPackageName, assetName + "." + extensionType);
                await FileSystem.SaveStreamAsync(path, new MemoryStream(bytes));
            }
        }

        /// <summary>
        /// Reads the same path that SaveProductAssetAsync writes. Returns null for an empty package
        /// name or a missing file.
        /// </summary>
        public byte[] GetProductAsset(string assetPackageName, string assetName, string extensionType) {
            PatchFolderIfNessecary(assetPackageName);

            if (string.IsNullOrEmpty(assetPackageName))
                return null;

            var path = Path.Combine(assetPackageName, assetName + "." + extensionType);

            if (!FileSystem.FileExists(path))
                return null;

            return FileSystem.ReadFileBytes(path);
        }

        /// <summary>
        /// Two family-name markers map to fixed lower-case names. Otherwise, the cache entry whose
        /// Id equals CloudId formatted with "N" (compared ignoring case) supplies the name,
        /// upper-cased. The result is an empty string, not null, when nothing matches or the entry
        /// has no name.
        /// </summary>
        public string GetAssetPackageName(ProductType productType) {
            if (productType?.FamilyName?.Contains("ONEAPP_ANDROID") == true)
                return "oneapp";

            if (productType?.FamilyName?.Contains("ONEAPP_PASSIVE") == true)
                return "oneapp_passive";

            var matchingProductType = ProductTypeCache.Get().FirstOrDefault(x => x.Id?.Equals(productType.CloudId.ToString("N"), StringComparison.InvariantCultureIgnoreCase) ?? false);
            if (matchingProductType != null) {
                return matchingProductType.AssetPackageName?.ToUpper() ?? string.Empty;
            }

            _logger.Warn($"No asset package name found for the product {productType}");

            return string.Empty;
        }

        /// <summary>
        /// Empty when ProductTypeFactory finds no product type for the info.
        /// </summary>
        public string GetAssetPackageName(ProductInfo productInfo) {
            var productType = ProductTypeFactory.GetByProductInfo(productInfo);
            if (productType is null) {
                return string.Empty;
            }

            return GetAssetPackageName(productType);
        }

        /// <summary>
        /// Uses the serial number, upper-cased, as the package name.
        /// </summary>
        public string GetAssetPackageNameForOther(ProductInfo productInfo) => productInfo.Serial.ToUpper();

        /// <summary>
        /// Passes the speaker type through unchanged; blank input gives an empty string and a
        /// warning.
        /// </summary>
        public string GetAssetPackageName(string powerLinkSpeakerType) {
            if (!string.IsNullOrWhiteSpace(powerLinkSpeakerType)) {
                return powerLinkSpeakerType;
            }

            _logger.Warn("No asset package name found for the power link speaker type " + powerLinkSpeakerType);

            return string.Empty;
        }

        /// <summary>
        /// Removes every file found recursively in the package folder, then the folder itself.
        /// </summary>
        public void DeleteAssetPackage(ProductType productType) {
            var path = GetAssetPackageName(productType);
            if (FileSystem.FolderExists(path)) {
                foreach (var name in GetAllFilesInFolder(path)) {
                    FileSystem.DeleteFileIfExists(name);
                }

                FileSystem.DeleteFolderIfExists(path);
            }
        }

        public bool HasProductAssetAsync(string assetPackageName, string assetName, string extensionType) {
            PatchFolderIfNessecary(assetPackageName);

            if (string.IsNullOrEmpty(assetPackageName))
                return false;

            var path = Path.Combine(assetPackageName, assetName + "." + extensionType);

            return FileSystem.FileExists(path);
        }

        /// <summary>
        /// If the exact-case folder is missing but a lower-cased one exists, moves it to the
        /// requested name. For example, folder "abc" becomes "ABC", which matches the upper-cased
        /// names from GetAssetPackageName. On a file system that ignores case, the first check
        /// already succeeds and nothing moves.
        /// </summary>
        private void PatchFolderIfNessecary(string assetPackageName) {
            if (!FileSystem.FolderExists(assetPackageName) && FileSystem.FolderExists(assetPackageName.ToLower())) {
                FileSystem.MoveFolder(assetPackageName.ToLower(), assetPackageName);
            }
        }

        /// <summary>
        /// Both paths go through GetFullPath so ".." segments are resolved. The added trailing
        /// separator stops a sibling such as "pkg/typeX" from counting as inside "pkg/type". The
        /// comparison is ordinal, so case differences count.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path) {
            var folderPath = Path.GetFullPath(folder);
            if (!Path.EndsInDirectorySeparator(folderPath)) {
                folderPath += Path.DirectorySeparatorChar;
            }

            return Path.GetFullPath(path).StartsWith(folderPath, StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns an empty list rather than failing when the folder is missing.
        /// </summary>
        private List<string> GetAllFilesInFolder(string packagePath) {
            if (FileSystem.FolderExists(packagePath)) {
                return FileSystem.GetAllFilesInDirectory(packagePath, true);
            }

            return new List<string>();
        }

        /// <summary>
        /// Scans the whole package recursively and keeps files whose immediate parent folder is
        /// named setup_generic, in any case. Returns the first whose name without extension equals
        /// imageName ignoring case, or null. For example, "PKG/setup_generic/Avatar.webp" matches
        /// "avatar". Because the extension is ignored, which of avatar.png and avatar.webp wins
        /// depends on listing order.
        /// </summary>
        private string GetImagePathForNaturalOrDefaultGeneric(string assetPackageName, string imageName) {
            return FileSystem.GetAllFilesInDirectory(assetPackageName, true)
                .Where(x => string.Equals(Path.GetFileName(Path.GetDirectoryName(x)), GenericFolderName, StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault(x => string.Equals(Path.GetFileNameWithoutExtension(x), imageName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// The same search, limited to the colorCode folder and requiring that folder as the
        /// immediate parent, so files in deeper subfolders are excluded.
        /// </summary>
        private string GetImagePathForColorCode(string assetPackageName, string imageName, string colorCode) {
            return FileSystem.GetAllFilesInDirectory(Path.Combine(assetPackageName, colorCode), true)
                .Where(x => string.Equals(Path.GetFileName(Path.GetDirectoryName(x)), colorCode, StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault(x => string.Equals(Path.GetFileNameWithoutExtension(x), imageName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Unknown or missing extensions fall back to WebP.
        /// </summary>
        private FileFormat GetFormatFromFileExtension(string imagePath) {
            switch (Path.GetExtension(imagePath)?.ToLower()) {
                case ".jpg":
                    return FileFormat.Jpeg;
                case ".webp":
                    return FileFormat.WebP;
                case ".png":
                    return FileFormat.Png;
                case ".json":
                    return FileFormat.Json;
                default: return FileFormat.WebP;
            }
        }

        /// <summary>
        /// One logger shared by all instances.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AssetDataStorage));
    }
}
