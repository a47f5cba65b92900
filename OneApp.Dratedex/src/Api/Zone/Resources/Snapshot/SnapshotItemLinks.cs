/*
 * Holds a snapshot's activate, persist and reset links, read from their relation keys in _links.
 * BindBnrContext binds each link that is present to the same protocol context and path. Absent
 * links stay null and are skipped.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Snapshot
{
    public class SnapshotItemLinks : IBnrObject
    {
        [JsonPropertyName("/relation/activate")]
        public BnrLink<EmptyBody> ActivateLink { get; set; }

        [JsonPropertyName("/relation/persist")]
        public BnrLink<EmptyBody> PersistLink { get; set; }

        [JsonPropertyName("/relation/reset")]
        public BnrLink<EmptyBody> ResetLink { get; set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            ActivateLink?.BindParentContext(protocolApi, path);
            PersistLink?.BindParentContext(protocolApi, path);
            ResetLink?.BindParentContext(protocolApi, path);
        }
    }
}
