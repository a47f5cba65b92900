/*
 * Gives fixed-path access to the zone's sound adjustment. A link is built once in the constructor
 * and bound to "/RalvinexZone/Zone/", and both builders reuse it: one for a GET, one for a PUT of
 * an Adjustment wrapped under AdjustmentKey.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    /// Reading Adjustment provides current Adjustment of Bass, Treble and eco mode in loudspeaker product
    public class AdjustmentResource : Core.Resource
    {
        /// <summary>
        /// Resolved against "/RalvinexZone/Zone/" in the constructor.
        /// </summary>
        public const string Path = "./Sound/Adjustment/";
        public const string AdjustmentKey = "adjustment";
        private readonly BnrLink<Adjustment> _link;

        public AdjustmentResource(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            _link = new BnrLink<Adjustment>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        }

        /// <summary>
        /// Ties this resource to the SoundAdjustment feature, the same one ToneTouchResource
        /// reports.
        /// </summary>
        public override Feature? GetRequiredFeature() => Feature.SoundAdjustment;

        public BnrRequest<Adjustment>? BuildGetRequest()
        {
            return _link.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
        }

        /// <summary>
        /// Unlike Adjustment.BuildModifyRequest, this goes through the fixed path rather than a
        /// server-sent link and sends the caller's object as it is.
        /// </summary>
        public BnrRequest<Adjustment>? BuildModifyRequest(Adjustment adjustment)
        {
            return _link?.GetRequestBuilder()?.UsePutWrapped(adjustment, AdjustmentKey).UnwrapResponse().Build();
        }
    }
}
