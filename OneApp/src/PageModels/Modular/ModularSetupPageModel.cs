/*
 * Builds the list of optional setup steps offered for a product and starts the matching setup flow
 * when one is tapped. OnViewInitializedAsync resolves the product from the navigation parameter,
 * creates three fixed items plus a stand calibration item when a stand is connected, and sets the
 * footer buttons. OnDerivedLoadAsync queries each step's completion state and marks the items. It
 * may also swap the footer buttons, depending on connected speakers and saved listening positions.
 * The item fields are shared by both methods, and the load step skips any that initialization left
 * null. Continue starts a background check that may transform the product, then navigates to the
 * main tab.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup.Modular;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.ProductSetup.Modular;
using OneApp.Core.Providers;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Mozart.Utilities;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Modular;

internal class ModularSetupPageModel : ContentArchetypeViewModel
{
    private readonly IProductList _productList;
    private readonly INavigationService _navigationService;
    private readonly IProductSetupInitializer _productSetupInitializer;
    private readonly ISheetManager _sheetManager;
    private readonly IAppManagers _appManagers;
    /// <summary>
    /// Backing store for Items; initialization appends to this collection rather than replacing it,
    /// so the setter's change notification is not raised while items are added.
    /// </summary>
    private ObservableCollection<ModularSetupItem> _expandSetupItems = [];
    /// <summary>
    /// These item fields are kept so the load step can set SetupDone on them later. They stay null
    /// when the product has no product info.
    /// </summary>
    private ModularSetupItem _lgIntegrated;
    private ModularSetupItem _remotePaired;
    private ModularSetupItem _connectedSpeakers;
    /// <summary>
    /// Remains null unless a stand was reported connected during initialization; the load step
    /// relies on that to skip the calibration query.
    /// </summary>
    private ModularSetupItem _standCalibrated;
    private IProduct _product;
    /// <summary>
    /// The key equals "JabbarId" through nameof; navigation must supply the product's jabber id
    /// under this key.
    /// </summary>
    public static readonly string JabbarId = nameof(JabbarId);

    public ModularSetupPageModel(
        IProductList productList,
        INavigationService navigationService,
        IProductSetupInitializer productSetupInitializer,
        ISheetManager sheetManager,
        IAppManagers appManagers
    )
    {
        _productList = productList;
        _navigationService = navigationService;
        _productSetupInitializer = productSetupInitializer;
        _sheetManager = sheetManager;
        _appManagers = appManagers;
        PageTitle = FeatureResources.ExpandYourSetup;
        // The view passes the tapped item as the command parameter.
        ItemSelectedCommand = new Command<ModularSetupItem>(ItemSelected);
        FooterViewModel.UseContainer = true;
    }

    public override IconAppearence IconAppearance => IconAppearence.None;

    public override OneApp.Core.Models.Enums.BackButtonTypesEnum BackButtonType => OneApp.Core.Models.Enums.BackButtonTypesEnum.SystemSetup;

    protected override async Task OnViewInitializedAsync(
        IDictionary<string, string> parameters
    )
    {
        // The dictionary indexer throws if the key is absent. If no product resolves, no items are
        // added, but the footer buttons below are still set.
        _product = _productList.ResolveByJabberId(parameters[JabbarId]);

        if (_product?.ProductInfo != null)
        {
            bool isStandConnected = await ModularSetupHelper.IsStandConnectedAsync(_product);
            SetupBindableViewModelBase._logger.Info($"is the stand connected? {isStandConnected}");

            _lgIntegrated = new ModularSetupItem(
                FeatureResources.GeneralEnableRalvinexModeLG,
                "cardPelbeTecModeForLGTV",
                ModularSetupType.BeOnTV
            );
            _remotePaired = new ModularSetupItem(
                FeatureResources.GeneralPairBeoreomote,
                "cardPairBelsabex",
                ModularSetupType.Remote
            );
            _connectedSpeakers = new ModularSetupItem(
                FeatureResources.GeneralConnectSpeakers,
                "cardConnectSpeakers",
                ModularSetupType.ExternalSpeakers
            );

            // List order is display order; the stand item, when present, is appended last.
            List<ModularSetupItem> modularItems = [_lgIntegrated , _remotePaired, _connectedSpeakers];

            if (isStandConnected)
            {
                // A floor stand gets the stand calibration title; any other link type gets the
                // wall mount title.
                string standTitle = StandTypeHelper.IsFloorStand(_product?.ProductInfo.ProxyLinkType)
                    ? FeatureResources.GeneralCalibrateStand
                    : FeatureResources.GeneralCalibrateWallmount;

                _standCalibrated = new ModularSetupItem(
                    standTitle,
                    "cardCalibrateStand",
                    ModularSetupType.StandCalibration
                );
                modularItems.Add(_standCalibrated);
            }

            // Each item is added one by one to the existing collection, so observers get one
            // notification per item. Running initialization again would add duplicate items.
            modularItems.ForEach(Items.Add);
        }

        // The comparison is against true, so a null product or product type skips the hero button.
        if (_product?.ProductType?.Equals(ProductTypeFactory.AllProducts.CA44) == true)
            FooterViewModel.UseHeroButton(
                FeatureResources.ListeningPositionCreateYourListeningPosition,
                new RelayCommand(CreateListeningPosition)
            );

        // Continue starts out as the secondary button; the load step may move it to the hero slot.
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralContinue, new RelayCommand(Continue));
        await base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// Completed TV and remote items ignore taps, while speaker and stand items can always be
    /// started again. Other item types do nothing.
    /// </summary>
    private async void ItemSelected(ModularSetupItem selectedItem)
    {
        if (selectedItem.Type == ModularSetupType.BeOnTV)
        {
            if (selectedItem.SetupDone)
            {
                return;
            }

            await this._productSetupInitializer.InitializeTvScreenSetupFromModularAsync(
                    this._product);
        }
        else if (selectedItem.Type == ModularSetupType.ExternalSpeakers)
            await this._productSetupInitializer.InitializeExternalSpeakerSetupFromModularAsync(
                    this._product);
        else if (selectedItem.Type == ModularSetupType.StandCalibration)
            await this._productSetupInitializer.InitializeStandCalibrationSetupFromModularAsync(
                    this._product);
        else if (selectedItem.Type == ModularSetupType.Remote)
        {
            if (selectedItem.SetupDone)
            {
                return;
            }

            await this._productSetupInitializer.InitializeRemoteControlSetupAsync(this._product);

        }
    }

    public Command<ModularSetupItem> ItemSelectedCommand { get; }

    public string BodyText => FeatureResources.ModularSetupDescription;

    public string AdditionalExplanationText => FeatureResources.ModularSetupDescriptionAdditional;

    public ObservableCollection<ModularSetupItem> Items
    {
        get => _expandSetupItems;
        private set => Set(ref _expandSetupItems, value);
    }


    /// <summary>
    /// The check is started without being awaited, so navigation happens at once and does not wait
    /// for the transformation.
    /// </summary>
    private async void Continue()
    {
        BackgroundTask.RunNonBlocking(CheckBeovisionSetupAsync(_product), true);

        _navigationService.NavigateToMainTabNoHistory();
    }

    /// <summary>
    /// Passes the resolved product's jabber id to start listening position setup.
    /// </summary>
    private void CreateListeningPosition()
    {
        _navigationService.NavigateToListeningPositionStartSetupView(_product.ProductInfo.JabberId);
    }

    /// <summary>
    /// Checks if the product is ready for transformation to RalvinexVision.
    /// </summary>
    /// <param name="product">The product to check for transformation.</param>
    /// <returns>A task representing the asynchronous transformation operation.</returns>
    private async Task CheckBeovisionSetupAsync(IProduct product)
    {
        // Transformation runs only when TV integration is done and the capability flag is true; a
        // null product type fails the comparison. The cache push and image update follow only a
        // successful transform.
        bool isTvIntegrationDone = await ModularSetupHelper.IsTVIntegrationDoneAsync(product);
        if(isTvIntegrationDone && product.ProductType?.Capabilities.SetupCapabilities.SupportsTransformToBeovision == true)
            if(await ProductTransformationHelper.TransformToBeovisionAsync(product))
            {
                await _appManagers.Account.PushProductCacheAsync();
                _appManagers.AssetManager.SetImageUpdated();
            }

    }

    protected override async Task OnDerivedLoadAsync()
    {
        // The three completion queries run one after another before any item is updated.
        bool isExternalSpeakersSetupDone = await ModularSetupHelper.IsExternalSpeakersSetupDoneAsync(_product);
        bool isTVIntegrationDone = await ModularSetupHelper.IsTVIntegrationDoneAsync(_product);
        bool isRemoteSSetupDone = await ModularSetupHelper.IsRemotePairSetupDoneAsync(_product, true);

        var connectedSpeakers = await _product.Output.GetConnectedSpeakersAsync(false);
        // With connected speakers and saved listening positions, Continue becomes the hero button
        // and creation becomes secondary. With connected speakers but none saved, creation takes
        // the hero slot and the earlier secondary Continue is left in place.
        if (connectedSpeakers?.Any() == true)
        {
            var savedLP = await _product.ListeningPosition.GetAllListeningPositionsAsync();
            if (savedLP?.Any() == true)
            {
                FooterViewModel.UseSecondaryButton(FeatureResources.ListeningPositionCreateYourListeningPosition,
                        new RelayCommand(CreateListeningPosition));
                FooterViewModel.UseHeroButton(FeatureResources.GeneralContinue,
                        new RelayCommand(Continue));
            }
            else
            {
                FooterViewModel.UseHeroButton(FeatureResources.ListeningPositionCreateYourListeningPosition,
                        new RelayCommand(CreateListeningPosition));
            }
        }

        _logger.Info($"is connected speakers setup done? {isExternalSpeakersSetupDone}");
        _logger.Info($"is tv integration setup done? {isTVIntegrationDone}");
        _logger.Info($"is remote control setup done? {isRemoteSSetupDone}");

        // These null checks cover the case where initialization created no items because product
        // info was missing.
        if (_connectedSpeakers is not null)
            _connectedSpeakers.SetupDone = isExternalSpeakersSetupDone;

        if (_lgIntegrated is not null)
            _lgIntegrated.SetupDone = isTVIntegrationDone;

        if (_remotePaired is not null)
            _remotePaired.SetupDone = isRemoteSSetupDone;

        // Calibration state is queried only when the stand item exists, so no stand query is made
        // for products without a connected stand.
        if (_standCalibrated is not null)
        {
            bool isStandCalibrated = await ModularSetupHelper.IsStandCalibratedAsync(_product);
            _logger.Info($"is tv stand setup done? {isStandCalibrated}");
            _standCalibrated.SetupDone = isStandCalibrated;
        }

        // The base load runs after every item's SetupDone flag has been set.
        await base.OnDerivedLoadAsync();
    }


}
