using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// The product playback manager interface.
/// </summary>
public interface IProductPlaybackManager : IDisposable
{
	#region Events
	/// <summary>
	/// Raised with the new audio source.
	/// </summary>
	event EventHandler<AppAudioSources> AudioSourceChanged;
	/// <summary>
	///  Triggered when the playback state has actually changed
	/// </summary>
	event EventHandler<PlaybackState> PlaybackStateChanged;
	/// <summary>
	/// Raised with the updated content metadata, the same type GetPlaybackStateAsync returns.
	/// </summary>
	event EventHandler<PlaybackContentMetadata> OnContentMetaDataChanged;
	#endregion

	#region Observables
	/// <summary>
	/// The object holding the state related to the <see cref="PlaybackNowPlaying"/> .
	/// </summary>
	public IObservable<PlaybackNowPlayingChangedEvent> PlaybackNowPlayingObservable { get; }

	/// <summary>
	/// Observable of latest playback progress
	/// </summary>
	IObservable<PlaybackProgessChangedEvent> PlaybackProgressObservable { get; }
	#endregion

	#region Properties
	/// <summary>
	/// PlaybackNowPlaying
	/// </summary>
	public LazyResultBlock<PlaybackNowPlaying> PlaybackNowPlaying { get; }

	/// <summary>
	/// PlaybackProgress
	/// </summary>
	public PlaybackProgress PlaybackProgress { get; }
	#endregion

	#region Methods
	/// <summary>
	/// The transport commands below return void, so their outcome is seen only through the events
	/// and observables above, never through a result.
	/// </summary>
	void Play();
	void Pause();
	void PlayOrPause();
	/// <summary>
	/// The position is applied to the play queue item given by playQueueItemId, not to whatever
	/// happens to be playing when the command arrives.
	/// </summary>
	void Seek(int position, string playQueueItemId);
	void PlayNext();
	void PlayPrevious();
	void PlayOrStop();
	void Stop();
	/// <summary>
	/// Channel stepping applies to sources that expose channels.
	/// </summary>
	void ChangeChannelUp();
	void ChangeChannelDown();
	/// <summary>
	/// Wind and Rewind move forward and backward within the current item.
	/// </summary>
	void Wind();
	void Rewind();
	/// <summary>
	/// Switches the source and sets its state according to the current playback.
	/// </summary>
	Task UpdatePlaybackControlsAsync();
	/// <summary>
	/// Makes a blocking call to retrieve the current playback source.
	/// As opposed to <see cref="GetSourceAsStringAsync"/>, this call will return type 'AppAudioSources' for all sources.
	/// </summary>
	/// <returns>The current source. Returns null if the call fails.</returns>
	Task<AppAudioSources> GetAudioSourceAsync();
	/// <summary>
	/// Makes a blocking call to retrieve the current playback source.
	/// </summary>
	/// <returns>The current source. Returns null if the call fails.</returns>
	Task<string> GetSourceAsStringAsync();
	/// <summary>
	/// Fetches the latest playback state. Can return null if the call fails for any reason.
	/// This function also triggers other observables.
	/// Use <see cref="UpdatePlaybackControlsAsync"/> to update the State objects.
	/// Use the event subscription model to get updates when the state object changes.
	/// </summary>
	Task<PlaybackContentMetadata> GetPlaybackStateAsync();
	/// <summary>
	/// Starts flow, locally
	/// </summary>
	void StartFlow();
	/// <summary>
	/// Starts the net radio station.
	/// </summary>
	/// <param name="radioItem">The radio item.</param>
	Task<bool> StartNetRadioStationAsync(NetRadioInfo radioItem);

	/// <summary>
	/// Gets the metadata. Cached or from the speaker
	/// </summary>
	/// <returns>The metadata</returns>
	Metadata GetMetadata();
	#endregion
}
