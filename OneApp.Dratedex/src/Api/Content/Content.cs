/*
 * Models the content service's root document as a list of sources, each holding provider profiles;
 * binding and profile lookup fan out from here to every source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Profiles;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Extensions;

namespace OneApp.Dratedex.Api.Content {
    public class Content : IBnrObject {
        [JsonPropertyName("sources")]
        public List<ContentSource> Sources { get; set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path) {
            if (Sources == null) return;
            foreach (var source in Sources)
                source.BindBnrContext(protocolApi, path);
        }

        /// <summary>
        /// Returns one profile per source that has a match, skipping sources without one; returns
        /// null when Sources is null.
        /// </summary>
        public List<ProviderProfile> FindProfiles(ContentProfileName profileName) {
            return Sources?.Select(source => source.FindProfile(profileName)).Where(p => p != null).ToList();
        }
    }
}
