/*
 * A provider profile whose links, read from the JSON "_links" field into a private field, lead to
 * itself and to a favorite list; CreateDefaultRequest builds such a profile locally so a favorite
 * list request can be made without fetching the profile first.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Extensions;

namespace OneApp.Dratedex.Api.Content.Profiles {
    public class NetRadioProfile : ProviderProfile {
        [JsonPropertyName("_links")]
        [JsonInclude]
        private NetRadioProfileLinks _links;

        public NetRadioProfile(NetRadioProfileLinks links) {
            _links = links;
        }

        public static string Path { get; } = $"/{ContentApi.ServiceName}/radio/netRadioProfile/";

        public static BnrRequest<ContentFavoriteList> CreateDefaultRequest(
            BnrProtocolApi protocolApi, string path = null) {
            // With no path given, Path is used both as the link target and as the parent path for
            // binding.
            var profile = new NetRadioProfile(new NetRadioProfileLinks(new BnrLink<ContentFavoriteList>(path ?? Path))
                );
            profile.BindBnrContext(protocolApi, path ?? Path);
            return profile.BuildFavoriteListRequest();
        }

        public override void BindBnrContext(BnrProtocolApi protocolApi, string path) {
            _links?.BindBnrContext(protocolApi, path);
        }

        public BnrRequest<NetRadioProfile> BuildSelfRequest() {
            // Both builders require _links to be set and return null if no builder is produced.
            return _links.GetRequestBuilder<NetRadioProfile>()?.UnwrapResponse(true).Build();
        }

        public BnrRequest<ContentFavoriteList> BuildFavoriteListRequest() {
            return _links.GetRequestBuilder<ContentFavoriteList>()?.UnwrapResponse(true).Build();
        }
    }
}
