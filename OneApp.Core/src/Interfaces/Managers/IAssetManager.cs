/*
 * Declares the asset manager that fetches asset packages (generic, colour, shape, app and
 * external-speaker) and answers colour questions for products: colour mappings, colour metadata
 * and colour-picker data. The fetch members return a bare Task, so callers learn the state
 * afterwards from queries such as HasGenericAssetPackage and HasImagesReadyForAllProducts, or from
 * the ImagesUpdated event.
 */
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Color;
using OneApp.Core.Models.Product.Shape;
using OneApp.Core.Models.Product.TVStand;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IAssetManager
    {
        /// <summary>
        /// Non-nullable event, declared alongside SetImageUpdated.
        /// </summary>
        event EventHandler ImagesUpdated;
        bool HasImagesReadyForAllProducts { get; }
        bool HasGenericAssetPackage(ProductType productType);
        Task InitializeAsync();        
        Task FetchAssetPackagesShapeImagesAsync();
        Task FetchExternalSpeakersAssetsIfNeededAsync();
        Task FetchAssetPackagesForSelectedColorsAsync();
        Task FetchAllAssetPackagesForProductsOnAccountAsync();
        Task FetchAppAssetPackagesAsync();
        Task FetchExternalSpeakersAssetPackageAsync();
        /// <summary>
        /// Both optional flags on these two fetches default to false, so a call without them takes
        /// the non-forced path.
        /// </summary>
        Task FetchGenericAssetPackageAsync(ProductType productType, bool forceUpdate = false);
        Task FetchColorAssetPackagesAsync(ProductType productType, bool forceRefresh = false);
        /// <summary>
        /// The two FetchColorAssetPackageAsync overloads identify the colour either by
        /// MaterialInformation or by a colour id string.
        /// </summary>
        Task FetchColorAssetPackageAsync(ProductType productType, MaterialInformation materialInfo);
        Task FetchColorAssetPackageAsync(ProductType productType, string colorId);
        /// <summary>
        /// shapeConfiguration defaults to null, so callers may pass only the product.
        /// </summary>
        Task FetchProductShapeAssetAsync(ProductInfo productInfo, ShapeConfiguration shapeConfiguration = null);        
        Dictionary<string, string> GetColorMappings(ProductType productType);
        /// <summary>
        /// Answers synchronously, while the two members after it are async and may fetch. Only
        /// GetAndFetchColorAsync and GetColorFromAssetPackageMetadata declare a nullable
        /// ColorMetadata, so their callers must handle null.
        /// </summary>
        ColorMetadata GetColorUsingCloudColorMappings(ProductType productType, MaterialInformation materialInfo);
        Task<ColorMetadata> GetColorAndFetchAssetsAsync(ProductType productType, MaterialInformation materialInfo);
        Task<ColorMetadata?> GetAndFetchColorAsync(ProductType productType, MaterialInformation materialInfo);
        /// <summary>
        /// colorNumber is a nullable int, so callers can pass null.
        /// </summary>
        ColorMetadata? GetColorFromAssetPackageMetadata(ProductType productType, int? colorNumber);
        /// <summary>
        /// standType and tvSize default to null, so picker data can be requested for a product
        /// alone.
        /// </summary>
        Task<List<ColorPickerData>> GetColorPickerDataAsync(ProductInfo productInfo, StandType? standType = null, int? tvSize = null);
        List<MultipartColorPickerData> GetMultipartColorPickerData(ProductType productType);
        List<ColorMetadata> GetListOfColorMetadata(ProductInfo productInfo);
        void SetImageUpdated();
    }
}
