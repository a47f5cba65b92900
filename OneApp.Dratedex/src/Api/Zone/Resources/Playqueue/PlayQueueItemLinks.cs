/*
 * Holds the relation links a play queue item carries in JSON (delete, insert, move, vote,
 * sub-items) and turns them into request builders or a path binder. BindBnrContext binds each
 * present link to the protocol API and parent path, and it also derives the insert-after link.
 * Each getter returns null when its link is absent.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueItemLinks : IBnrObject
    {
        [JsonPropertyName("/relation/delete")]
        public BnrLink<EmptyBody> DeleteLink { get; set; }
        
        [JsonPropertyName("/relation/insert")]
        public BnrLink<PlayQueue> InsertBeforeLink { get; set; }
        
        [JsonPropertyName("/relation/move")]
        public BnrTemplatedLink<PlayQueue> MoveLink { get; set; }
        
        [JsonPropertyName("/relation/vote")]
        public BnrTemplatedLink<EmptyBody> VoteLink { get; set; }
        
        [JsonPropertyName("/relation/subitems")]
        public BnrLink<PlayQueue> SubItemsLink { get; set; }

        /// <summary>
        /// Not filled from JSON; only BindBnrContext sets it, so it stays null before binding and
        /// whenever no insert link exists.
        /// </summary>
        private BnrLink<PlayQueue> _insertAfterLink;

        /// <summary>
        /// Parameterless constructor used by deserialization; every link starts null until the JSON
        /// properties fill it.
        /// </summary>
        public PlayQueueItemLinks() : this(null, null, null, null, null)
        {
        }

        public PlayQueueItemLinks(BnrLink<EmptyBody> deleteLink,
            BnrLink<PlayQueue> insertBeforeLink,
            BnrTemplatedLink<PlayQueue> moveLink,
            BnrTemplatedLink<EmptyBody> voteLink,
            BnrLink<PlayQueue> subItemsLink)
        {
            InsertBeforeLink = insertBeforeLink;
            DeleteLink = deleteLink;
            MoveLink = moveLink;
            VoteLink = voteLink;
            SubItemsLink = subItemsLink;
        }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            DeleteLink?.BindParentContext(protocolApi, path);

            if (InsertBeforeLink != null)
            {
                InsertBeforeLink.BindParentContext(protocolApi, path);

                // The insert-after path is the insert link's path with &insert=after appended; for
                // example, a path ending ?id=7 becomes ?id=7&insert=after.
                var beforePath = InsertBeforeLink.Path + "&insert=after";

                _insertAfterLink = new BnrLink<PlayQueue>(beforePath).BindParentContext(protocolApi, path);
            }

            MoveLink?.BindParentContext(protocolApi, path);
            VoteLink?.BindParentContext(protocolApi, path);
            SubItemsLink?.BindParentContext(protocolApi, path);
        }

        public Builder<EmptyBody> GetDeleteRequestBuilder()
        {
            return DeleteLink?.GetRequestBuilder();
        }

        public Builder<PlayQueue> GetInsertBeforeRequestBuilder()
        {
            return InsertBeforeLink?.GetRequestBuilder();
        }
        
        public Builder<PlayQueue> GetInsertAfterRequestBuilder()
        {
            return _insertAfterLink?.GetRequestBuilder();
        }

        /// <summary>
        /// Move uses a templated link, so callers get a path binder to fill its template parameters
        /// before building a request.
        /// </summary>
        public PathBinder<PlayQueue> GetMovePathBinder()
        {
            return MoveLink?.GetPathBinder();
        }
    }
}
