/*
 * Builds the first list of the product assets tool: one row per distinct asset package. Products
 * are grouped by their asset package name and only the first of each group is shown, so two
 * products sharing a package appear as one row labelled with the first product's FamilyName.
 * Tapping a row passes that product's TypeName on to the colour list page.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes;
using System.Linq;
using OneApp.Core.Models.Images;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;

public class ProductListForAssetsViewModel : ListArchetypeViewModel
{
    #region Private variables

    private readonly INavigationService _navigationService;

    #endregion Private variables

    #region Constructor

    public ProductListForAssetsViewModel(IProductList productList, INavigationService navigationService, IAssetDataStorage assetDataStorage)
    {
        PageTitle = "Product assets";

        // The list is built once in the constructor from the static product set; it is not
        // refreshed later.
        foreach (var productType in ProductTypeFactory.AllProducts.ToList().GroupBy(x => assetDataStorage.GetAssetPackageName(x)).Select(x=>x.FirstOrDefault()))
        {
            ActionList.Add(new CommandActionCellViewModel(productType.FamilyName, new RelayCommand<string>(OnProductClicked), commandParameter: productType.TypeName));
        }
      
        _navigationService = navigationService;
    }

    #endregion Constructor

    #region private methods

    private void OnProductClicked(string productTypeName)
    {
        _navigationService.Developer.NavigateToProductAssetColorList(productTypeName);
    }

    #endregion private methods
}
