/*
 * Builds the whole brand check error page in code, once, when the page is constructed. The three
 * sections stack in a grid whose rows share the page height in a 55/25/20 star ratio. The image
 * source and error message are bindings by property name, so they follow the page's binding
 * context. The button commands and continue text are read from the view model a single time.
 */
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.PageModels.BrandProtection;
using OneApp.Strings;

namespace OneApp.Pages.BrandProtection;

/// <summary>
/// Error page shown when a product fails the brand check: product image, error text, then support
/// and continue buttons.
/// </summary>
public class BrandProtectionPage : BasePage
{
    private readonly BrandProtectionPageModel _viewModel;

    public BrandProtectionPage(BrandProtectionPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        // This must run after _viewModel is assigned, because the button builder reads its
        // commands and text.
        SetupContent();
    }

    private void SetupContent()
    {
        VisualElement productImage = CreateImage();
        VisualElement errorLayout = CreateErrorLayout();
        VisualElement buttonsLayout = CreateButtonsLayout();
        
        // The image keeps the default row 0. Only the two later sections need an explicit row.
        Grid.SetRow(errorLayout, 1);
        Grid.SetRow(buttonsLayout, 2);
        
        // Star heights split the space by weight: on an 800-unit-tall page the rows get 440, 200
        // and 160.
        var grid = new Grid
        {
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition {Height = new GridLength(55, GridUnitType.Star)},
                new RowDefinition {Height = new GridLength(25, GridUnitType.Star)},
                new RowDefinition {Height = new GridLength(20, GridUnitType.Star)}
            },
            Children =
            {
                productImage,
                errorLayout,
                buttonsLayout
            }
        };
        
        Content = grid;
    }

    private VisualElement CreateImage()
    {
        var image = new CustomImage
        {
            Aspect = Aspect.AspectFit,
            ProductImage = Core.Models.Images.ProductImageType.DataIsMissing
        };

        // nameof yields only the path "ProductInfo", which is resolved on the binding context at
        // runtime, not on _viewModel itself.
        image.SetBinding(Image.SourceProperty, nameof(_viewModel.ProductInfo));

        return image;
    }
    
    private VisualElement CreateErrorLayout()
    {
        var errorTitleLabel = new H2Label
        {
            Text = FeatureResources.GeneralSomethingWentWrong,
            FontSize = 30,
            Margin = new Thickness(18, 0)
            
        };

        var errorLabel = new B12Label
        {
            LineBreakMode = LineBreakMode.WordWrap,
            Margin = new Thickness(18, 0)
        };
        // The message comes from the view model, and the title above it is fixed.
        errorLabel.SetBinding(Label.TextProperty, nameof(_viewModel.ErrorMessage));

        var layout = new VerticalStackLayout
        {
            Children = { errorTitleLabel, errorLabel }
        };
        return layout;
    }
    
    private VisualElement CreateButtonsLayout()
    {
        var contactSupportButton = new SecondaryButton
        {
            Text = FeatureResources.StereoPairIssuesInfoContactButton,
            Command = _viewModel.ContactSupportCommand
        };

        // Text is assigned, not bound, so later changes to ContinueSetup will not refresh the
        // button.
        var continueSetupButton = new PrimaryButton
        {
            Command = _viewModel.NextCommand,
            Text = _viewModel.ContinueSetup
        };

        // Child order sets the on-screen order, with support above continue.
        var buttonsLayout = new VerticalStackLayout
        {
            Children = {contactSupportButton, continueSetupButton}
        };

        return buttonsLayout;
    }
}
