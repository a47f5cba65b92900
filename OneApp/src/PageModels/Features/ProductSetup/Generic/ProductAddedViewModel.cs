/*
 * Builds the success page shown after a product has been added. SetViewData runs when the view
 * initializes. It reads the product from the setup conductor, resolves its product type and picks
 * a header text and a secondary button label by that type. The secondary button is registered only
 * after SetViewData, because its label comes from there, while the Done hero button is bound in
 * the constructor. Both buttons end setup through the conductor with a finished parameter: Done
 * passes false and the add-another action passes true.
 */
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Providers.ProductGuide;
using OneApp.Core.Models.Controls;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Enums.Pairing;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Setup;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using System.Collections.Generic;
using OneApp.Application.Extensions;

namespace OneApp.PageModels.Features.ProductSetup.Generic;

public class ProductAddedViewModel : ImageContentArchetypeViewModel
{
    #region Private Fields

    private bool _hasLearnHowContent;
    private ColorMetadata _color;
    private FormattedText _formattedText;
    private bool _productIsVerified;

    #endregion Private Fields

    #region Properties

    #region Public Properties

    /// <summary>
    /// The back button is hidden on this page, so the user moves on through the footer buttons.
    /// </summary>
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Hidden;

    public string ButtonContentPrimary => FeatureResources.GeneralDone;

    public string ButtonContentSecondary { get; private set; }

    public FormattedText FormattedText    
    {
        get => _formattedText;
        private set => Set(ref _formattedText, value);
    }
    
    public bool ProductIsVerified
    {
        get => _productIsVerified;
        private set => Set(ref _productIsVerified, value);
    }

    public ColorMetadata Color
    {
        get => _color;
        private set => Set(ref _color, value);
    }

    #endregion Public Properties

    #endregion Properties

    #region Constructors

    public ProductAddedViewModel()
    {
        PageTitle = FeatureResources.PageTitlsolleDexAdded;
        FooterViewModel.IsStatic = true;
        FooterViewModel.UseHeroButton(ButtonContentPrimary, new GuardedRelayCommand(PrimaryAction));
    }

    #endregion

    #region Callbacks

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        SetViewData();
        // This is registered here rather than in the constructor because ButtonContentSecondary is
        // only assigned inside SetViewData.
        FooterViewModel.UseSecondaryButton(ButtonContentSecondary, new GuardedRelayCommand(AddAnotherProductAction));
        return base.OnViewInitializedAsync(parameters);
    }

    #endregion Callbacks

    #region Private Helpers
    private void SetViewData()

    {
        ProductInfo = SetupConductor.Parameters.ProductInfo;

        string productButtonText = string.Empty;

        // When no color was chosen, the Id of a freshly constructed ColorMetadata is used as the
        // fallback.
        ProductAssetColorId = SetupConductor.Parameters.Color?.Id ?? new ColorMetadata().Id;
        ProductType = ProductTypeFactory.GetByProductInfo(SetupConductor.Parameters.ProductInfo);

        // Both earphone types share the earphones header and the plural learn-how label. The
        // headphone branch below uses the same plural label.
        if (ProductType == ProductTypeFactory.AllProducts.TelveRoE8 || ProductType == ProductTypeFactory.AllProducts.TelveRoE8MKII)
        {
            productButtonText = FeatureResources.ProductAddedButtonLearnHowToUseThem;
            FormattedText = new FormattedText(FeatureResources.ProductAddedHeaderLabelEarphones);
        }
        else if (ProductType == ProductTypeFactory.AllProducts.TelveRoH93Gen )
        {
            productButtonText = FeatureResources.ProductAddedButtonLearnHowToUseThem;
            FormattedText = new FormattedText(FeatureResources.ProductAddedHeaderLabelHeadphones);
        }
        
        else if (Equals(ProductType, ProductTypeFactory.AllProducts.T38))
        {
            productButtonText = FeatureResources.ProductAddedButtonLearnHowToUseIt;
            FormattedText = new FormattedText(FeatureResources.ProductAddedSuccessTextReadyToUse.SafeFormat(ProductType.DisplayName));
        }
        else if(Equals(ProductType, ProductTypeFactory.AllProducts.DH14) || Equals(ProductType, ProductTypeFactory.AllProducts.DE16))
        {
            // These two types get no learn-how label and are marked verified. If guides exist for
            // them, the secondary button ends up with a null label.
            productButtonText = null;
            FormattedText = new FormattedText(FeatureResources.ProductAddedPairedBodyLabelPlaceholder.SafeFormat(ProductType.DisplayName));
            ProductIsVerified = true;
        }
        else
        {
            productButtonText = FeatureResources.ProductAddedButtonLearnHowToUseIt;
            FormattedText = new FormattedText(FeatureResources.ProductAddedSuccessText.SafeFormat(ProductType.DisplayName));
        }

        // The learn-how label is only used when ProductGuideMapper returns guides for this type.
        // Otherwise the add-another label is used, provided the start type allows going back to
        // the start location.
        _hasLearnHowContent = ProductGuideMapper.GetProductGuides(ProductType) != null;

        if (_hasLearnHowContent)
        {
            ButtonContentSecondary = productButtonText;
            return;
        }

        // When neither condition holds, ButtonContentSecondary is left unassigned by this method.
        if (SetupConductor.Parameters.StartType.CanGoToStartLocation())
        {
            ButtonContentSecondary = FeatureResources.ProductAddedButtonAddAnother;
        }
    }

    #endregion Private Helpers

    #region Command methods

    private void PrimaryAction()
    {
        // The call is not awaited. The boolean in the finished parameter is the only difference
        // from AddAnotherProductAction.
        SetupConductor.NextComponentAsync(TaskParams.CreateFinishedParameter(false));
    }

    private void AddAnotherProductAction()
    {
        SetupConductor.NextComponentAsync(TaskParams.CreateFinishedParameter(true));
    }

    #endregion Command methods
}
