/*
 * Quality levels 0 to 3; HiRes and ImmersiveAudio alias Max and DolbyAtmos.
 */
namespace OneApp.Core.Models.Playback
{
    public enum AudioQualitiesEnum
    {
        Unknown = 0,
        High = 1,
        Max = 2,
        DolbyAtmos = 3,
        HiRes = Max,
        ImmersiveAudio = DolbyAtmos
    }
}
