/*
 * Holds one page of a zone's play queue: the items, paging counters, play-now id, random and
 * repeat state, options, capabilities and links. After a queue is received, BindBnrContext gives
 * its items and Links the protocol context. Every Build method then takes its builder from Links
 * and returns null when Links or the builder is missing. Queues built locally for inserts, such as
 * by PlayQueueItem.From, carry only items and ContainerMetadata.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Converters;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueue : IBnrObject
    {
        public PlayQueue(List<PlayQueueItem> playQueueItems, ContainerMetadata container) : this(playQueueItems, null, container)
        {
        }

        [JsonConstructor]
        public PlayQueue()
        {
        }

        /// <summary>
        /// Sets Random and Repeat to Unknown. The seven-argument overload runs this first and then
        /// overwrites them with its own values.
        /// </summary>
        public PlayQueue(List<PlayQueueItem> playQueueItems, PlayQueueOptionsInfo playQueueOptions, ContainerMetadata container)
        {
            PlayQueueOptions = playQueueOptions;
            PlayQueueItems = playQueueItems;
            Container = container;
            
            Random = RandomState.Unknown;
            Repeat = RepeatState.Unknown;
        }

        public PlayQueue(List<PlayQueueItem> playQueueItems, PlayQueueOptionsInfo playQueueOptions, ContainerMetadata container, string id, string playNowId, RandomState random, RepeatState repeat) : this(playQueueItems, playQueueOptions, container)
        {
            Id = id;
            PlayNowId = playNowId;
            Random = random;
            Repeat = repeat;
        }

        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// These paging counters are only carried here; nothing in this class reads them.
        /// </summary>
        public int Offset { get; set; }
        public int Count { get; set; }
        public int StartOffset { get; set; }
        public int Total { get; set; }
        public string PlayNowId { get; set; }
        public RandomState Random { get; set; }
        public RepeatState Repeat { get; set; }

        public int Revision { get; set; }

        /// <summary>
        /// Built fresh on each read from Random and Repeat. A snapshot taken earlier does not
        /// follow later changes to those properties.
        /// </summary>
        [JsonIgnore]
        public PlayQueueState State => new PlayQueueState { Random = Random, Repeat = Repeat };

        /// <summary>
        /// The item list is read and written through PlayQueueItemListJsonConverter rather than
        /// default list serialization.
        /// </summary>
        [JsonPropertyName("playQueueItem")]
        [JsonConverter(typeof(PlayQueueItemListJsonConverter))]
        public List<PlayQueueItem> PlayQueueItems { get; set; }
        
        public PlayQueueOptionsInfo PlayQueueOptions { get; set; }
        
        [JsonPropertyName("_capabilities")]
        public BnrCapabilities Capabilities { get; set; }

        [JsonPropertyName("_links")]
        public PlayQueueLinks Links { get; set; }

        /// <summary>
        /// Get-only, so only the constructors that take a container can set it.
        /// </summary>
        public ContainerMetadata Container { get; }

        /// <summary>
        /// Null entries in the list are skipped. Each item binds its own links with the same
        /// protocol api and path as the queue's Links.
        /// </summary>
        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            if (PlayQueueItems != null)
            {
                foreach (var playQueueItem in PlayQueueItems)
                {
                    playQueueItem?.BindBnrContext(protocolApi, path);
                }
            }

            Links?.BindBnrContext(protocolApi, path);
        }

        /// <summary>
        /// Repeat and random changes are both sent as a PUT. The new state is wrapped under
        /// "repeat" or "random", and the response is unwrapped with (false, 1).
        /// </summary>
        public BnrRequest<EmptyBody> BuildModifyRepeatRequest(RepeatState newRepeat)
            => Links?.GetRequestBuilder<EmptyBody>()?.UsePut(new Wrapper<RepeatState>(newRepeat, "repeat"))
                .UnwrapResponse(false, 1)
                .Build();

        public BnrRequest<EmptyBody> BuildModifyRandomRequest(RandomState newRandom)
            => Links?.GetRequestBuilder<EmptyBody>()?.UsePut(new Wrapper<RandomState>(newRandom, "random"))
                .UnwrapResponse(false, 1)
                .Build();

        public BnrRequest<PlayPointer> BuildGetPlayPointerRequest()
            => Links?.GetRequestBuilder<PlayPointer>()?.UseGet()
                .UnwrapResponse()
                .Build();

        public BnrRequest<PlayPointer> BuildModifyPlayPointerRequest(string newPlayNowId)
            => Links?.GetRequestBuilder<PlayPointer>()?
                .UsePost(new Wrapper<PlayPointer>(new PlayPointer(newPlayNowId), "playPointer"))
                .UnwrapResponse(false, 1)
                .Build();

        /// <summary>
        /// Posts only a position, for example 42, with a null item id.
        /// </summary>
        public BnrRequest<PlayPointer> BuildModifyPlayPointerSeekRequest(int newSeekPosition)
            => Links?.GetRequestBuilder<PlayPointer>()?
                .UsePost(new Wrapper<PlayPointer>(new PlayPointer(newSeekPosition), "playPointer"))
                .UnwrapResponse(false, 1)
                .Build();

        /// <summary>
        /// The next-batch and previous-batch requests differ only in the boolean passed to
        /// Links.GetRequestBuilder: true here, false below.
        /// </summary>
        public BnrRequest<PlayQueue> BuildGetNextBatchRequest() =>
            Links?.GetRequestBuilder(true)?.UseGet()
                .UnwrapResponse()
                .Build();

        public BnrRequest<PlayQueue> BuildGetPrevBatchRequest() =>
            Links?.GetRequestBuilder(false)?.UseGet()
                .UnwrapResponse()
                .Build();
    }
}
