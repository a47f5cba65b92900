/*
 * Presents an introduction sheet without the hero title. A 300-unit media box with rounded top
 * corners holds either a streaming video or a streaming image from the model's Url, followed by a
 * centred title, a summary and a button row. The row always has a dismiss button and, when the
 * model provides a HeroButtonViewModel, a hero button beside it in two equal columns. The video
 * starts hidden and muted and fades in once its media opens; Closed stops it and releases its
 * handler.
 */
using CommunityToolkit.Maui.Views;
using OneApp.Core.Models.Sheets;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using OneApp.Utilities.Commands;
using Shapes = Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Sheets;

public class HeroIntroductionSheet : HeroSheetBase
{
    private MediaElement? _videoView;
    private CustomImage? _imageView;
    private HeroButton? _heroButton;
    private readonly HeroIntroductionSheetModel? _model;
    private readonly H3Label _titelLabel = new H3Label();
    private readonly B11Label _summaryLabel = new B11Label();
    private readonly Border _mediaContainer = new Border();
    private readonly SecondaryButton _closeButton = new SecondaryButton();
    private readonly AppStackLayout _stackLayoutContent = new AppStackLayout(StackOrientation.Vertical);

    public HeroIntroductionSheet(HeroIntroductionSheetModel model)
    {
        _model = model;
        PrepareUIElements();
    }

    /// <summary>
    /// Returning a constant matters because the base constructor reads this property before this
    /// class's constructor body runs, when _model is not yet set.
    /// </summary>
    protected override bool HeroSheetWithTitle => false;

    public override void Opened()
    {        
    }

    public override void Closed(bool isCancelled)
    {
        // Only the video needs cleanup. For an image or any other media type, _videoView stays
        // null and nothing is done.
        if (_videoView != null)
        {
            _videoView.MediaOpened -= VideoView_MediaOpened;
            _videoView.Stop();
            // Disconnecting the handler detaches the platform player from the MediaElement after
            // playback has been stopped.
            _videoView.Handler?.DisconnectHandler();
        }
    }

    private void PrepareUIElements()
    {
        // Replaces the padding set by the base constructor, which has already run.
        ContentGrid.Padding = new Thickness(16, 0, 16, 24);

        _mediaContainer.StrokeShape = new Shapes.RoundRectangle
        {
            CornerRadius = new CornerRadius(16, 16, 0, 0),
        };
        _mediaContainer.Stroke = Colors.Transparent;
        _mediaContainer.StrokeThickness = 0;
        _mediaContainer.VerticalOptions = LayoutOptions.Start;

        _mediaContainer.HeightRequest = 300;
        _mediaContainer.WidthRequest = Width;

        // A media type without a case leaves the container empty but still 300 high.
        switch (_model.MediaType)
        {
            case IntroductionSheetMediaType.StreamingVideo:
                // Opacity starts at 0 so nothing shows before the media opens, and
                // VideoView_MediaOpened fades it in. Volume 0 with looping and autoplay makes it a
                // silent background clip.
                _videoView = new MediaElement
                {
                    BackgroundColor = RalvinexColors.Transparent,
                    ShouldShowPlaybackControls = false,
                    Volume = 0,
                    ShouldLoopPlayback = true,
                    ShouldAutoPlay = true,
                    Opacity = 0,
                    Aspect = Aspect.AspectFill,
                    Source = _model.Url
                };

                _videoView.MediaOpened += VideoView_MediaOpened;
                _mediaContainer.Content = _videoView;
                break;
            case IntroductionSheetMediaType.StreamingImage:
                _imageView = new CustomImage
                {
                    Source = _model.Url,
                    Aspect = Aspect.AspectFill
                };
                _mediaContainer.Content = _imageView;
                break;
        }

        _titelLabel.Text = _model.Title;
        _titelLabel.Margin = new Thickness(16);
        _titelLabel.HorizontalTextAlignment = TextAlignment.Center;
        _titelLabel.VerticalTextAlignment = TextAlignment.Start;
        
        _summaryLabel.Text = _model.Summary;
        _summaryLabel.TextColor = RalvinexColors.MetaGrey;
        _summaryLabel.HorizontalTextAlignment = TextAlignment.Center;
        _summaryLabel.VerticalTextAlignment = TextAlignment.Center;
        _summaryLabel.Margin = new Thickness(16, 0, 16, 20);
        _summaryLabel.MaxLines = 0;

        _closeButton.Text = _model.DismissButtonText;
        _closeButton.Command = new GuardedRelayCommand(DismissButtonClicked);

        var scrollView = new ScrollView
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
            Content = _stackLayoutContent
        };

        _stackLayoutContent.Children.Add(_mediaContainer);
        _stackLayoutContent.Children.Add(_titelLabel);
        _stackLayoutContent.Children.Add(_summaryLabel);

        // Without a hero button the grid has no column definitions, so the close button fills the
        // single cell.
        var buttonContainer = new Grid
        {
            RowSpacing = 0,
            ColumnSpacing = 0
        };

        buttonContainer.Children.Add(_closeButton);

        if(_model.HeroButtonViewModel !=null)
        {
            _heroButton = new HeroButton
            {
                Text = _model.HeroButtonViewModel.Text,
                Command = new GuardedRelayCommand(async () => await HeroButtonClicked())
            };

            // Two star columns share the width equally. The close button stays in the default
            // column 0 and the hero button goes to column 1.
            buttonContainer.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Star }
            };
            buttonContainer.Children.Add(_heroButton);

            Grid.SetColumn(_heroButton, 1);
        }

        _stackLayoutContent.Children.Add(buttonContainer);

        _stackLayoutContent.VerticalOptions = LayoutOptions.Start;
        scrollView.VerticalOptions = LayoutOptions.Start;

        Content = scrollView;
    }

    /// <summary>
    /// After the media opens, the handler waits 200 ms and then fades opacity from 0 to 1 over 100
    /// ms.
    /// </summary>
    private async void VideoView_MediaOpened(object sender, EventArgs e)
    {
        await Task.Delay(200);
        int duration = 100;
        await _videoView.FadeTo(1, (uint)duration, Easing.CubicInOut);          
    }

    private async void DismissButtonClicked()
    {
        await RequestDismissFromSheetAsync();
    }

    private async Task HeroButtonClicked()
    {
       // The model's command runs only if it reports that it can execute with its parameter; the
       // sheet is dismissed in either case.
       if (_model.HeroButtonViewModel?.Command?.CanExecute(_model.HeroButtonViewModel?.CommandParameter) == true)
            _model.HeroButtonViewModel?.Command.Execute(_model.HeroButtonViewModel?.CommandParameter);

        await RequestDismissFromSheetAsync();
    }
}
