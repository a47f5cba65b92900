/*
 * Checks cloud-hosted manifests for firmware updates to a portable audio product, picks the first
 * over-the-air update that applies, then downloads and verifies its package. The update check
 * fetches every configured bucket's manifest and points each listed update's download URL at a
 * file beside that manifest. It then matches the product's play type and scans its updates for the
 * first one newer than the installed version whose minimum and maximum existing-version bounds
 * include that version. Accessory (case) checks are handed to the injected cloud checker. The
 * download methods need the Url, HashMd5 and Version from a check's result, and compare the MD5 of
 * the downloaded bytes before wrapping them.
 */
using OneApp.Syrotec.Models;
using OneApp.Core;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Logging;
using OneApp.Play.Managers.DFU.Exceptions;
using OneApp.Sources.Factories;
using OneApp.SharedPlatforms.Helpers;
using OneApp.SharedPlatforms.Interfaces.Managers;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;

namespace OneApp.Play.Managers.DFU;

public class FirmwareUpdateCheckManager : IFirmwareUpdateCheckManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(FirmwareUpdateCheckManager));

    /// <summary>
    /// Marker returned by the index search and paired with a null product when nothing applies;
    /// real indexes are 0 or more.
    /// </summary>
    private const int NoVersionFound = -1;
    /// <summary>
    /// Trailing slashes are trimmed and exactly one is appended, so relative manifest paths resolve
    /// beneath the configured base instead of replacing its last path segment.
    /// </summary>
    private readonly Uri _baseUrl = new Uri(OneApp.Configuration.CloudConfigurationBase.Setting("ONEAPP_PLAY_FIRMWARE_BASE_URL", "https://s3-eu-central-1.amazonaws.com").TrimEnd('/') + "/");
    /// <summary>
    /// All buckets are queried in this order and their products concatenated, so an earlier bucket
    /// wins when several list the same product identifier with an applicable update.
    /// </summary>
    private readonly S3BucketDescriptor[] _s3BucketsDescriptor = new[] {
        new S3BucketDescriptor("example-dfu-vendor-a", "ota_production.json"),
        new S3BucketDescriptor("example-dfu-vendor-b", "ota_production.json"),
        new S3BucketDescriptor("example-dfu-vendor-c", "ota_production.json"),
        new S3BucketDescriptor("example-dfu-vendor-d", "ota_production.json")
    };
    private readonly INetworkService _networkService;
    private readonly ICloudFirmwareChecker _cloudFirmwareChecker;

    public FirmwareUpdateCheckManager(INetworkService networkService, ICloudFirmwareChecker cloudFirmwareChecker)
    {
        _networkService = networkService;
        _cloudFirmwareChecker = cloudFirmwareChecker;
    }

    /// <summary>
    /// Returns null for null input or when no manifest entry applies; otherwise HasUpdate compares
    /// the chosen update's version with the installed one.
    /// </summary>
    public async Task<IPortableProductFirmwareUpdateInformation> GetNewProductFirmwareUpdateInfoIfAnyAsync(ProductInfo productInfo)
    {
        if (productInfo == null)
        {
            _logger.Warn("productInfo is null");
            return null;
        }

        // Used only for HasUpdate below; the selection itself compares the raw SoftwareVersion
        // string.
        productInfo.SoftwareVersion.TryParseAsVersionWithNoRevision(out var currentVersion);

        var latestVersions = await GetLatestVersionsAsync();
        // versionIndex is meaningful only when product is non-null.
        var (product, versionIndex) = GetRelevantVersion(productInfo, latestVersions);

        if (product == null)
        {
            return null;
        }

        // The index came from a search over this same array, so it is within range.
        var ota = product.OtaUpdates[versionIndex];
        Version.TryParse(ota.Version, out var version);

        return new PortableProductFirmwareUpdateInformation
        {
            ReleaseNotes = ota.ReleaseNotes,
            HashMd5 = ota.Md5,
            HasUpdate = version > currentVersion,
            Version = version,
            Url = ota.Url,
            Identifier = ota.Identifier,
            Name = product.Name
        };
    }

    /// <summary>
    /// Resolves the accessory type id for the product and asks the cloud checker for a case update,
    /// returning null when there is none. The version text goes through new Version, which throws
    /// on malformed input. Identifier, ReleaseNotes and HasUpdate are left unset.
    /// </summary>
    public async Task<IPortableProductFirmwareUpdateInformation> GetProductAccessoryFirmwareUpdateInfoAsync(ProductInfo productInfo, string version)
    {
        var caseGuid = GetCaseGuid(productInfo);
        var caseUpdateInfo = await _cloudFirmwareChecker.CheckForAvailableAccessorySoftwareUpdateAsync(caseGuid, productInfo.Serial, version);
        if (caseUpdateInfo == null)
        {
            return null;
        }

        return new PortableProductFirmwareUpdateInformation
        {
            Version = new Version(caseUpdateInfo.Version),
            Name = caseUpdateInfo.Name,
            HashMd5 = caseUpdateInfo.Md5Hash,
            Url = caseUpdateInfo.Uri
        };
    }

    /// <summary>
    /// languageCode is only logged. Any fetch failure, including an HTTP error status, surfaces as
    /// OTANoInternetConnectivityException, and a hash mismatch surfaces as
    /// InvalidOperationException.
    /// </summary>
    public async Task<IPortableProductFirmwareUpdatePackage> DownloadUpdatePackageAsync(IPortableProductFirmwareUpdateInformation update, string languageCode)
    {
        if (!string.IsNullOrEmpty(languageCode))
        {
            _logger.Info($"No language support, but language was added; language={languageCode}");
        }

        byte[] data = null;
        using (var client = new HttpClient())
        {
            // Asks caches along the way to revalidate, so a replaced firmware file is not served
            // stale.
            client.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
            try
            {
                data = await client.GetByteArrayAsync(update.Url);
            }
            catch (Exception)
            {
                throw new OTANoInternetConnectivityException();
            }
        }

        var md5 = new MD5CryptoServiceProvider();
        var dataHash = ByteHelper.ByteArrayToString(md5.ComputeHash(data));
        // Ignores letter case, so the manifest's hash may use either case.
        if (!dataHash.Equals(update.HashMd5, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException($"An error occurred when downloading the firmware. MD5 hash does not match. Expected: {update.HashMd5}, actual: {dataHash}");
        }

        return new PortableProductFirmwareUpdatePackage
        {
            Data = data,
            NewSoftwareVersion = (Version)new VersionIdentifier(update.Version),
            Identifier = update.Identifier
        };
    }

    /// <summary>
    /// The accessory type id is derived from the product type resolved from productInfo.
    /// </summary>
    private Guid GetCaseGuid(ProductInfo productInfo)
    {
        return AccessoryTypeConstants.GetAccessoryTypeId(PortableAudioProductTypeFactory.GetByProductInfo(productInfo));
    }

    /// <summary>
    /// The identifier is the PlayType enum name in lower case, compared ignoring case. The first
    /// product that matches it and has an applicable update wins. Later products with the same
    /// identifier are tried only when earlier ones yield nothing.
    /// </summary>
    private static (Product product, int versionIndex) GetRelevantVersion(ProductInfo productInfo, ICollection<Product> latestVersions)
    {
        var playType = PortableAudioProductTypeFactory.GetByProductInfo(productInfo).Capabilities.PortableAudioCapabilities.PlayType;
        var productIdentifier = playType.ToString().ToLower();

        foreach (var product in latestVersions)
        {
            if (
                product.Identifier.Equals(productIdentifier, StringComparison.OrdinalIgnoreCase) &&
                product.OtaUpdates.Length > 0 &&
                IsUpdateOfInterest(product, productInfo, out var otaIndex)
            )
            {
                return (product, otaIndex);
            }
        }
        return (null, NoVersionFound);
    }

    /// <summary>
    /// otaIndex is always assigned, and the result is true exactly when an index was found.
    /// </summary>
    private static bool IsUpdateOfInterest(Product productUpdate, ProductInfo productInfo, out int otaIndex)
    {
        var currentVersion = productInfo.SoftwareVersion;
        otaIndex = IndexOfGreaterOtaVersion(currentVersion, productUpdate.OtaUpdates);

        if (otaIndex == NoVersionFound)
        {
            return false;
        }

        return otaIndex != NoVersionFound;
    }

    /// <summary>
    /// Returns the first qualifying index in manifest order, not the highest version. Example:
    /// installed 1.2.0 with updates [1.3.0 max 1.1.0, 1.4.0 with no bounds]. Index 0 is newer but
    /// fails the maximum because 1.2.0 &gt; 1.1.0, so 1 is returned.
    /// </summary>
    private static int IndexOfGreaterOtaVersion(string version, OtaUpdate[] updates)
    {
        for (int i = 0; i < updates.Length; i++)
        {
            var ota = updates[i];

            if (IsVersionGreater(version, ota.Version))
            {
                var isVersionHighEnough = IsProductVersionHighEnough(updates[i], version);
                var isVersionLowEnough = IsProductVersionLowEnough(updates[i], version);

                if (isVersionLowEnough && isVersionHighEnough)
                {
                    return i;
                }
            }
        }

        return NoVersionFound;
    }

    /// <summary>
    /// Returns false for an empty candidate or any parse failure, so one malformed entry is skipped
    /// rather than aborting the whole scan.
    /// </summary>
    private static bool IsVersionGreater(string currentVersionAsString, string newVersionAsString)
    {
        if (string.IsNullOrEmpty(newVersionAsString))
        {
            return false;
        }

        try
        {
            var currentVersion = (Version)new VersionIdentifier(currentVersionAsString);
            return (Version)new VersionIdentifier(newVersionAsString) > currentVersion;
        }
        catch (Exception ex)
        {
            _logger.Warn($"Failed comparing productversion with minimum update version, ex: {ex.Message}");
        }

        return false;
    }

    /// <summary>
    /// A missing minimum means no lower bound. A bound that is set but unparsable falls through to
    /// return false, which rejects the update. The comparison is inclusive: installed 1.0.0 with
    /// minimum 1.0.0 passes.
    /// </summary>
    private static bool IsProductVersionHighEnough(OtaUpdate otaUpdate, string currentVersion)
    {
        var minSoftwareVersion = otaUpdate.MinimumExistingVersion;
        var isVersionSet = !string.IsNullOrEmpty(minSoftwareVersion);
        if (isVersionSet)
        {
            try
            {
                var version = (Version)new VersionIdentifier(currentVersion);
                var minVersion = (Version)new VersionIdentifier(minSoftwareVersion);

                return version >= minVersion;
            }
            catch (Exception ex)
            {
                _logger.Warn($"Failed comparing productversion with minimum update version, ex: {ex.Message}");
            }
        }

        return !isVersionSet;
    }

    /// <summary>
    /// Mirrors the minimum check: a missing maximum means no upper bound, an unparsable one rejects
    /// the update, and equality passes.
    /// </summary>
    private static bool IsProductVersionLowEnough(OtaUpdate otaUpdate, string currentVersion)
    {
        var maxSoftwareVersion = otaUpdate.MaximumExistingVersion;
        var isVersionSet = !string.IsNullOrEmpty(maxSoftwareVersion);
        if (isVersionSet)
        {
            try
            {
                var version = (Version)new VersionIdentifier(currentVersion);
                var maxVersion = (Version)new VersionIdentifier(maxSoftwareVersion);

                return version <= maxVersion;
            }
            catch (Exception ex)
            {
                _logger.Warn($"Failed comparing productversion with maximum update version, ex: {ex.Message}");
            }
        }

        return !isVersionSet;
    }

    /// <summary>
    /// One client with the base address serves every manifest. Buckets that fail contribute
    /// nothing, so if all fail the list is empty and no product matches.
    /// </summary>
    private async Task<ICollection<Product>> GetLatestVersionsAsync()
    {
        using (var client = new HttpClient())
        {
            var result = new List<Product>();

            client.BaseAddress = _baseUrl;
            client.DefaultRequestHeaders.Add("Cache-Control", "no-cache");

            foreach (var bucketDescriptor in _s3BucketsDescriptor)
            {
                var productCollection = await GetProductCollectionAsync(client, bucketDescriptor);

                if (productCollection != null)
                {
                    result.AddRange(productCollection.Products);
                }
            }

            return result;
        }
    }

    /// <summary>
    /// The descriptor's Url is resolved against the client's base address. Any exception from the
    /// network, the JSON or a missing Products list is logged and turned into null, so one bad
    /// bucket does not stop the others.
    /// </summary>
    private async Task<ProductCollection> GetProductCollectionAsync(HttpClient client, S3BucketDescriptor bucketDescriptor)
    {
        try
        {
            var productUpdate = await client.GetStringAsync(bucketDescriptor.Url);
            var productCollection = JsonSerializer.Deserialize<ProductCollection>(productUpdate);

            foreach (var product in productCollection.Products)
            {
                // Resolving against the manifest's own URL replaces its file name. For a manifest
                // at .../dir/ota_production.json, an update with Identifier abc and no UpdateType
                // gets .../dir/firmwares/abc.dfu.
                var baseUrl = new Uri(_baseUrl, bucketDescriptor.Url);
                foreach (var ota in product.OtaUpdates)
                {
                    ota.Url = new Uri(baseUrl, $"firmwares/{ota.Identifier}.{ota.UpdateType ?? "dfu"}").ToString();
                }
            }

            return productCollection;
        }
        catch (Exception ex)
        {
            _logger.Warn($"Failed retriving product collection, ex: {ex.Message}");
        }

        return null;
    }

    /// <summary>
    /// Always reports no update for any input and makes no network call.
    /// </summary>
    public Task<IPortableProductFirmwareUpdateInformation> GetProductTargetVersionFirmwarePatchInfoAsync(ProductInfo productInfo, string targetVersion)
    {
        return Task.FromResult<IPortableProductFirmwareUpdateInformation>(
             new PortableProductFirmwareUpdateInformation()
             {
                 HasUpdate = false
             });
    }

    /// <summary>
    /// Behaves exactly like the two-argument overload; productType is never read.
    /// </summary>
    public async Task<IPortableProductFirmwareUpdatePackage> DownloadUpdatePackageAsync(IPortableProductFirmwareUpdateInformation update, string languageCode, ProductType productType = null)
    {
        if (!string.IsNullOrEmpty(languageCode))
        {
            _logger.Info($"No language support, but language was added; language={languageCode}");
        }

        byte[] data = null;
        using (var client = new HttpClient())
        {
            client.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
            try
            {
                data = await client.GetByteArrayAsync(update.Url);
            }
            catch (Exception)
            {
                throw new OTANoInternetConnectivityException();
            }
        }

        var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        var dataHash = ByteHelper.ByteArrayToString(md5.ComputeHash(data));
        if (!dataHash.Equals(update.HashMd5, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException($"An error occurred when downloading the firmware. MD5 hash does not match. Expected: {update.HashMd5}, actual: {dataHash}");
        }

        return new PortableProductFirmwareUpdatePackage
        {
            Data = data,
            NewSoftwareVersion = (Version)new VersionIdentifier(update.Version),
            Identifier = update.Identifier
        };
    }
}
