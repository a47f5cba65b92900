using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Playback;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Define the product playqueue manager interface
/// all functions/logic related the playqueue should be realized in this interface.
/// </summary>
public interface IProductPlayQueueManager: IDisposable
{
	/// <summary>
	/// Gets the current playing index.
	/// </summary>
	int CurrentPlayingIndex { get; }

	/// <summary>
	/// Insert the playqueueItem with the specific track by container and index then do PLAY
	/// </summary>
	/// <param name="id">The id.</param>
	/// <param name="containerType">container type</param>
	/// <param name="mediaProviderType">provider type</param>
	/// <param name="index">The index.</param>
	/// <param name="sortingOption">sortingOption for localMUP, null for not localMUP</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> InsertAndPlayAsync(string id, ContainerMetadata.ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, int index = 0, MediaSortingOptionsEnum sortingOption = MediaSortingOptionsEnum.None);

	/// <summary>
	/// Inserts the to queue.
	/// </summary>
	/// <param name="id">The identifier.</param>
	/// <param name="containerType">Type of the container.</param>
	/// <param name="mediaProviderType">Type of the media provider.</param>
	/// <param name="index">The index.</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> InsertToQueueAsync(string id, ContainerMetadata.ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, int? index = null);

	/// <summary>
	/// clear the current playqueue
	/// Airable playqueue can NOT be RT controlled adressable by playqueue id
	/// </summary>
	Task ClearQueueAsync();

	/// <summary>
	/// Moves the track in the playqueue according to eventargs.
	/// </summary>
	/// <param name="eventArgs">The event arguments.</param>
	Task MoveTrackAsync(string playQueueId, ItemMovedEventArgs eventArgs);

	/// <summary>
	/// Removes a track from the playqueue.
	/// </summary>
	/// <param name="node">The track view model.</param>
	/// <returns>if the call succeeded</returns>
	Task<bool> RemoveTrackAsync(PlaybackNode node);

	/// <summary>
	/// Removes a track from the playqueue by its play queue ID
	/// For RT guide functions
	/// </summary>
	/// <param name="playQueueId">The play queue id of the track.</param>
	/// <returns>if the call succeeded</returns>
	Task<bool> RemoveTrackAsync(string playQueueId);

	/// <summary>
	/// Plays the track instantly overriding the playqueue.
	/// </summary>
	/// <param name="track">The track.</param>
	/// <param name="mediaProviderType">provider type</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> PlayTrackNowAsync(AppTrack track, MusicProviderTypesEnum mediaProviderType);

	/// <summary>
	/// Adds a track to the queue and plays it now.
	/// </summary>
	/// <param name="track">The track.</param>
	/// <param name="mediaProviderType">provider type</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> AddToQueueAndPlayNowAsync(AppTrack track, MusicProviderTypesEnum mediaProviderType);

	/// <summary>
	/// Plays all the tracks starting from a selected track.
	/// </summary>
	/// <param name="tracks">The selected queue.</param>
	/// <param name="trackIndex">The track index.</param>
	/// <param name="type">The container type. Play queue (track selection) or Track media library.</param>
	/// <param name="mediaProviderType">provider type</param>
	/// <param name="id">The id.</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> PlayTracksFromSelectionAsync(ICollection<ITrack> tracks, int trackIndex, ContainerTypeEnum type, MusicProviderTypesEnum mediaProviderType, string? id = null);

	/// <summary>
	/// Plays the tracks now overriding the playqueue.
	/// </summary>
	/// <param name="tracks">The tracks.</param>
	/// <param name="containerType">Type of the container.</param>
	/// <param name="mediaProviderType">provider type</param>
	/// <param name="clearPlayQueue">if set to <c>true</c> will clear the play queue beforehand</param>
	/// <param name="id">The container identifier. Should be null if the container isn't a playlist or a album</param>
	/// <param name="index">The index to insert the item to</param>
	/// <param name="sortingOption">sortingOption for localMUP, null for not localMUP</param>
	/// <returns>true if the call succeeded</returns>
	/// <exception cref="ArgumentException">Track view model list is empty.</exception>
	Task<bool> PlayTracksNowAsync(List<ITrack> tracks, ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, bool clearPlayQueue = false, string? id = null, int index = 0, MediaSortingOptionsEnum sortingOption = MediaSortingOptionsEnum.None);

	/// <summary>
	/// Plays the tracks next overriding the playqueue.
	/// </summary>
	/// <param name="tracks">The tracks.</param>
	/// <param name="containerType">Type of the container.</param>
	/// <param name="mediaProviderType">provider type</param>
	/// <param name="clearPlayQueue">if set to <c>true</c> will clear the play queue beforehand</param>
	/// <param name="id">The id.</param>
	/// <returns>true if the call succeeded</returns>
	/// <exception cref="ArgumentException">Track view model list is empty.</exception>
	Task<bool> PlayTracksNextAsync(List<ITrack> tracks, ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, bool clearPlayQueue = false, string? id = null);

	/// <summary>
	/// Plays the tracks next overriding the playqueue.
	/// </summary>
	/// <param name="tracks">The tracks.</param>
	/// <param name="containerType">Type of the container.</param>
	/// <param name="mediaProviderType">provider type</param>
	/// <param name="id">The id.</param>
	/// <returns>true if the call succeeded</returns>
	/// <exception cref="ArgumentException">Track view model list is empty.</exception>
	Task<bool> PlayTracksNextAsync(List<AppTrack> tracks, ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, string? id = null);

	/// <summary>
	/// Plays a track next.
	/// </summary>
	/// <param name="trackViewModel">The track.</param>
	/// <param name="mediaProviderType">provider type</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> PlayTrackNextAsync(AppTrack trackViewModel, MusicProviderTypesEnum mediaProviderType);

	/// <summary>
	/// Plays the tracks last.
	/// </summary>
	/// <param name="tracks">The tracks.</param>
	/// <param name="containerType">Type of the container.</param>
	/// <param name="mediaProviderType">provider type</param>
	/// <param name="id">The id.</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> PlayTracksLastAsync(List<AppTrack> tracks, ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, string? id = null);

	/// <summary>
	/// Plays a track last.
	/// </summary>
	/// <param name="track">The track.</param>
	/// <param name="mediaProviderType">provider type</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> PlayTrackLastAsync(AppTrack track, MusicProviderTypesEnum mediaProviderType);

	/// <summary>
	/// Send one PLAY command to player
	/// </summary>
	Task<bool> StartQueueAsync();

	/// <summary>
	/// Gets the PlayQueue settings.
	/// </summary>
	/// <returns>Repeat and shuffle.</returns>
	Task<(bool Shuffle, bool Repeat)> GetPlayQueueSettingsAsync();

	/// <summary>
	/// Sets the PlayQueue settings.
	/// </summary>
	/// <param name="shuffle">if set to <c>true</c> [shuffle].</param>
	Task SetPlayQueueSettingsAsync(bool shuffle, bool repeat);

	/// <summary>
	/// Plays the dlna tracks now.
	/// </summary>
	/// <param name="tracks">The tracks.</param>
	/// <param name="startIndex">The start index.</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> PlayDlnaTracksNowAsync(List<ITrack> tracks, int startIndex);

	/// <summary>
	/// Plays the dlna tracks next.
	/// </summary>
	/// <param name="tracks">The tracks.</param>
	/// <param name="startIndex">The start index.</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> PlayDlnaTracksNextAsync(List<ITrack> tracks, int startIndex);

	/// <summary>
	/// Plays the dlna tracks last.
	/// </summary>
	/// <param name="tracks">The tracks.</param>
	/// <param name="startIndex">The start index.</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> PlayDlnaTracksLastAsync(List<ITrack> tracks, int startIndex);

	/// <summary>
	/// Plays the dlna track now.
	/// </summary>
	/// <param name="track">The track.</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> PlayDlnaTrackNowAsync(ITrack track);

	/// <summary>
	/// Plays the dlna track next.
	/// </summary>
	/// <param name="track">The track.</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> PlayDlnaTrackNextAsync(ITrack track);

	/// <summary>
	/// Plays the dlna track last.
	/// </summary>
	/// <param name="track">The track.</param>
	/// <returns>true if the call succeeded</returns>
	Task<bool> PlayDlnaTrackLastAsync(ITrack track);
}
