/*
 * One named source in the content document; it finds its profile by name and passes binding on to
 * each of its profiles.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Profiles;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content
{
	public class ContentSource : IBnrObject
	{
		[JsonPropertyName("name")]
		public string Name { get; set; }

        [JsonPropertyName("profiles")]
        public List<ProviderProfile> Profiles { get; set; }

        public ProviderProfile FindProfile(ContentProfileName name)
		{
			// Returns the first profile with the given name, or null when there is none or
			// Profiles is null.
			return Profiles?.FirstOrDefault(profile => profile.Name == name);
		}

		public void BindBnrContext(BnrProtocolApi protocolApi, string path)
		{
			if (Profiles != null)
				foreach (var profile in Profiles)
				{
					profile.BindBnrContext(protocolApi, path);
				}
		}
	}
}
