/*
 * Shows the tutorial start page during product setup. The constructor wires the hero button to
 * advance to the next setup component and the secondary button to skip the current phase. On view
 * initialization, the product type's display name from the setup parameters is formatted into the
 * title and description, and the image type and product info are set before base initialization
 * runs.
 */
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.PageModels.Features.ProductSetup.Tutorial;

public class ProductTutorialStartViewModel : ImageTextArchetypeViewModel
{
    public ProductTutorialStartViewModel()
    {
        FooterViewModel.UseHeroButton(FeatureResources.TutorialStartLabel, new RelayCommand(Next));
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralLater, new RelayCommand(Skip));
    }

    /// <inheritdoc />
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var productType = SetupConductor.Parameters.Product.ProductType.DisplayName;

        PageTitle = FeatureResources.ProductTutorialStartTitle.SafeFormat(productType);
        FormattedText = new FormattedText(FeatureResources.ProductTutorialStartDescription.SafeFormat(productType), false);
        ProductImageType = ProductImageType.ProductTutorialStart;
        ProductInfo = SetupConductor.Parameters.Product.ProductInfo;

        // Page fields are filled before the base call, so they are already set when base
        // initialization proceeds.
        return base.OnViewInitializedAsync(parameters);
    }

    private void Next()
    {
        SetupConductor.NextComponentAsync(null);
    }

    private void Skip()
    {
        SetupConductor.SkipCurrentPhaseAsync();
    }
}
