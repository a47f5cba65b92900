/*
 * Shows which product image types exist for one product in one colour. On view initialization it
 * reads the product type name and colour id from the navigation parameters and resolves the
 * ProductType by name. It then tests every ProductImageType value against ProductImageProvider,
 * keeps those reported as present, and fetches the product's colour asset packages. The view reads
 * the result through ProductImageTypes, ProductType and ColorId.
 */
using OneApp.Controls.Providers;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes.Base;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using System.Linq;
using OneApp.Application.Factories;
using OneApp.Core.Models.GenericAsset;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;

public class ProductAssetsViewModel : ContentArchetypeViewModel
{
    #region public variables

    /// <summary>
    /// Both keys must be present in the navigation parameters, because the indexer throws on a
    /// missing key.
    /// </summary>
    public const string ProductTypeKey = "ProductTypeKey";
    public const string AssetColorIdKey = "AssetColorIdKey";

    #endregion public variables

    #region Private variables


    private readonly IAssetManager _assetManager;

    private ProductType _productType;
    private string _colorId = string.Empty;
    /// <summary>
    /// Replaced as a whole on initialization rather than filled in place, so it holds the previous
    /// list until the scan finishes.
    /// </summary>
    private List<ProductImageType> _productImageTypes = new List<ProductImageType>();

    #endregion Private variables

    #region Constructor

    public ProductAssetsViewModel(IAssetManager assetManager)
    {
        PageTitle = "Product assets";

        _assetManager = assetManager;
    }

    #endregion Constructor

    #region Base methods

    public List<ProductImageType> ProductImageTypes => _productImageTypes;
    public ProductType ProductType => _productType;
    public string ColorId => _colorId;
    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var productTypeName = parameters[ProductTypeKey];

        // The first product with a matching TypeName is used; with no match this is null.
        _productType = ProductTypeFactory.AllProducts.ToList().Where(x => x.TypeName == productTypeName)
                                .FirstOrDefault();

        _colorId = parameters[AssetColorIdKey];

        // Every enum value is tested, so a newly added ProductImageType is picked up without
        // changes here.
        var allProductImageType =  Enum.GetValues(typeof(ProductImageType))
            .Cast<ProductImageType>()
            .ToList();

        var productImages = new List<ProductImageType>();

        foreach (var productImageType in allProductImageType)
        {
            // For example, if only two image types exist for colour "X", ProductImageTypes ends
            // with just those two, in enum order.
            if(ProductImageProvider.ProductImageExist(_productType, productImageType, ColorId))
            {
                productImages.Add(productImageType);
            }
        }
        _productImageTypes = productImages;

        await _assetManager.FetchColorAssetPackagesAsync(_productType, false);
        await base.OnViewInitializedAsync(parameters);
    }

    #endregion Base methods
}
