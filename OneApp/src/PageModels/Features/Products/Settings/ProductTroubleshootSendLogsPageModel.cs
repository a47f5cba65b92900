/*
 * Backs the send-logs page, which uploads product logs through the primary footer button and
 * shares app logs through the secondary one. OnViewInitializedAsync resolves the product. For a
 * missing product or the DH14, TelveroEleven or DE16 types, it removes the product-log button and
 * clears the meta text, leaving only app logs. A product upload first sends the resolved product's
 * logs and then, for Mozart-capable products, those of any linked secondaries, choosing the
 * success message from that second outcome. App logs follow whichever sharing option the provider
 * returns: an upload or mail attachments.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.Settings;

public class ProductTroubleshootSendLogsPageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Key to pass as JabberId to the <see cref="ProductTroubleshootSendLogsPageModel"/>.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductTroubleshootSendLogsPageModel));

    private readonly IProductList _productResolver;
    private readonly IFeedbackManager _feedbackManager;
    private readonly IMailComposerService _mailComposerService;
    private readonly IAppServices _appServices;
    private readonly IAppLogsProvider _appLogsProvider;
    private IProduct? _product;
    /// <summary>
    /// Starts as the extra explanatory text and is cleared when product logs are unavailable.
    /// </summary>
    private string _metaText;

    public ProductTroubleshootSendLogsPageModel(IProductList productResolver, IFeedbackManager feedbackManager, IMailComposerService mailComposerService, IAppServices appServices, IAppLogsProvider appLogsProvider)
    {
        PageTitle = FeatureResources.TroubleshootButtonSendLogs;
        _productResolver = productResolver;
        _feedbackManager = feedbackManager;
        _mailComposerService = mailComposerService;
        _appServices = appServices;
        _appLogsProvider = appLogsProvider;
        FooterViewModel.UsePrimaryButton(FeatureResources.TroubleshootButtonSendProductLogs, new RelayCommand(SendProductLogsButtonActionAsync));
        FooterViewModel.UseSecondaryButton(FeatureResources.TroubleshootButtonSendAppLogs, new RelayCommand(SendAppLogsButtonActionAsync));
        FooterViewModel.IsStatic = true;
        _metaText = FeatureResources.TroubleshootSendLogsExtra;
    }

    /// <summary>
    /// Gets the BodyText.
    /// </summary>
    public string BodyText => FeatureResources.TroubleshootSendLogsBody;

    /// <summary>
    /// Gets the MetaText.
    /// </summary>
    public string MetaText
    {
        get => _metaText;
        private set => Set(ref _metaText, value);
    }

    /// <summary>
    /// MAUI Title text needs to be a Bigger Size.
    /// </summary>
    public override bool UseBigTitle => true;

    /// <inheritdoc/>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = _productResolver.ResolveByJabberId(parameters[JabberIdKey]);

#pragma warning disable DH14
        Unfinished.DH14.TODO("https://issues.example/browse/APP-3250");
        // The first test already covers a null product, so the ?. operators in the later tests
        // only guard a null ProductType.
        if (_product is null ||
            _product?.ProductType?.Equals(ProductTypeFactory.AllProducts.DH14) == true ||
            _product?.ProductType?.Equals(ProductTypeFactory.AllProducts.TelveroEleven) == true ||
            _product?.ProductType?.Equals(ProductTypeFactory.AllProducts.DE16) == true)
        {
#pragma warning restore DH14
            // Removing the primary button leaves app logs as the only action, and the meta text
            // goes with it.
            FooterViewModel.RemovePrimaryButton();
            MetaText = string.Empty;
        }

        return base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// A warning-level notification is shown up front while the upload runs. Secondaries are
    /// attempted only after the primary upload succeeds; a failed primary upload stays on the page
    /// with an error.
    /// </summary>
    private async void SendProductLogsButtonActionAsync()
    {
        _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.TroubleshootNotificationMessageSendingLogs, NotificationType.Warning));

        if (!await _feedbackManager.UploadLogsForSelectedProductAsync(_product?.ProductInfo))
        {
            _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.TroubleshootNotificationMessageSendLogsFailed, NotificationType.Error, CooldownDuration.Long));
        }
        else
        {
            var secondaryPassed = await SendLogsForSecondariesAsync();
            _appServices.Navigation.GoBack();

            // The "with secondaries" text is used only when SendLogsForSecondariesAsync returned
            // true; a product without secondaries gets the plain success text.
            var text = secondaryPassed ? FeatureResources.TroubleshootNotificationMessageSendLogsSuccesWithSecondaries : FeatureResources.TroubleshootNotificationMessageSendLogsSucces;
            _appServices.Notification.ShowNotification(new NotificationMessage(text, NotificationType.Success, CooldownDuration.Long));
        }
    }

    /// <summary>
    /// Returns true only for a Mozart-capable product whose link association lists secondaries and
    /// whose resolved uploads all succeed. Serial numbers that resolve to no product are dropped
    /// rather than counted as failures. With secondaries A and B, where only B resolves and
    /// uploads, the result is true; if none resolve, All over an empty array also yields true.
    /// </summary>
    private async Task<bool> SendLogsForSecondariesAsync()
    {
        if (_product?.ProductType.Capabilities.TypeCapabilities.SupportsMozart == true)
        {
            var results = await _product.SpeakerLink.GetSpeakerLinkAssociationAsync();
            if (results.Secondaries?.Any() == true)
            {
                var productTasks = results.Secondaries.Select(s => _productResolver.ResolveBySerialNumber(s))
                                                      .Where(p => p is not null)
                                                      .Select(p => _feedbackManager.UploadLogsForSelectedProductAsync(p.ProductInfo));
                // Task.WhenAll runs the uploads concurrently and returns their results in input
                // order; any single false makes the whole result false.
                var sucessList = await Task.WhenAll(productTasks);

                return sucessList.All(r => r);
            }
        }

        return false;
    }

    private async void SendAppLogsButtonActionAsync()
    {
        var option = await _appLogsProvider.GetSharingOptionsAsync();

        // Only these two option strings trigger an action; any other value from the provider
        // leaves the button with no effect.
        switch (option)
        {
            case "UploadAppLogsToPHC":
                // Not awaited, since it is async void; it reports its own outcome through
                // notifications.
                UploadToPHCAsync();
                break;

            case "ShareBySystemSheet":
                ShowShareOptions();
                break;
        }
    }

    private async void UploadToPHCAsync()
    {
        _logger.Debug(() => "send to phc");

        if (await _appLogsProvider.UploadAppLogsToPHCAsync() == false)
        {
            _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.AboutUploadLogsToPHCError, NotificationType.Error, CooldownDuration.Long));
        }
        else
        {
            _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.AboutUploadLogsToPHCSuccess, NotificationType.Success, CooldownDuration.Long));
        }
    }

    /// <summary>
    /// A null log result is reported with the same error text as a failed upload; otherwise the
    /// logs go to the mail composer as attachments.
    /// </summary>
    private async void ShowShareOptions()
    {
        var results = await _appLogsProvider.GetAppLogsAsync();
        if (results == null)
        {
            _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.AboutUploadLogsToPHCError, NotificationType.Error, CooldownDuration.Long));
        }
        else
        {
            _mailComposerService.SendAttachments(results);
        }
    }
}
