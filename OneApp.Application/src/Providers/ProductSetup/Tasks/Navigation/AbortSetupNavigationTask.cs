/*
 * Leaves setup after it has been aborted and picks where the user lands. Background connect is
 * resumed and task loading is cleared first. The destination then depends on whether setup was
 * exited while searching, on how setup was started, and on whether any products are already known.
 * The finally block sets IsSetupFinished even when navigation throws.
 */
using System.Linq;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation;

public class AbortSetupNavigationTask : SetupTask<bool>
{
    private readonly INavigationService _navigationService;
    private readonly IConnectOnLaunchManager _connectOnLaunchManager;
    private readonly IProductList _productList;

    public AbortSetupNavigationTask(INavigationService navigationService, IAppLoader appLoader, IConnectOnLaunchManager connectOnLaunchManager,
        IProductList productList)
        : base(appLoader)
    {
        _navigationService = navigationService;
        _connectOnLaunchManager = connectOnLaunchManager;
        _productList = productList;
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        try
        {
            _connectOnLaunchManager.PauseConnectInTheBackground = false;
            IsTaskLoading = false;

            // With no parameters there is no start type to consult, so the user returns to the
            // product setup selector.
            if (parameters == null)
            {
                _navigationService.NavigateBackToProductSetupSelector();
            }

            // When setup was exited during the product search, the main tab opens with no history
            // if at least one product is known; otherwise the new-product selector opens.
            if (parameters is not null && parameters.SetupExitedWhileSearchingForProduct)
            {
                if (_productList.Products.Any())
                {
                    _navigationService.NavigateToMainTabNoHistory();
                }
                else
                {
                    _navigationService.NavigateToNewProductSetupSelector();
                }
            }
            else if (parameters is not null)
            {
                // Start types not listed below cause no navigation, but setup is still marked
                // finished by the finally block.
                switch (parameters.StartType)
                {
                    case SetupStartType.ProductAddition:
                        _navigationService.NavigateBackToProductSetupSelector();
                        break;

                    case SetupStartType.Activation:
                    case SetupStartType.FromConnectActivation:
                    case SetupStartType.FromConnectActivationSettings:
                        // If the navigation stack depth was recorded at start, the stack is popped
                        // back to that level; otherwise the main tab view opens.
                        if (parameters?.NavigationStackLevelOnStart is int level)
                        {
                            _navigationService.NavigateBackToLevel(level);
                        }
                        else
                        {
                            _navigationService.NavigateToMainTabView();
                        }

                        break;
                    case SetupStartType.ConnectOnLaunch:
                    case SetupStartType.OTA:
                    case SetupStartType.V2Migration:
                        _navigationService.NavigateToMainTabNoHistory();
                        break;
                }
            }
        }
        finally
        {
            executionContext.IsSetupFinished = true;
        }
    }
}
