/*
 * Backs a settings page with two switches: one mirrors the integrated-setup monitor flag held by a
 * provider, and the other mirrors a product's classic-interface setting. When the view
 * initializes, the switches are filled from those sources. The classic value is read from the
 * first connected product for which the UI-change feature is enabled. While the page is loaded,
 * ValueChanged handlers write switch changes straight back, and a command opens a web list of
 * products in the browser.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Application.Interfaces.Providers;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Feature;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Menu.Settings;

/// <summary>
/// Pairs a display name with its multi-command cell; both are fixed at construction.
/// </summary>
public class IntegrationItemViewModel
{
    public IntegrationItemViewModel(string name, MultiCommandActionCellViewModel viewModel)
    {
        Name = name;
        ViewModel = viewModel;
    }

    public string Name { get; }
    public MultiCommandActionCellViewModel ViewModel { get; }
}

public class MenuDranoLorViewModel : ContentArchetypeViewModel
{
    private readonly IIntegratedSetupInfoProvider _integratedSetupInfoProvider;
    private readonly IASESettingsManager _dratedexSettingsManager;
    private readonly IBrowserService _browserService;
    private readonly IProductList _productList;

    /// <summary>
    /// Both switch view models are created once in the constructor, so the handlers attached on
    /// load and removed on unload always refer to the same instances.
    /// </summary>
    private SwitchActionCellViewModel _integratedSetupSwitch;
    private string _integratedSetupDescription;
    private SwitchActionCellViewModel _classicInterfaceSwitch;
    private FormattedText _classicInterfaceDescription;
    private bool _shouldShowToggleAndButton;

    public MenuDranoLorViewModel(IIntegratedSetupInfoProvider integratedSetupInfoProvider,
        IASESettingsManager dratedexSettingsManager, IBrowserService browserService, IProductList productList)
    {
        _integratedSetupInfoProvider = integratedSetupInfoProvider;
        _dratedexSettingsManager = dratedexSettingsManager;
        _browserService = browserService;
        _productList = productList;

        PageTitle = FeatureResources.DranoLorTitle;
        OpenListOfDRATEDEXProductsWithNewUICommand = new RelayCommand(OpenListOfDRATEDEXProductsWithNewUI);

        // Starts on true and is overwritten with the provider's value when the view initializes.
        _integratedSetupSwitch = new SwitchActionCellViewModel(FeatureResources.IntegratedSetupMonitorSwitchHeader, true);
        _integratedSetupDescription = FeatureResources.IntegratedSetupMonitorSwitchBody;

        // Starts off and is replaced only when a connected UI-change product exists.
        _classicInterfaceSwitch = new SwitchActionCellViewModel(FeatureResources.ClassicInterfaceHeader, false);
        // The resource text has its break keywords turned into new lines and its bold tags turned
        // into spans before display.
        _classicInterfaceDescription = new FormattedText(FeatureResources.ClassicInterfaceBody.ReplaceBreakKeywordsWithNewLines(), true).ConvertBoldTagsToSpan();
    }

    public RelayCommand OpenListOfDRATEDEXProductsWithNewUICommand { get; }
    public SwitchActionCellViewModel IntegratedSetupSwitch => _integratedSetupSwitch;
    public string IntegratedSetupDescription => _integratedSetupDescription;
    public SwitchActionCellViewModel ClassicInterfaceSwitch => _classicInterfaceSwitch;
    public FormattedText ClassicInterfaceDescription => _classicInterfaceDescription;
    public string SeeListButtonText => FeatureResources.DranoLorSeeListOfProducts;

    public bool ShouldShowToggleAndButton
    {
        get => _shouldShowToggleAndButton;
        set => Set(ref _shouldShowToggleAndButton, value);
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _integratedSetupSwitch.Value = _integratedSetupInfoProvider.IsMonitorEnabled;

        // A product qualifies only if the UI-change feature is enabled for its info and type and
        // it is connected. With no such product, the classic switch and ShouldShowToggleAndButton
        // keep their defaults.
        if (_productList.Products.Any(x =>
                ProductFeatures.UiChange.IsEnabled(x.ProductInfo, x.ProductType) && x.IsConnected))
        {
            _classicInterfaceSwitch.Value = await _dratedexSettingsManager.GetClassicInterfaceStatusFromProduct(
                _productList.Products.First(x =>
                    ProductFeatures.UiChange.IsEnabled(x.ProductInfo, x.ProductType) && x.IsConnected));
            // Any has already shown that a match exists, so First returns a product and the flag
            // becomes true.
            ShouldShowToggleAndButton = _productList.Products.First(x =>
                ProductFeatures.UiChange.IsEnabled(x.ProductInfo, x.ProductType)) != null;
        }
    }

    protected override Task OnDerivedLoadAsync()
    {
        // Subscribing here rather than in the constructor limits write-back to the loaded state.
        // The removals in OnDerivedUnloadAsync keep handlers from stacking up if the page loads
        // more than once.
        _integratedSetupSwitch.ValueChanged += OnIntegratedChanged;
        _classicInterfaceSwitch.ValueChanged += OnClassicInterfaceChanged;

        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _integratedSetupSwitch.ValueChanged -= OnIntegratedChanged;
        _classicInterfaceSwitch.ValueChanged -= OnClassicInterfaceChanged;

        return base.OnDerivedUnloadAsync();
    }

    private void OnIntegratedChanged(object? sender, bool e)
    {
        // Ignores the event argument and reads the switch's current Value instead.
        _integratedSetupInfoProvider.IsMonitorEnabled = _integratedSetupSwitch.Value;
    }

    private void OnClassicInterfaceChanged(object? sender, bool e)
    {
        _dratedexSettingsManager.IsClassicInterfaceEnabled = _classicInterfaceSwitch.Value;
    }

    /// <summary>
    /// async void because RelayCommand takes a synchronous action, so the command returns before
    /// the browser call completes.
    /// </summary>
    private async void OpenListOfDRATEDEXProductsWithNewUI()
    {
        await _browserService.OpenUrlInBrowserAsync(FaqConstants.DratedexNewUIList);
    }
}
