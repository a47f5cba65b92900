/*
 * Declares local storage for product asset packages. Whole packages are saved from a ZipArchive
 * and checked by name, or by name and colour code for colour packages. Single assets are saved and
 * read as byte arrays, using a package name, an asset name and an extension. Several overloads
 * turn a ProductType, ProductInfo or speaker-type string into the package name that the other
 * members take.
 */
using System.Threading.Tasks;
using System.IO.Compression;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Content.Color;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IAssetDataStorage
    {
        Task InitializeAsync();
        
        bool ContainsGenericAssetPackage(string assetPackageName);
        bool ContainsColorAssetPackage(string assetPackageName, string colorCode);
        /// <summary>
        /// packageType is a plain string, not an enum, so the compiler cannot check its values.
        /// </summary>
        Task SaveAssetPackageAsync(string assetPackageName, string packageType, ZipArchive assetPackage);

        Task SaveProductAssetAsync(string assetPackageName, byte[] bytes, string assetName, string extensionType);
        /// <summary>
        /// Takes the same package, asset name and extension strings as SaveProductAssetAsync and
        /// returns the bytes synchronously.
        /// </summary>
        byte[] GetProductAsset(string assetPackageName, string assetName, string extensionType);

        byte[] GetProductSelectorImages(string basePackageName, string assetPackageName);
        byte[] GetProductImage(string assetPackageName, string imageName, string colorCode = "");

        /// <summary>
        /// Returns a URL string for a product and video pair, not bytes, so videos are not read
        /// through the byte-array members.
        /// </summary>
        string GetProductVideoUrl(ProductType productType, Managers.AppContent.VideoType videoType);

        AssetMetadata GetAssetPackageMetadata(string assetPackageName);
        /// <summary>
        /// The three GetAssetPackageName overloads map a product type, full product info or a
        /// speaker-type string to a package name. GetAssetPackageNameForOther is a separate method,
        /// not an overload.
        /// </summary>
        string GetAssetPackageName(ProductType productType);
        string GetAssetPackageName(ProductInfo productInfo);
        string GetAssetPackageNameForOther(ProductInfo productInfo);
        string GetAssetPackageName(string powerLinkSpeakerType);

        void DeleteAssetPackage(ProductType productType);

        /// <summary>
        /// Returns a plain bool, not a Task, so callers do not await it.
        /// </summary>
        bool HasProductAssetAsync(string packageName, string assetName, string extensionType);
    }
}
