/*
 * Draws a 36 by 36 grey square with rounded corners and a centred black label. Whatever the label
 * shows comes from a LabelViewModel passed to AttachViewModel, which sets this view's context; the
 * label's own context is bound to ".", so it follows the view's whenever that changes.
 */
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Media.ViewModels.FavouritesSection.TrackSection;
using OneApp.Styles;
using TextAlignment = Microsoft.Maui.TextAlignment;

namespace OneApp.Views.Media;

public class ThumbnailTrackNumberView : ContentView
{
    private const int CornerRadius = 4;
    private const int SquareSize = 36;
    private readonly B21Label _label;

    public ThumbnailTrackNumberView()
    {
        // The view and its border request the same size, so the border fills the view exactly.
        HeightRequest = SquareSize;
        WidthRequest = SquareSize;
        
        var border = new Border
        {
            BackgroundColor = RalvinexColors.HighlightGrey,
            StrokeThickness = 0,
            StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = CornerRadius },
            HeightRequest = SquareSize,
            WidthRequest = SquareSize,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center
        };

        Content = border;
        
        _label = new B21Label();
        _label.VerticalOptions = LayoutOptions.Center;
        _label.HorizontalOptions = LayoutOptions.Center;
        _label.HorizontalTextAlignment = TextAlignment.Center;
        _label.VerticalTextAlignment = TextAlignment.Center;
        // The text colour is fixed here rather than bound, so it stays black whatever the view
        // model holds.
        _label.TextColor = RalvinexColors.RalvinexBlack;
        
        border.Content = _label;
        
        SetupBindings();
    }

    public void AttachViewModel(LabelViewModel viewModel)
    {
        BindingContext = viewModel;
    }

    private void SetupBindings()
    {
        ControlBaseBinder.SetupControlBaseBindings(this);
        _label.SetupBindings();
        // Binding to "." gives the label the same LabelViewModel as this view.
        _label.SetBinding(BindingContextProperty, ".");
    }
}
