/*
 * Builds a notification feed card: a rounded grey border holding an image above a padded stack
 * with date, header and message, each bound by name to a FeedProductCellModel. A tap anywhere on
 * the card runs the model's TapCommand with the model itself as parameter, and
 * OnBindingContextChanged keeps that parameter current.
 */
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using OneApp.ViewModels.Notifications;
using Shapes = Microsoft.Maui.Controls.Shapes;

namespace OneApp.Views.Notifications;

internal class FeedProductCell : ContentView
{
    private readonly VerticalStackLayout _stack = [];
    private readonly VerticalStackLayout _innerStack = [];
    private readonly TapGestureRecognizer _tapGesture = new();

    public FeedProductCell()
    {
        Padding = new Thickness(16, 12);

        _tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(FeedProductCellModel.TapCommand));

        GestureRecognizers.Add(_tapGesture);

        // The call order sets the layout: the border must wrap _stack first, the image goes above
        // the inner stack, and the labels fill it top to bottom as date, header, message.
        CreateContent();
        CreateImage();
        CreateInnerStack();
        CreateDate();
        CreateHeader();
        CreateMessage();
    }

    protected override void OnBindingContextChanged()
    {
        _tapGesture.CommandParameter = BindingContext;
        base.OnBindingContextChanged();
    }

    private void CreateContent()
    {
        _stack.Spacing = 0;
        // The border is input-transparent, so taps are left to the card's own gesture recognizer.
        Border border = new()
        {
            InputTransparent = true,
            StrokeShape = new Shapes.RoundRectangle()
            {
                CornerRadius = 3,
                BackgroundColor = RalvinexColors.HighlightGrey,
                StrokeThickness = 1
            },
            StrokeThickness = 1,
            Content = _stack,
            BackgroundColor = RalvinexColors.SelectedGrey,
            Padding = new Thickness(0)
        };

        Content = border;
    }

    private void CreateImage()
    {
        // Downloaded images are cached for two hours, and the binding sets the Uri from ImageUrl.
        UriImageSource source = new() { CacheValidity = new TimeSpan(2, 0, 0) };
        source.SetBinding(UriImageSource.UriProperty, nameof(FeedProductCellModel.ImageUrl));

        // A fixed 200-unit height with AspectFill crops the image to fill the width, and
        // IsAnimationPlaying lets animated images play.
        Image image = new()
        {
            HorizontalOptions = LayoutOptions.Fill,
            HeightRequest = 200,
            Aspect = Aspect.AspectFill,
            IsAnimationPlaying = true,
            Source = source
        };
        _stack.Children.Add(image);
    }

    private void CreateInnerStack()
    {
        _innerStack.Spacing = 8;
        _innerStack.Padding = new Thickness(16, 14);
        _stack.Children.Add(_innerStack);
    }

    private void CreateDate()
    {
        B21Label dateLabel = new();
        dateLabel.SetBinding(Label.TextProperty, nameof(FeedProductCellModel.Date));
        _innerStack.Children.Add(dateLabel);
    }

    private void CreateHeader()
    {
        H3Label header = new()
        {
            MaxLines = 5
        };
        header.SetBinding(Label.TextProperty, nameof(FeedProductCellModel.Header));
        _innerStack.Children.Add(header);
    }

    private void CreateMessage()
    {
        // The message is cut after two lines with an ellipsis at the end, while the header allows
        // up to five lines.
        B21Label message = new()
        {
            LineBreakMode = LineBreakMode.TailTruncation,
            MaxLines = 2
        };
        message.SetBinding(Label.TextProperty, nameof(FeedProductCellModel.Message));
        _innerStack.Children.Add(message);
    }

}
