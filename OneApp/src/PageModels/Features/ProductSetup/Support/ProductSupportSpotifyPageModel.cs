/*
 * Shows Spotify help for a product: a table of tips, a command that opens the Spotify Connect page
 * in the browser, one that opens the Spotify app, and, where supported, a footer button that
 * removes the current Spotify user from the product. The table and footer are set up twice. The
 * constructor uses the product manager's selected product, and view initialization uses the
 * ProductInfo passed as JSON under ParameterKey, overwriting the table. The tips depend on whether
 * the product type reports IsGvaProduct. The disconnect button needs a firmware check on the
 * parsed software version and a MozartProduct selection. Any exception in either setup is logged
 * and stops the rest of that setup.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using OneApp.Application.Factories;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Mozart.Models;
using OneApp.PageModels.Shared;
using OneApp.Utilities.Commands;
using OneApp.ViewModels.Cells;
using OneApp.Core.Models.Product.Capability;
using static OneApp.Core.Models.ProductGuide.GenericInformationGuide;
using static OneApp.Core.Models.ProductGuide.MozartInformationGuide;
using static OneApp.Core.Models.ProductGuide.ShareResourcesBackButtons;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services.Backstage;
using OneApp.Core.Models.Product;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Core.Interfaces;

namespace OneApp.PageModels.Features.ProductSetup.Support;

/// <summary>
/// Represents a product support page model that displays information about Spotify support.
/// </summary>
public class ProductSupportSpotifyPageModel : ContentArchetypeViewModel
{
    public const string ParameterKey = "ParameterKey";

    private const string SpotifyConnectLink = "https://www.spotify.com/connect/";

    private readonly IAppServices _appServices;
    private readonly IProductManager _productManager;

    /// <summary>
    /// Starts empty so the page has a list to show even when both setups fail.
    /// </summary>
    private List<TableViewModel> _informationList = [];
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductSupportSpotifyPageModel));
    private ProductInfo _productInfo;

    public ProductSupportSpotifyPageModel(IAppServices appServices,
                                          IProductManager productManager)
    {
        _appServices = appServices;
        _productManager = productManager;
        OpenSpotifyUrlCommand = new GuardedRelayCommand(OpenSpotifyLink);
        OpenSpotifyAppCommand = new GuardedRelayCommand(OpenSpotify);
        PageTitle = FeatureResources.PageTitlsolleDexSpotify;
        // Version.Parse throws on an empty string and needs at least two parts, so a missing
        // product info or version, or a value like "12", ends this block in the catch with an
        // empty table and no footer button; "12.1.3" parses to 12, 1, 3.
        try
        {
            _productInfo = _productManager.SelectedProduct.ProductInfo;
            ProductSoftwareVersion = Version.Parse(_productInfo?.SoftwareVersion ?? string.Empty);

            if (_productInfo is not null)
            {
                // GVA products get three rows (voice, remote, someone using the speaker); others
                // get two (ready, someone using the speaker).
                InformationList = Capabilities?.TypeCapabilities.IsGvaProduct is true
                   ? new()
                   {
                        new TableViewModel(FeatureResources.ProductSupportSpotifyVoiceTitle, FeatureResources.ProductSupportSpotifyVoiceBody, Core.Models.ProductGuide.ProductGuideCellTypeEnum.Default),
                        new TableViewModel(FeatureResources.ProductSupportSpotifyRemoteTitle, FeatureResources.ProductSupportSpotifyRemoteBody, Core.Models.ProductGuide.ProductGuideCellTypeEnum.Default),
                        new TableViewModel(FeatureResources.SomeoneUsingYourSpeakerTitle, FeatureResources.SomeoneUsingYourSpeakerBody, Core.Models.ProductGuide.ProductGuideCellTypeEnum.Default)
                   }
                   : new()
                   {
                        new TableViewModel(FeatureResources.ProductSupportSpotifyReadyTitle, FeatureResources.ProductSupportSpotifyReadyBody, Core.Models.ProductGuide.ProductGuideCellTypeEnum.Default),
                        new TableViewModel(FeatureResources.SomeoneUsingYourSpeakerTitle, FeatureResources.SomeoneUsingYourSpeakerBody, Core.Models.ProductGuide.ProductGuideCellTypeEnum.Default)
                   };

                // The footer button is added only when the firmware check for this version passes
                // and the selected product is a MozartProduct; both conditions must hold.
                if (Capabilities?.DranoLorCapabilities.FirmwareSupportsRemoveCurrentSpotifyUser(ProductSoftwareVersion ?? new Version()) is true
                    && _productManager.SelectedProduct is MozartProduct)
                {
                    FooterViewModel.UsePrimaryButton(FeatureResources.DisconnectCurrentSpotifyUser, new RelayCommand(RemoveSpotifyCredentialsButtonAction));
                }
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while retrieving the product information");
        }
    }

    public List<TableViewModel> InformationList
    {
        get => _informationList;
        private set => Set(ref _informationList, value);
    }

    public ICommand OpenSpotifyUrlCommand { get; }
    public ICommand OpenSpotifyAppCommand { get; }

    /// <summary>
    /// Resolved again on each access from the current _productInfo, so it follows whichever setup
    /// last assigned that field.
    /// </summary>
    public Capabilities Capabilities => ProductTypeFactory.GetByProductInfo(_productInfo).Capabilities;

    public Version ProductSoftwareVersion { get; set; }

    /// <summary>
    /// The returned task is discarded, so a failure to open the browser is not observed here.
    /// </summary>
    public void OpenSpotifyLink() => _ = Browser.Default.OpenAsync(SpotifyConnectLink);

    /// <summary>
    /// A missing ParameterKey entry throws before _productInfo is reassigned and is only logged, so
    /// the constructor's setup stays in place. The type check for the disconnect button still uses
    /// the product manager's selected product, not the deserialized info.
    /// </summary>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        try
        {
            _productInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ParameterKey]);
            ProductSoftwareVersion = Version.Parse(_productInfo?.SoftwareVersion ?? string.Empty);

            if (_productInfo is not null)
            {
                InformationList = Capabilities?.TypeCapabilities.IsGvaProduct is true
                   ? new()
                   {
                        new TableViewModel(FeatureResources.ProductSupportSpotifyVoiceTitle, FeatureResources.ProductSupportSpotifyVoiceBody, Core.Models.ProductGuide.ProductGuideCellTypeEnum.Default),
                        new TableViewModel(FeatureResources.ProductSupportSpotifyRemoteTitle, FeatureResources.ProductSupportSpotifyRemoteBody, Core.Models.ProductGuide.ProductGuideCellTypeEnum.Default),
                        new TableViewModel(FeatureResources.SomeoneUsingYourSpeakerTitle, FeatureResources.SomeoneUsingYourSpeakerBody, Core.Models.ProductGuide.ProductGuideCellTypeEnum.Default)
                   }
                   : new()
                   {
                        new TableViewModel(FeatureResources.ProductSupportSpotifyReadyTitle, FeatureResources.ProductSupportSpotifyReadyBody, Core.Models.ProductGuide.ProductGuideCellTypeEnum.Default),
                        new TableViewModel(FeatureResources.SomeoneUsingYourSpeakerTitle, FeatureResources.SomeoneUsingYourSpeakerBody, Core.Models.ProductGuide.ProductGuideCellTypeEnum.Default)
                   };

                if (Capabilities?.DranoLorCapabilities.FirmwareSupportsRemoveCurrentSpotifyUser(ProductSoftwareVersion ?? new Version()) is true
                    && _productManager.SelectedProduct is MozartProduct)
                {
                    FooterViewModel.UsePrimaryButton(FeatureResources.DisconnectCurrentSpotifyUser, new RelayCommand(RemoveSpotifyCredentialsButtonAction));
                }
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while retrieving the product information");
        }

        return base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// Declared async void, so callers cannot await it. Any exception from the removal shows the
    /// failure message and keeps the user on this page, while success shows a message and goes back
    /// one page.
    /// </summary>
    private async void RemoveSpotifyCredentialsButtonAction()
    {
        var product = _productManager.SelectedProduct;
        try
        {
            await product.Sources.RemoveSpotifyCredentialsAsync();
        }
        catch (Exception)
        {
            FailedToDisconnectCurrentSpotifyUser();
            return;
        }

        SuccessfullyDisconnectedCurrentSpotifyUser();
    }

    private void SuccessfullyDisconnectedCurrentSpotifyUser()
    {
        // The message task is not awaited, so navigating back starts without waiting for the
        // dialog to close.
        _ = _appServices.Dialog.ShowMessageAsync(FeatureResources.SuccessfullyDisconnectedCurrentSpotifyUser);
        _appServices.Navigation.GoBack(1);
    }

    private void FailedToDisconnectCurrentSpotifyUser()
    {
        _ = _appServices.Dialog.ShowMessageAsync(FeatureResources.FailedToDisconnectCurrentSpotifyUser);
    }

    private void OpenSpotify()
    {
        _appServices.ExternalApp.OpenSpotifyApp();
    }
}
