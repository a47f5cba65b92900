/*
 * Builds the GET request for the system settings through a link bound under
 * "/RalvinexZone/System". The resulting SystemSettings exposes a network delay that can then build
 * modify requests.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.System
{
    public class SystemSettingsResource : Core.Resource
    {
        public const string Path = "./Settings/";

        private readonly BnrLink<SystemSettings> _link;

        public SystemSettingsResource(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            _link = new BnrLink<SystemSettings>(Path).BindParentContext(protocolApi, "/RalvinexZone/System");
        }

        /// <summary>
        /// Reports Feature.Products as its requirement, the same feature that
        /// SystemProductsResource reports.
        /// </summary>
        public override Feature? GetRequiredFeature()
        {
            return Feature.Products;
        }

        /// <summary>
        /// Returns null when the link yields no request builder.
        /// </summary>
        public BnrRequest<SystemSettings>? BuildGetRequest()
        {
            // Unwrapping strips the outer response object before SystemSettings is read.
            return _link.GetRequestBuilder()?.UseGet().UnwrapResponse(true).Build();
        }
    }
}
