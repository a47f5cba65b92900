using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Features.Products.Settings;

public class ProductSettingsForStereoPairPageViewModel : ListArchetypeViewModel
{
    public const string JabberIdKey = "JabberIdKey";

    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<ISpeakerLinkGroupManager> _speakerLinkGroupManager;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IFeatureFlagManager> _featureFlagManager;


    private IProduct _product;

    
    public ProductSettingsForStereoPairPageViewModel(
        Lazy<IProductList> productList,
        Lazy<ISpeakerLinkGroupManager> speakerLinkGroupManager,
        Lazy<INavigationService> navigationService,
        Lazy<IFeatureFlagManager> featureFlagManager)
    {
        PageTitle = FeatureResources.PageTitlsolleDexSettings;
        _productList = productList;
        _speakerLinkGroupManager = speakerLinkGroupManager;
        _navigationService = navigationService;
        _featureFlagManager = featureFlagManager;

        NavigationCommand = new RelayCommand<IProduct>(NavigateToProductInfo);
#if !IOS
        NavigateToSpatialInteractionsCommand = new RelayCommand<IProduct>(NavigateToSpatialInteractions);
#endif
        StereoPairDiagnosticsCommand = new RelayCommand<IProduct>(NavigateToStereoPairDiagnostics);
        ItemSelectedCommand = new RelayCommand<ArchetypeGroupedItemViewModel>(ItemSelected);

        ListArchetypeType = ListArchetypeTypesEnum.Settings;
    }

    public RelayCommand<IProduct> NavigationCommand { get; }
    public RelayCommand<IProduct> NavigateToSpatialInteractionsCommand { get; }
    public RelayCommand<IProduct> StereoPairDiagnosticsCommand { get; }
    public RelayCommand<ArchetypeGroupedItemViewModel> ItemSelectedCommand { get; }

    private IProductList ProductList => _productList.Value;
    private ISpeakerLinkGroupManager SpeakerLinkGroupManager => _speakerLinkGroupManager.Value;
    private INavigationService NavigationService => _navigationService.Value;
    private IFeatureFlagManager FeatureFlagManager => _featureFlagManager.Value;
    
    /// <inheritdoc/>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = ProductList.ResolveByJabberId(parameters[JabberIdKey]);
        return base.OnViewInitializedAsync(parameters);
    }

    /// <inheritdoc/>
    protected override async Task OnDerivedLoadAsync()
    {
        if (_product is not null)
        {
            await LoadSettingsListAsync(_product);
        }
    }
    private async Task LoadSettingsListAsync(IProduct product)
    {
        using (PageLoader.CreateLoadingScope())
        {
            await GenerateSettingsItemListAsync(product);
        }
    }

    private async Task GenerateSettingsItemListAsync(IProduct product)
    {
        var specificSettings = new GroupListObservableCollection();
            
        var speakerRoleGroup = await GetSpeakerCategoryAsync(product);

        if (speakerRoleGroup.Any())
        {
            specificSettings.Add(speakerRoleGroup);
        }
        
        var pairGroup= await GetPairCategory(product);
        if(pairGroup.Any())
            specificSettings.Add(pairGroup);
        
        GroupedList = specificSettings;
    }

    private async Task<GroupedActionCellsViewModel> GetSpeakerCategoryAsync(IProduct product)
    {
        var group =
            new GroupedActionCellsViewModel(product.FriendlyName,
                new List<ActionCellBaseViewModel>());
        var specificItem = await CreateSpecificSpeakerItemAsync(product, false);
        group.Add(specificItem);
        var secondaries = await SpeakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(product);

        bool hasMultipleSecondaries = secondaries.Count > 1;
        foreach (var sec in secondaries)
        {
            if (!product.IsConnected)
            {
                _ = await sec.ConnectionManager.PingAsync(false);
            }

            var specificSecondaryItem = await CreateSpecificSpeakerItemAsync(sec, hasMultipleSecondaries);
            group.Add(specificSecondaryItem);
        }

        return group;
    }

    private async Task<GroupedActionCellsViewModel> GetPairCategory(IProduct product)
    {
        var group =
            new GroupedActionCellsViewModel(FeatureResources.StereoPairSettingsPairSettings,
                new List<ActionCellBaseViewModel>());

        bool hasUwbSupport = _product.ProductType.Capabilities.TypeCapabilities.SupportsUwb
                             && await _product.Uwb.IsUwbAvailableAsync() is true;
        if (!hasUwbSupport)
        {
            var secondaryPair = _product.FindStereoPair(ProductList.Products);
            hasUwbSupport = secondaryPair?.ProductType.Capabilities.TypeCapabilities.SupportsUwb == true
                            && await secondaryPair.Uwb.IsUwbAvailableAsync() is true;
        }

        Unfinished.SweetSpot.TODO("TELNEMEX-1467: Remove statistics once SweetSpot feature is complete");
        hasUwbSupport &= StaticBuildTypeManager.IsInternalOrDebug
                         || FeatureFlagManager.SweetSpotBetaEnabled(EvaluationContext.WithoutProductContext);

        if (hasUwbSupport)
        {
            group.Add(new CommandActionCellViewModel(FeatureResources.FlexibleSweetSpotExperienceUwbFeaturesTitle,
#if !IOS
                NavigateToSpatialInteractionsCommand, commandParameter: product
#else
                NavigationCommand, commandParameter: product
#endif
            ));
        }

        Version.TryParse(product.ProductInfo.SoftwareVersion, out Version? productVersion);
        
        if(productVersion > new Version(2, 5, 4) && (StaticBuildTypeManager.IsInternalOrDebug || FeatureFlagManager.SpeakerLinkDiagnosticsEnabled(EvaluationContext.WithoutProductContext)))
        {
            group.Add(new CommandActionCellViewModel("Stereo Pair Diagnostics",
                StereoPairDiagnosticsCommand, commandParameter: product
            ));
        }
        
        return group;
    }
    
    private async Task<CommandActionCellViewModel> CreateSpecificSpeakerItemAsync(IProduct product, bool hasMultipleSecondaries)
    {
        var role = await product.SpeakerLink.GetSpeakerRoleAsync();

        string subtitle = hasMultipleSecondaries
            ? GetRoleOrChannel(role) + " - " + product.FriendlyName
            : GetRoleOrChannel(role);

        return new CommandActionCellViewModel(subtitle, NavigationCommand, ImageType.Speaker, commandParameter: product)
        {
            SubTitle = product.ProductType.DisplayName
        };
    }

    private string GetRoleOrChannel(SpeakerLinkPairRole? role)
    {
        return role?.Channel is SpeakerLinkChannel.Mono or SpeakerLinkChannel.Stereo
            ? role?.Role switch
            {
                SpeakerLinkRole.Primary => "Primary",
                SpeakerLinkRole.Secondary => "Secondary",
                _ => FeatureResources.GeneralUnknown
            }
            : role?.Channel switch
            {
                SpeakerLinkChannel.Left => FeatureResources.GenericLeft,
                SpeakerLinkChannel.Right => FeatureResources.GenericRight,
                _ => StaticBuildTypeManager.IsInternalOrDebug
                    ? "Problem with secondary's IP / caching"
                    : FeatureResources.GeneralUnknown,
            };
    }

    private void NavigateToProductInfo(IProduct product)
    {
        NavigationService.NavigateToProductInfo(product.ProductInfo.JabberId, false);
    }

    private void NavigateToSpatialInteractions(IProduct product)
    {
#if !IOS
        NavigationService.NavigateToProductInfoUwbFeatures(false, [product.ProductInfo, product.FindStereoPair(ProductList.Products)?.ProductInfo]);
#endif
    }

    private void NavigateToStereoPairDiagnostics(IProduct product)
    {
        NavigationService.NavigateToStereoPairDiagnostics(product.ProductInfo.JabberId);
    }
    
    private void ItemSelected(ArchetypeGroupedItemViewModel item)
    {
        item.NavigationCommand.TryExecute(item.Parameter);
    }
}
