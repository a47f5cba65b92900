/*
 * Lists the colour variants stored for one product's asset package and leads to each colour's
 * assets. On view initialization the product type name from the navigation parameters is resolved
 * to a ProductType. GetColorsAsync then fetches the generic and colour asset packages, reads the
 * package metadata and adds one row per ColorMapping key. Tapping a row passes that key as the
 * colour id to the product assets page. The delete action in the navigation bar removes the stored
 * package and rebuilds the list through the same GetColorsAsync path.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Models.Common.Menus;
using OneApp.Controls.ViewModels.EmptyStates;
using OneApp.Controls.Common;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.FontImage;
using System;
using OneApp.Core.Models.Content.Color;
using System.Linq;
using OneApp.Core.Models.Enums;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;

public class ProductAssetColorListViewModel : ListArchetypeViewModel
{
    #region public variables

    /// <summary>
    /// Navigation parameter key whose value must be a ProductType.TypeName; the indexer throws if
    /// it is absent.
    /// </summary>
    public const string ProductTypeNameKey = "ProductTypeNameKey";

    #endregion public variables
    #region Private variables

    private readonly INavigationService _navigationService;
    private readonly IAssetDataStorage _assetDataStorage;
    private readonly IAssetManager _assetManager;

    /// <summary>
    /// Null when no known product has the given type name, in which case the list stays empty and
    /// deletion does nothing.
    /// </summary>
    private ProductType _productType;

    #endregion Private variables

    #region Constructor

    public ProductAssetColorListViewModel(INavigationService navigationService, IAssetDataStorage assetDataStorage, IAssetManager assetManager)
    {
        PageTitle = "Product Colors";

        _navigationService = navigationService;
        _assetDataStorage = assetDataStorage;
        _assetManager = assetManager;

        RightNavigationItems = new List<NavigationItem>
        {
            new NavigationItem(ImageType.Delete, new RelayCommand(OnDeleteAssets))
        };
    }

    #endregion Constructor

    #region Base methods

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The first product whose TypeName matches wins; with no match FirstOrDefault yields null.
        var productTypeName = parameters[ProductTypeNameKey];

        _productType = ProductTypeFactory.AllProducts.ToList().Where(x => x.TypeName == productTypeName)
                                .FirstOrDefault();

        // Rows are built before the base initialization runs.
        await GetColorsAsync();

        await base.OnViewInitializedAsync(parameters);
    }
    #endregion Base methods

    #region private method

    private async Task GetColorsAsync()
    {
        if (_productType != null)
        {
            // The package name is resolved before the fetches and is used afterwards as the
            // metadata lookup key.
            var assetsName = _assetDataStorage.GetAssetPackageName(_productType);
            await _assetManager.FetchGenericAssetPackageAsync(_productType, true);
            await _assetManager.FetchColorAssetPackagesAsync(_productType, true);
            var metadata = _assetDataStorage.GetAssetPackageMetadata(assetsName);

            // Without metadata no rows are added and the page shows an empty list.
            if(metadata != null)
            {
                foreach (var colorMapping in metadata.ColorMapping)
                {
                    // The colour key serves both as the row title and as the command parameter, so
                    // the tapped row hands its own key to NavigateToAssets.
                    ActionList.Add(new CommandActionCellViewModel(colorMapping.Key, new RelayCommand<string>(NavigateToAssets), commandParameter: colorMapping.Key));
                }
            }
        }
    }
    private void NavigateToAssets(string colorId)
    {
        // Passes a null type name if no product was resolved.
        _navigationService.Developer.NavigateToProductAssets(_productType?.TypeName, colorId);
    }

    private async void OnDeleteAssets()
    {
        if (_productType != null)
        {
            // The list is cleared before refetching because GetColorsAsync only appends rows and
            // would otherwise duplicate them.
            _assetDataStorage.DeleteAssetPackage(_productType);
            ActionList.Clear();
            await GetColorsAsync();
        }
    }

    #endregion private method

}
