/*
 * A JSON reference to a profile by name and optional version, whose self link is bound to a
 * product and parent path when binding is requested.
 */
using System;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;

namespace OneApp.Dratedex.Api.Core
{
    public class ProfileRef<T> : IBnrObject where T : BaseProfile
    {
        [JsonConstructor]
        public ProfileRef()
		{
		}

        [JsonPropertyName("name")]
		public string Name { get; set; }

        [JsonPropertyName("version")]
		public int? Version { get; set; }

        [JsonPropertyName("_links")]
		public BnrSelfLink<T> SelfLink { get; set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path) {
			if (SelfLink != null)
				SelfLink.BindParentContext(protocolApi, path);
		}

        public override string ToString()
		{
			// Returns the name, or empty text when it is null.
			return Name?.ToString() ?? string.Empty;
		}
    }
}
