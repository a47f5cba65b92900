/*
 * Finds firmware update information for a product, whether a newer release, an accessory build at
 * a given version, or a patch toward a target version. It then downloads the package that
 * information points to, and the update managers take that package as their input.
 */
using OneApp.Core.Models.Product;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.SharedPlatforms.Interfaces.Software;

namespace OneApp.SharedPortableAudio.Interfaces.DFU;

public interface IFirmwareUpdateCheckManager
{
    Task<IPortableProductFirmwareUpdateInformation> GetNewProductFirmwareUpdateInfoIfAnyAsync(ProductInfo productInfo);
    Task<IPortableProductFirmwareUpdateInformation> GetProductAccessoryFirmwareUpdateInfoAsync(ProductInfo productInfo, string version);
    Task<IPortableProductFirmwareUpdateInformation> GetProductTargetVersionFirmwarePatchInfoAsync(ProductInfo productInfo, string targetVersion);
    Task<IPortableProductFirmwareUpdatePackage> DownloadUpdatePackageAsync(IPortableProductFirmwareUpdateInformation update, string languageCode = "", ProductType productType = null);
}
