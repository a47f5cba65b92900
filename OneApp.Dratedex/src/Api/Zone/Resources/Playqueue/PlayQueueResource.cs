/*
 * Zone resource for the play queue, available only when the Playqueue feature is present. The
 * constructor binds five links under /RalvinexZone/Zone/: the plain queue path, a templated paging
 * path, the plain path again typed for an empty-body delete, an instant-play path and a templated
 * play-next path. Each public Build method picks one link, converts content with
 * PlayQueueItem.From and returns a built request. The result is null whenever a link yields no
 * builder or path binder.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.MoodWheel;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueResource : Core.Resource
    {
        /// <summary>
        /// These template parameter names appear in braces in the static paths below, so the paths
        /// and the BindParam calls must use the same names.
        /// </summary>
        public const string KeyOffset = "key_offset";
        
        public const string KeyCount = "key_count";

        public const string InsertAfterId = "insert_after_id";
        
        public const string Path = "./PlayQueue/";
        
        public const string InstantPlayPath = "./PlayQueue/?instantplay";

        /// <summary>
        /// Expands to ./PlayQueue/?id={insert_after_id}&amp;insert=after; BindParam(InsertAfterId,
        /// ...) fills the braces with the item id.
        /// </summary>
        public static readonly string PlayNextPath = "./PlayQueue/?id={" + InsertAfterId + "}&insert=after";
        
        /// <summary>
        /// Expands to ./PlayQueue/?offset={key_offset}&amp;count={key_count};
        /// BuildGetRequest(offset, count) fills both placeholders.
        /// </summary>
        public static readonly string TemplatedPath = "./PlayQueue/?offset={" + KeyOffset + "}&count={" + KeyCount + "}";

        private readonly BnrLink<PlayQueue> _baseLink;
        private readonly BnrTemplatedLink<PlayQueue> _templatedLink;
        /// <summary>
        /// Same path as _baseLink but typed EmptyBody, so the clear request expects no play queue
        /// back.
        /// </summary>
        private readonly BnrLink<EmptyBody> _clearPlayQueueLink;
        private readonly BnrLink<PlayQueue> _instantPlayLink;
        private readonly BnrTemplatedLink<PlayQueue> _playNextLink;

        public PlayQueueResource(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            _baseLink = new BnrLink<PlayQueue>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
            _clearPlayQueueLink = new BnrLink<EmptyBody>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
            _templatedLink = new BnrTemplatedLink<PlayQueue>(TemplatedPath).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
            _instantPlayLink = new BnrLink<PlayQueue>(InstantPlayPath).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
            _playNextLink = new BnrTemplatedLink<PlayQueue>(PlayNextPath).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        }
        
        public override Feature? GetRequiredFeature()
        {
            return Feature.Playqueue;
        }

        public BnrRequest<PlayQueue> BuildGetRequest()
        {
            // Fetches the queue from the untemplated path, with no paging parameters.
            return _baseLink.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
        }
        
        /// <summary>
        /// Pages the queue: for example, offset 20 and count 10 fill the two placeholders with 20
        /// and 10. Each ?. ends the chain with null if the link gives no binder or the binder gives
        /// no builder.
        /// </summary>
        public BnrRequest<PlayQueue> BuildGetRequest(int? offset, int? count)
        {
            return _templatedLink.GetPathBinder()?
                .BindParam(KeyOffset, offset)
                .BindParam(KeyCount, count)
                .GetRequestBuilder()?
                .UseGet()
                .UnwrapResponse()
                .Build();
        }

        public BnrRequest<EmptyBody> BuildClearPlayQueueRequest()
        {
            // Sends a DELETE with an empty body to the queue path, calling UnwrapResponse with
            // (false, 1) instead of the parameterless form the other requests use.
            return _clearPlayQueueLink.GetRequestBuilder()?.UseDelete(new EmptyBody()).UnwrapResponse(false, 1).Build();
        }

        /// <summary>
        /// The four BuildAddRequest overloads fill any missing behaviour or offset with null and
        /// all post to the regular queue link, not the instant-play one.
        /// </summary>
        public BnrRequest<PlayQueue> BuildAddRequest(PlayableContent content)
        {
            return BuildAddRequest(content, null, null, false);
        }
        
        public BnrRequest<PlayQueue> BuildAddRequest(PlayableContent content, Behaviour? behaviour)
        {
            return BuildAddRequest(content, behaviour, null, false);
        }
        
        public BnrRequest<PlayQueue> BuildAddRequest(PlayableContent content, int? playNowOffset)
        {
            return BuildAddRequest(content, null, playNowOffset, false);
        }
        
        public BnrRequest<PlayQueue> BuildAddRequest(PlayableContent content, Behaviour? behaviour, int? playNowOffset)
        {
            return BuildAddRequest(content, behaviour, playNowOffset, false);
        }

        /// <summary>
        /// The list overloads forward with instant play off; the instant-play variants below
        /// forward the same arguments with it on.
        /// </summary>
        public BnrRequest<PlayQueue> BuildAddAllRequest<T>(List<T> contentList, ContainerMetadata containerMetadata) where T : PlayableContent
        {
            return BuildAddAllRequest(contentList, containerMetadata, null, false);
        }

        public BnrRequest<PlayQueue> BuildAddAllRequest<T>(List<T> contentList, ContainerMetadata containerMetadata, Behaviour? behaviour) where T : PlayableContent
        {
            return BuildAddAllRequest(contentList, containerMetadata, behaviour, false);
        }

        /// <summary>
        /// Instant-play variants post to ./PlayQueue/?instantplay instead of the base path; the
        /// body matches the corresponding plain add.
        /// </summary>
        public BnrRequest<PlayQueue> BuildAddWithInstantPlayRequest(PlayableContent content)
        {
            return BuildAddRequest(content, null, null, true);
        }
        
        public BnrRequest<PlayQueue> BuildAddWithInstantPlayRequest(PlayableContent content, Behaviour? behaviour, int? playNowOffset = null)
        {
            return BuildAddRequest(content, behaviour, playNowOffset, true);
        }
        
        public BnrRequest<PlayQueue> BuildAddAllWithInstantPlayRequest<T>(List<T> contentList, ContainerMetadata containerMetadata) where T : PlayableContent
        {
            return BuildAddAllRequest(contentList, containerMetadata, null, true);
        }

        public BnrRequest<PlayQueue> BuildAddAllWithInstantPlayRequest<T>(List<T> contentList, ContainerMetadata containerMetadata, Behaviour? behaviour) where T : PlayableContent
        {
            return BuildAddAllRequest(contentList, containerMetadata, behaviour, true);
        }
        
        /// <summary>
        /// Inserts the whole list after the queue item with the given id through the play-next
        /// link; instant play and a play-now offset do not apply here.
        /// </summary>
        public BnrRequest<PlayQueue> BuildAddAllAsPlayNextRequest<T>(List<T> contentList, ContainerMetadata containerMetadata, Behaviour? behaviour, string insertAfterId) where T : PlayableContent
        {
            return BuildAddAllRequest(contentList, containerMetadata, behaviour, insertAfterId);
        }
        
        /// <summary>
        /// seedTracks must not be null, because its Count is read first. Each track goes through
        /// PlayQueueItem.From and is cast to PlayQueueItemTrack, so the cast throws if From returns
        /// another item type. The mood-wheel item, holding the seed list, is posted wrapped under
        /// playQueueItem.
        /// </summary>
        public BnrRequest<PlayQueue> BuildAddWithSeedRequest(MoodWheelItem content, Behaviour? behaviour, int? playNowOffset, bool playInstant, List<Track> seedTracks)
        {
            var link = playInstant ? _instantPlayLink : _baseLink;
            
            var playQueueSeedItemList = new List<PlayQueueItemTrack>(seedTracks.Count);
            foreach (var track in seedTracks)
            {
                playQueueSeedItemList.Add((PlayQueueItemTrack)PlayQueueItem.From(track));
            }
            
            var playQueueItemTrack = new PlayQueueMoodWheelItem(content, behaviour, playNowOffset, playQueueSeedItemList);
            
            return link.GetRequestBuilder()
                ?.UsePost(new Wrapper<PlayQueueMoodWheelItem>(playQueueItemTrack, "playQueueItem"))
                .UnwrapResponse()
                .Build();
        }
        
        /// <summary>
        /// Single-item play-next: PlayQueueItem.From gets only content and behaviour here, so no
        /// play-now offset is sent.
        /// </summary>
        public BnrRequest<PlayQueue> BuildAddRequest(PlayableContent content, Behaviour? behaviour, string insertAfterId)
        {
            return _playNextLink.GetPathBinder()?
                .BindParam(InsertAfterId, insertAfterId)
                .GetRequestBuilder()?
                .UsePost(new Wrapper<PlayQueueItem>(PlayQueueItem.From(content, behaviour), "playQueueItem"))
                .UnwrapResponse()
                .Build();
        }

        /// <summary>
        /// Shared by all single adds: it chooses the instant-play or base link, then posts the
        /// converted item wrapped under the playQueueItem key.
        /// </summary>
        private BnrRequest<PlayQueue> BuildAddRequest(PlayableContent content, Behaviour? behaviour, int? playNowOffset, bool playInstant)
        {
            var link = playInstant ? _instantPlayLink : _baseLink;

            return link.GetRequestBuilder()?
                .UsePost(new Wrapper<PlayQueueItem>(PlayQueueItem.From(content, behaviour, playNowOffset), "playQueueItem"))
                .UnwrapResponse()
                .Build();
        }

        /// <summary>
        /// Posts PlayQueueItem.From's result for the whole list and its container metadata
        /// directly, without the playQueueItem wrapper that single items get.
        /// </summary>
        private BnrRequest<PlayQueue> BuildAddAllRequest<T>(List<T> contentList, ContainerMetadata containerMetadata, Behaviour? behaviour, bool playInstant) where T : PlayableContent
        {
            var link = playInstant ? _instantPlayLink : _baseLink;

            return link.GetRequestBuilder()?
                .UsePost(PlayQueueItem.From(contentList, containerMetadata, behaviour))
                .UnwrapResponse()
                .Build();
        }

        /// <summary>
        /// Same body as the list add above, but sent to the play-next link with insertAfterId bound
        /// into the path.
        /// </summary>
        private BnrRequest<PlayQueue> BuildAddAllRequest<T>(List<T> contentList, ContainerMetadata containerMetadata, Behaviour? behaviour, string insertAfterId) where T : PlayableContent
        {
            return _playNextLink.GetPathBinder()?
                .BindParam(InsertAfterId, insertAfterId)
                .GetRequestBuilder()?
                .UsePost(PlayQueueItem.From(contentList, containerMetadata, behaviour))
                .UnwrapResponse()
                .Build();
        }
    }
}
