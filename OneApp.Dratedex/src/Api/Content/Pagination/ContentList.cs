/*
 * Shared base for paged content lists: the paging fields offset, count, total and revision, plus
 * next/previous links typed to the concrete list.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Pagination
{
    /// <summary>
    /// T is the concrete list type itself, so the next and previous links return pages of the same
    /// type.
    /// </summary>
    public abstract class ContentList<T> : IBnrObject where T : IBnrObject
    {
        /// <summary>
        /// A public field rather than a property, which the serializer by default fills only when
        /// field inclusion is turned on.
        /// </summary>
        [JsonPropertyName("_links")]
        public BnrNextPrevLinks<T> Link;

        [JsonPropertyName("offset")]
        public int Offset { get; set; }

        [JsonPropertyName("count")]
        public int Count { get; set; }

        [JsonPropertyName("total")]
        public int Total { get; set; }

        [JsonPropertyName("revision")]
        public int? Revision { get; set; }

        /// <summary>
        /// The default binds only the paging links; derived lists override this to bind their own
        /// items.
        /// </summary>
        public virtual void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            Link?.BindParentContext(protocolApi, path);
        }
    }
}
