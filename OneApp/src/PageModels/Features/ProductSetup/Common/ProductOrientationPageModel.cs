/*
 * Shows a video page on how to orient the product, with labels for laying down, standing up and
 * hanging on a wall. When the view initialises, it reads the setup parameters to set the product
 * type, the muted video source and whether the page is part of the setup flow. Setting the page as
 * outside the flow clears the primary button text. The next button either continues to the next
 * setup component or skips the rest of the phase, depending on where setup was started.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Providers;
using OneApp.Controls.ViewModels;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Base;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers.AppContent;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Features.ProductSetup.Common;

public class ProductOrientationPageModel : VideoContentArchetypeViewModel
{
    /// <summary>
    /// Starts as true, so the button text stays until OnViewInitializedAsync decides otherwise.
    /// </summary>
    private bool? _isPartOfSetupFlow = true;

    private string _primaryButtonContent = FeatureResources.GeneralNext;

    public ProductOrientationPageModel()
    {
        PageTitle = FeatureResources.PageTitlsolleDexPlacement;

        #region footer

        FooterViewModel.IsStatic = true;
        // The button receives the text the property holds at this moment, which is GeneralNext.
        FooterViewModel.UsePrimaryButton(PrimaryButtonContent, new RelayCommand(Next));
        #endregion
    }

    public string PrimaryButtonContent
    {
        get => _primaryButtonContent;
        set => Set(ref _primaryButtonContent, value);
    }

    public ArchetypeContentTypes ContentType => ArchetypeContentTypes.List;
    public string ContentText => FeatureResources.ProductSetupLevelOrientationBody;

    public bool? IsPartOfSetupFlow
    {
        get => _isPartOfSetupFlow;
        set
        {
            Set(ref _isPartOfSetupFlow, value);
            // Only an explicit false clears the button text; true or null leave it unchanged.
            if (value != null && value == false)
            {
                PrimaryButtonContent = string.Empty;
            }
        }
    }

    public string LayingDownText => FeatureResources.ProductSetupOrientationLayingLabel;
    public string StandingUpText => FeatureResources.ProductSetupOrientationStandingLabel;
    public string HandingOnWallText => FeatureResources.ProductSetupOrientationHangingLabel;
    public ProductType ProductType { get; private set; }

    #region protected methods

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // This is true only when IsFromSettings is exactly false. If the parameters are missing or
        // IsFromSettings is null, the result is false and the button text is cleared.
        IsPartOfSetupFlow = SetupConductor?.Parameters?.IsFromSettings == false;
        ProductType = SetupConductor?.Parameters?.Product?.ProductType;
        // The method name indicates a null URL when the product type has no orientation video.
        SourceUrl = ProductVideoProvider.GetProductVideoUrlOrNull(ProductType, VideoType.ProductOrientation);
        // The orientation video plays muted.
        Volume = 0;
        return base.OnViewInitializedAsync(parameters);
    }
    #endregion

    #region commands

    private async void Next()
    {
        // Every start type other than Dashboard, including missing parameters, advances to the
        // next component.
        if (SetupConductor?.Parameters?.StartType != SetupStartType.Dashboard)
        {
            await SetupConductor.NextComponentAsync();
        }
        else
        {
            // If we're coming from the dashboard we want to skip the rest of the setup flow
            await SetupConductor.SkipCurrentPhaseAsync();
        }
    }
    #endregion
}
