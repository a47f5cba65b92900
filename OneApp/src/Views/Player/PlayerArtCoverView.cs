using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Core.Models.Product.Playback;
using OneApp.ViewModels.Player;

namespace OneApp.Views.Player;

/// <summary>
/// The large cover of the playing track. A new track fades its cover in; a swipe to the left runs
/// NextCommand and a swipe to the right PrevCommand, each only while enabled. The queue, volume,
/// progress and play state are held for the player's bindings.
/// </summary>
public class PlayerArtCoverView : Border
{
    public static readonly BindableProperty TrackViewModelProperty =
        BindableProperty.Create(nameof(TrackViewModel), typeof(PlayerTrackMetadata), typeof(PlayerArtCoverView), propertyChanged: OnTrackViewModelChanged);

    public static readonly BindableProperty SupportsQueueProperty =
        BindableProperty.Create(nameof(SupportsQueue), typeof(bool), typeof(PlayerArtCoverView), false);

    public static readonly BindableProperty QueueListProperty =
        BindableProperty.Create(nameof(QueueList), typeof(ObservableCollection<PlayerTrackMetadata>), typeof(PlayerArtCoverView));

    public static readonly BindableProperty VolumeViewModelProperty =
        BindableProperty.Create(nameof(VolumeViewModel), typeof(PlayerVolumeSliderViewModel), typeof(PlayerArtCoverView));

    public static readonly BindableProperty ProgressViewModelProperty =
        BindableProperty.Create(nameof(ProgressViewModel), typeof(PlayerProgressViewModel), typeof(PlayerArtCoverView));

    public static readonly BindableProperty NextEnabledProperty =
        BindableProperty.Create(nameof(NextEnabled), typeof(bool), typeof(PlayerArtCoverView), false);

    public static readonly BindableProperty PrevEnabledProperty =
        BindableProperty.Create(nameof(PrevEnabled), typeof(bool), typeof(PlayerArtCoverView), false);

    public static readonly BindableProperty IsPlayingProperty =
        BindableProperty.Create(nameof(IsPlaying), typeof(bool), typeof(PlayerArtCoverView), false);

    private readonly Image _image = new() { Aspect = Aspect.AspectFill };
    private string? _shownImageUrl;

    public PlayerArtCoverView()
    {
        StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(8) };
        StrokeThickness = 0;
        Content = _image;

        GestureRecognizers.Add(new SwipeGestureRecognizer { Direction = SwipeDirection.Left, Command = new Command(() => Run(NextEnabled, NextCommand)) });
        GestureRecognizers.Add(new SwipeGestureRecognizer { Direction = SwipeDirection.Right, Command = new Command(() => Run(PrevEnabled, PrevCommand)) });
    }

    public PlayerTrackMetadata TrackViewModel
    {
        get => (PlayerTrackMetadata)GetValue(TrackViewModelProperty);
        set => SetValue(TrackViewModelProperty, value);
    }

    public bool SupportsQueue
    {
        get => (bool)GetValue(SupportsQueueProperty);
        set => SetValue(SupportsQueueProperty, value);
    }

    public ObservableCollection<PlayerTrackMetadata> QueueList
    {
        get => (ObservableCollection<PlayerTrackMetadata>)GetValue(QueueListProperty);
        set => SetValue(QueueListProperty, value);
    }

    public PlayerVolumeSliderViewModel VolumeViewModel
    {
        get => (PlayerVolumeSliderViewModel)GetValue(VolumeViewModelProperty);
        set => SetValue(VolumeViewModelProperty, value);
    }

    public PlayerProgressViewModel ProgressViewModel
    {
        get => (PlayerProgressViewModel)GetValue(ProgressViewModelProperty);
        set => SetValue(ProgressViewModelProperty, value);
    }

    public bool NextEnabled
    {
        get => (bool)GetValue(NextEnabledProperty);
        set => SetValue(NextEnabledProperty, value);
    }

    public bool PrevEnabled
    {
        get => (bool)GetValue(PrevEnabledProperty);
        set => SetValue(PrevEnabledProperty, value);
    }

    public bool IsPlaying
    {
        get => (bool)GetValue(IsPlayingProperty);
        set => SetValue(IsPlayingProperty, value);
    }

    public ICommand NextCommand { get; set; }

    public ICommand PrevCommand { get; set; }

    private static void Run(bool enabled, ICommand? command)
    {
        if (enabled && command?.CanExecute(null) == true)
        {
            command.Execute(null);
        }
    }

    private static void OnTrackViewModelChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((PlayerArtCoverView)bindable).UpdateCover((newValue as PlayerTrackMetadata)?.LargestImageUrl);
    }

    /// <summary>
    /// A cover already shown is not loaded again, so a metadata update of the same track does not
    /// flash the image; an address that is not absolute clears it.
    /// </summary>
    private void UpdateCover(string? imageUrl)
    {
        if (imageUrl == _shownImageUrl)
        {
            return;
        }

        _shownImageUrl = imageUrl;
        ImageSource? source = Uri.TryCreate(imageUrl, UriKind.Absolute, out var uri) ? ImageSource.FromUri(uri) : null;
        MainThread.InvokeOnMainThreadAsync(async () =>
        {
            await _image.FadeTo(0, 150);
            _image.Source = source;
            await _image.FadeTo(1, 150);
        });
    }
}
