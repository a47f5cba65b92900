/*
 * Draws a playback progress bar with elapsed and remaining texts, a live indicator and a tags
 * list, and lets the user drag to seek. Bindable properties bound to the view model's
 * CurrentProgress, TrackViewModel, IsLive and HasTags feed _currentProgress and the fade states.
 * UpdateProgress then turns progress into a bar width on the main thread. While a drag runs,
 * _isPanning blocks those bound updates. The drag derives progress from the bar width and hands it
 * to the view model's seek commands. Cleanup detaches the pan handler.
 */
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Media;
using OneApp.Core.Models.Product.Playback;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using OneApp.Styles;
using OneApp.Strings;
using OneApp.ViewModels.Player;

namespace OneApp.Views.Player;

public class PlayerProgressView : Grid
{
    /// <summary>
    /// The live circle and label start hidden and share a grid cell with the tags list; IsLive and
    /// HasTags switch between them by opacity only.
    /// </summary>
    private readonly B21Label _liveLabel = new();
    private readonly Ellipse _liveCircle = new();
    private Border _background = new();
    private Border _progressBar = new();
    /// <summary>
    /// Position in the track's Duration units; set by bound progress, reset to zero on a track
    /// change, and derived from the bar width during a drag.
    /// </summary>
    private int _currentProgress;
    private B21Label _currentProgressText = new();
    private B21Label _progressRemainingText = new();
    private TagsListView _tagsListView = new();
    private PanGestureRecognizer _panGesture = new();
    /// <summary>
    /// Bar width captured when a drag starts; each drag offset is added to this value.
    /// </summary>
    private double _startProgressWidth;
    /// <summary>
    /// True from drag start to completion, so bound progress cannot move the bar under the user's
    /// finger.
    /// </summary>
    private bool _isPanning;
    private PlayerProgressViewModel _viewModel;

    public PlayerProgressView(PlayerProgressViewModel viewModel)
    {
        // Bindings are declared first and resolve once BindingContext is set two lines later,
        // which also fires the property callbacks below.
        SetBindings();
        _viewModel = viewModel;
        BindingContext = viewModel;
        SetupContainer();
        SetupBackground();
        SetupProgressBar();
        SetupTexts();
        SetupLive();
        SetupTagsListView();
        _panGesture.PanUpdated += OnPanned;
        // The recognizer is on the whole grid, so a drag anywhere in the view, not only on the
        // bar, moves the progress.
        GestureRecognizers.Add(_panGesture);
    }

    public static readonly BindableProperty TrackViewModelProperty = BindableProperty.Create(
        nameof(TrackViewModel),
        typeof(PlayerTrackMetadata),
        typeof(PlayerProgressView),
        null,
        BindingMode.OneWay,
        propertyChanged: OnTrackViewModelChanged);

    public static readonly BindableProperty TrackProgressProperty = BindableProperty.Create(
        nameof(TrackProgress),
        typeof(int),
        typeof(PlayerProgressView),
        null,
        BindingMode.OneWay,
        propertyChanged: OnTrackProgressChanged);

    public static readonly BindableProperty IsLiveProperty = BindableProperty.Create(
        nameof(IsLive),
        typeof(bool),
        typeof(PlayerProgressView),
        false,
        BindingMode.OneWay,
        propertyChanged: OnIsLiveChanged);

    public static readonly BindableProperty HasTagsProperty = BindableProperty.Create(
        nameof(HasTags),
        typeof(bool),
        typeof(PlayerProgressView),
        true,
        BindingMode.OneWay,
        propertyChanged: OnHasTagsChanged);

    public PlayerTrackMetadata TrackViewModel
    {
        get => (PlayerTrackMetadata)GetValue(TrackViewModelProperty);
        set => SetValue(TrackViewModelProperty, value);
    }

    public int TrackProgress
    {
        get => (int)GetValue(TrackProgressProperty);
        set => SetValue(TrackProgressProperty, value);
    }

    public bool IsLive
    {
        get => (bool)GetValue(IsLiveProperty);
        set => SetValue(IsLiveProperty, value);
    }

    public bool HasTags
    {
        get => (bool)GetValue(HasTagsProperty);
        set => SetValue(HasTagsProperty, value);
    }

    public void Cleanup()
    {
        _panGesture.PanUpdated -= OnPanned;
    }

    private static void OnTrackViewModelChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is PlayerProgressView thisView)
        {
            // A new track restarts the bar and texts at zero until the next bound progress value
            // arrives.
            thisView._currentProgress = 0;
            thisView.UpdateProgress();
        }
    }

    private static void OnTrackProgressChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is PlayerProgressView thisView && newValue is int intValue)
        {
            thisView._currentProgress = intValue;

            thisView.UpdateProgress();
        }
    }

    private static void OnIsLiveChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is PlayerProgressView thisView && newValue is bool boolValue)
        {
            // Live shows the circle and label and hides the elapsed text, remaining text and bar;
            // none of the fades are awaited.
            thisView._liveCircle.FadeTo(boolValue ? 1 : 0);
            thisView._liveLabel.FadeTo(boolValue ? 1 : 0);
            thisView._currentProgressText.FadeTo(!boolValue ? 1 : 0);
            thisView._progressRemainingText.FadeTo(!boolValue ? 1 : 0);
            thisView._progressBar.FadeTo(!boolValue ? 1 : 0);
        }
    }

    private static void OnHasTagsChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is PlayerProgressView thisView && newValue is bool boolValue)
        {
            thisView._tagsListView.FadeTo(boolValue ? 1 : 0);
        }
    }

    private void OnPanned(object sender, PanUpdatedEventArgs e)
    {
        // Drags on a track that cannot be seeked are ignored entirely, leaving the bar and sliding
        // state untouched.
        if (!_viewModel.IsSeekable)
        {
            return;
        }

        switch (e.StatusType)
        {
            case Microsoft.Maui.GestureStatus.Started:
                _isPanning = true;
                _startProgressWidth = _progressBar.WidthRequest;
                _viewModel.IsSliding = true;
                HapticFeedback.Perform(HapticFeedbackType.Click);
                break;
            case Microsoft.Maui.GestureStatus.Running:
                // TotalX is the offset from the drag start, so it is added to the captured start
                // width rather than the current one, then clamped to the background width.
                var newWidth = _startProgressWidth + e.TotalX;
                if (newWidth > _background.Width)
                {
                    newWidth = _background.Width;
                }
                else if (newWidth < 0)
                {
                    newWidth = 0;
                }
                
                _progressBar.WidthRequest = newWidth;

                if (TrackViewModel != null)
                {
                    // Width maps linearly to time: with Duration 180 on a 300-wide background, a
                    // start width of 100 dragged by 50 gives newWidth 150 and progress (180 / 300)
                    // * 150 = 90, truncated to int.
                    _currentProgress = (int)((TrackViewModel.Duration.Value / _background.Width) * newWidth);
                    SetProgressText();
                    SetProgressRemainingText();

                    // Each drag step reports the tentative position; the command is optional and
                    // is skipped when null or when it refuses the value.
                    if (_viewModel.OnSeekChangingCommand?.CanExecute(_currentProgress) == true)
                    {
                        _viewModel.OnSeekChangingCommand.Execute(_currentProgress);
                    }
                }
                
                break;
            case Microsoft.Maui.GestureStatus.Completed:
                // Only completion commits the seek, using the last position computed while the
                // drag was running.
                _viewModel.IsSliding = false;

                if (_viewModel.OnSeekChangedCommand?.CanExecute(_currentProgress) == true)
                {
                    _viewModel.OnSeekChangedCommand.Execute(_currentProgress);
                }

                HapticFeedback.Perform(HapticFeedbackType.Click);
                _isPanning = false;
                break;
            default:
                return;
        }
    }

    private void UpdateProgress()
    {
        // During a drag the view owns the bar, so bound progress is dropped here and is not
        // replayed after the drag ends.
        if (_isPanning)
        {
            return;
        }

        // Nothing is redrawn when there is no track, the duration is missing or not positive, or
        // progress exceeds the duration; the previous bar and texts stay.
        if (TrackViewModel != null &&
            TrackViewModel.Duration > 0 &&
            _currentProgress <= TrackViewModel.Duration)
        {
            // The updates are queued to the main thread, so they run after this method returns.
            Device.BeginInvokeOnMainThread(() =>
            {
                SetProgressBarWidth();
                SetProgressText();
                SetProgressRemainingText();
            });
        }
    }

    private void SetProgressRemainingText()
    {
        // Both the text and its accessibility description come from the view model; this method
        // only copies them onto the label.
        _progressRemainingText.Text = _viewModel.GetProgressRemainingText();

        _progressRemainingText.SetDescription(_viewModel.RemainingProgressAccessibility);
    }

    private void SetProgressBarWidth()
    {
        // Before the first layout the background width is not positive, so the bar keeps its
        // width. Example: progress 45 of duration 180 on a 300-wide background gives 45 / 180 *
        // 300 = 75; the ?? 0 covers a null Duration.
        if (_background.Width > 0 && TrackViewModel != null)
        {
            _progressBar.WidthRequest = (double)_currentProgress / TrackViewModel?.Duration * (double)_background.Width ?? 0;
        }
    }

    private void SetProgressText()
    {
        _currentProgressText.Text = _viewModel.GetProgressText();

        _currentProgressText.SetDescription(_viewModel.CurrentProgressAccessibility);
    }

    private void SetBindings()
    {
        // Paths resolve against the view model set as BindingContext in the constructor; the tags
        // list takes TagsViewModel as its own context.
        this.SetBinding(TrackProgressProperty, nameof(PlayerProgressViewModel.CurrentProgress));
        this.SetBinding(TrackViewModelProperty, nameof(PlayerProgressViewModel.TrackViewModel));
        this.SetBinding(IsLiveProperty, nameof(PlayerProgressViewModel.IsLive));
        this.SetBinding(HasTagsProperty, nameof(PlayerProgressViewModel.HasTags));

        _tagsListView.SetBinding(BindingContextProperty, nameof(PlayerProgressViewModel.TagsViewModel));
    }

    private void SetupContainer()
    {
        Padding = new Thickness(16, 13, 16, 18);
        RowSpacing = 8;

        // Columns hold the elapsed text, an auto column, the centre cell shared by the live
        // indicator and tags, and the remaining text; row 0 is the 4-high bar and row 1 the
        // 16-high texts.
        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Auto },
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Star },
        };

        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = 4 },
            new RowDefinition { Height = 16 },
        };
    }

    private void SetupBackground()
    {
        _background.StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(2) };
        _background.StrokeThickness = 0;
        _background.BackgroundColor = RalvinexColors.HighlightBlack;
        // Spans columns 0 through 3 of row 0, so the background runs the full width.
        this.Add(_background, 0, 4, 0, 1);
    }

    private void SetupProgressBar()
    {
        _progressBar.BackgroundColor = RalvinexColors.RalvinexYellow;
        // Start alignment inside the background makes WidthRequest the filled part measured from
        // the left edge.
        _progressBar.HorizontalOptions = LayoutOptions.Start;
        _progressBar.WidthRequest = 0;
        _background.Content = _progressBar;
    }

    private void SetupTexts()
    {
        _progressRemainingText.HorizontalTextAlignment = TextAlignment.End;
        this.Add(_currentProgressText, 0, 1, 1, 2);
        // Elapsed text goes in column 0 and the right-aligned remaining text in column 3, both in
        // row 1.
        this.Add(_progressRemainingText, 3, 4, 1, 2);
    }

    private void SetupTagsListView()
    {
        _tagsListView.HorizontalOptions = LayoutOptions.CenterAndExpand;
        // Shares column 2, row 1 with the live indicator stack.
        this.Add(_tagsListView, 2, 1);
    }

    private void SetupLive()
    {
        _liveCircle.WidthRequest = 7;
        _liveCircle.HeightRequest = 7;
        _liveCircle.VerticalOptions = LayoutOptions.Center;
        _liveCircle.HorizontalOptions = LayoutOptions.Center;
        _liveCircle.Fill = RalvinexColors.RalvinexYellow;
        // Starts hidden to match IsLive's false default, since the change callback only fires on a
        // new value.
        _liveCircle.Opacity = 0;

        _liveLabel.Text = "Live";
        _liveLabel.Padding = new Thickness(8, 0);
        _liveLabel.VerticalTextAlignment = TextAlignment.Center;
        _liveLabel.HorizontalOptions = LayoutOptions.Center;
        _liveLabel.Opacity = 0;

        var stackLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Spacing = 0,
            Children =
            {
                _liveCircle,
                _liveLabel,
            },
        };
        // The description from FeatureResources is set on the stack as a whole rather than on the
        // circle or label.
        stackLayout.SetDescription(FeatureResources.VoiceOverLyve);

        this.Add(
            stackLayout,
            column: 2,
            row: 1);
    }
}
