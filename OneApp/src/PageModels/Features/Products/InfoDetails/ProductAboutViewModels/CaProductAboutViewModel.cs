/*
 * Builds the about page for a product as one grouped list of info cells, each a label and a value.
 * LoadProductInfoAsync creates the cells in display order. The connection quality, MAC address,
 * integrated setup and cloud cells start with a "determining" placeholder, and fields keep
 * references to them. SetUpIntegratedAndCloudItems then starts background loads that overwrite
 * those values in place when network settings, device info and cloud status arrive. A credential
 * check compares the usernames stored on the product with those from the credentials manager and
 * only logs warnings. Unloading clears the grouped list.
 */
using OneApp.Dratedex.Helpers.Security;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.Base;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ConnectedAudio.Security;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Helpers;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Features.Products.InfoDetails.ProductAboutViewModels;

/// <summary>
/// The PageModel for the CaProductAboutPage
/// </summary>
internal class CaProductAboutViewModel : ProductAboutViewModel
{
    /// <summary>
    /// Static, so every instance of this view model writes through the same logger.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CaProductAboutViewModel));
    private readonly IProductSecurity _productSecurity;
    private readonly IProductCloudConnector _cloudConnector;
    private readonly ICredentialsManager _credentialsManager;

    /// <summary>
    /// These cell references are replaced on each load, and the background tasks write to them
    /// after the cells are already in the list.
    /// </summary>
    private InfoActionCellViewModel _connectionQualityItem;
    private InfoActionCellViewModel _macAddressItem;
    private InfoActionCellViewModel _integratedItem;
    private InfoActionCellViewModel _cloudItem;
    /// <summary>
    /// The single untitled group that gathers every cell before it is wrapped and added to
    /// GroupedList.
    /// </summary>
    private GroupObservableCollection<ActionCellBaseViewModel> _productInfoGroupItems;

    /// <summary>
    /// Initializes a new instance of the <see cref="CaProductAboutViewModel"/> class.
    /// </summary>
    public CaProductAboutViewModel(
        IAppManagers appManagers,
        IAppServices appServices,
        IRepository repository,
        IProductSecurity productSecurity,
        ICredentialsManager credentialsManager,
        ISheetManager sheetManager,
        IProductCloudConnector cloudConnector,
        IRelovedManager relovedManager)
        : base(
            appManagers,
            repository,
            appServices,
            sheetManager,
            relovedManager)
    {
        _productSecurity = productSecurity;
        _cloudConnector = cloudConnector;
        _credentialsManager = credentialsManager;

        ListArchetypeType = ListArchetypeTypesEnum.ListTypeMulti;
        // GroupedList is created once per instance, and every later load adds to this same
        // collection.
        GroupedList = new GroupListObservableCollection<ActionCellBaseViewModel>();
    }

    /// <inheritdoc/>
    protected override Task OnDerivedUnloadAsync()
    {
        // LoadProductInfoAsync appends a new group each time it runs. Clearing here stops a later
        // load from showing the old group beside the new one.
        GroupedList.Clear();

        return base.OnDerivedUnloadAsync();
    }

    /// <inheritdoc/>
    protected override async Task LoadProductInfoAsync(IProduct selectedProduct)
    {
        _productInfoGroupItems = new GroupObservableCollection<ActionCellBaseViewModel>(string.Empty);

        // Only the Owner relation gets the registered text; every other relation falls to the
        // not-registered text.
        BodyText = selectedProduct.ProductInfo.Relation == DeviceRelation.Owner
            ? FeatureResources.ProductRegisteredToUser.SafeFormat(selectedProduct.ProductType.DisplayName)
            : FeatureResources.ProductNotRegisteredToUser.SafeFormat(selectedProduct.ProductType.DisplayName);

        // Cells are added in display order: product info, integrated setup, cloud, then the
        // optional Ixneren status. SetUpIntegratedAndCloudItems must run after the cells exist,
        // because it fills in their values.
        AddProductInfoCells(selectedProduct);
        AddIntegratedItemCells();
        AddCloudItemCells();
        await AddIxnerenCellsAsync();
        SetUpIntegratedAndCloudItems(selectedProduct);

        // The group is added after the background loads have started. Values that arrive later
        // show up through the cell objects already in the list.
        GroupedList.Add(new GroupObservableCollection<ActionCellBaseViewModel>(string.Empty, _productInfoGroupItems));

        await AddRelovedInformationAsync();
    }

    private async Task AddIxnerenCellsAsync()
    {
        // A null result means no status row for this product.
        ActionCellBaseViewModel ixnerenStatus = await DetermineIxnerenStatus();
        // The Ixneren status row is optional; a null result adds no cell.
        if (ixnerenStatus != null)
        {
            _productInfoGroupItems.Add(ixnerenStatus);
        }
    }

    #region Creation of action cells

    /// <summary>
    /// Loads the values of the action cells shown on the device info page, for items used by the IntegratedSetup and cloud.
    /// </summary>
    private void SetUpIntegratedAndCloudItems(IProduct selectedProduct)
    {
        // Network settings load for every product, while the loads below also need
        // IntegratedSetup.
        BackgroundTask.RunNonBlocking(LoadNetworkSettingsAsync(selectedProduct), true);

        // When IntegratedSetup is null, the MAC address, integrated and cloud cells keep their
        // "determining" placeholder.
        if (selectedProduct.IntegratedSetup != null)
        {
            BackgroundTask.RunNonBlocking(
                LoadDeviceInfoAsync(selectedProduct),
                ex => { _logger.Error(ex, "Failed to load device info."); });
            BackgroundTask.RunNonBlocking(
                CheckCredentialsMatchOnProductAsync(selectedProduct),
                exc => { _logger.Error(exc , "Failed to check credentials match"); });

            // Products outside an integrated setup keep the placeholder. A member with no partner
            // product found shows the no-product text.
            if (selectedProduct.IntegratedSetup.IsPartOfIntegratedSetup && _integratedItem != null)
            {
                _integratedItem.InfoValue = selectedProduct.IntegratedSetup.GetIntegratedWithProduct()?.FriendlyName
                                            ?? FeatureResources.ProductInfoIntegratedSetupNoProduct;
            }

            BackgroundTask.RunNonBlocking(
                LoadCloudConnectionInfoAsync(selectedProduct),
                ex => _logger.Error(ex, "Failed to load cloud connection info."));
        }
    }

    private async Task LoadCloudConnectionInfoAsync(IProduct selectedProduct)
    {
        // All four conditions must hold, so outside internal or debug builds, or for non-owners,
        // the cloud cell keeps its placeholder.
        if (selectedProduct.ProductType.Capabilities.BnrCapabilities.SupportsCloudConnection &&
            selectedProduct.ProductInfo.Relation == DeviceRelation.Owner &&
            StaticBuildTypeManager.IsInternalOrDebug &&
            _cloudItem != null)
        {
            var cloudConnectionStatus = await _cloudConnector.GetCloudConnectionStatusAsync(selectedProduct);
            _cloudItem.InfoValue = cloudConnectionStatus.ToFeatureResource();
        }
    }

    private void AddCloudItemCells()
    {
        // The cell starts with the "determining" text, which LoadCloudConnectionInfoAsync may
        // replace later.
        _cloudItem = new InfoActionCellViewModel(FeatureResources.ProductInfoCloudConnection,
                                                 infoValue: FeatureResources.ProductInfoQualityDetermining);
        _productInfoGroupItems.Add(_cloudItem);
    }

    private void AddIntegratedItemCells()
    {
        // The cell starts with the "determining" text, which SetUpIntegratedAndCloudItems may
        // replace.
        _integratedItem = new InfoActionCellViewModel(FeatureResources.ProductInfoIntegratedSetup,
                                                      infoValue: FeatureResources.ProductInfoQualityDetermining);
        _productInfoGroupItems.Add(_integratedItem);
    }

    private void AddProductInfoCells(IProduct selectedProduct)
    {
        // The first five cells take their values straight from ProductInfo and are never updated
        // afterwards.
        _productInfoGroupItems.Add(new InfoActionCellViewModel(FeatureResources.ProductInfoProductName,
                                                               infoValue: selectedProduct.ProductInfo.FriendlyName));
        _productInfoGroupItems.Add(new InfoActionCellViewModel(FeatureResources.ProductInfoIpAddress,
                                                               infoValue: selectedProduct.ProductInfo.IpAddress));
        _productInfoGroupItems.Add(new InfoActionCellViewModel(FeatureResources.ProductInfoItemNumber,
                                                               infoValue: selectedProduct.ProductInfo.ItemNumber));
        _productInfoGroupItems.Add(new InfoActionCellViewModel(FeatureResources.ProductInfoSerialNumber,
                                                               infoValue: selectedProduct.ProductInfo.Serial));
        // VersionHelper formats the raw software version before it is shown.
        _productInfoGroupItems.Add(new InfoActionCellViewModel(
                                       FeatureResources.ProductInfoSoftwareLabel,
                                       infoValue: VersionHelper.ProductSoftwareVersion(selectedProduct.ProductInfo.SoftwareVersion)));
        // LoadNetworkSettingsAsync overwrites this placeholder.
        _connectionQualityItem = new InfoActionCellViewModel(FeatureResources.ProductInfoConnectionQuality,
                                                             infoValue: FeatureResources.ProductInfoQualityDetermining);
        _productInfoGroupItems.Add(_connectionQualityItem);
        // LoadDeviceInfoAsync overwrites this placeholder.
        _macAddressItem = new InfoActionCellViewModel(FeatureResources.ProductInfoMacAddress,
                                                      infoValue: FeatureResources.ProductInfoQualityDetermining);
        _productInfoGroupItems.Add(_macAddressItem);
    }

    #endregion

    #region Data query

    /// <summary>
    /// Queries the Product for its currently active credential and loads it along with the Credential in the Cloud.
    /// </summary>
    /// <param name="product">The product to check credentials on.</param>
    private async Task CheckCredentialsMatchOnProductAsync(IProduct product)
    {
        // write warning to logs in case a credential is mismatching
        var credentialOnProductTask = _productSecurity.GetCredentialsInfoAsync(product);
        // All three requests start before the await, so they run at the same time.
        var deezerCredentialInCloudTask = _credentialsManager.GetCredentialsAsync(_credentialsManager.DeezerKey);
        var tuneinCredentialInCloudTask = _credentialsManager.GetCredentialsAsync(_credentialsManager.TuneInKey);

        // Once WhenAll completes, reading Result does not block. If any request fails, WhenAll
        // throws and the caller's handler logs the failure.
        await Task.WhenAll(credentialOnProductTask, deezerCredentialInCloudTask, tuneinCredentialInCloudTask);

        // A null result gives a null username. Two nulls count as a match, while null against a
        // name counts as a mismatch.
        LogWarningIfCredentialsOnProductDoNotMatch(
            product,
            "TuneIn",
            tuneinCredentialInCloudTask.Result?.Username,
            credentialOnProductTask.Result?.TuneInUserName);
        LogWarningIfCredentialsOnProductDoNotMatch(
            product,
            "Deezer",
            deezerCredentialInCloudTask.Result?.Username,
            credentialOnProductTask.Result?.DeezerUserName);
    }

    private void LogWarningIfCredentialsOnProductDoNotMatch(IProduct selectedProduct, string serviceName, string cloudUserName, string productUserName)
    {
        // The comparison ignores case, so "User1" and "user1" match, while "User1" and "User2"
        // give a warning.
        if (!string.Equals(productUserName, cloudUserName, StringComparison.OrdinalIgnoreCase))
        {
            // The message includes the product's string form and both usernames, quoted so an
            // empty value is still visible.
            _logger.Warn(
                $"The {serviceName} credential on product {selectedProduct} is '{productUserName}' but is '{cloudUserName}' in the cloud");
        }
    }

    private async Task LoadNetworkSettingsAsync(IProduct selectedProduct)
    {
        // Without the cell or the product there is nothing to update.
        if (_connectionQualityItem == null || selectedProduct == null)
        {
            return;
        }

        // These products are reported as wired without a network query. A null ProductType is not
        // true here, so it falls through to the query.
        if (selectedProduct.ProductType?.Capabilities.TypeCapabilities.IsBlcProduct == true)
        {
            _connectionQualityItem.InfoValue = FeatureResources.ProductInfoQualityWired;
            return;
        }

        var networkSettings = await selectedProduct.Network.GetNetworkSettingsAsync();

        // Null settings leave the placeholder in place.
        if (networkSettings == null)
        {
            return;
        }

        // Wi‑Fi is tested first, so a product with both Wi‑Fi and Ethernet connected shows its
        // Wi‑Fi quality. The quality string is lowercased before matching, so "Good" maps to Good
        // and an unlisted value such as "Fair" maps to Unknown. When neither interface is
        // connected, the result is Unknown.
        _connectionQualityItem.InfoValue = networkSettings switch
            {
                not null when networkSettings.WifiStatus == Core.Models.Product.Network.NetworkInterfaceStatus.Connected => networkSettings.WifiQuality.ToLower() switch
                {
                    "excellent" => FeatureResources.ProductInfoQualityExcellent,
                    "good" => FeatureResources.ProductInfoQualityGood,
                    "poor" => FeatureResources.ProductInfoQualityPoor,
                    _ => FeatureResources.ProductInfoQualityUnknown,
                },
                not null when networkSettings.EthernetStatus == Core.Models.Product.Network.NetworkInterfaceStatus.Connected => FeatureResources
                                                                                                                                .ProductInfoQualityWired,
                _ => FeatureResources.ProductInfoQualityUnknown
            };
    }

    private async Task LoadDeviceInfoAsync(IProduct selectedProduct)
    {
        // Without the MAC cell there is no reason to fetch device info.
        if (_macAddressItem != null)
        {
            var info = await selectedProduct.DeviceInfo.GetDeviceInfoAsync();
            // Null info leaves the placeholder in place.
            if (info != null)
            {
                // The Wi‑Fi MAC is preferred. The fallback physical address has its commas turned
                // into line breaks, so "A,B" shows on two lines. If both are null, the cell is set
                // to null.
                var macAddress = info.WifiMacAddress ?? selectedProduct.ProductInfo.PhysicalAddress?.Replace(",", "\n");
                _macAddressItem.InfoValue = macAddress;
            }
        }
    }

    #endregion
}
