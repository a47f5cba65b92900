/*
 * Shows one track of the play queue as a swipeable row, with artwork, title, artist and a handle
 * icon on a 72-unit grid and a red delete button revealed from the right. A tap on the row starts
 * the bound track playing, and the delete button removes the track from the queue and closes the
 * swipe. While the row is being swiped, it finds the nearest ancestor that is an IPlayerView and
 * turns off that view's own swiping, then turns it back on when the swipe ends. All content is
 * built in the constructor and bound to a PlayerTrackMetadata.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Converters;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.Playback;
using OneApp.Extensions.Music;
using OneApp.Pages.Player;
using OneApp.Styles;
using OneApp.Utilities.Threading;
using Shapes = Microsoft.Maui.Controls.Shapes;

namespace OneApp.Views.Player.Cells;

public class PlayerQueueCell : SwipeView
{
    /// <summary>
    /// The nearest ancestor IPlayerView, found lazily on the first swipe; it stays null while none
    /// is in the parent chain, and each swipe then searches again.
    /// </summary>
    private IPlayerView? _parentSwipeView;
    private readonly Grid _container = [];

    public PlayerQueueCell()
    {
        // Order matters for the grid: the selected background is added before the image, labels
        // and icon, so it is drawn beneath them.
        SetupContainer();
        SetupDeleteIcon();
        GenerateSelectedBackground();
        GenerateImage();
        GenerateTrackTitle();
        GenerateTrackSubtitle();
        GenerateIcon();
        SetupEventHandlers();
    }

    protected override void OnParentSet()
    {
        base.OnParentSet();
        // Handlers are unhooked once the cell leaves the tree and hooked again when it is added
        // again, as a list reuses its cells.
        SwipeStarted -= OnSwipeStarted;
        SwipeEnded -= OnSwipeEnded;
        // Removing before adding keeps a single subscription, since the constructor already
        // attached both handlers before the cell got a parent.
        if (Parent is not null)
        {
            SetupEventHandlers();
        }
    }

    private void OnDelete()
    {
        // Only a PlayerTrackMetadata context is acted on; any other binding context makes the
        // delete tap do nothing.
        if (BindingContext is PlayerTrackMetadata songData)
        {
            // The removal is started without awaiting it, so the swipe closes straight away
            // instead of waiting for the queue to update; a failure is logged.
            BackgroundTask.RunNonBlocking(songData.RemoveFromQueueAsync());
            Close();
        }
    }

    private void OnPlay()
    {
        if (BindingContext is PlayerTrackMetadata songData)
        {
            songData.StartPlaying();
        }
    }

    private void SetupContainer()
    {
        BackgroundColor = RalvinexColors.Transparent;

        _container.HeightRequest = 72;
        _container.RowSpacing = 0;
        _container.ColumnSpacing = 0;
        _container.BackgroundColor = RalvinexColors.Transparent;
        // Rows of 40 and 32 give the 72-unit height, and the columns are 76 for the artwork, the
        // remaining width for the text, and 59 for the icon.
        _container.RowDefinitions = [
            new RowDefinition { Height = 40 },
            new RowDefinition { Height = 32 }
        ];
        _container.ColumnDefinitions = [
            new ColumnDefinition { Width = 76 },
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = 59 }
        ];

        TapGestureRecognizer tap = new();
        tap.Command = new RelayCommand(OnPlay);
        _container.GestureRecognizers.Add(tap);

        Content = _container;
    }

    private void SetupDeleteIcon()
    {
        Border result = new()
        {
            Margin = new Thickness(0, 4, 12, 4),
            WidthRequest = 70,
            HeightRequest = 70,
            StrokeShape = new Shapes.RoundRectangle { CornerRadius = 4 },
            BackgroundColor = RalvinexColors.WarningRed,
            Content = new FontImageView()
            {
                FontImage = FontImageEnum.error,
                TextColor = Colors.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                InputTransparent = true
            }
        };
        TapGestureRecognizer tap = new();
        tap.Command = new RelayCommand(OnDelete);
        result.GestureRecognizers.Add(tap);

        // Right items are the ones revealed by swiping the row towards the left.
        RightItems =
            [
                new SwipeItemView
                {
                    Content = result
                }
            ];
    }

    private void GenerateSelectedBackground()
    {
        Border result = new()
        {
            StrokeShape = new Shapes.RoundRectangle() { CornerRadius = new CornerRadius(8) },
            Padding = new Thickness(0),
            Margin = new Thickness(16, 4, 16, 4)
        };
        // The background colour comes from IsPlaying through PlayerQueueCellBackgroundConverter,
        // so it can differ for the playing track.
        result.SetBinding(
                VisualElement.BackgroundColorProperty,
                path: nameof(PlayerTrackMetadata.IsPlaying),
                BindingMode.OneWay,
                new PlayerQueueCellBackgroundConverter()
            );
        // Grid.Add with left, right, top and bottom spans columns 0 to 2 and both rows, because
        // the end indexes are exclusive.
        _container.Add(result, 0, 3, 0, 2);
    }

    private void GenerateImage()
    {
        Grid container = [];
        Image image = new();
        image.SetBinding(
                Image.SourceProperty,
                path: nameof(PlayerTrackMetadata.SmallestImageUrl),
                BindingMode.Default
            );
        container.Children.Add(image);
        BoxView box = new()
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            Opacity = 0.5,
            BackgroundColor = RalvinexColors.RalvinexBlack
        };
        // The half-transparent black box and the icon below are both bound to IsPlaying, so they
        // cover the artwork only for the playing track.
        box.SetBinding(
                VisualElement.IsVisibleProperty,
                path: nameof(PlayerTrackMetadata.IsPlaying),
                BindingMode.Default
            );
        container.Children.Add(box);
        FontImageView playing = new()
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            FontImage = FontImageEnum.volumelow,
            TextColor = Colors.White
        };
        playing.SetBinding(
                VisualElement.IsVisibleProperty,
                path: nameof(PlayerTrackMetadata.IsPlaying),
                BindingMode.Default
            );
        container.Children.Add(playing);
        Border result = new()
        {
            Padding = new Thickness(0),
            WidthRequest = 56,
            HeightRequest = 56,
            StrokeShape = new Shapes.RoundRectangle() { CornerRadius = new CornerRadius(4) },
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            Content = container
        };
        // The 56-unit artwork sits in column 0 across both rows and is aligned to the end, leaving
        // 20 units on its left in the 76-wide column.
        _container.Add(result, 0, 1, 0, 2);
    }

    private void GenerateTrackTitle()
    {
        B11Label result = new()
        {
            TextColor = Colors.White,
            Margin = new Thickness(16, 16, 16, 0)
        };
        result.SetBinding(
                Label.TextProperty,
                path: nameof(PlayerTrackMetadata.TrackName),
                BindingMode.Default
            );
        _container.Add(result, 1, 0);
    }

    private void GenerateTrackSubtitle()
    {
        B21Label result = new()
        {
            Margin = new Thickness(16, 0, 16, 0)
        };
        result.SetBinding(
                Label.TextProperty,
                path: nameof(PlayerTrackMetadata.ArtistName),
                BindingMode.Default
            );
        _container.Add(result, 1, 1);
    }

    private void GenerateIcon()
    {
        FontImageView result = new()
        {
            FontImage = FontImageEnum.hamburgermeny,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
            TextColor = RalvinexColors.MetaGrey
        };
        _container.Add(result, 2, 3, 0, 2);
    }

    private void SetupEventHandlers()
    {
        SwipeStarted += OnSwipeStarted;
        SwipeEnded += OnSwipeEnded;
    }

    /// <summary>
    /// Disables the parent view's swipe as this row's swipe starts, and the ancestor lookup runs
    /// only while no parent has been cached.
    /// </summary>
    private void OnSwipeStarted(object? sender, SwipeStartedEventArgs e)
    {
        if (_parentSwipeView == null)
        {
            GetSwipeDownParent();
        }
        if (_parentSwipeView != null)
        {
            _parentSwipeView.IsSwipeEnabled = false;
        }
    }

    private void OnSwipeEnded(object? sender, SwipeEndedEventArgs e)
    {
        if (_parentSwipeView != null)
        {
            _parentSwipeView.IsSwipeEnabled = true;
        }
    }

    /// <summary>
    /// Walks up the Parent chain and caches the first element that implements IPlayerView; if none
    /// is found, the field is left unchanged.
    /// </summary>
    private void GetSwipeDownParent()
    {
        Element? curParent = Parent;
        while (curParent != null)
        {
            if (curParent is IPlayerView view)
            {
                _parentSwipeView = view;
                return;
            }
            curParent = curParent.Parent;
        }
    }

}
