/*
 * Adds audio-quality and explicit-content tags to a tag collection. Each tag gets a label, icon
 * and style picked from the quality level and a short-label switch. MAX and HIGH tags also get a
 * detail line built from bit depth, sample rate and encoding.
 */
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Playback;

namespace OneApp.Controls.Extensions;

public static class TagsViewModelExtensions
{
    /// <summary>
    /// Fixed label texts; the one-letter forms are used when useShortTag is true.
    /// </summary>
    private static string atmosText = "Atmos";
    private static string maxText = "MAX";
    private static string maxShortText = "M";
    private static string highText = "HIGH";
    private static string highShortText = "H";
    private static string explicitText = "Explicit";
    private static string explicitShortText = "E";

    /// <summary>
    /// Returns the created tag, or null for qualities without a tag, so callers can tell nothing
    /// was added.
    /// </summary>
    public static TagViewModel? AddAudioQualityTag(this TagsViewModel tagsViewModel,
        AudioQualitiesEnum audioQuality, TagStyleTypesEnum tagStyleType = TagStyleTypesEnum.Default,
        bool useShortTag = false, string bitDepth = "", string sampleRate = "", string encoding = "")
    {
        switch (audioQuality)
        {
            case AudioQualitiesEnum.ImmersiveAudio:
                // In short mode the label is empty, leaving just the icon.
                var atmosLabel = useShortTag ? string.Empty : atmosText;
                // The caller's style is kept unless it is the enum's zero value, in which case
                // Bordered is used.
                return tagsViewModel.CreateAndAddTag(atmosLabel,
                    FontImageEnum.DolbyAtmos, tagStyleType == default ? TagStyleTypesEnum.Bordered : tagStyleType);

            case AudioQualitiesEnum.Max:
                var maxLabel = useShortTag ? maxShortText : maxText;
                // MAX ignores the tagStyleType argument and always uses the Yellow style.
                return tagsViewModel.CreateAndAddTag(maxLabel, FontImageEnum.None,
                    TagStyleTypesEnum.Yellow, BuildQualityDetailText(bitDepth, sampleRate, encoding));
                
             case AudioQualitiesEnum.High:
                var highLabel = useShortTag ? highShortText : highText;
                // HIGH likewise ignores tagStyleType and always uses the Green style.
                return tagsViewModel.CreateAndAddTag(highLabel, FontImageEnum.None,
                    TagStyleTypesEnum.Green, BuildQualityDetailText(bitDepth, sampleRate, encoding));

            default:
                return null;
        }
    }

    public static TagViewModel AddExplicitTag(this TagsViewModel tagsViewModel,
        bool useShortTag = false)
    {
        var label = useShortTag ? explicitShortText : explicitText;
        // The explicit tag always uses the Default style and never has an icon.
        return tagsViewModel.CreateAndAddTag(label, FontImageEnum.None, TagStyleTypesEnum.Default);
    }

    /// <summary>
    /// With neither bit depth nor sample rate there is no detail line. Encoding alone is never
    /// shown.
    /// </summary>
    private static string BuildQualityDetailText(string bitDepth, string sampleRate, string encoding)
    {
        if (string.IsNullOrEmpty(bitDepth) && string.IsNullOrEmpty(sampleRate))
        {
            return string.Empty;
        }

        if (!string.IsNullOrEmpty(sampleRate))
        {
            // The sample rate is parsed as a whole number of Hz with the current culture, so a
            // non-numeric string throws. For example, "24", "96000" and "FLAC" give "24-BIT, 96KHZ
            // FLAC", and "44100" gives 44.1.
            var khz = double.Parse(sampleRate) / 1000;
            return $"{bitDepth}-BIT, {khz}KHZ {encoding}";
        }

        // The branch without a sample rate gives "16-BIT, FLAC" for "16" and "FLAC".
        return bitDepth + "-BIT, " + encoding;
    }
}
