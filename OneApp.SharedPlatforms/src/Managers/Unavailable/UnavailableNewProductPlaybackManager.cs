using System.Reactive.Subjects;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Source;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

/// <summary>
/// Playback handler for products without playback control: the subjects hold their initial
/// values (no source, no track, empty queue) and every command is only reported.
/// </summary>
public class UnavailableNewProductPlaybackManager : INewProductPlaybackManager
{
    public BehaviorSubject<Source> SourceBehavior { get; } = new(null!);

    public BehaviorSubject<PlaybackState> PlaybackStateBehavior { get; } = new(PlaybackState.NoPlayback);

    public BehaviorSubject<PlayerTrackMetadata> PlaybackMetadataBehavior { get; } = new(null!);

    public BehaviorSubject<int> PlaybackProgressBehavior { get; } = new(0);

    public BehaviorSubject<List<PlayerTrackMetadata>> QueueBehavior { get; } = new(new List<PlayerTrackMetadata>());

    public BehaviorSubject<(bool, bool)> QueueStateBehavior { get; } = new((false, false));

    public void Play() => DebugTask.ShouldNotBeCalled();

    public void Pause() => DebugTask.ShouldNotBeCalled();

    public void PlayOrPause() => DebugTask.ShouldNotBeCalled();

    public void Seek(int position, string playQueueItemId) => DebugTask.ShouldNotBeCalled();

    public void PlayNext() => DebugTask.ShouldNotBeCalled();

    public void PlayPrevious() => DebugTask.ShouldNotBeCalled();

    public void PlayTrack(string playQueueItemId) => DebugTask.ShouldNotBeCalled();

    public Task GetPlayQueueItemsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(caller: nameof(GetPlayQueueItemsAsync));
    }

    public Task GetPlayQueueStateAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(caller: nameof(GetPlayQueueStateAsync));
    }

    public void PlayOrStop() => DebugTask.ShouldNotBeCalled();

    public void Stop() => DebugTask.ShouldNotBeCalled();

    public void ChangeChannelUp() => DebugTask.ShouldNotBeCalled();

    public void ChangeChannelDown() => DebugTask.ShouldNotBeCalled();

    public void Wind() => DebugTask.ShouldNotBeCalled();

    public void Rewind() => DebugTask.ShouldNotBeCalled();

    public void StartFlow() => DebugTask.ShouldNotBeCalled();

    public Task<bool> StartNetRadioStationAsync(NetRadioInfo radioItem)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task MoveTrackAsync(string trackId, int fromPosition, int toPosition)
    {
        return DebugTask.ShouldNotBeCalledAsync(caller: nameof(MoveTrackAsync));
    }

    public Task ToggleRepeat()
    {
        return DebugTask.ShouldNotBeCalledAsync(caller: nameof(ToggleRepeat));
    }

    public Task ToggleShuffleAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(caller: nameof(ToggleShuffleAsync));
    }

    public void Dispose()
    {
        SourceBehavior.Dispose();
        PlaybackStateBehavior.Dispose();
        PlaybackMetadataBehavior.Dispose();
        PlaybackProgressBehavior.Dispose();
        QueueBehavior.Dispose();
        QueueStateBehavior.Dispose();
    }
}
