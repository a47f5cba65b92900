// Stand-in for Plugin.MediaManager (not served): the player as a plain renderer. Nothing is
// decoded or heard; it keeps the queue, the current item, the position and the state, moves the
// position on while playing, ends an item at its Duration and goes on through the queue, and
// raises the player's events.
using MediaManager.Library;
using MediaManager.Media;
using MediaManager.Notifications;
using MediaManager.Playback;
using MediaManager.Player;
using MediaManager.Queue;

namespace MediaManager;

internal sealed class MediaManagerImplementation : IMediaManager
{
    private static readonly TimeSpan ClockInterval = TimeSpan.FromSeconds(1);

    private readonly object _lock = new();
    private readonly MediaQueue _queue = new();
    private Timer _clock;
    private DateTime _lastTick;

    public MediaManagerImplementation()
    {
        Notification = new NotificationManager(() => _queue.Current);
    }

    public event EventHandler<StateChangedEventArgs> StateChanged;
    public event EventHandler<PositionChangedEventArgs> PositionChanged;
    public event EventHandler<MediaItemEventArgs> MediaItemChanged;
    public event EventHandler<MediaItemEventArgs> MediaItemFinished;
    public event EventHandler<MediaItemFailedEventArgs> MediaItemFailed;

    public IMediaQueue Queue => _queue;

    public INotificationManager Notification { get; }

    public MediaPlayerState State { get; private set; } = MediaPlayerState.Stopped;

    public TimeSpan Position { get; private set; }

    public RepeatMode RepeatMode { get; set; } = RepeatMode.None;

    public bool ClearQueueOnPlay { get; set; } = true;

    public bool RetryPlayOnFailed { get; set; }

    public void Init()
    {
        lock (_lock)
        {
            _clock ??= new Timer(_ => Tick(), null, ClockInterval, ClockInterval);
        }
    }

    public async Task<IMediaItem> Play(string uri)
    {
        var item = new MediaItem(uri);
        await Play([item]);
        return item;
    }

    public async Task<IMediaItem> Play(IEnumerable<IMediaItem> items)
    {
        var list = items.ToList();
        if (ClearQueueOnPlay)
        {
            _queue.Clear();
        }

        var firstIndex = _queue.Count;
        foreach (var item in list)
        {
            _queue.Add(item);
        }

        if (list.Count == 0) return null;

        await PlayAtAsync(firstIndex);
        return list[0];
    }

    /// <summary>Resumes a paused item, or starts the current item from the beginning.</summary>
    public Task Play()
    {
        if (State == MediaPlayerState.Paused)
        {
            SetState(MediaPlayerState.Playing);
            return Task.CompletedTask;
        }

        return _queue.HasCurrent ? PlayAtAsync(_queue.CurrentIndex) : Task.CompletedTask;
    }

    public Task<bool> PlayQueueItem(IMediaItem mediaItem)
    {
        var index = _queue.IndexOf(mediaItem);
        if (index < 0) return Task.FromResult(false);

        return PlayAtAsync(index);
    }

    public Task Pause()
    {
        if (State is MediaPlayerState.Playing or MediaPlayerState.Buffering)
        {
            SetState(MediaPlayerState.Paused);
        }

        return Task.CompletedTask;
    }

    /// <summary>Stops and goes back to the start of the queue.</summary>
    public Task Stop()
    {
        SetPosition(TimeSpan.Zero);
        _queue.CurrentIndex = 0;
        SetState(MediaPlayerState.Stopped);
        return Task.CompletedTask;
    }

    public Task SeekTo(TimeSpan position)
    {
        SetPosition(position < TimeSpan.Zero ? TimeSpan.Zero : position);
        return Task.CompletedTask;
    }

    public void Dispose()
    {
        lock (_lock)
        {
            _clock?.Dispose();
            _clock = null;
        }

        SetPosition(TimeSpan.Zero);
        SetState(MediaPlayerState.Stopped);
    }

    /// <summary>Makes the item at index current and plays it from the start; an item without a uri fails.</summary>
    private Task<bool> PlayAtAsync(int index)
    {
        _queue.CurrentIndex = index;
        var item = _queue.Current;
        SetPosition(TimeSpan.Zero);
        MediaItemChanged?.Invoke(this, new MediaItemEventArgs(item));

        SetState(MediaPlayerState.Loading);
        if (string.IsNullOrEmpty(item?.MediaUri))
        {
            SetState(MediaPlayerState.Failed);
            MediaItemFailed?.Invoke(this, new MediaItemFailedEventArgs(item, new InvalidOperationException("The media item has no uri to play.")));
            return Task.FromResult(false);
        }

        SetState(MediaPlayerState.Playing);
        return Task.FromResult(true);
    }

    /// <summary>Moves the position on while playing; at the item's Duration it finishes and the queue goes on.</summary>
    private void Tick()
    {
        var now = DateTime.UtcNow;
        var elapsed = now - _lastTick;
        _lastTick = now;
        if (State != MediaPlayerState.Playing) return;

        var item = _queue.Current;
        var position = Position + (elapsed > ClockInterval ? ClockInterval : elapsed);
        SetPosition(position);

        if (item == null || item.Duration <= TimeSpan.Zero || position < item.Duration) return;

        MediaItemFinished?.Invoke(this, new MediaItemEventArgs(item));
        var next = _queue.IndexOf(item) + 1;
        if (next < _queue.Count)
        {
            _ = PlayAtAsync(next);
        }
        else if (RepeatMode == RepeatMode.All && _queue.Count > 0)
        {
            _ = PlayAtAsync(0);
        }
        else
        {
            SetState(MediaPlayerState.Stopped);
        }
    }

    private void SetPosition(TimeSpan position)
    {
        Position = position;
        _lastTick = DateTime.UtcNow;
        PositionChanged?.Invoke(this, new PositionChangedEventArgs(position));
    }

    private void SetState(MediaPlayerState state)
    {
        if (State == state) return;
        State = state;
        _lastTick = DateTime.UtcNow;
        StateChanged?.Invoke(this, new StateChangedEventArgs(state));
    }
}
