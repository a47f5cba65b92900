/*
 * Lets the user turn ultra-wideband on or off for a set of products and shows a hint about the
 * sweet-spot permission. CreateParameters packs the jabber ids and a setup flag. Initialization
 * resolves those ids, adds the setup conductor's products in setup mode or removes the Next button
 * otherwise, and keeps only products that support UWB. Loading reads the combined enabled state
 * and the permission state, then listens for switch changes. Each toggle writes the new value to
 * every product: on success it requests permissions, and on failure it resets the switch from the
 * products' actual state.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Uwb;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using CoreResources = OneApp.Core.Resources;

namespace OneApp.PageModels.Features.Products.Settings;

public class ProductInfoUwbFeaturesViewModel : ContentArchetypeViewModel
{
    private const string IsSetupParameterKey = nameof(IsSetupParameterKey);
    private const string JabberIdParameterKey = nameof(JabberIdParameterKey);
    /// <summary>
    /// Joins the jabber ids into one parameter string, so an id must not contain this sequence.
    /// </summary>
    private const string JabberIdSeperator = ";;;";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductInfoUwbFeaturesViewModel));

    private readonly IProductList _productList;
    private readonly IUltraWideBandPermissionManager _uwbPermissionManager;
    private readonly IExternalAppService _externalAppService;
    private List<Core.Interfaces.IProduct> _products = [];

    public ProductInfoUwbFeaturesViewModel(IProductList productList, IUltraWideBandPermissionManager uwbPermissionManager, IExternalAppService externalAppService)
    {
        _productList = productList.ThrowIfParameterIsNull();
        _uwbPermissionManager = uwbPermissionManager.ThrowIfParameterIsNull();
        _externalAppService = externalAppService.ThrowIfParameterIsNull();

        PageTitle = FeatureResources.FlexibleSweetSpotExperienceUwbFeaturesTitle;
        DescriptionViewModel = new BodyTextViewModel() { Text = FeatureResources.FlexibleSweetSpotExperienceUwbFeaturesDescription };
        EnableUwbSwitchCellViewModel = new SwitchActionCellViewModel(FeatureResources.FlexibleSweetSpotExperienceUwbFeaturesEnableSpatialInteractions, false);
        SweetSpotInformationTextViewModel = new InformationTextViewModel(ImageType.InformationCircleVector, FeatureResources.FlexibleSweetSpotExperienceTitle, new RelayCommand<InformationTextViewModel.Element>(SweetSpotClickCommandHandler))
        {
            IsCollapsed = true
        };

        NextCommand = new RelayCommand(Next);
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, NextCommand);
    }

    public BodyTextViewModel DescriptionViewModel { get; }
    public SwitchActionCellViewModel EnableUwbSwitchCellViewModel { get; }
    public InformationTextViewModel SweetSpotInformationTextViewModel { get; private set; }
    private RelayCommand NextCommand { get; }

    /// <summary>
    /// Ids "A" and "B" with isSetup true give "A;;;B" and "True". A null product info adds an empty
    /// entry, which the split during initialization drops.
    /// </summary>
    public static Dictionary<string, string> CreateParameters(bool isSetup, params Core.Models.Product.ProductInfo[] productInfos)
    {
        return new Dictionary<string, string>
        {
            [IsSetupParameterKey] = $"{isSetup}",
            [JabberIdParameterKey] = string.Join(JabberIdSeperator, productInfos.Select(pi => pi?.JabberId ?? string.Empty))
        };
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The jabber id key must be present, because the indexer throws KeyNotFoundException when
        // it is missing.
        var productJidArray = parameters[JabberIdParameterKey].Split(JabberIdSeperator, StringSplitOptions.RemoveEmptyEntries);
        // An id with no matching product yields null, and OfType removes these nulls below.
        IEnumerable<Core.Interfaces.IProduct?> productList = productJidArray.Select(jid => _productList.ResolveByJabberId(jid));

        // Compares against "True", the way bool formats in CreateParameters.
        if (parameters.TryGetValue(IsSetupParameterKey, out string? setup) && setup == $"{true}")
        {
            // Setup products may be null; OfType drops them below.
            productList = [.. productList, SetupConductor.Parameters.Product, SetupConductor.Parameters.SecondProduct];
        }
        else
        {
            // Outside setup there is no Next button, so Next is reachable only during setup.
            FooterViewModel.RemovePrimaryButton();
        }

        // Products with no product type, or without UWB capability, are left out of every later
        // read and write.
        _products = [.. productList.OfType<Core.Interfaces.IProduct>().Where(p => p.ProductType?.Capabilities.TypeCapabilities.SupportsUwb == true)];

        await base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // All over an empty result set is true, so the switch shows on when no UWB product
        // remains.
        var uwbEnabled = await GetUwbEnabledAsync();
        EnableUwbSwitchCellViewModel.Value = uwbEnabled;

        // Permissions are checked only when UWB is on; otherwise the hint collapses whatever this
        // value is.
        var uwbLocationCompleted = uwbEnabled ? await _uwbPermissionManager.HasPermissionsAsync() : (bool?)false;
        UdpateSweetSpotInformationText(uwbEnabled, uwbLocationCompleted);

        // Attached only after the initial Value is set, so that assignment is not routed to
        // EnableUwbChanged.
        EnableUwbSwitchCellViewModel.ValueChanged += EnableUwbChanged;
        await base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        EnableUwbSwitchCellViewModel.ValueChanged -= EnableUwbChanged;
        return base.OnDerivedUnloadAsync();
    }

    private void EnableUwbChanged(object? sender, bool e)
    {
        // Reads the switch's current Value rather than the event argument and runs without being
        // awaited.
        _ = SetUwbFeaturesAsync(EnableUwbSwitchCellViewModel.Value).RunNonBlocking(true);
    }

    private async Task<bool> GetUwbEnabledAsync()
    {
        var results = await Task.WhenAll(_products.Select(p => p.Uwb.GetUwbEnabledAsync()));
        // A null result counts as disabled; the switch shows on only when every product reports
        // true.
        return results.All(r => r == true);
    }

    private async Task<bool> SetUwbEnabledAsync(bool enabled)
    {
        var results = await Task.WhenAll(_products.Select(p => p.Uwb.SetUwbEnabledAsync(enabled)));
        // Reports success only if every product accepts the change.
        return results.All(r => r);
    }

    private async Task SetUwbFeaturesAsync(bool enabled)
    {
        // On success the permission result updates the hint; on failure the switch is reset from a
        // fresh read of the products' state.
        var uwbSuccess = await SetUwbEnabledAsync(enabled);
        if (uwbSuccess)
        {
            var uwbLocationEnabled = await _uwbPermissionManager.RequestPermissionsAsync();

            UdpateSweetSpotInformationText(enabled, uwbLocationEnabled);
        }

        if (!uwbSuccess)
        {
            EnableUwbSwitchCellViewModel.Value = await GetUwbEnabledAsync();
        }
    }

    /// <summary>
    /// Off collapses the hint. Null permission asks for it, false points to the device settings,
    /// and true shows a check image with no details.
    /// </summary>
    private void UdpateSweetSpotInformationText(bool uwbEnabled, bool? sweetSpotEnabled)
    {
        if (!uwbEnabled)
        {
            SweetSpotInformationTextViewModel.IsCollapsed = true;
            return;
        }

        SweetSpotInformationTextViewModel.Image = sweetSpotEnabled == true ? ImageType.InformationCheckVector : ImageType.InformationCircleVector;
        SweetSpotInformationTextViewModel.Details = sweetSpotEnabled switch
        {
            null => FeatureResources.FlexibleSweetSpotExperienceUwbFeaturesRequestPermission,
            false => FeatureResources.FlexibleSweetSpotExperienceUwbFeaturesEnableInDeviceSettings,
            true => null
        };
        SweetSpotInformationTextViewModel.IsCollapsed = false;
    }

    private async void SweetSpotClickCommandHandler(InformationTextViewModel.Element element)
    {
        // Granted permission needs nothing, an undecided state triggers a request and refreshes
        // the hint, and a denied state opens the app settings.
        var enabled = await _uwbPermissionManager.HasPermissionsAsync();
        if (enabled == true)
        {
            return;
        }
        else if (enabled is null)
        {
            enabled = await _uwbPermissionManager.RequestPermissionsAsync();
            UdpateSweetSpotInformationText(EnableUwbSwitchCellViewModel.Value, enabled);
            return;
        }

        _externalAppService.OpenAppSettings();
    }

    /// <summary>
    /// Moves the setup flow forward; the button exists only in setup mode.
    /// </summary>
    private async void Next()
    {
        await SetupConductor.NextComponentAsync(null);
    }
}
