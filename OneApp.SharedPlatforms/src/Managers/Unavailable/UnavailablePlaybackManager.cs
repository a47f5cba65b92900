using System.Reactive.Linq;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

/// <summary>
/// Playback handler for products without playback control: nothing plays, the observables never
/// emit and every command is only reported.
/// </summary>
public class UnavailablePlaybackManager : IProductPlaybackManager
{
    public event EventHandler<AppAudioSources> AudioSourceChanged;

    public event EventHandler<PlaybackState> PlaybackStateChanged;

    public event EventHandler<PlaybackContentMetadata> OnContentMetaDataChanged;

    public IObservable<PlaybackNowPlayingChangedEvent> PlaybackNowPlayingObservable => Observable.Empty<PlaybackNowPlayingChangedEvent>();

    public IObservable<PlaybackProgessChangedEvent> PlaybackProgressObservable => Observable.Empty<PlaybackProgessChangedEvent>();

    /// <summary>
    /// A failed block: there is no now-playing information to read.
    /// </summary>
    public LazyResultBlock<PlaybackNowPlaying> PlaybackNowPlaying => new();

    public PlaybackProgress PlaybackProgress => new();

    public void Play() => DebugTask.ShouldNotBeCalled();

    public void Pause() => DebugTask.ShouldNotBeCalled();

    public void PlayOrPause() => DebugTask.ShouldNotBeCalled();

    public void Seek(int position, string playQueueItemId) => DebugTask.ShouldNotBeCalled();

    public void PlayNext() => DebugTask.ShouldNotBeCalled();

    public void PlayPrevious() => DebugTask.ShouldNotBeCalled();

    public void PlayOrStop() => DebugTask.ShouldNotBeCalled();

    public void Stop() => DebugTask.ShouldNotBeCalled();

    public void ChangeChannelUp() => DebugTask.ShouldNotBeCalled();

    public void ChangeChannelDown() => DebugTask.ShouldNotBeCalled();

    public void Wind() => DebugTask.ShouldNotBeCalled();

    public void Rewind() => DebugTask.ShouldNotBeCalled();

    public void StartFlow() => DebugTask.ShouldNotBeCalled();

    public Task UpdatePlaybackControlsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(caller: nameof(UpdatePlaybackControlsAsync));
    }

    public Task<AppAudioSources> GetAudioSourceAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<AppAudioSources>(null!);
    }

    public Task<string> GetSourceAsStringAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(string.Empty);
    }

    public Task<PlaybackContentMetadata> GetPlaybackStateAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<PlaybackContentMetadata>(null!);
    }

    public Task<bool> StartNetRadioStationAsync(NetRadioInfo radioItem)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Metadata GetMetadata()
    {
        return DebugTask.ShouldNotBeCalledValue(Metadata.Empty);
    }

    public void Dispose()
    {
    }
}
