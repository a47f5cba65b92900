/*
 * Abstract base for zone resources that keeps the protocol API and decides availability from the
 * feature the subclass requires.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Core
{
    public abstract class Resource
    {
        protected Resource(BnrProtocolApi protocolApi)
        {
            ProtocolApi = protocolApi;
        }

        protected BnrProtocolApi ProtocolApi { get; private set; }

        public bool IsAvailable(HashSet<Feature?> availableFeatures)
        {
            // A null required feature means the resource is always available, even for an empty
            // set; otherwise the feature must be in the set.
            return GetRequiredFeature() is not {} feature || availableFeatures.Contains(feature);
        }

        public abstract Feature? GetRequiredFeature();
    }
}
