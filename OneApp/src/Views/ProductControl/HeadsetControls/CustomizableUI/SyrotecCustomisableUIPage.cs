/*
 * Builds a customisation page with a part selector at the top, a product image overlaid by an
 * animation and an update dialog, an element selector, and a section view for each cell section of
 * the view model. The page tracks the selected element and part itself so it can show or hide the
 * force press animation locally, and it then forwards each selection to the view model's command.
 * The image is shown only while the animation is hidden, so the grid shows one of the two at a
 * time. Both the image and the animation fade while the view model's ShowUpdateDialog is true.
 */
using CommunityToolkit.Maui.Converters;

using OneApp.Controls.Converters;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Dialogs;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Tabbars;
using OneApp.Core.Models.Animation;
using OneApp.Layouts.Archetypes;
using OneApp.Utilities.Extensions;
using OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI;
using OneApp.Views.Cells;

namespace OneApp.Views.ProductControl.HeadsetControls.CustomizableUI;

public class SyrotecCustomisableUIPage : ContentArchetype
{
    private readonly SyrotecCustomisableUIPageViewModel _viewModel;
    private readonly AppAnimationView _animation = new AppAnimationView();
    /// <summary>
    /// Local copies of the selections; UpdateAnimation reads both on every tap of either selector.
    /// </summary>
    private SyrotecUiCustomisationElementEnum _element = SyrotecUiCustomisationElementEnum.ForcePress; // We start in "Force press" mode
    private SyrotecUiCustomisationPartEnum _part = SyrotecUiCustomisationPartEnum.Right; // We start in "Right" headphone

    public SyrotecCustomisableUIPage(SyrotecCustomisableUIPageViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        CreateUI();
    }

    private void CreateUI()
    {
        var contentStackLayout = new AppStackLayout(StackOrientation.Vertical);

        var partSelector = new SegmentedControl {Margin = new Thickness(16, 0)};
        contentStackLayout.Children.Add(partSelector);
        // Updates the local animation state first and then forwards the same segment text to the
        // view model, which may have no command set.
        partSelector.OnTapCommand = new Command<string>(parameter =>
        {
            OnPartChanged(parameter);
            _viewModel.PartChangedCommand?.TryExecute(parameter);
        });
        _viewModel.TopSelectorItems.ForEach(part =>
        {
            partSelector.AddSegment(part);
        });
        // First throws if TopSelectorItems is empty, so the view model must supply at least one
        // part; the same holds for BottomSelectorItems below.
        partSelector.SelectedSegment = _viewModel.TopSelectorItems.First();

        // All three children share the single grid cell, so the animation overlays the image and
        // the dialog, aligned to the end, sits at the bottom over both.
        var productImageGrid = new Grid();
        var image = GetProductImage();
        var productAnimation = GetProductAnimation();
        
        var requiresUpdateDialog = new MelteFenDialogView { VerticalOptions = LayoutOptions.End };
        requiresUpdateDialog.AttachViewModel(_viewModel.RequiresUpdateNotificationVM);
      
        productImageGrid.Children.Add(image);
        productImageGrid.Children.Add(productAnimation);
        productImageGrid.Children.Add(requiresUpdateDialog);
        
        contentStackLayout.Children.Add(productImageGrid);
        
        var elementSelector = new SegmentedControl {Margin = new Thickness(16, 4, 16, 24)};
        contentStackLayout.Children.Add(elementSelector);
        elementSelector.OnTapCommand = new Command<string>(parameter =>
        {
            OnElementChanged(parameter);
            _viewModel.ElementChangedCommand.TryExecute(parameter);
        });
        _viewModel.BottomSelectorItems.ForEach(part =>
        {
            // Each bottom item gives its Icon as the segment key and its FontImage as the glyph,
            // which is why selection and taps use the Icon text.
            elementSelector.AddSegment(part.Icon, part.FontImage);
        });
        elementSelector.SelectedSegment = _viewModel.BottomSelectorItems.First().Icon;
        elementSelector.SetBinding(IsVisibleProperty, nameof(_viewModel.ShowElementSelector));
        
        foreach (var cellsSection in _viewModel.CellSectionsList)
        {
            // Every section is always added; whether it shows is left to the section's own
            // IsVisible binding.
            contentStackLayout.Children.Add(new SyrotecUiCustomisationSectionView(cellsSection){Margin = new Thickness(0, 0, 0, 28)});
        }
        
        Container = contentStackLayout;
    }
    
    private CustomImage GetProductImage()
    {
        var productImage = new CustomImage 
        {
            ProductInfo = _viewModel.ProductInfo,
            Aspect = Aspect.AspectFit
        };
        
        productImage.SetBinding(CustomImage.ProductImageProperty, nameof(_viewModel.ProductImageType));
        BindOpacityToUpdateDialog(productImage);

        // The binding's source is the animation rather than the view model, and
        // InvertedBoolConverter flips it, so the image shows exactly when the animation is hidden.
        productImage.SetBinding(IsVisibleProperty, new Binding(nameof(_animation.IsVisible),
            converter: new InvertedBoolConverter(), source: _animation));
        
        return productImage;
    }
    
    private AppAnimationView GetProductAnimation()
    {
        _animation.HorizontalOptions = LayoutOptions.Fill;
        _animation.VerticalOptions = LayoutOptions.Fill;
        // AutoPlay is off, so the animation only moves when UpdateAnimation sets its progress.
        _animation.AnimationType = LottieAnimationTypes.HeadphoneForcePress;
        _animation.AutoPlay = false;
        _animation.HeightRequest = 375;
        _animation.WidthRequest = 375;
        
        BindOpacityToUpdateDialog(_animation);

        return _animation;
    }
    
    private void OnElementChanged(string selectedElement)
    {
        _element = selectedElement.ConvertToElementEnum();
        UpdateAnimation();
    }

    private void OnPartChanged(string selectedPart)
    {
        _part = selectedPart.ConvertToPartEnum();
        UpdateAnimation();
    }
    
    private void UpdateAnimation()
    {
        // The animation is shown only for force press on the right or left part; any other part or
        // element hides it and leaves the image visible.
        var shouldDisplayAnimation = _part is SyrotecUiCustomisationPartEnum.Right or SyrotecUiCustomisationPartEnum.Left;
        var shouldShowButtonPress = _element == SyrotecUiCustomisationElementEnum.ForcePress;
        
        _animation.IsVisible = shouldShowButtonPress && shouldDisplayAnimation;
        
        if (shouldShowButtonPress && shouldDisplayAnimation)
        {
             // Progress 0 shows the right-side frame and 1 the left-side frame. Example: selecting
             // Left while in force press mode makes the animation visible and plays it at progress
             // 1.
             var progress = _part == SyrotecUiCustomisationPartEnum.Right ? 0f : 1f;
            _animation.PlayProgress(progress);
        }
        
    }
    
    private void BindOpacityToUpdateDialog(BindableObject element)
    {
        element.SetBinding(OpacityProperty, nameof(_viewModel.ShowUpdateDialog),
            converter: new BoolToOpacityConverter { Inverted = true });
    }

    private class SyrotecUiCustomisationSectionView : ContentView
    {
        public SyrotecUiCustomisationSectionView(SyrotecUiCustomisationSectionViewModel viewModel)
        {
            // The binding context is set first so the IsVisible binding below resolves against
            // this section's view model.
            BindingContext = viewModel;
            this.SetBinding(IsVisibleProperty, nameof(viewModel.IsVisible));
            
            Content = new GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.ActionCellBaseViewModel>(viewModel.Cells);
        }
    }
}
