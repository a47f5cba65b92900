/*
 * Builds an informational page. A fixed header image fills the top slot, and two multiline action
 * cells are stacked in the main container, each driven by its own child view model from the page
 * model. All views are created once, from the constructor.
 */
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Google;

namespace OneApp.Pages.ProductSetup.Google;

public class GoogleCastLearnPage : ImageContentArchetype
{
    private GoogleCastLearnPageModel _viewModel;
    private CustomImage _imageView = new CustomImage();

    public GoogleCastLearnPage(GoogleCastLearnPageModel viewModel) : base(viewModel, true)
    {
        _viewModel = viewModel;

        GenerateDesign();
    }

    private void GenerateDesign()
    {
        _imageView.LocalImage = ImageType.CastHeader;
        TopContainer = _imageView;
        
        // Zero spacing lets the two cells sit directly against each other.
        StackLayout stackLayout = new StackLayout
        {
            Spacing = 0        
        };
                     
        // The order of the adds sets the order on screen, so the LearCastWebViewModel cell comes
        // first.
        MultilineInfoActionCell googleHomeLinkAction = new MultilineInfoActionCell(_viewModel.LearCastWebViewModel);      
        stackLayout.Children.Add(googleHomeLinkAction);           
        
        MultilineInfoActionCell searchAppInfo = new MultilineInfoActionCell(_viewModel.LearnCastAppViewModel);       
        stackLayout.Children.Add(searchAppInfo);
        Container = stackLayout;
    }
}
