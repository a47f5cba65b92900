using System.Collections.ObjectModel;
using System.Windows.Input;
using OneApp.Core.Models.Product.Playback;
using OneApp.Views.Player.Animations;
using OneApp.Views.Player.Cells;

namespace OneApp.Views.Player;

/// <summary>
/// What the phone and tablet queues share: the list of queued tracks (one PlayerQueueCell each,
/// scrolled to the playing one) and the shuffle and repeat toggles, which run their commands when
/// tapped and show the state they are given.
/// </summary>
public abstract class PlayerQueueViewBase : ContentView
{
    private readonly PlayerShuffleAnimationView _shuffle = new();
    private readonly PlayerRepeatAnimationView _repeat = new();

    protected PlayerQueueViewBase()
    {
        List = new CollectionView
        {
            ItemTemplate = new DataTemplate(() => new PlayerQueueCell()),
            SelectionMode = SelectionMode.None,
        };
        _shuffle.ClickCommand = new Command(() => Run(ShuffleCommand));
        _repeat.ClickCommand = new Command(() => Run(RepeatCommand));
        Toggles = new HorizontalStackLayout { Spacing = 24, HorizontalOptions = LayoutOptions.End, Children = { _shuffle, _repeat } };
    }

    public ICommand ShuffleCommand { get; set; }

    public ICommand RepeatCommand { get; set; }

    protected CollectionView List { get; }

    protected View Toggles { get; }

    protected void SetQueue(ObservableCollection<PlayerTrackMetadata>? queue)
    {
        List.ItemsSource = queue;
    }

    protected void SetCurrentIndex(int index)
    {
        if (index >= 0 && List.ItemsSource is ObservableCollection<PlayerTrackMetadata> queue && index < queue.Count)
        {
            List.ScrollTo(index, position: ScrollToPosition.Start, animate: false);
        }
    }

    protected void SetShuffle(bool isShuffle)
    {
        if (isShuffle)
        {
            _shuffle.SetActive();
        }
        else
        {
            _shuffle.SetInactive();
        }
    }

    protected void SetRepeat(bool isRepeat)
    {
        if (isRepeat)
        {
            _repeat.SetActive();
        }
        else
        {
            _repeat.SetInactive();
        }
    }

    /// <summary>
    /// Shows or hides the queue with a short fade.
    /// </summary>
    protected async void SetShown(bool visible)
    {
        if (visible)
        {
            IsVisible = true;
            await this.FadeTo(1, 200);
        }
        else
        {
            await this.FadeTo(0, 200);
            IsVisible = false;
        }
    }

    private static void Run(ICommand? command)
    {
        if (command?.CanExecute(null) == true)
        {
            command.Execute(null);
        }
    }
}
