/*
 * Shows a centred empty-state image above a wrapping label, both fed by properties of the given
 * view model.
 */
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.ViewModels.Media;
using TextAlignment = Microsoft.Maui.TextAlignment;

namespace OneApp.Views.Media;

public class TidalEmptyStateControl : ContentView
{
    private readonly EmptyMyCollectionStateControlViewModel _viewModel;

    public TidalEmptyStateControl(EmptyMyCollectionStateControlViewModel viewModel)
    {
        _viewModel = viewModel;
        BindingContext = viewModel;
        SetupUI();
    }

    private void SetupUI()
    {
        ControlBaseBinder.SetupControlBaseBindings(this);

        var label = new B21Label
        {
            MaxLines = 0,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        // The label and image view models are read once here and attached directly, not bound, so
        // replacing EmptyStateLabelVM or EmptyStateImage later does not update this view.
        label.AttachViewModel(_viewModel.EmptyStateLabelVM);
        
        var image = new CustomImage();
        image.AttachViewModel(_viewModel.EmptyStateImage);
        
        // The 32 side margin keeps wrapped text away from the container's edges.
        var stackLayout = new StackLayout()
        {
            Spacing = 16,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(32, 0),
            Children = 
            {
                image,
                label
            }
        };
        
        Content = stackLayout;
    }
}
