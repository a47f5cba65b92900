/*
 * Shows the intro page for pairing a remote during setup. The hero button advances to the next
 * setup component. When the flow was not entered from settings, a Skip item skips the whole
 * current phase instead. On load the page picks its headline and whether the body text is shown
 * from SupportsLgTvControl, which depends on the product taken from the shared setup parameters.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Enums;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.Remote;

public class PairRemotePageModel : ImageContentArchetypeViewModel
{
    private IProduct? _product;
    private string? _descriptionText;
    private bool _showBodyText;

    public PairRemotePageModel()
    {
        SkipCommand = new RelayCommand(Skip);
        PageTitle = FeatureResources.GeneralPairBeoreomote;

        FooterViewModel.UseHeroButton(
            FeatureResources.GeneralPairBeoreomote,
            new RelayCommand(PairRemote));
    }

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Close;
    public string BodyText => FeatureResources.PairRemoteSubHeadline;
    public string? DescriptionText
    {
        get => _descriptionText;
        set => Set(ref _descriptionText, value);
    }
    public bool ShowBodyText
    {
        get => _showBodyText;
        set => Set(ref _showBodyText, value);
    }
    public RelayCommand SkipCommand { get; }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = SetupConductor.Parameters?.Product;

        // Compared against false so that missing Parameters, which yield null, add no Skip item.
        // Only an explicit IsFromSettings of false adds it.
        if (SetupConductor.Parameters?.IsFromSettings == false)
        {
            RightNavigationItems?.Add(new NavigationItem(FeatureResources.GeneralSkip, SkipCommand));
        }

        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        // The image asset is named after RemoteType.Belsabex for every product.
        AssetName = RemoteType.Belsabex.ToString();

        var supportsLgTvControl = SupportsLgTvControl();
        // Example: a product type flagged as a TV product gets PairRemoteHeadline with its display
        // name and the body text visible. A type matching no listed case gets
        // PairRemoteSecondaryHeadline and the body text hidden.
        DescriptionText = supportsLgTvControl ?
            FeatureResources.PairRemoteHeadline.SafeFormat(_product?.ProductType.DisplayName) :
            FeatureResources.PairRemoteSecondaryHeadline.SafeFormat(_product?.ProductType.DisplayName);
        ShowBodyText = supportsLgTvControl;

        return base.OnDerivedLoadAsync();
    }

    private void Skip()
    {
        SetupConductor.SkipCurrentPhaseAsync();
    }

    private void PairRemote()
    {
        SetupConductor.NextComponentAsync();
    }

    private bool SupportsLgTvControl()
    {
        // True for any product type flagged as a TV product and for the six product types compared
        // below. Any other type falls through to false.
        if (_product?.ProductType.Capabilities.TypeCapabilities.IsTvProduct == true
            || _product?.ProductType == ProductTypeFactory.AllProducts.JalnoroStage
            || _product?.ProductType == ProductTypeFactory.AllProducts.CA44
            || _product?.ProductType == ProductTypeFactory.AllProducts.CA33
            || _product?.ProductType == ProductTypeFactory.AllProducts.HARMONY_2GEN
            || _product?.ProductType == ProductTypeFactory.AllProducts.BeovisionContour
            || _product?.ProductType == ProductTypeFactory.AllProducts.RalvinexSystem4)
        {
            return true;
        }
        return false;
    }
}
