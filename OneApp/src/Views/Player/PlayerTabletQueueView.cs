using System.Collections.ObjectModel;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Views.Player;

/// <summary>
/// The queue beside the tablet player: shuffle and repeat above the queued tracks.
/// </summary>
public class PlayerTabletQueueView : PlayerQueueViewBase
{
    public static readonly BindableProperty QueueListProperty =
        BindableProperty.Create(nameof(QueueList), typeof(ObservableCollection<PlayerTrackMetadata>), typeof(PlayerTabletQueueView),
            propertyChanged: (b, _, n) => ((PlayerTabletQueueView)b).SetQueue(n as ObservableCollection<PlayerTrackMetadata>));

    public static readonly BindableProperty ShuffleEnabledProperty =
        BindableProperty.Create(nameof(ShuffleEnabled), typeof(bool), typeof(PlayerTabletQueueView), false,
            propertyChanged: (b, _, n) => ((PlayerTabletQueueView)b).SetShuffle((bool)n));

    public static readonly BindableProperty RepeatEnabledProperty =
        BindableProperty.Create(nameof(RepeatEnabled), typeof(bool), typeof(PlayerTabletQueueView), false,
            propertyChanged: (b, _, n) => ((PlayerTabletQueueView)b).SetRepeat((bool)n));

    public static readonly BindableProperty CurrentIndexProperty =
        BindableProperty.Create(nameof(CurrentIndex), typeof(int), typeof(PlayerTabletQueueView), -1,
            propertyChanged: (b, _, n) => ((PlayerTabletQueueView)b).SetCurrentIndex((int)n));

    public static readonly BindableProperty VisibleProperty =
        BindableProperty.Create(nameof(Visible), typeof(bool), typeof(PlayerTabletQueueView), false,
            propertyChanged: (b, _, n) => ((PlayerTabletQueueView)b).SetShown((bool)n));

    public PlayerTabletQueueView()
    {
        IsVisible = false;
        Opacity = 0;
        var grid = new Grid { RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star)), RowSpacing = 16 };
        grid.Add(Toggles, 0, 0);
        grid.Add(List, 0, 1);
        Content = grid;
    }

    public ObservableCollection<PlayerTrackMetadata> QueueList
    {
        get => (ObservableCollection<PlayerTrackMetadata>)GetValue(QueueListProperty);
        set => SetValue(QueueListProperty, value);
    }

    public bool ShuffleEnabled
    {
        get => (bool)GetValue(ShuffleEnabledProperty);
        set => SetValue(ShuffleEnabledProperty, value);
    }

    public bool RepeatEnabled
    {
        get => (bool)GetValue(RepeatEnabledProperty);
        set => SetValue(RepeatEnabledProperty, value);
    }

    public int CurrentIndex
    {
        get => (int)GetValue(CurrentIndexProperty);
        set => SetValue(CurrentIndexProperty, value);
    }

    public bool Visible
    {
        get => (bool)GetValue(VisibleProperty);
        set => SetValue(VisibleProperty, value);
    }
}
