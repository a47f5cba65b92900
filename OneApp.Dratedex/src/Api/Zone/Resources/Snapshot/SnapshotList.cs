/*
 * The snapshot list returned by SnapshotResource's GET. BindBnrContext passes the protocol context
 * on to each snapshot so that its links can build requests.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Snapshot
{
    public class SnapshotList : IBnrObject
    {
        public SnapshotList(){}

        [JsonPropertyName("list")]
        [JsonInclude]
        public List<SnapshotItem> Snapshots { get; private set; }

        [JsonPropertyName("_links")]
        public SnapshotListLinks Links { get; set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            // Only the snapshots are bound, not the create link held in Links, and a null list is
            // skipped.
            Snapshots?.ForEach(x=> x.BindBnrContext(protocolApi, path));
        }
    }
}
