/*
 * Shows the product control page for one product named by the navigation parameters, with the back
 * button and mini player turned off. The constructor hands every dependency to
 * ProductControlPageModel and keeps only the app managers for itself. On view initialization it
 * reads the jabber id, marks the page as forced, resolves the product from the product list and
 * sets it. All of this runs before the base initialization is awaited.
 */
using OneApp.Application.Providers.ProductSetup;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;

namespace OneApp.PageModels.ProductControl;

public class ForcedProductControlPageViewModel : ProductControlPageModel
{
    /// <summary>
    /// Used only to look up the product by jabber id in OnViewInitializedAsync.
    /// </summary>
    private readonly IAppManagers _appManagers;

    public ForcedProductControlPageViewModel(IAppManagers appManagers,
        IAppServices appServices,
        IFeedbackManager feedbackManager,
        IRepository repository,
        IIntroductionSheetManager introductionSheetManager,
        ICaseManager caseManager,
        Lazy<ISheetManager> sheetManager,
        IPermissionManager permissionManager,
        INetworkPlatformAdapter networkPlatformAdapter,
        IDialogManager dialogManager,
        IDialogService dialogService,
        ISnackbarManager snackbarManager,
        IProductDiscoveryManager productDiscoveryManager,
        INewProductInHomeManager newProductInHomeManager,
        IConnectOnLaunchManager connectOnLaunchManager,
        ITinyMessengerHub tinyMessengerHub,
        Lazy<IProductSetupInitializer> productSetupInitializer,
        IStartFlowManager startFlowManager,
        IDeviceInfoProvider deviceInfoProvider,
        IABToggleManager toggleManager,
        ISyrotecDialogManager syrotecDialogManager) :
        base(appManagers, appServices, feedbackManager, repository, introductionSheetManager,
            caseManager, permissionManager, networkPlatformAdapter, dialogManager, dialogService,
            sheetManager, snackbarManager, productDiscoveryManager, newProductInHomeManager, connectOnLaunchManager,
            tinyMessengerHub, productSetupInitializer, startFlowManager, deviceInfoProvider, toggleManager, syrotecDialogManager)
    {
        _appManagers = appManagers;
    }

    /// <summary>
    /// The page offers no back button.
    /// </summary>
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.None;

    /// <summary>
    /// The mini player is hidden on this page.
    /// </summary>
    public override bool HasMiniPlayer => false;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The indexer needs the key to be present in the parameters; the null check below only
        // covers a key that is present with a null value.
        var jabberId = parameters[JabberIDParameterKey];
        if (jabberId != null)
        {
            // The page is marked forced as soon as an id is given, even if no product is found for
            // it.
            IsForcedProduct = true;
            var product = _appManagers.ProductList.ResolveByJabberId(jabberId);
            if (product != null)
            {
                // The product is set only when the lookup returns one; otherwise the base model
                // keeps whatever product it already had.
                SetProduct(product);
            }
        }

        // Base initialization runs last, after the product has been applied.
        return base.OnViewInitializedAsync(parameters);
    }
}
