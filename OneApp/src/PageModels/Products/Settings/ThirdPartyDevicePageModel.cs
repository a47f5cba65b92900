/*
 * Offers entry points for controlling third-party devices from one product, which is resolved by
 * jabber id when the view initializes. The body text is formatted with that product's type display
 * name. The PUC row starts setup through a lazily created initializer. The projector row navigates
 * to projector-mode editing and is visible only in internal or debug builds. Both actions use the
 * product stored at initialization.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings;

public class ThirdPartyDevicePageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Navigation parameter key. It is read with the dictionary indexer, so it must be present.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";

    private readonly IAppManagers _appManagers;
    /// <summary>
    /// The initializer is created only when Value is first read, in NavigateToPUCControls.
    /// </summary>
    private Lazy<IProductSetupInitializer> _productSetupInitializer;
    private readonly IAppServices _appServices;

    public ThirdPartyDevicePageModel(IAppManagers appManagers, IAppServices appServices, Lazy<IProductSetupInitializer> productSetupInitializer)
    {
        _appManagers = appManagers;
        _appServices = appServices;
        _productSetupInitializer = productSetupInitializer;
        PageTitle = FeatureResources.ControlThirdPartyDevicesTitle;
        PucSetupVm = new CommandActionCellViewModel(FeatureResources.PUCTitle, new RelayCommand(NavigateToPUCControls), ImageType.CHEVRON);
        ProjectorSetupVm = new CommandActionCellViewModel(Unfinished.CA44.Text("Projector mode"), new RelayCommand(NavigateToProjectorSetup), ImageType.CHEVRON)
        {
            IsVisible = StaticBuildTypeManager.IsInternalOrDebug
        };
    }

    public CommandActionCellViewModel PucSetupVm { get; }

    public CommandActionCellViewModel ProjectorSetupVm { get; }

    private IProduct? _product;

    private string? _bodyText;
    public string? BodyText
    {
        get
        {
            return _bodyText;
        }
        set
        {
            Set(ref _bodyText, value);
        }
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var jabberId = parameters[JabberIdKey];
        _product = _appManagers.ProductList.ResolveByJabberId(jabberId);
        // An unresolved product passes null as the format argument.
        BodyText = FeatureResources.ControlThirdPartyDevicesDescription.SafeFormat(_product?.ProductType?.DisplayName);

        await base.OnViewInitializedAsync(parameters);
    }

    private void NavigateToPUCControls()
    {
        // Not awaited, and _product is null if resolution failed.
        _productSetupInitializer.Value.InitializePUCIntroAsync(_product);
    }

    private void NavigateToProjectorSetup()
    {
        // Passes a null jabber id when no product was resolved.
        _appServices.Navigation.NavigateToEditProjectorMode(_product?.ProductInfo.JabberId);
    }
}
