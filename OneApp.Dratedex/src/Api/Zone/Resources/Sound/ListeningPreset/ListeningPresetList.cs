/*
 * The listening preset list together with the Active value. BindBnrContext binds every preset's
 * links, and also the list's create link, to one protocol context and path.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.ListeningPreset
{
    public class ListeningPresetList : IBnrObject
    {
        public string Active { get; set; }

        [JsonPropertyName("list")]
        public List<ListeningPresetItem> ListeningPresets { get; set; }
        [JsonPropertyName("_links")]
        public ListeningPresetListLinks Links { get; set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            // A null list is skipped. The create link is bound only when Links holds one.
            if (ListeningPresets != null)
            {
                foreach (var listeningPreset in ListeningPresets)
                {
                    listeningPreset.BindBnrContext(protocolApi, path);
                }
            }

            Links?.CreateListeningPreset?.BindParentContext(protocolApi, path);
        }
    }
}
