/*
 * Reads and writes the zone's tone touch settings through two links on the same path, both bound
 * to "/RalvinexZone/Zone/" at construction. The GET link deserializes into ToneTouch. The modify
 * link sends the values wrapped under ToneTouchKey and expects an empty body back.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    /// Tone Touch is the position of the loudspeaker in coordinates. It is used to adjust bass and treble. It is user dependent.
    public class ToneTouchResource : Core.Resource
    {
        public const string Path = "./Sound/ToneTouch/";
        public const string ToneTouchKey = "ToneTouch";

        private readonly BnrLink<ToneTouch> _link;
        /// <summary>
        /// Differs from _link only in its response type, so the PUT can be built as a
        /// BnrRequest&lt;EmptyBody&gt;.
        /// </summary>
        private readonly BnrLink<EmptyBody> _modifyLink;

        public ToneTouchResource(BnrProtocolApi product) : base(product)
        {
            _link = new BnrLink<ToneTouch>(Path).BindParentContext(product, "/RalvinexZone/Zone/");
            _modifyLink = new BnrLink<EmptyBody>(Path).BindParentContext(product, "/RalvinexZone/Zone/");
        }

        /// <summary>
        /// Shares the SoundAdjustment feature with AdjustmentResource.
        /// </summary>
        public override Feature? GetRequiredFeature() => Feature.SoundAdjustment;

        public BnrRequest<ToneTouch>? BuildGetRequest()
        {
            return _link.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
        }

        public BnrRequest<EmptyBody>? BuildModifyRequest(ToneTouch toneTouch)
        {
            return _modifyLink?.GetRequestBuilder()?.UsePutWrapped(toneTouch, ToneTouchKey).UnwrapResponse().Build();
        }
    }
}
