/*
 * View model for the page that lists products a user can newly add; almost all of its behaviour
 * comes from the base selector view model, which gets every dependency passed through. It adds a
 * question-mark item to the right navigation items, which opens the app menu through the
 * navigation service. It also marks the back button as a close button instead of the default.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Cache;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Controls.Sheets;
using OneApp.Controls.ViewModels.ListItems.Group;
using OneApp.Controls.ViewModels.Search;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Setup;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Utilities.Filtering;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Features.Products.Selector;

public class AddProductSelectNewProductViewModel : AddProductSelectProductViewModel
{
    private readonly IAppServices _appServices;

    /// <summary>
    /// ViewModel used for showing a list of available products to add.
    /// </summary>
    public AddProductSelectNewProductViewModel(
        IBuildTypeManager buildTypeManager,
        IProductLocator productLocator,
        IProductSetupInitializer productSetupInitializer,
        IExternalAppService externalAppService,
        IReleaseInformationListCache releaseInformationCache,
        ISetupPrerequisitesVerifier setupPrerequisitesVerifier,
        IAppServices appServices,
        IAppManagers appManagers,
        IProductDiscoveryManager productDiscoveryManager,
        IPermissionManager permissionManager,
        ISheetManager sheetManager,
        IDialogManager dialogManager)
        : base(buildTypeManager, productLocator, productSetupInitializer, externalAppService, releaseInformationCache, setupPrerequisitesVerifier, appServices, appManagers, productDiscoveryManager, sheetManager, permissionManager, dialogManager)
    {
        // The null-conditional call means the help item is added only when the base class has
        // already created the RightNavigationItems list; otherwise the item is silently skipped.
        RightNavigationItems?.Add(
            new NavigationItem(
                FontImageEnum.QuestionMark,
                new RelayCommand(NavigateToMenu)
            )
        );

        // This is stored after the command is built, which is fine because the command reads
        // _appServices only when the item is tapped, not when it is created.
        _appServices = appServices;
    }

    /// <inheritdoc/>
    public override OneApp.Core.Models.Enums.BackButtonTypesEnum BackButtonType => Core.Models.Enums.BackButtonTypesEnum.Close;

    /// <summary>
    /// Runs when the question-mark navigation item is tapped and opens the app menu.
    /// </summary>
    private void NavigateToMenu()
    {
        _appServices.Navigation.NavigateToMenu();
    }
}
