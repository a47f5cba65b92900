using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.ListeningPreset
{
    /// <summary>
    /// Entry point for listening presets, rooted at the zone path so the relative paths below
    /// resolve under it.
    /// </summary>
    public class ListeningPresetResource : Core.Resource
    {
        public const string Path = "./Sound/ListeningPreset/";
        /// <summary>
        /// A separate path is kept for the active preset because it is fetched with its own request
        /// and unwrap depth.
        /// </summary>
        public const string PathActive = "./Sound/ListeningPreset/Active/";

        private readonly BnrLink<ListeningPresetList> _link;
        private readonly BnrLink<ListeningPresetActive> _activeLink;


        public ListeningPresetResource(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            // Both links are bound once here, so every request built later reuses the same
            // protocol and base path.
            _link = new BnrLink<ListeningPresetList>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
            _activeLink = new BnrLink<ListeningPresetActive>(PathActive).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        }

        /// <summary>
        /// Presets need no device feature, so this resource is always offered.
        /// </summary>
        public override Feature? GetRequiredFeature() => null;

        /// <summary>
        /// Returns a new GET request for the listening preset list
        /// </summary>
        /// <returns>A new <see cref="BnrRequest{ListeningPresetList}"/>.</returns>
        public BnrRequest<ListeningPresetList> BuildGetRequest()
            => _link.GetRequestBuilder()?.UseGet()
                .UnwrapResponse()
                .Build();

        /// <summary>
        /// Returns a new GET request for the listening preset active
        /// </summary>
        /// <returns>A new <see cref="BnrRequest{ListeningPresetActive}"/>.</returns>
        public BnrRequest<ListeningPresetActive> BuildGetActiveRequest()
            => _activeLink.GetRequestBuilder()?.UseGet()
                .UnwrapResponse(false,1)
                .Build();
    }
}
