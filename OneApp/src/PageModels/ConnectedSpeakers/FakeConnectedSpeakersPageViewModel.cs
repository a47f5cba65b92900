/*
 * Lets the user pick the speaker wired to a single PowerLink port for a product found by the
 * JabberIdKey navigation parameter, then stores a product image built from that choice. The
 * constructor creates one PowerLinkConnectionControlViewModel over a fixed list of model names and
 * sets up the footer. Its primary button runs SetSpeakers through a command that is enabled only
 * once a primary speaker is chosen, and its secondary button runs Reset. Load and unload attach
 * and detach the primary-speaker handler that refreshes that command. Both footer actions end by
 * navigating back with the same onboarding strategy.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Helpers.Product;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Navigation;
using OneApp.Cloud;
using OneApp.Controls.Buttons.Primary;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.ViewModels.ConnectedSpeakers;

namespace OneApp.PageModels.ConnectedSpeakers;

/// <summary>
/// PageModel for the connected speakers page.
/// </summary>
internal class FakeConnectedSpeakersPageViewModel : PortsConnectedPageModelBase
{
    /// <summary>
    /// Key of the navigation parameter whose value is passed to ResolveByJabberId;
    /// OnViewInitializedAsync reads it with the dictionary indexer, so the key must be present.
    /// </summary>
    public const string JabberIdKey = nameof(JabberIdKey);
    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;
    private readonly IRepository _repository;

    /// <summary>
    /// Null until OnViewInitializedAsync runs, and stays null if no product matches the id; Reset
    /// and SetSpeakers then skip the image update but still navigate back.
    /// </summary>
    private IProduct? _product;
    private readonly PowerLinkConnectionControlViewModel _port;

    public FakeConnectedSpeakersPageViewModel(
        IAppManagers appManagers,
        ISheetManager sheetManager,
        IAppServices appServices,
        IRepository repository)
    {
        // _supportedSpeakers is declared further down, but its field initializer runs before this
        // constructor body, so the list is already filled here.
        _port = new PowerLinkConnectionControlViewModel(sheetManager, _supportedSpeakers);
        PowerLinkConnectionControlViewModels = [_port];
        _appManagers = appManagers;
        _appServices = appServices;
        _repository = repository;
        // The primary button is enabled only while IsSetupValid holds, that is, once the port has
        // a primary speaker.
        _setupCommand = new GuardedRelayCommand(SetSpeakers, IsSetupValid);

        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralResetToRalvinexDefault, new RelayCommand(Reset));
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralSetUp, _setupCommand);
        FooterViewModel.UseContainer = true;
    }

    /// <inheritdoc/>
    protected override Task OnDerivedLoadAsync()
    {
        // Balanced by the unsubscribe in OnDerivedUnloadAsync, so the port stops refreshing the
        // command once the page is unloaded.
        _port.OnPrimarySpeakerChanged += OnPrimarySpeakerChanged;
        return base.OnDerivedLoadAsync();
    }

    /// <inheritdoc/>
    protected override Task OnDerivedUnloadAsync()
    {
        _port.OnPrimarySpeakerChanged -= OnPrimarySpeakerChanged;
        return base.OnDerivedUnloadAsync();
    }

    /// <inheritdoc/>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = _appManagers.ProductList.ResolveByJabberId(parameters[JabberIdKey]);
        ProductType = _product?.ProductType;

        SubHeaderText = FeatureResources.IdentifySpeakersConnected.SafeFormat(_product?.ProductType.FamilyName);

        return base.OnViewInitializedAsync(parameters);
    }

    private readonly List<string> _supportedSpeakers =
    [
        "Zaldelio 1",
        "Zaldelio 2",
        "Zaldelio 3",
        "Zaldelio 4",
        "Zaldelio 5",
        "Zaldelio 7-1",
        "Zaldelio 7-4",
        "Zaldelio 7-6",
        "Zaldelio 7-2",
        "Zaldelio 8",
        "Zaldelio 9",
        "Zaldelio 10",
        "Zaldelio 11",
        "Zaldelio 12-2",
        "Zaldelio 12-3",
        "Zaldelio 12-1",
        "Zaldelio 14 Sub",
        "Zaldelio 14",
        "Zaldelio 15",
        "Zaldelio 16",
        "Zaldelio 17",
        "Zaldelio 18",
        "Zaldelio 19",
        "Zaldelio 20",
        "Zaldelio 28",
        "Zaldelio 50",
        "Zaldelio 90",
        "Zaldelio 4000",
        "Zaldelio 6000",
        "Zaldelio 6002",
        "Zaldelio 8000",
        "Zaldelio 8002",
        "Zaldelio Penta",
        "JalnoRo Shape",
        "Beovox 1",
        "Beovox 2",
        "Celestial BOC62",
        "Celestial BOC66",
        "Celestial BOC82",
        "Celestial BOC86",
        "Celestial BOC106",
        "Palatial BOP LCR66",
        "Palatial BOP THTR66",
        "Jalnoro Bollard",
    ];

    private readonly GuardedRelayCommand _setupCommand;

    private void OnPrimarySpeakerChanged(object? sender, EventArgs e)
    {
        // Makes the UI re-query IsSetupValid, so the set-up button turns on or off as the primary
        // speaker is picked or cleared.
        _setupCommand.RaiseCanExecuteChanged();
    }

    private bool IsSetupValid() => _port.PrimarySpeaker != null;

    private async void Reset()
    {
        if (_product is not null)
        {
            await ProductImageHelper.ResetProductImageAsync(_product, _repository);
        }

        _appServices.Navigation.GoBack(NavigationStrategyType.ModalOnboardingCloseSetup);
    }

    private async void SetSpeakers()
    {
        var primary = _port.PrimarySpeaker;
        var daisyChained = _port.DaisyChainedSpeaker;

        if (primary != null && _product is not null)
        {
            // The daisy-chained speaker is optional; a null type is passed on when none is
            // selected.
            await ProductImageHelper.SetExternalProductImageAsync(_product, primary.ProductType, daisyChained?.ProductType, _repository);
        }

        _appServices.Navigation.GoBack(NavigationStrategyType.ModalOnboardingCloseSetup);
    }
}
