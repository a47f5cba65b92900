/*
 * Backs a product troubleshooting page that offers a reboot action and two cells leading to the
 * factory-reset and send-logs pages. The constructor builds the commands and cells before any
 * product is known. OnViewInitializedAsync then resolves the product from the JabberIdKey
 * parameter and uses it to fill the texts, decide whether send-logs is shown and whether reset is
 * enabled, and refresh the reboot command's enabled state. Every button handler reads the stored
 * _product, so each relies on initialization having run first.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.Settings;

/// <summary>
/// Troubleshooting page.
/// </summary>
internal class ProductTroubleshootPageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Key to pass as JabberId to the <see cref="ProductTroubleshootPageModel"/>.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductTroubleshootPageModel));

    private readonly IProductList _productResolver;
    private readonly IDialogService _dialogService;
    private readonly IAppServices _appServices;
    /// <summary>
    /// Null until OnViewInitializedAsync resolves it, and still null afterwards if the JabberId
    /// matches no product; every handler and the reboot CanExecute read it from here.
    /// </summary>
    private IProduct? _product;
    private CommandActionCellViewModel _resetCellVM;
    private CommandActionCellViewModel _sendLogsCellVM;
    private bool _supportsSendLogs;
    private string _bodyText;
    private string _resetHeader;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProductTroubleshootPageModel"/> class.
    /// </summary>
    /// <param name="dialogService">Used to open UI modals.</param>
    /// <param name="productResolver">Used to resolve products.</param>
    /// <param name="appServices">Used to access app services.</param>
    public ProductTroubleshootPageModel(IDialogService dialogService, IProductList productResolver, IAppServices appServices)
    {
        PageTitle = FeatureResources.TroubleshootTitle;
        _dialogService = dialogService;
        _productResolver = productResolver;
        _appServices = appServices;

        // The reboot command's CanExecute reads the product's connection state. Because no product
        // exists at construction, it reports false until NotifyCanExecuteChanged is called after
        // the product is resolved.
        RestartButtonCommand = new RelayCommand(RebootButtonAction, IsProductConnected);
        // The reset and send-logs rows use the same cell layout and differ only in label and
        // action. Each action navigates to a separate page rather than acting on the product here.
        _resetCellVM = new CommandActionCellViewModel(FeatureResources.DiagnosticsResetFactorySettings, new RelayCommand(ResetButtonAction), ImageType.AngleDown, null, null, null, false, null, null, null, true);
        _sendLogsCellVM = new CommandActionCellViewModel(FeatureResources.TroubleshootButtonSendLogs, new RelayCommand(SendLogsButtonAction), ImageType.AngleDown, null, null, null, false, null, null, null, true);
    }

    /// <summary>
    /// Gets the body text.
    /// </summary>
    public string BodyText
    {
        get => _bodyText;
        set => Set(ref _bodyText, value);
    }

    /// <summary>
    /// Gets the description text.
    /// </summary>
    public string DescriptionText => FeatureResources.TroubleshootDescription;

    public string ResetHeader
    {
        get => _resetHeader;
        set => Set(ref _resetHeader, value);
    }

    public string SupportHeader => FeatureResources.GeneralSupport;

    /// <summary>
    /// Gets the reboot button text.
    /// </summary>
    public string RestartButtonText => FeatureResources.TroubleshootButtonReboot;

    /// <summary>
    /// Gets the command to execute when the reboot button is pressed.
    /// </summary>
    public RelayCommand RestartButtonCommand { get; }

    public CommandActionCellViewModel ResetCellVM => _resetCellVM;

    public CommandActionCellViewModel SendLogsCellVM => _sendLogsCellVM;

    public bool SupportsSendLogs
    {
        get => _supportsSendLogs;
        set
        {
            // The flag is mirrored onto the send-logs cell's IsVisible, so the row is hidden
            // whenever the product qualifies for no log sending.
            Set(ref _supportsSendLogs, value);
            SendLogsCellVM.IsVisible = value;
        }
    }

    /// <inheritdoc/>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Indexing the dictionary throws KeyNotFoundException if the navigation parameters lack
        // JabberIdKey; an unknown JabberId instead leaves _product null.
        _product = _productResolver.ResolveByJabberId(parameters[JabberIdKey]);
        BodyText = FeatureResources.TroubleshootBody.SafeFormat(_product?.FriendlyName);

#pragma warning disable DH14
        Unfinished.DH14.TODO("https://issues.example/browse/APP-3250");
        // Send logs is offered when the capabilities report Bnr or Mozart support, or when the
        // type is DH14, TelveroEleven or DE16. A null product or type makes every test false,
        // which hides the row.
        SupportsSendLogs = _product?.ProductType?.Capabilities.BnrCapabilities.SupportsBnr == true ||
                           _product?.ProductType?.Capabilities.TypeCapabilities.SupportsMozart == true ||
                           _product?.ProductType?.Equals(ProductTypeFactory.AllProducts.DH14) == true ||
                           _product?.ProductType?.Equals(ProductTypeFactory.AllProducts.TelveroEleven) == true ||
                           _product?.ProductType?.Equals(ProductTypeFactory.AllProducts.DE16) == true;
#pragma warning restore DH14

        ResetHeader = FeatureResources.DiagnosticsResetProduct.SafeFormat(_product?.FriendlyName);

        // The leading ! negates the nullable Equals result, and !null stays null, so the block
        // runs only when product and type exist and the type is not DE16. A DE16 reset cell keeps
        // its constructor state, which matches ResetButtonAction opening a support guide for DE16.
        if (!_product?.ProductType?.Equals(ProductTypeFactory.AllProducts.DE16) == true)
        {
            ResetCellVM.IsEnabled = _product.IsConnected;
        }

        // Makes the reboot button re-query IsProductConnected now that _product is set.
        RestartButtonCommand.NotifyCanExecuteChanged();

        return base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// A missing product counts as disconnected, so the reboot button stays disabled.
    /// </summary>
    private bool IsProductConnected() => _product?.IsConnected ?? false;

    /// <summary>
    /// Without a JabberId neither reset destination can be opened, so an error notification is
    /// shown instead. DE16 products go to the reset support image guide, and every other type goes
    /// to the reset page with its JabberId.
    /// </summary>
    private void ResetButtonAction()
    {
        if (_product?.ProductInfo?.JabberId is null)
        {
            _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.GeneralSomethingWentWrong, NotificationType.Error, CooldownDuration.Long));
            return;
        }

        if (_product.ProductType.Equals(ProductTypeFactory.AllProducts.DE16))
        {
            _appServices.Navigation.NavigateToProductSupportImage(_product.ProductInfo, ProductGuideType.Reset);
        }
        else
        {
            _appServices.Navigation.NavigateToTroubleshootReset(_product?.ProductInfo?.JabberId);
        }
    }

    private void SendLogsButtonAction()
        => _appServices.Navigation.NavigateToTroubleshootSendLogs(_product?.ProductInfo.JabberId);

    /// <summary>
    /// Declared async void so it fits RelayCommand's Action signature. The reboot runs only after
    /// the user confirms the prompt, and the loading scope stays open across the device call until
    /// the method exits.
    /// </summary>
    private async void RebootButtonAction()
    {
        if (await _dialogService.ShowPromptAsync(FeatureResources.TroubleshootDialogBodyReboot.ReplaceBreakKeywordsWithNewLines(), FeatureResources.TroubleshootButtonReboot, FeatureResources.TroubleshootDialogReboot, FeatureResources.TroubleshootDialogCancel))
        {
            using var scope = PageLoader.CreateLoadingScope();

            // A false result keeps the user on this page with an error; success navigates back
            // first and then shows the success notification.
            if (await _product!.Power.EnterRebootAsync() == false)
            {
                _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.TroubleshootNotificationMessageRebootFailed, NotificationType.Error, CooldownDuration.Long));
            }
            else
            {
                _appServices.Navigation.GoBack();
                _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.TroubleshootNotificationMessageRebootSucces, NotificationType.Success, CooldownDuration.Long));
            }
        }
    }
}
