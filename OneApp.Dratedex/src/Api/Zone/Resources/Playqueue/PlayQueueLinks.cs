/*
 * Queue-level links read from JSON (modify, play pointer, next and previous) and turned into
 * request builders. BindBnrContext binds each present link to the protocol API and parent path.
 * Absent links give null builders.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueLinks : IBnrObject
    {
        [JsonConstructor]
        public PlayQueueLinks() : this(null, null, null, null)
        {
        }
        
        public PlayQueueLinks(BnrLink<PlayPointer> playPointerLink, BnrLink<PlayQueue> nextLink, BnrLink<PlayQueue> prevLink, BnrModifyLink<EmptyBody> modifyLink)
        {
            PlayPointerLink = playPointerLink;
            NextLink = nextLink;
            PrevLink = prevLink;
            ModifyLink = modifyLink;
        }

        [JsonPropertyName("/relation/modify")]
        public BnrModifyLink<EmptyBody> ModifyLink { get; set; }

        [JsonPropertyName("/relation/playpointer")]
        public BnrLink<PlayPointer> PlayPointerLink { get; set; }

        [JsonPropertyName("next")]
        public BnrLink<PlayQueue> NextLink { get; set; }

        [JsonPropertyName("prev")]
        public BnrLink<PlayQueue> PrevLink { get; set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            ModifyLink?.BindParentContext(protocolApi, path);
            PlayPointerLink?.BindParentContext(protocolApi, path);
            NextLink?.BindParentContext(protocolApi, path);
            PrevLink?.BindParentContext(protocolApi, path);
        }

        /// <summary>
        /// Only EmptyBody, which picks the modify link, and PlayPointer, which picks the
        /// play-pointer link, are accepted; any other T throws ArgumentOutOfRangeException. The
        /// as-cast yields null rather than throwing if the builder is not a Builder&lt;T&gt;.
        /// </summary>
        public Builder<T> GetRequestBuilder<T>() where T : IBnrObject
        {
            if (typeof(T) == typeof(EmptyBody))
            {
                return ModifyLink?.GetRequestBuilder() as Builder<T>;
            }

            if (typeof(T) == typeof(PlayPointer))
            {
                return PlayPointerLink?.GetRequestBuilder() as Builder<T>;
            }

            throw new ArgumentOutOfRangeException(nameof(T), typeof(T), "Type not supported");
        }

        public Builder<PlayQueue> GetRequestBuilder(bool next)
        {
            // true selects NextLink and false selects PrevLink; the result is null if the chosen
            // link is absent.
            return next ? NextLink?.GetRequestBuilder() : PrevLink?.GetRequestBuilder();
        }
    }
}
