/*
 * Holds the sound mode list response: the entries under "list" and the optional active id. Binding
 * forwards the protocol API and path to every entry so each can build its own requests, and a
 * missing list is skipped.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;

public class SoundModeList : IBnrObject
{
    [JsonPropertyName("list")]
    [JsonInclude]
    public List<SoundModeRef> ModeList { get; private set; }

    [JsonInclude]
    public int? Active { get; private set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        if (ModeList != null)
        {
            foreach (SoundModeRef soundModeRef in ModeList)
            {
                soundModeRef.BindBnrContext(protocolApi, path);
            }
        }
    }
}
