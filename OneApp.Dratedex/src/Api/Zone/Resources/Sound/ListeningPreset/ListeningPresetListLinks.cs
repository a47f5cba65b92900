/*
 * Holds the preset list's create link, read from its relation key and typed to a ListeningPreset.
 * It stays null until JSON sets it, and ListeningPresetList binds it.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.ListeningPreset
{
    public class ListeningPresetListLinks
    {
        [JsonConstructor]
        public ListeningPresetListLinks()
        {
            CreateListeningPreset = null;
        }

        [JsonPropertyName("/relation/create")]
        public BnrLink<ListeningPreset> CreateListeningPreset { get; set; }
    }
}
