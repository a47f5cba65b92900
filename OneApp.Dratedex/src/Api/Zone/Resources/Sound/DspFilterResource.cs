/*
 * Builds the GET request for the zone's DSP filter list from one link bound to
 * "/RalvinexZone/Zone/" at construction. The returned DspFilterList needs BindBnrContext before
 * its filters can build activate requests.
 */
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    /// Reading DSP filter provides all available DSP filter features
    public class DspFilterResource : Core.Resource
    {
        /// <summary>
        /// Resolved against "/RalvinexZone/Zone/".
        /// </summary>
        public const string Path = "./Sound/DspFilter/";
        private readonly BnrLink<DspFilterList> _link;

        public DspFilterResource(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            _link = new BnrLink<DspFilterList>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        }

        public BnrRequest<DspFilterList>? BuildGetRequest()
        {
            return _link.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
        }
        
        /// <summary>
        /// Returns null, so no feature is named as required for this resource.
        /// </summary>
        public override Feature? GetRequiredFeature() => null;
    }
}
