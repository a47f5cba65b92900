/*
 * One stored snapshot with its id, digit, element list, source id and links. After BindBnrContext
 * binds the links, the activate, reset and persist builders each send an empty PUT on the matching
 * link. BuildPersistTvOrMusicSnapshotRequest instead PUTs a new SnapshotItem listing only the
 * source element and the given source id. Every builder returns null when its link or builder is
 * missing.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Snapshot
{
    public class SnapshotItem : IBnrObject
    {
        public SnapshotItem(){}

        public SnapshotItem(string id, int digit)
        {
            Id = id;
            Digit = digit;
        }

        /// <summary>
        /// JsonInclude lets the serializer set Id, Digit and Links through their private setters.
        /// </summary>
        [JsonPropertyName("id")]
        [JsonInclude]
        public string Id { get; private set; }

        [JsonPropertyName("digit")]
        [JsonInclude]
        public int Digit { get; private set; }

        [JsonPropertyName("elements")]
        public List<SnapshotElement> Elements { get; set; }

        [JsonPropertyName("sourceId")]
        public string SourceId { get; set; }

        [JsonPropertyName("_links")]
        [JsonInclude]
        public SnapshotItemLinks Links { get; private set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            Links?.BindBnrContext(protocolApi, path);
        }

        /// <summary>
        /// Returns a new PUT request to activate the snapshot
        /// </summary>
        /// <returns>A new <see cref="BnrRequest{EmptyBody}"/>.</returns>
        public BnrRequest<EmptyBody> BuildActivateSnapshotRequest() =>
            Links?.ActivateLink?.GetRequestBuilder()?.UsePut(new EmptyBody()).UnwrapResponse(false, 1).Build();

        public BnrRequest<EmptyBody> BuildResetSnapshotRequest() =>
            Links?.ResetLink?.GetRequestBuilder()?.UsePut(new EmptyBody()).UnwrapResponse(false, 1).Build();

        public BnrRequest<EmptyBody> BuildPersistSnapshotRequest() => 
            Links?.PersistLink?.GetRequestBuilder()?.UsePut(new EmptyBody()).UnwrapResponse(false, 1).Build();

        /// <summary>
        /// A null source id returns null before any link is read.
        /// </summary>
        public BnrRequest<EmptyBody> BuildPersistTvOrMusicSnapshotRequest(string sourceId)
        {
            if (sourceId == null)
            {
                return null;
            }
            // The body carries only Elements and SourceId. Id and Digit keep their defaults, null
            // and 0, and Links stays null.
            var snapshotItem = new SnapshotItem
            {
                Elements = [SnapshotElement.Source],
                SourceId = sourceId
            };
            return Links?.PersistLink?.GetRequestBuilder()?.UsePut(snapshotItem).UnwrapResponse(false, 1).Build();
        }
    }
}
