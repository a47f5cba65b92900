/*
 * Shows the loading screen during product setup and copies progress messages from the app loader
 * into the loading description. On load it resolves the product type, colour and image, then
 * subscribes to the app loader's message event. It also marks the loading screen as shown in the
 * setup parameters. Unload undoes both of these. A navigation parameter decides whether the user
 * can close the page or whether the back button is hidden.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Controls.ViewModels;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers.AppContent;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Setup;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes.Specifics;
using OneApp.Logging;

namespace OneApp.PageModels.Features.ProductSetup.Common;

public class ProductSetupLoadingViewModel : LoadingArchetypePageViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductSetupLoadingViewModel));
    private IAppLoader _appLoader;
    /// <summary>
    /// Stays false unless the navigation parameters carry CancelableKey with a JSON true.
    /// </summary>
    private bool _cancelable;

    public const string CancelableKey = "CancelableKey";

    #region constructors

    public ProductSetupLoadingViewModel(IAppLoader appLoader)
    {
        _appLoader = appLoader;
    }

    #endregion

    #region properties

    /// <summary>
    /// A cancelable load shows a close button; otherwise there is no back button at all.
    /// </summary>
    public override BackButtonTypesEnum BackButtonType => _cancelable ? BackButtonTypesEnum.Close : BackButtonTypesEnum.Hidden;
    public override bool InterceptsAppLoaderMessages => true;
    #endregion

    #region protected methods

    protected override Task OnDerivedLoadAsync()
    {
        ProductInfo = SetupConductor.Parameters.ProductInfo;

        SetupProductSpecificFeatures();

        // The same handler is removed in OnDerivedUnloadAsync, so each load must be matched by an
        // unload or the handler stays attached to the loader.
        _appLoader.LoadingMessageBlockChanged += AppLoader_LoadingMessageBlockChanged;
        SetupConductor.Parameters.IsLoadingShown = true;
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _appLoader.LoadingMessageBlockChanged -= AppLoader_LoadingMessageBlockChanged;
        SetupConductor.Parameters.IsLoadingShown = false;
        return base.OnDerivedUnloadAsync();
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        if (parameters.TryGetValue(CancelableKey, out string strValue))
        {
            // The value must be JSON text such as "true" or "false".
            _cancelable = JsonSerializer.Deserialize<bool>(strValue);
        }
        return base.OnViewInitializedAsync(parameters);
    }
    #endregion

    #region private methods

    /// <summary>
    /// Builds the description text. For Description "D" and Message "M" the result is newline + "D"
    /// + newline + " " + newline + " M". With Message "M" alone the result is just "M", and with
    /// both empty it is an empty string.
    /// </summary>
    private string GetProgressText(MessageBlock message)
    {
        string newLine = System.Environment.NewLine;
        string titleText = string.Empty;
        bool hasContent = false;
        if (!string.IsNullOrEmpty(message.Description))
        {
            titleText = newLine + message.Description;
            hasContent = true;
        }
        string messageText = string.IsNullOrEmpty(message.Message) ?
            string.Empty :
            hasContent ? $"{newLine} {newLine} {message.Message}" : message.Message;
        return titleText + messageText;
    }

    private void SetupProductSpecificFeatures()
    {
        ProductType dtbProductType = ProductTypeFactory.GetProductTypeByBleProduct(SetupConductor.Parameters?.BleConnectedAudioProduct);

        // The type from the connected BLE audio product wins. It falls back to the setup's product
        // type only when the lookup returns Unknown.
        ProductType productType = dtbProductType != ProductType.Unknown ? dtbProductType : SetupConductor.Parameters?.ProductSetup?.ProductType;
        ProductType = productType;
        ColorId = SetupConductor.Parameters?.Color.GetValueOrDefault().Id;

        // A product pair uses the fixed pair image, and the preferred-image lookup is skipped.
        if (SetupConductor.Parameters?.SetupProductPair != null)
        {
            ImageType = ProductImageType.ProductPairTop;
        }
        else
        {
            ImageType = ProductPreferenceHelper.GetPreferredImageTypeForProductType(
                productType, SetupConductor.Parameters?.CaseProduct);
        }
    }

    private void AppLoader_LoadingMessageBlockChanged(object sender, MessageBlock message)
    {
        LoadingVM.Description = GetProgressText(message);
    }
    #endregion
}
