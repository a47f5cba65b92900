/*
 * Entry point for the content service: builds a link to the service path bound at the root, and
 * produces requests for the content document and for net radio favorite lists through
 * NetRadioProfile.
 */
using System.Text.Json;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Items;
using OneApp.Dratedex.Api.Content.NetRadio;
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Content.Profiles;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.ExtendedDescriptor.Service;

namespace OneApp.Dratedex.Api.Content
{
    public class ContentApi
    {
        public const string ServiceName = "RalvinexContent";

        private readonly BnrLink<Content> _contentLink;
        private readonly BnrProtocolApi _protocolApi;

        public ContentApi(BnrProtocolApi protocolApi, string servicePath)
        {
            _protocolApi = protocolApi;
            _contentLink = new BnrLink<Content>(servicePath)
                .BindParentContext(protocolApi, "/");
        }

        public BnrRequest<Content> BuildContentRequest()
        {
            // A plain GET with no unwrapping; the null-conditional chain yields null if the link
            // gives no builder.
            return (_contentLink.GetRequestBuilder()?.UseGet().UnwrapResponse(false).Build());
        }

        public BnrRequest<ContentFavoriteList> GetNetRadioProfile()
        {
            return (NetRadioProfile.CreateDefaultRequest(_protocolApi));
        }

        public BnrRequest<ContentFavoriteList> GetMk1ContentFavoriteList()
        {
            // Same favorite list request, but for an explicit path under the service name instead
            // of NetRadioProfile.Path.
            return (NetRadioProfile.CreateDefaultRequest(_protocolApi, $"/{ServiceName}/netradio/netRadioProfile/favoriteList"));
        }
    }
}
