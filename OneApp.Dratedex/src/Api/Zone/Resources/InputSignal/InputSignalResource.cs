/*
 * Zone resource that builds GET requests for the input signal. The constructor binds its
 * ./InputSignal/ link once under /RalvinexZone/Zone/, and no feature is required, so IsAvailable
 * always passes.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.InputSignal
{
    public class InputSignalResource : Core.Resource
    {
        public const string Path = "./InputSignal/";
        
        private readonly BnrLink<InputSignal> _getLink;

        public InputSignalResource(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            _getLink = new BnrLink<InputSignal>(InputSignalResource.Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        }
        
        public override Feature? GetRequiredFeature()
        {
            return null;
        }

        public BnrRequest<InputSignal> BuildGetRequest()
        {
            // The ?. makes the method return null instead of throwing when the link gives no
            // request builder.
            return _getLink.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
        }
    }
}
