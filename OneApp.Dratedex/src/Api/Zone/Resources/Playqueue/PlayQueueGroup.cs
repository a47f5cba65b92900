/*
 * Groups a zone's play queue resource and play pointer resource under GroupType.PlayQueue. Both
 * are created once from the group's protocol api, and the getters return those same instances on
 * every call.
 */
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueGroup : Group
    {
        private readonly PlayQueueResource _playQueueResource;
        private readonly PlayPointerResource _playPointerResource;

        public PlayQueueGroup(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            _playQueueResource = new PlayQueueResource(ProtocolApi);
            _playPointerResource = new PlayPointerResource(ProtocolApi);
        }

        public override GroupType GetGroupType() => GroupType.PlayQueue;

        public PlayQueueResource GetPlayQueueResource() => _playQueueResource;

        public PlayPointerResource GetPlayPointerResource() => _playPointerResource;
    }    
}
