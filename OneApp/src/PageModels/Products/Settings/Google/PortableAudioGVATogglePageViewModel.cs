/*
 * Drives a page with one switch that turns Google voice assistant on or off for a portable
 * product. When the view initializes, the product is resolved from the id passed under the
 * JabberId key. Its current voice assistant status is then awaited and used to set the switch and
 * its description. Later flips of the switch run ToggleGva, which writes the new status to the
 * device and flips the switch back if that write throws. Url joins the CDN endpoint with a fixed
 * image path.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Layouts.Archetypes;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Products.Settings.Google;

public class PortableAudioGVATogglePageViewModel : FixedArchetypeModel
{
    private const string GvaImagePath = "/resource-files/16e6e5f307d74eceb4d912d9edf0f059_google_assitant.png";
    public const string JabberId = nameof(PortableAudioGVATogglePageViewModel);
    private readonly IProductList _productList;
    private IPortableProduct? _product;

    public PortableAudioGVATogglePageViewModel(IProductList productList)
    {
        Unfinished.Maintenance.TODO("Align image resources so we dont have hardcoded paths in the code.");
        _productList = productList;
        // The switch starts off, with the disabled description, and keeps that state if the status
        // read on initialization fails or is unavailable.
        ToggleViewModel = new SwitchWithDescriptionActionCellViewModel(FeatureResources.GoogleAssistantEnableTitle, false, FeatureResources.ProductControlGvaH9BodyDisabled)
        {
            ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(ToggleGva)
        };
        Url = StaticBuildTypeManager.CdnEndpoint() + GvaImagePath;
    }

    public SwitchWithDescriptionActionCellViewModel ToggleViewModel { get; }

    public string Url { get; }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Indexing the dictionary throws when the JabberId key is missing, and the `as` cast gives
        // null when the resolved product is not an IPortableProduct.
        _product = _productList.ResolveByJabberId(parameters[JabberId]) as IPortableProduct;
        _product.ThrowIfObjectIsNull();

        if (_product?.VoiceAssistant?.VoiceAssistantData != null)
        {
            var result = await _product.VoiceAssistant.VoiceAssistantData.ValueTask;
            if (result.IsSuccess)
            {
                // Only the exact AssistantSelectedSoftOnWiFiSetupComplete status counts as on, so
                // any other status shows the switch off. The value is set without invoking changes
                // so that loading the stored state is not treated as a user toggle.
                ToggleViewModel.SetValueWithoutInvokingChanges(result.Value.VoiceAssistantStatus == VoiceAssistantStatusEnum.AssistantSelectedSoftOnWiFiSetupComplete);
                ToggleViewModel.Description = !ToggleViewModel.Value ? FeatureResources.ProductControlGvaH9BodyDisabled : FeatureResources.ProductControlGvaH9BodyEnabled.SafeFormat(_product.ProductInfo.FriendlyName);
            }
        }
    }

    /// <summary>
    /// When this runs, switchAction.Value already holds the position the user just chose.
    /// </summary>
    private async void ToggleGva(SwitchActionCellViewModel switchAction)
    {
        if (_product == null)
        {
            return;
        }

        if (_product.VoiceAssistant == null)
        {
            // With no voice assistant to write to, the switch returns to its previous position.
            ToggleViewModel.SetValueWithoutInvokingChanges(!switchAction.Value);
            return;
        }

        // Turning off writes SelectedNoAssistant, so any other prior status is replaced, not
        // restored. The description is updated only after the device call succeeds.
        try
        {
            await _product.VoiceAssistant.SetVoiceAssistantStateAsync(switchAction.Value ? VoiceAssistantStatusEnum.AssistantSelectedSoftOnWiFiSetupComplete : VoiceAssistantStatusEnum.SelectedNoAssistant);
        }
        catch (Exception)
        {
            // Any exception from the device write returns the switch to its previous position and
            // leaves the description as it was.
            ToggleViewModel.SetValueWithoutInvokingChanges(!switchAction.Value);
            return;
        }
        ToggleViewModel.Description = !switchAction.Value ? FeatureResources.ProductControlGvaH9BodyDisabled : FeatureResources.ProductControlGvaH9BodyEnabled.SafeFormat(_product.ProductInfo.FriendlyName);
    }
}
