/*
 * Builds the compact player bar over a rounded black background. Its 64-high, four-column grid
 * holds the cover, the track and artist text, an optional multiroom button and a play/pause
 * animation. The constructor wires everything from one MiniPlayerViewModel, which is the binding
 * context and also supplies the label models and commands. Tapping the bar opens the full player
 * through the overlay view, and horizontal swipes step between tracks. Cover and play-state
 * changes arrive through the view model's PropertyChanged event and are applied on the main
 * thread. Multiroom visibility and the accessibility commands come through bindings.
 */
namespace OneApp.Views.MasterPageComponents;

using System.Collections.ObjectModel;
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Player.Animations;
using Controls.Converters.Accessibility;
using Controls.Helpers.Accessibility;
using Core.Controllers.Interfaces;
using Core.Responses.Music;
using OneApp.Controls.Views.Listeners;
using OneApp.Strings;
using ViewModels.ListeningPosition;
using ViewModels.MasterPageComponents;

internal class MiniPlayer : Grid
{
    private readonly MiniPlayerViewModel _viewModel;
    private readonly Border _backgroundContainer = new();
    private readonly OneApp.Controls.Views.Labels.B21Label _artistLabel = new();
    private readonly OneApp.Controls.Views.Labels.B12Label _trackLabel = new();
    private readonly Image _coverImage = new();
    private readonly PlayerPlayPauseAnimationView _playPauseAnimation = new();
    /// <summary>
    /// Wraps the multiroom button so its visibility, tap handling and Android accessibility command
    /// all sit on one element.
    /// </summary>
    private readonly ContentView _multiroomContainer = new();

    /// <summary>
    /// Miniplayer view
    /// </summary>
    public MiniPlayer(MiniPlayerViewModel viewModel)
    {
        _viewModel = viewModel;
        BindingContext = viewModel;

        // Subscribed before setup so later cover and play-state changes reach
        // OnViewModelPropertyChanged, while the setup methods read the initial values directly.
        viewModel.PropertyChanged += OnViewModelPropertyChanged;

        Margin = new Thickness(8, 0);
        // Rows of 36 and 28 make the bar 64 high, matching the 64-wide first column so the cover
        // cell is square.
        RowDefinitions = new RowDefinitionCollection {
            new RowDefinition { Height = 36 },
            new RowDefinition { Height = 28 } };
        // Columns hold, in order, the cover, the text taking the remaining width, the multiroom
        // button sized to its content, and a fixed 50 for play/pause.
        ColumnDefinitions = new ColumnDefinitionCollection {
            new ColumnDefinition { Width = 64 },
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Auto },
            new ColumnDefinition { Width = 50 } };

        // Set up components
        SetupBackground();
        // These run after SetupBackground, so every later child is added after the background and
        // drawn above it.
        SetupTrackAndArtistView();
        SetupCoverImage();
        SetupPlayPause();
        SetupMultiroom();

        // Simple TapGestureRecognizer
        var tap = new TapGestureRecognizer {
            Command = new RelayCommand(OpenPlayer),
        };

        // Simple SwipeGestureRecognizer to let user skip to the next song. User needs to swipe to Left.
        var swipeLeft = new SwipeGestureRecognizer {
            Direction = SwipeDirection.Left,
            Command = new RelayCommand(LeftSwipe),
        };
        
        // Simple SwipeGestureRecognizer to let user go back to the previous song. User needs to swipe to Right.
        var swipeRight = new SwipeGestureRecognizer {
            Direction = SwipeDirection.Right,
            Command = new RelayCommand(RightSwipe),
        };

        // The bar itself is kept out of the accessible tree. Screen readers reach the text block,
        // play/pause and multiroom, and the open-player action is attached to the background
        // instead.
        AccessibilityHelper.SetIsInAccessibleTree(this, false);
        GestureRecognizers.Add(tap);
        GestureRecognizers.Add(swipeLeft);
        GestureRecognizers.Add(swipeRight);
    }

    public MiniPlayerViewModel ViewModel => _viewModel;

    /// <summary>
    /// Open Player
    /// </summary>
    private void OpenPlayer()
    {
        // Opens the player through the shared OverlayView instance, not through the view model.
        Pages.OverlayView.Instance.OpenPlayer();
    }

    /// <summary>
    /// Go to the next song
    /// </summary>
    private void LeftSwipe()
    {
        _viewModel.GoForward();
    }

    /// <summary>
    /// Go to the previous song
    /// </summary>
    private void RightSwipe()
    {
        _viewModel.GoBack();
    }

    /// <summary>
    /// Set up background
    /// </summary>
    private void SetupBackground()
    {
        _backgroundContainer.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = new CornerRadius(12) };
        _backgroundContainer.BackgroundColor = Styles.RalvinexColors.RalvinexBlack;

        // Gives Android accessibility a way to open the player, since the root's tap recognizer
        // sits outside the accessible tree.
        AccessibilityHelper.SetAndroidAction(_backgroundContainer, OpenPlayer);

        this.AddWithSpan(_backgroundContainer, 0, 0, 2, 4);
    }

    /// <summary>
    /// Set up Track name and Artist name
    /// </summary>
    private void SetupTrackAndArtistView()
    {
        var stackLayout = new StackLayout();

        stackLayout.VerticalOptions = LayoutOptions.Center;
        Grid.SetRowSpan(stackLayout, 2);
        Grid.SetColumn(stackLayout, 1);
        Children.Add(stackLayout);

        AccessibilityHelper.SetIsInAccessibleTree(stackLayout, true);
        AccessibilityHelper.SetAccessibilityRole(stackLayout, AccessibilityViewType.Text);

        // Joins the current track and artist texts into one spoken description through
        // SemanticTitleValueConverter. Both inner bindings name their own source, so they do not
        // depend on the stack's binding context.
        var bindFinished = new MultiBinding
        {
            Bindings = new Collection<BindingBase>
            {
                new Binding("Text", BindingMode.Default, source: _viewModel.TrackLabel),
                new Binding("Text", BindingMode.Default, source: _viewModel.ArtistLabel)
            },
            Converter = new SemanticTitleValueConverter()
        };

        stackLayout.BindingContext = _viewModel;
        stackLayout.SetBinding(AccessibilityBehaviour.DescriptionProperty, bindFinished);

        _trackLabel.MaxLines = 1;
        _trackLabel.TextColor = Styles.RalvinexColors.White;
        _trackLabel.VerticalOptions = LayoutOptions.End;
        // Both labels take their text from the view model's label models, the same objects the
        // description binding above reads.
        _trackLabel.AttachViewModel(_viewModel.TrackLabel);

        _artistLabel.TextColor = Styles.RalvinexColors.MetaGrey;
        _artistLabel.MaxLines = 1;
        _artistLabel.LineBreakMode = LineBreakMode.TailTruncation;
        _artistLabel.AttachViewModel(_viewModel.ArtistLabel);

        stackLayout.Children.Add(_trackLabel);
        stackLayout.Children.Add(_artistLabel);
    }

    /// <summary>
    /// Set up Cover image
    /// </summary>
    private void SetupCoverImage()
    {
        _coverImage.Margin = new Thickness(8);
        // The cell is 64 by 64 and the margin is 8 on each side, which leaves 48 by 48, so this
        // clip rounds the visible image at radius 4.
        _coverImage.Clip = new Microsoft.Maui.Controls.Shapes.RoundRectangleGeometry
        {
            CornerRadius = new CornerRadius(4),
            Rect = new Microsoft.Maui.Graphics.Rect(0, 0, 48, 48)
        };

        // Sets only the first cover; later URL changes are applied in OnViewModelPropertyChanged.
        _coverImage.Source = _viewModel.CoverImageUrl;

        this.AddWithSpan(_coverImage, 0, 0, 2, 1);
    }

    /// <summary>
    /// Set up Play/Pause button
    /// </summary>
    private void SetupPlayPause()
    {
        _playPauseAnimation.Padding = new Thickness(10, 20, 16, 20);
        _playPauseAnimation.ForMiniPlayer();

        this.AddWithSpan(_playPauseAnimation, 0, 3, 2, 1);

        var tap = new TapGestureRecognizer { Command = _viewModel.PlayPauseCommand };
        _playPauseAnimation.GestureRecognizers.Add(tap);
        
        // This sets only the initial description and icon. Later updates come from
        // OnViewModelPropertyChanged, which needs to keep the same pause/play wording.
        AccessibilityHelper.SetDescription(_playPauseAnimation, _viewModel.IsPlaying ? FeatureResources.MediaPlayerNotificationPause : FeatureResources.Play);
        if (_viewModel.IsPlaying)
            _playPauseAnimation.SetActive();
        // The explicit source keeps this binding on the view model whatever the animation's
        // binding context is.
        _playPauseAnimation.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, new Binding(nameof(MiniPlayerViewModel.PlayPauseCommand), source: _viewModel));
    }

    /// <summary>
    /// Set up Multiroom button
    /// </summary>
    private void SetupMultiroom()
    {
        var multiroomButton = new Border
        {
            BackgroundColor = Styles.RalvinexColors.HighlightBlack,
            Padding = 4,
            Margin = new Thickness(10, 16, 6, 16),
            StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 16 },
            Content = new Labels.FontImageLabel()
            {
                FontImage = Core.Models.FontImage.FontImageEnum.SpeakerLink,
                TextColor = Styles.RalvinexColors.White,
                InputTransparent = true
            }
        };

        _multiroomContainer.Margin = new Thickness(0);
        _multiroomContainer.Content = multiroomButton;
        // Hides the button whenever the view model reports no multiroom support. The path resolves
        // against the BindingContext set on the next line.
        _multiroomContainer.SetBinding(IsVisibleProperty, new Binding(nameof(MiniPlayerViewModel.ProductSupportsMultiroom)));
        _multiroomContainer.BindingContext = _viewModel;

        // The icon label is input-transparent, so taps on it fall through to this recognizer on
        // the container.
        var tap = new TapGestureRecognizer
        {
            Command = _viewModel.MultiroomCommand,
        };
        _multiroomContainer.GestureRecognizers.Add(tap);

        // Accessibility action
        _multiroomContainer.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, nameof(MiniPlayerViewModel.MultiroomCommand));
        
        this.AddWithSpan(_multiroomContainer, 0, 2, 2, 1);
    }

    /// <summary>
    /// Changed ViewModel
    /// </summary>
    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(_viewModel.CoverImageUrl))
        {
            // PropertyChanged can be raised off the UI thread, so the image source is set on the
            // main thread.
            MainThread.BeginInvokeOnMainThread(() => {
                _coverImage.Source = _viewModel.CoverImageUrl;
            });
        }

        if (e.PropertyName == nameof(_viewModel.IsPlaying))
        {
            MainThread.BeginInvokeOnMainThread(() => {
                // IsPlaying is read again inside the posted action, so the view shows the value
                // when the action runs, not when the event fired.
                if (_viewModel.IsPlaying)
                {
                    _playPauseAnimation.SetActive();
                    // While playing, the button offers pause, so the description names the next
                    // action. It has to match the wording set in SetupPlayPause.
                    AccessibilityHelper.SetDescription(_playPauseAnimation, FeatureResources.MediaPlayerNotificationPause);
                }
                else
                {
                    _playPauseAnimation.SetInactive();
                    AccessibilityHelper.SetDescription(_playPauseAnimation, FeatureResources.Play);
                }
            });
        }

    }
}
