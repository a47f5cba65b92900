/*
 * Request body models for the sound-wall test tone: TestToneData names the node, speaker and sound
 * type, and TestToneDataWrapper nests it under testTone.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;

internal class TestToneData : IBnrObject
{
    [JsonPropertyName("node")] public int Node { get; set; }

    [JsonPropertyName("speaker")] public int Speaker { get; set; }

    /// <summary>
    /// Lacks the string enum converter the status models use, so serializer options decide how the
    /// sound is written.
    /// </summary>
    [JsonPropertyName("sound")] public SoundType SoundType { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
    }
}

internal class TestToneDataWrapper
{
    [JsonPropertyName("testTone")] public TestToneData Data { get; set; }
}
