/*
 * Builds a standby sheet whose rows each put one product, a multiroom group or all products into
 * standby, then close the sheet. The constructor resolves the product manager and app managers
 * through ServiceHelper and adds rows in a fixed order: the converter product if present,
 * reachable products, multiroom products, and a final all-products row. The product lists come
 * from ProductStandbyHelper, and each row hands its standby task to BackgroundTask.RunNonBlocking
 * before closing.
 */
using OneApp.Application.Factories;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Helpers.Warranty;
using OneApp.Strings;
using System.Collections.Generic;
using OneApp.Utilities.Threading;
using System.Linq;
using Microsoft.Maui.Controls;

namespace OneApp.ViewModels.ProductSelect;

public class ProductStandbySheetViewModel : ListSheetModel
{
    private readonly IProductManager _productManager;
    private readonly IAppManagers _appManagers;

    /// <summary>
    /// Starts with an empty item list, which is filled before the constructor returns.
    /// </summary>
    public ProductStandbySheetViewModel() : base(FeatureResources.Standby, string.Empty, new List<ActionCellBaseViewModel>(), null)
    {
        _productManager = ServiceHelper.GetService<IProductManager>();
        _appManagers = ServiceHelper.GetService<IAppManagers>();
        CreateProductStandbyCommandCellViewModels();
    }

    private void CreateProductStandbyCommandCellViewModels()
    {
        CreateNlMlConverterStandbyCommandCellViewModel();
        CreateReachableProductStandbyCommandCellViewModels();
        CreateMultiroomStandbyCommandCellViewModels();
        CreateStandbyAllCommandCellViewModel();
    }

    private void CreateNlMlConverterStandbyCommandCellViewModel()
    {
        // Only the first product whose ProductType equals the converter type gets a row.
        var nlMlConverter = _appManagers.ProductList.Products.FirstOrDefault(x => x.ProductType.Equals(ProductTypeFactory.AllProducts.DranoLorConverter));
        if (nlMlConverter is not null)
        {
            CreateCommandCellViewModelFromProduct(nlMlConverter);
        }
    }

    private void CreateReachableProductStandbyCommandCellViewModels()
    {
        var reachableProducts = ProductStandbyHelper.GetReachableProducts();

        if (reachableProducts.Any())
        {
            foreach (var product in reachableProducts)
            {
                CreateCommandCellViewModelFromProduct(product);
            }
        }
    }

    private void CreateMultiroomStandbyCommandCellViewModels()
    {
        var multiRoomProducts = ProductStandbyHelper.GetMultiRoomProducts();

        if (multiRoomProducts.Any())
        {
            foreach (var product in multiRoomProducts)
            {
                CreateCommandCellViewModelFromProduct(product, true);
            }
        }
    }

    private void CreateStandbyAllCommandCellViewModel()
    {
        var cellViewModel = new CommandActionCellViewModel(
            FeatureResources.HomeStandbyIpadOptionAll,
            new Command(() =>
            {
                // This row asks the product manager to put every product into standby, instead of
                // going through the product rows.
                BackgroundTask.RunNonBlocking(_productManager.StandbyAllProductsAsync());
                CloseSheet();
            }),
            isEnabled: true);
        Items.Add(cellViewModel);
    }

    /// <summary>
    /// Each row shows the product's square image. A multiroom row puts the whole group into
    /// standby, and a plain row only the product itself.
    /// </summary>
    private void CreateCommandCellViewModelFromProduct(IProduct product, bool isMultiroom = false)
    {
        var friendlyName = CreateFriendlyName(product, isMultiroom);
        var sheetItemCommand = new Command(() =>
        {
            if (isMultiroom)
            {
                StandbyMultiroom(product);
            }
            else
            {
                StandbyProduct(product);
            }

            CloseSheet();
        });

        Items.Add(new CommandActionCellViewModel(friendlyName, sheetItemCommand, isEnabled: true)
        {
            ProductImageType = ProductImageType.ProductImageSquare,
            ProductInfo = product.ProductInfo
        });
    }

    /// <summary>
    /// Followers are sent to standby before the leader product.
    /// </summary>
    private void StandbyMultiroom(IProduct product)
    {
        foreach (var followerProduct in product.Multiroom.Followers)
        {
            StandbyProduct(followerProduct);
        }

        StandbyProduct(product);
    }

    private void StandbyProduct(IProduct product)
    {
        BackgroundTask.RunNonBlocking(product.Power.EnterStandbyAsync());
    }

    private string CreateFriendlyName(IProduct product, bool isMultiroom)
    {
        if (!isMultiroom)
        {
            return product.FriendlyName;
        }

        // Multiroom rows append the follower count; for example, "Kitchen" with two followers
        // reads "Kitchen + 2".
        return product.FriendlyName + " + " + product.Multiroom.Followers.Count;
    }
}
