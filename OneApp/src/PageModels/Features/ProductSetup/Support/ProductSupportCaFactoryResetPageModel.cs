/*
 * Shows a support guide page that offers a factory reset of the selected product. Initialization
 * runs the base first, then replaces its body text and loads the product image. It then installs
 * the reset button, resolves the live product and builds the explanation text. Pressing the button
 * asks for confirmation first. It then runs the reset inside a loading scope. On failure it shows
 * an error and stays on the page. On success it goes back two pages and shows a success
 * notification. With no resolved product, the button does nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.Providers;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Strings;

namespace OneApp.PageModels.Features.ProductSetup.Support;

public class ProductSupportCaFactoryResetPageModel : ProductSupportContentPageModel
{
    private Lazy<IProductList> _productList;
    private Lazy<INotificationManager> _notificationManager;
    private Lazy<INavigationService> _navigationService;
    private Lazy<IDialogService> _dialogService;
    private IProduct _product;
    /// <summary>
    /// Starts as the unformatted resource string. Initialization always replaces it with a version
    /// formatted with the product name.
    /// </summary>
    private string _startFactoryResetExplanationText = FeatureResources.ProductGuideStartFactoryResetExplanationText;

    public ProductSupportCaFactoryResetPageModel(
        Lazy<IBrowserService> browserService,
        Lazy<IProductList> productList,
        Lazy<INotificationManager> notificationManager,
        Lazy<INavigationService> navigationService,
        Lazy<IDialogService> dialogService)
        : base(browserService)
    {
        _productList = productList;
        _notificationManager = notificationManager;
        _navigationService = navigationService;
        _dialogService = dialogService;

        FactoryResetCommand = new RelayCommand(FactoryReset);
        // The primary button is not added here. It is added during initialization, after the guide
        // is loaded.
        FooterViewModel.UseContainer = true;
    }

    public RelayCommand FactoryResetCommand { get; }

    public string StartFactoryResetExplanationText
    {
        get => _startFactoryResetExplanationText;
        set => Set(ref _startFactoryResetExplanationText, value);
    }

    public string ButtonText => FeatureResources.TroubleshootButtonFactoryReset;

    private IProductList ProductList => _productList.Value;
    private INotificationManager NotificationManager => _notificationManager.Value;
    private INavigationService NavigationService => _navigationService.Value;
    private IDialogService DialogService => _dialogService.Value;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Must run first, because it sets ProductGuide and ProductInfo, which are used below.
        await base.OnViewInitializedAsync(parameters);

        // Overwrites the BodyText the base produced. This version uses a single format argument
        // and keeps the guide header, because no header removal is done here.
        BodyText = ProductGuide.ContentBody.SafeFormat(ProductType.DisplayName).ReplaceBreakKeywordsWithNewLines();

        // May set ImageData to null when no image exists for this product and asset type.
        ImageData = ProductImageProvider.GetProductImageOrNull(ProductInfo, AssetImageType);
        FooterViewModel.UsePrimaryButton(FeatureResources.TroubleshootButtonFactoryReset, FactoryResetCommand);

        // Reuses the ProductInfo the base already deserialized instead of reading the parameter
        // again.
        _product = ProductList.ResolveByJabberId(ProductInfo?.JabberId);

        // HACK: use external property to see if it is set or not.
        if (!string.IsNullOrEmpty(ProductGuide.NoteBody))
        {
            // The formatted guide note and the formatted standard explanation are joined with no
            // separator. A null _product passes a null display name to SafeFormat.
            StartFactoryResetExplanationText = ProductGuide.NoteBody.SafeFormat(_product?.ProductType.DisplayName).ReplaceBreakKeywordsWithNewLines() + FeatureResources.ProductGuideStartFactoryResetExplanationText
                .SafeFormat(_product?.ProductType.DisplayName);
        }
        else
        {
            StartFactoryResetExplanationText = FeatureResources.ProductGuideStartFactoryResetExplanationText
                .SafeFormat(_product?.ProductType.DisplayName);
        }
    }

    private async void FactoryReset()
    {
        if (_product is not null)
        {
            // Returns true only when the user picks the reset option. Cancelling leaves everything
            // unchanged.
            var popResult = await DialogService.ShowPromptAsync(FeatureResources.TroubleshootDialogBodyReset.ReplaceBreakKeywordsWithNewLines(), FeatureResources.TroubleshootButtonFactoryReset, FeatureResources.TroubleshootDialogReset, FeatureResources.TroubleshootDialogCancel);
            if (popResult)
            {
                // The using block disposes the loading scope on both exit paths, including the
                // early return on failure.
                using (PageLoader.CreateLoadingScope())
                {
                    if (!await _product.TroubleShooting.EnterFactoryResetAsync())
                    {
                        NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.TroubleshootNotificationMessageResetFailed, NotificationType.Error));
                        // On failure the user stays on this page with the error shown.
                        return;
                    }

                    // Goes back two pages only after the reset request has succeeded.
                    NavigationService.GoBack(2);
                    NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.TroubleshootNotificationMessageResetSucces, NotificationType.Success));
                }
            }
        }
    }
}
