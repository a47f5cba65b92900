/*
 * Gives access to the system product list in two ways: a GET request built from a link bound under
 * "/RalvinexZone/System", and a DELETE request built directly from a jid. The resource reports
 * Feature.Products as the feature it requires.
 */
using System.Net;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.System
{
    /// <summary>
    /// Lists products under "/RalvinexZone/System/Products/" and deletes them by jid.
    /// </summary>
    public class SystemProductsResource : Core.Resource
    {
        public const string Path = "./Products/";

        private readonly BnrLink<SystemProductList> _link;

        public SystemProductsResource(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            _link = new BnrLink<SystemProductList>(Path).BindParentContext(protocolApi, "/RalvinexZone/System");
        }

        public override Feature? GetRequiredFeature()
        {
            return Feature.Products;
        }

        public BnrRequest<SystemProductList>? BuildGetRequest()
        {
            return _link.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
        }

        /// <summary>
        /// Does not use the list link. The jid is URL-encoded and appended to a fixed absolute
        /// path, so characters such as '/' or '@' stay within one path segment; for example, "a b"
        /// becomes "a+b". No UnwrapResponse is applied.
        /// </summary>
        public BnrRequest<EmptyBody> BuildDeleteSystemProductRequest(string jid)
        {
            return new Builder<EmptyBody>(ProtocolApi)
                .UseDelete()
                .Resolve("/RalvinexZone/System/Products/" + WebUtility.UrlEncode(jid))
                .Build();
        }
    }
}
