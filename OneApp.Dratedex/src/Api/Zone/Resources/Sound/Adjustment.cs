/*
 * Models the bass, treble, eco mode and loudness settings read from the zone, along with the links
 * and capabilities the server sends with them. After deserialization, BindBnrContext attaches the
 * modify and reset links to a protocol API and path. Only then do BuildModifyRequest and
 * BuildResetRequest turn those links into requests, and each returns null when the link it needs
 * is absent. GetBassRange and GetTrebleRange read the allowed ranges from the capabilities block.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using Range = OneApp.Dratedex.Api.Core.Range;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    public class Adjustment : IBnrObject
    {
        private static readonly string ModifyLinkName = "/relation/modify";
        private static readonly string ResetLinkName = "/relation/reset";

        /// <summary>
        /// Keyed by relation name, such as ModifyLinkName and ResetLinkName; null when the payload
        /// carried no _links object.
        /// </summary>
        [JsonPropertyName("_links")] public Dictionary<string, BnrLink<EmptyBody>>? ModifyResetLinks;

        /// <summary>
        /// BuildModifyRequest uses this to build the outgoing body; ecoMode and loudness stay null
        /// when not given.
        /// </summary>
        public Adjustment(int bass, int treble, bool? ecoMode = null, bool? loudness = null)
        {
            Bass = bass;
            Treble = treble;
            EcoMode = ecoMode;
            Loudness = loudness;
        }

        public Adjustment()
        {
        }

        [JsonPropertyName("bass")] public int? Bass { get; set; }

        [JsonPropertyName("treble")] public int? Treble { get; set; }

        [JsonPropertyName("ecomode")] public bool? EcoMode { get; set; }

        [JsonPropertyName("loudness")] public bool? Loudness { get; set; }

        [JsonPropertyName("_capabilities")] public BnrCapabilities? Capabilities { get; set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            if (ModifyResetLinks is not null)
            {
                ModifyResetLinks[ModifyLinkName]?.BindParentContext(protocolApi, path);
                ModifyResetLinks[ResetLinkName]?.BindParentContext(protocolApi, path);
            }
        }

        public BnrRequest<EmptyBody>? BuildModifyRequest(int bass, int treble, bool ecoMode, bool loudness)
        {
            // The body is a fresh Adjustment wrapped under the key "adjustment", so this object's
            // own links and capabilities are not part of it. The result is null if the modify link
            // is missing or yields no builder.
            if (ModifyResetLinks?.TryGetValue(ModifyLinkName, out var modifyLink) == true)
                return modifyLink?.GetRequestBuilder()?
                    .UnwrapResponse(false)
                    .UsePut(new Wrapper<Adjustment>(new Adjustment(bass, treble, ecoMode, loudness), "adjustment"))
                    .Build();

            return null;
        }

        public BnrRequest<EmptyBody>? BuildResetRequest()
        {
            if (ModifyResetLinks?.TryGetValue(ModifyLinkName, out _) == true)
                return ModifyResetLinks[ResetLinkName]?.GetRequestBuilder()?.UnwrapResponse(false)
                    .UsePost(new EmptyBody()).Build();

            return null;
        }

        /// <summary>
        /// Null when no capabilities were received; otherwise the list GetAvailableRange reports
        /// for "bass".
        /// </summary>
        public List<Range>? GetBassRange()
        {
            return Capabilities?.GetAvailableRange("bass");
        }

        public List<Range>? GetTrebleRange()
        {
            return Capabilities?.GetAvailableRange("treble");
        }
    }
}
