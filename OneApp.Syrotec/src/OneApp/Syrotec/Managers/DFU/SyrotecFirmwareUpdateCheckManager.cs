/*
 * Asks a cloud checker whether firmware is available for a product, then downloads and verifies
 * it. For a language pack it narrows the payload to a single language. The newest-version and
 * target-version lookups share GetFirmwarePatchInfoAsync, which maps the cloud answer into update
 * information and turns any failure into HasUpdate = false. Accessory lookups go through the
 * accessory type id instead. DownloadUpdatePackageAsync fetches the URL, publishes timing
 * analytics and checks the MD5 hash. It then picks a language extraction path by product type
 * before wrapping the bytes in a package.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Syrotec.Models;
using OneApp.Cloud.Models.Analytics;
using OneApp.Cloud.Models.Changelog;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Managers.SignInRegistration;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Accessory;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;

namespace OneApp.Syrotec.Managers.DFU;

public class SyrotecFirmwareUpdateCheckManager : IFirmwareUpdateCheckManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecFirmwareUpdateCheckManager));
    private readonly ICloudFirmwareChecker _cloudFirmwareChecker;
    private readonly IHttpClientFactory _clientFactory;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly LanguagePackExtractor _languagePackExtractor;

    public SyrotecFirmwareUpdateCheckManager(ICloudFirmwareChecker cloudFirmwareChecker, IHttpClientFactory clientFactory, ITinyMessengerHub tinyMessengerHub)
    {
        _cloudFirmwareChecker = cloudFirmwareChecker;
        _clientFactory = clientFactory;
        _tinyMessengerHub = tinyMessengerHub;
        _languagePackExtractor = new LanguagePackExtractor();
    }

    public async Task<IPortableProductFirmwareUpdateInformation> GetNewProductFirmwareUpdateInfoIfAnyAsync(ProductInfo productInfo)
    {
        return await GetFirmwarePatchInfoAsync(productInfo);
    }

    public async Task<IPortableProductFirmwareUpdateInformation> GetProductTargetVersionFirmwarePatchInfoAsync(ProductInfo productInfo, string targetVersion)
    {
        return await GetFirmwarePatchInfoAsync(productInfo, targetVersion);
    }

    public async Task<IPortableProductFirmwareUpdateInformation> GetProductAccessoryFirmwareUpdateInfoAsync(ProductInfo productInfo, string version)
    {
        // The case id is the accessory type id derived from the product type.
        var caseId = GetCaseId(productInfo);

        var updateInfo = await _cloudFirmwareChecker.CheckForAvailableAccessorySoftwareUpdateAsync(caseId, productInfo.Serial, version);
        // Unlike the product lookups, a missing accessory update yields null rather than an object
        // with HasUpdate false.
        if (updateInfo == null)
        {
            return null;
        }

        // A null version becomes an empty string, which the Version constructor rejects with an
        // exception; nothing here catches it.
        return new PortableProductFirmwareUpdateInformation
        {
            Version = new Version(updateInfo.Version ?? string.Empty),
            Name = updateInfo.Name,
            HashMd5 = updateInfo.Md5Hash,
            Url = updateInfo.Uri
        };
    }

    public async Task<IPortableProductFirmwareUpdatePackage> DownloadUpdatePackageAsync(IPortableProductFirmwareUpdateInformation update, string languageCode, ProductType productType = null)
    {
        // Returns null without touching the network when there is no update.
        if (!update.HasUpdate)
        {
            return null;
        }

        var starTime = DateTime.UtcNow;

        // The client allows five minutes for the download, and no-cache asks intermediaries for a
        // fresh copy.
        var client = _clientFactory.GetHttpClient(true, TimeSpan.FromMinutes(5));
        client.DefaultRequestHeaders.TryAddWithoutValidation("Cache-Control", "no-cache");

        var bytes = await client.GetByteArrayAsync(update.Url);

        var totalTime = DateTime.UtcNow.Subtract(starTime);

        // StatusCode is fixed at 200 because GetByteArrayAsync throws on a non-success status, so
        // this point is reached only after a successful response.
        var analytics = new CloudRequestAnalyticsMessage
        {
            CloudEndpoint = "BaldwinFirmware",
            ContentLength = bytes.Length,
            DurationMs = (int)totalTime.TotalMilliseconds,
            HttpMethod = HttpMethod.Get.ToString(),
            StatusCode = 200,
        };

        // Published without awaiting, so the download does not wait on analytics delivery.
        _tinyMessengerHub.PublishAsync(analytics);

        var hashProvider = new MD5CryptoServiceProvider();
        // The MD5 of the whole download is Base64-encoded and compared with the expected value,
        // ignoring case.
        var hash = Convert.ToBase64String(hashProvider.ComputeHash(bytes));
        if (!hash.Equals(update.HashMd5, StringComparison.OrdinalIgnoreCase))
        {
            // Up to the first 500 bytes are logged as two-digit lowercase hex; byte 0x1F becomes
            // "1f".
            var startBytes = string.Join(string.Empty, bytes.Take(500).Select(b => $"{b:x2}"));
            _logger.Warn($"MD5 mismatch. Downloaded from {update.Url}, got {bytes.Length} bytes, calculated md5 to: {hash}. Start bytes: {startBytes}");

            throw new InvalidOperationException("An error occurred when downloading the firmware. MD5 hash does not match. Expected: " + update.HashMd5 + ", actual: " + hash);
        }

        // Extraction happens after the hash check, so the hash always covers the full downloaded
        // pack.
        if (_languagePackExtractor.IsUpdateUrlLanguagePack(update))
        {
            // This product type uses the nested-zip path. If that extraction fails, the whole pack
            // is returned unchanged.
            if (productType?.Equals(PortableAudioProductTypeFactory.All.DE10_Calranex_950_MS) == true)
            {
                var result = _languagePackExtractor.GetLanguagePackForPlayProducts(update, bytes, languageCode);
                if (result?.IsSuccess == true)
                {
                    bytes = result.Result;
                }
            }
            else
            {
                // This path can throw when the resolved language is missing, and the exception
                // propagates out of the download.
                var languagePackBytes = _languagePackExtractor.GetLanguagePackIfAny(update, bytes, languageCode);
                if (languagePackBytes.IsSuccess)
                {
                    bytes = languagePackBytes.Result;
                }
            }
        }

        return new PortableProductFirmwareUpdatePackage
        {
            Data = bytes,
            NewSoftwareVersion = new VersionIdentifier(update.Version),
            Identifier = update.Identifier
        };
    }

    private Guid GetCaseId(ProductInfo productInfo)
    {
        return AccessoryTypeConstants.GetAccessoryTypeId(PortableAudioProductTypeFactory.GetByProductInfo(productInfo));
    }

    /// <summary>
    /// An empty or null targetVersion asks for the newest update relative to the product's current
    /// software version. Otherwise it asks for exactly that version.
    /// </summary>
    private async Task<IPortableProductFirmwareUpdateInformation> GetFirmwarePatchInfoAsync(ProductInfo productInfo, string targetVersion = null)
    {
        try
        {
            var productType = PortableAudioProductTypeFactory.GetByProductInfo(productInfo);

            AvailableSoftwareUpdateInfo availableSoftware;
            if (string.IsNullOrEmpty(targetVersion))
            {
                availableSoftware = await _cloudFirmwareChecker.CheckForAvailableSoftwareUpdateAsync(productType.CloudId, productInfo.Serial, productInfo.SoftwareVersion);
            }
            else
            {
                availableSoftware = await _cloudFirmwareChecker.CheckForSpecifiedSoftwareVersionAsync(productType.CloudId, productInfo.Serial, targetVersion);
            }

            // No result from the cloud is reported as no update rather than as null.
            if (availableSoftware == null)
            {
                _logger.Info("No available software found for '" + productInfo.Serial + "'");

                return new PortableProductFirmwareUpdateInformation { HasUpdate = false };
            }

            // Release notes are fetched for the found version; a null changelog leaves them empty.
            var changelog = await _cloudFirmwareChecker.GetReleaseNotesForSpecificSoftwareUpdateAsync(PortableAudioProductTypeFactory.GetByProductInfo(productInfo).CloudId, availableSoftware.Version);

            var releaseNotes = changelog?.ReleaseNotes ?? string.Empty;

            return new PortableProductFirmwareUpdateInformation
            {
                HasUpdate = true,
                HashMd5 = availableSoftware.Md5Hash,
                Identifier = availableSoftware.Name,
                ReleaseNotes = releaseNotes,
                Url = availableSoftware.Uri,
                Version = new Version(availableSoftware.Version),
                Name = availableSoftware.Name,
                CustomParameters = availableSoftware.CustomParameters,
                Type = availableSoftware.Type
            };
        }
        catch (Exception exc)
        {
            _logger.Warn(exc, "Failed while determining potential firmware update. Error is: " + exc.Message);

            return new PortableProductFirmwareUpdateInformation { HasUpdate = false };
        }
    }
}
