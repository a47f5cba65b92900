/*
 * Zone-level entry point for snapshots, needing no feature. A link fixed to ./Snapshot/ under
 * /RalvinexZone/Zone/ builds the GET that returns a SnapshotList. That list's items then offer
 * their own activate, reset and persist requests.
 */
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Snapshot
{
    public class SnapshotResource : Core.Resource
    {
        public const string Path = "./Snapshot/";
        private readonly BnrLink<SnapshotList> _getLink;

        public SnapshotResource(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            _getLink = new BnrLink<SnapshotList>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        }

        public override Feature? GetRequiredFeature() => null;

        /// <summary>
        /// Returns a new GET request for the snapshot list
        /// </summary>
        /// <returns>A new <see cref="BnrRequest{SnapshotList}"/>.</returns>
        public BnrRequest<SnapshotList> BuildGetRequest() => _getLink.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
    }
}
