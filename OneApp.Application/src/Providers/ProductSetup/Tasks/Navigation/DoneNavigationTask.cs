/*
 * Navigates away when setup completes and marks the setup finished. If the FinishedParameter asks
 * to add another product, the user goes to the product guide for the product type derived from
 * ProductInfo, or to the setup selector when that type has no guides. Otherwise the main tab opens
 * when products exist, or the new-product selector opens when the list is empty.
 */
using System.Linq;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductGuide;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Models.Support;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation;

public class DoneNavigationTask : SetupTask<bool>
{
    private readonly INavigationService _navigationService;
    private readonly IConnectOnLaunchManager _connectOnLaunchManager;
    private readonly IProductList _productList;

    public DoneNavigationTask(INavigationService navigationService, IAppLoader appLoader, IConnectOnLaunchManager connectOnLaunchManager, IProductList productList)
        : base(appLoader)
    {
        _navigationService = navigationService;
        _connectOnLaunchManager = connectOnLaunchManager;
        _productList = productList;
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // Background connect is resumed before any navigation happens.
        _connectOnLaunchManager.PauseConnectInTheBackground = false;

        IsTaskLoading = false;

        // A missing FinishedParameter counts as not adding another product.
        if (GetParameter<FinishedParameter>(executionContext)?.AddAnotherProduct ?? false)
        {
            var productGuides = ProductGuideMapper.GetProductGuides(ProductTypeFactory.GetByProductInfo(parameters.ProductInfo));

            // A null guide list is treated the same as an empty one.
            if (productGuides?.Any() ?? false)
            {
                _navigationService.NavigateToProductGuide(parameters.ProductInfo.JabberId, ProductGuidePrimaryActionType.AddAnotherProduct);
            }
            else
            {
                _navigationService.NavigateToProductSetupSelector();
            }
        }
        else if (_productList.Products.Any())
        {
            _navigationService.NavigateToMainTabNoHistory();
        }
        else
        {
            _navigationService.NavigateToNewProductSetupSelector();
        }

        // Set after navigation and not in a finally block, so an exception during navigation
        // leaves IsSetupFinished unset.
        executionContext.IsSetupFinished = true;
    }
}
