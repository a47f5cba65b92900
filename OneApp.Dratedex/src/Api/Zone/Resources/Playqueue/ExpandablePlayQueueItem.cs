/*
 * Base for queue items whose links can fetch a nested PlayQueue of sub-items. Each constructor
 * forwards unchanged to PlayQueueItem. Once BindBnrContext has bound the item's links to a
 * protocol context and path, BuildGetSubItemsRequest builds a GET from the sub-items link.
 */
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public abstract class ExpandablePlayQueueItem : PlayQueueItem
    {
        protected ExpandablePlayQueueItem(Behaviour? behaviour, int? playNowOffset)
            : base(behaviour, playNowOffset)
        {
        }

        protected ExpandablePlayQueueItem(string id,
            Behaviour? behaviour,
            PlayQueueItemLinks links) : base(id, behaviour, links)
        {
        }

        protected ExpandablePlayQueueItem(string id,
            Behaviour? behaviour,
            PlayQueueItemLinks links,
            int? playNowOffset) : base(id, behaviour, links, playNowOffset)
        {
        }

        protected ExpandablePlayQueueItem(string id,
            Behaviour? behaviour,
            int? playNowOffset) : base(id, behaviour, playNowOffset)
        {
        }

        /// <summary>
        /// Binds only the item's links, the same way the base implementation does.
        /// </summary>
        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            Links?.BindBnrContext(protocolApi, path);
        }

        /// <summary>
        /// Returns null when the item has no links, has no sub-items link, or the link gives no
        /// builder. Otherwise the GET response is unwrapped into a PlayQueue.
        /// </summary>
        public BnrRequest<PlayQueue> BuildGetSubItemsRequest() =>
            Links?.SubItemsLink?.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
    }
}
