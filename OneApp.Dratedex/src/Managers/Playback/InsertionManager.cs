using System.Reactive.Linq;
using System.Reactive.Subjects;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.Playqueue;
using OneApp.Dratedex.Extensions;
using OneApp.Dratedex.Helpers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using IScheduler = System.Reactive.Concurrency.IScheduler;
using Track = OneApp.Dratedex.Api.Content.Models.Track;
using ITrack = OneApp.Core.Interfaces.Playback.ITrack;
using ContainerMetadata = OneApp.Core.Models.Product.Playback.ContainerMetadata;

namespace OneApp.Dratedex.Managers.Playback;

public class InsertionManager
{
		private static readonly ILogger _logger = LoggerFactory.CreateLogger("InsertionManager");
		private const Behaviour BehaviourStrategy = Behaviour.Planned;

		public int InitialCollectionChunkSize { get; set; } = 50;
		public int ScheduledCollectionChunkSize { get; set; } = 100;

		private readonly IScheduler _scheduler;
		private readonly ZoneApi _zoneApi;

	    private IDisposable _activeInsertionSubscription;
	    private IDisposable _activeClearanceSubscription;
	    private IDisposable _activeCompoundSubscription;

		private PlayQueueResource _playQueueResource;
		private PlayQueueResource PlayQueueResource
		{
			// The resource is fetched once, on first use, and reused after that.
			get => _playQueueResource ?? (_playQueueResource = _zoneApi.PlayQueueGroup.GetPlayQueueResource());
			set => _playQueueResource = value;
		}

		public InsertionManager(ZoneApi zoneApi, IScheduler scheduler)
		{
			_zoneApi = zoneApi.ThrowIfParameterIsNull();
			_scheduler = scheduler.ThrowIfParameterIsNull();
		}


		#region PUBLIC METHODS

		public IConnectableObservable<string> ClearPlayQueue()
        {
            // Dropping the previous clear request's connection stops it before a new clear is
            // issued.
            _activeClearanceSubscription?.Dispose();

			// The clear result is mapped to an empty string so it has the same element type as the
			// insertion observables and can be chained with SelectMany.
			IConnectableObservable<string> observable = PlayQueueResource
				.BuildClearPlayQueueRequest()
				.ToObservable()
				.Select(_ => string.Empty)
				.SubscribeOn(_scheduler)
				.Replay();

            _activeClearanceSubscription = observable.Connect();

	        return observable;
        }

        /// <summary>
        /// Inserts a single track into the play queue behind the given item via
        /// an add request
        /// </summary>
        /// <returns>An ID of a first track inserted or null</returns>
        public IConnectableObservable<string> Insert(ITrack track, string playAfterId)
        {
            // A null track produces no request and a null result rather than an observable.
            if(track == null)
                return null;

            Track trackModel = track.ToBnrModel();
            BnrRequest<PlayQueue> request = PlayQueueResource.BuildAddRequest(trackModel, BehaviourStrategy, playAfterId);

            return PerformInsertion(request.ToObservable().SubscribeOn(_scheduler));
        }

		/// <summary>
		/// Inserting multiple tracks into a playqueue after the given item via 
        /// an add-all-as-play-next request.
		/// </summary>
		/// <param name="containerMetadata">Metadata holding some info on the share link</param>
		/// <returns>An ID of a first track inserted or null</returns>
		public IConnectableObservable<string> Insert(List<ITrack> tracks, ContainerMetadata containerMetadata, string playAfterId)
		{
            if (tracks == null || tracks.Count == 0)
                return null;

            // Null tracks and tracks that are not Readable are dropped before conversion. If every
            // track is dropped, the list sent is empty.
            var observableTrackList = GetObservableReturnSafely(tracks.Where(x => x?.Readable == true).Select(x => x.ToBnrModel()).ToList());
            return InsertList(observableTrackList, containerMetadata, playAfterId);
        }

		/// <summary>
		/// Inserting a station into a playqueue after the given item via an add request.
		/// </summary>
		public IConnectableObservable<string> Insert(IStation station, string playAfterId)
		{
			if(station == null)
				return null;

			PlayableContent stationModel = station.ToBnrModel();
			BnrRequest<PlayQueue> request = PlayQueueResource.BuildAddRequest(stationModel, BehaviourStrategy, playAfterId);

			return PerformInsertion(request.ToObservable().SubscribeOn(_scheduler));
		}

        #endregion PUBLIC METHODS

        #region PLAY INSTANTLY

        /// <summary>
        /// Inserts a list of tracks at the very beginning of a play queue behind the currently playing 
        /// via a request to play instantly the tracks in the play queue.
        /// If the amount of tracks exceeds a certain value, the tracks are split into multiple chunks and new play queue 
        /// modification requests with a certain delay between them are posted.
        /// </summary>
        public IConnectableObservable<string> Insert(List<ITrack> tracks, ContainerMetadata containerMetadata, bool playInstantly, bool? shouldClearQueue = null)
        {
            if (tracks == null || tracks.Count == 0)
                return null;

            var observableTrackList = GetObservableReturnSafely(tracks.Where(x => x?.Readable == true).Select(x => x.ToBnrModel()).ToList());
            // When shouldClearQueue is not given, the queue is cleared exactly when playback
            // should start at once.
            return ClearQueue(() => InsertList(observableTrackList, containerMetadata, playInstantly), shouldClearQueue ?? playInstantly);
        }

        /// <summary>
        /// Inserts a station into a play queue and optionally starts playing instantly.
        /// </summary>
        public IConnectableObservable<string> Insert(IStation station, bool playInstantly, bool clearQueue = false)
        {
            if (station == null)
                return null;

            return ClearQueue(() => Insert(station.ToBnrModel(), playInstantly), clearQueue);
        }

        /// <summary>
        /// Inserts a track into the play queue and optionally starts playing instantly.
        /// </summary>
        public IConnectableObservable<string> Insert(ITrack track, bool playInstantly)
        {
            if (track == null)
                return null;

            return Insert(track.ToBnrModel(), playInstantly);
        }

        #endregion PLAY INSTANTLY

        #region PRIVATE METHODS


        /// <summary>
        /// Performs sort of a compound operation, where, if the condition holds, the play queue is cleared first and
        /// the supplied play queue operation is then performed using a .SelectMany method.
        /// </summary>
        private IConnectableObservable<string> ClearQueue(Func<IObservable<string>> func, bool condition)
        {
            // A new compound operation drops the connection of the previous one, so that
            // operation's pending clear-and-insert stops.
            _activeCompoundSubscription?.Dispose();

            // The insertion is created only after the clear emits. That way the tracks go into the
            // emptied queue and are not removed by the clear.
            var observable = condition
		        ? ClearPlayQueue().SelectMany(_ => func())
		        : func();

	        // Replay plus an immediate Connect starts the work now, even with no subscriber. A
	        // subscriber that arrives late still receives the values already emitted.
	        IConnectableObservable<string> connectable = observable.Replay();
	        _activeCompoundSubscription = connectable.Connect();
            return connectable;
        }
        
        /// <summary>
        /// Performs an instant-play or a plain add insertion
        /// </summary>
        private IConnectableObservable<string> Insert(PlayableContent item, bool playInstantly)
        {
            // Only a FavoriteList carries a play-now offset. Other content passes a null offset.
            int? offset = (item as FavoriteList)?.PlayNowOffset;
            BnrRequest<PlayQueue> request =
                playInstantly ? PlayQueueResource.BuildAddWithInstantPlayRequest(item, BehaviourStrategy, offset) : PlayQueueResource.BuildAddRequest(item, BehaviourStrategy, offset);
            
            return PerformInsertion(request.ToObservable().SubscribeOn(_scheduler));
        }

        private IConnectableObservable<string> InsertList(IObservable<List<Track>> observableTrackList, ContainerMetadata containerMetadata, string insertAfterId)
        {
            var observable = observableTrackList
	            .SubscribeOn(_scheduler)
	            .SelectMany(x => PlayQueueResource.BuildAddAllAsPlayNextRequest(x, containerMetadata.ToBnrModel(), BehaviourStrategy, insertAfterId).ToObservable());

            return PerformInsertion(observable);
        }

		private IConnectableObservable<string> InsertList(IObservable<List<Track>> observableTrackList, ContainerMetadata containerMetadata, bool playInstantly)
		{
		    if (observableTrackList == null)
		    {
                var bufferedObservable =
                    Observable.Create<string>(observer => 
                        () => {
                            observer.OnNext(string.Empty); 
                        }).Replay();

                bufferedObservable.Connect();

		        return bufferedObservable;
		    }

			var counter = 0;
			var observable = observableTrackList
				.SubscribeOn(_scheduler)
				.SelectMany(listOfTracks => SplitCollectionIntoBatches(listOfTracks).ToObservable())
				.SelectMany(listChunk =>
				{
					// Only the first chunk is sent as an instant-play request, which starts
					// playback. Every later chunk, and every chunk when playInstantly is false, is
					// appended with a plain add-all request.
					if (Interlocked.Increment(ref counter) <= 1 && playInstantly)
					{
						_logger.Debug(() => $"Inserting first batch of {listChunk.Count} items into the play queue");
						return PlayQueueResource.BuildAddAllWithInstantPlayRequest(listChunk, containerMetadata.ToBnrModel(), BehaviourStrategy).ToObservable();
					}

                    // This blocks the scheduler thread for 100 ms before each appended batch,
                    // which spaces the requests apart. It also delays any other work queued on
                    // that scheduler.
                    Thread.Sleep(100);

					_logger.Debug(() => counter < 1 ? $"Inserting first batch of {listChunk.Count} items into the play queue" : $"Appending new batch of {listChunk.Count} items into the play queue");
					return PlayQueueResource.BuildAddAllRequest(listChunk, containerMetadata.ToBnrModel(), BehaviourStrategy).ToObservable();
				});

			return PerformInsertion(observable);
		}

		private IConnectableObservable<string> PerformInsertion(IObservable<PlayQueue> insertionObservable)
		{
		    // Starting any insertion disconnects the previous one. In a compound operation this
		    // also replaces the insertion started inside it, because all insertions share one
		    // field.
		    _activeInsertionSubscription?.Dispose();

		    int firstBatchProcessed = 0;
            var observable = insertionObservable
                .Where(_ => Interlocked.Increment(ref firstBatchProcessed) <= 1)

                //This is the ID of the first successfully inserted track
                .Select(pq => pq?.PlayQueueItems?.FirstOrDefault()?.Id)
                .Do(_ => _logger.Debug(() => "Insertion of content succeeded, may be partial insert"), HandleException);

            IConnectableObservable<string> connectable = observable.Replay();
		    _activeInsertionSubscription = connectable.Connect();
            return connectable;
        }
		
		private void HandleException(Exception exc)
		{
			_logger.Error(exc, $"Insertion of content into the playqueue has failed: {exc.Message}");
		}

		#endregion PRIVATE METHODS

		#region COLLECTION CHUNKS

		private List<List<Track>> SplitCollectionIntoBatches(List<Track> collection)
		{
		    var batchesCount = ComputeCollectionChunksCount(collection.Count);
			_logger.Debug(() => $"Collection size is {collection.Count} and is split into {batchesCount} batches");

			var batches = new List<List<Track>>();
			for (var i = 0; i < batchesCount; i++)
				batches.Add(BuildCollectionChunk(collection, i));

			return batches;
		}

		private List<Track> BuildCollectionChunk(List<Track> collection, int chunkIdx)
		{
            // Start of chunk N: chunk 0 starts at 0, chunk 1 at InitialCollectionChunkSize, and
            // each later chunk adds ScheduledCollectionChunkSize. With 50/100, chunks start at 0,
            // 50, 150, 250.
            var offset = Math.Min(chunkIdx, 1) * InitialCollectionChunkSize + Math.Max(chunkIdx - 1, 0) * ScheduledCollectionChunkSize;
			// With 180 tracks and 50/100, chunk 2 runs from 150 to min(180, 250) = 180, so the
			// last chunk holds 30 tracks.
			var end = Math.Min(collection.Count, offset + (chunkIdx == 0 ? InitialCollectionChunkSize : ScheduledCollectionChunkSize)); //Adjust the end of the chunk so that it doesn't exceed the list max size
			return collection.Skip(offset).Take(end - offset).ToList(); // Take all the items between 'offset' and 'offset + chunkSize'
		}

		/// <summary>
		/// One batch of up to InitialCollectionChunkSize, then enough ScheduledCollectionChunkSize
		/// batches to cover the rest, rounded up. With 50/100, 180 tracks gives diff 130, so 1 + 1
		/// + 1 = 3 batches. An empty or short list still yields one batch.
		/// </summary>
		private int ComputeCollectionChunksCount(int listSize)
		{
			var batchesCount = 1; //At least one

			int diff = listSize - InitialCollectionChunkSize;
			if(diff > 0)
				batchesCount += diff / ScheduledCollectionChunkSize + (diff % ScheduledCollectionChunkSize > 0 ? 1 : 0);

			return batchesCount;
		}

        #endregion COLLECTION CHUNKS

        #region UTILITIES

        /// <summary>
        /// If creating the observable throws, the error is logged and null is returned. The
        /// list-insert path checks for that null.
        /// </summary>
        private IObservable<T> GetObservableReturnSafely<T>(T value)
        {
            try
            {
                return Observable.Return(value);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Could not return an observable");
                return null;
            }
        }

        #endregion UTILITIES
    }
