/*
 * Backs the factory-reset confirmation page opened from the troubleshoot page. The constructor
 * wires a static footer primary button to ResetButtonAction. OnViewInitializedAsync then resolves
 * the product from JabberIdKey and formats the body and description with its friendly name.
 * Pressing the button asks the product to enter factory reset under a loading indicator, then
 * either reports failure and stays or navigates back and reports success.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.Settings;

public class ProductTroubleshootResetPageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Key to pass as JabberId to the <see cref="ProductTroubleshootResetPageModel"/>.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";

    private readonly IProductList _productResolver;
    private readonly INotificationManager _notificationManager;
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Assigned in OnViewInitializedAsync; ResetButtonAction checks it for null, so with no product
    /// a press only shows the loader briefly.
    /// </summary>
    private IProduct _product;
    private string _bodyText;
    private string _descriptionText;

    public ProductTroubleshootResetPageModel(IProductList productResolver, INotificationManager notificationManager, INavigationService navigationService)
    {
        PageTitle = FeatureResources.DiagnosticsResetFactorySettings;
        _productResolver = productResolver;
        _notificationManager = notificationManager;
        _navigationService = navigationService;
        FooterViewModel.UsePrimaryButton(FeatureResources.TroubleshootDialogReset, new RelayCommand(ResetButtonAction));
        FooterViewModel.IsStatic = true;
    }

    /// <summary>
    /// Gets the BodyText.
    /// </summary>
    public string BodyText
    {
        get => _bodyText;
        set => Set(ref _bodyText, value);
    }

    /// <summary>
    /// Gets the DescriptionText.
    /// </summary>
    public string DescriptionText
    {
        get => _descriptionText;
        set => Set(ref _descriptionText, value);
    }

    /// <inheritdoc/>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Throws KeyNotFoundException if the navigation parameters lack JabberIdKey.
        _product = _productResolver.ResolveByJabberId(parameters[JabberIdKey]);
        BodyText = FeatureResources.TroubleshootFactoryResetBody.SafeFormat(_product.FriendlyName);
        DescriptionText = FeatureResources.TroubleshootFactoryResetDescription.SafeFormat(_product.FriendlyName);

        return base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// Declared async void to fit RelayCommand's Action. The using block keeps the loading
    /// indicator up across the awaited reset call and disposes it when the block exits, whichever
    /// branch ran.
    /// </summary>
    private async void ResetButtonAction()
    {
        using (PageLoader.CreateLoadingScope())
        {
            if (_product is not null)
            {
                if (await _product.TroubleShooting.EnterFactoryResetAsync() == false)
                {
                    _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.TroubleshootNotificationMessageResetFailed, NotificationType.Error, CooldownDuration.Long));
                }
                else
                {
                    // Navigation back happens before the success notification is shown; the
                    // failure branch stays on this page.
                    _navigationService.GoBack();
                    _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.TroubleshootNotificationMessageResetSucces, NotificationType.Success, CooldownDuration.Long));
                }
            }
        }
    }
}
