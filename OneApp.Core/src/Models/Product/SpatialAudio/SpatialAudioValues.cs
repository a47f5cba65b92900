/*
 * Limits and sentinels for four integer spatial audio settings, plus enums for mode, virtualizer
 * mode and sample rate. Each setting class gives a minimum, a maximum, a default and a default for
 * calls. It also gives two negative sentinels, -1 and -2. Because every minimum is 0, those
 * sentinels can never be confused with a value inside a setting's range.
 */
namespace OneApp.Core.Models.Product.SpatialAudio;

public static class SpatialAudioValues
{
    public static class ReverbAmount
    {
        public const int MinimumValue = 0;
        public const int DefaultValue = 4;
        public const int MaximumValue = 16;

        public const int DefaultValueInCall = 4;
        public const int ErrorOccured = -1;
        public const int IncorrectValue = -2;
    }

    public static class CenterReverbAmount
    {
        public const int MinimumValue = 0;
        public const int DefaultValue = 4;
        public const int MaximumValue = 16;

        public const int DefaultValueInCall = 4;
        public const int ErrorOccured = -1;
        public const int IncorrectValue = -2;
    }

    public static class VirtualEarAngle
    {
        public const int MinimumValue = 0;
        public const int DefaultValue = 75;
        public const int MaximumValue = 90;

        public const int ErrorOccured = -1;
        public const int DefaultValueInCall = 75;
        public const int IncorrectValue = -2;
    }

    public static class VirtualSpeakerAngle
    {
        public const int MinimumValue = 0;
        public const int DefaultValue = 60;
        public const int MaximumValue = 90;

        /// <summary>
        /// Unlike the other settings, the in-call default (90) differs from the normal default (60)
        /// and equals the maximum.
        /// </summary>
        public const int DefaultValueInCall = 90;
        public const int ErrorOccured = -1;
        public const int IncorrectValue = -2;
    }

    public enum SpatialAudioMode
    {
        On,
        Off,
        Virtualise,
        Immersive,
        DolbyAudioVirtualizerAtmos,
        DynamicStereo,
        StereoVirtualizer,
        WorldTracking,
        AirPressure,
        ClosedBooth,
        /// <summary>
        /// Virtualized and Dynamic are aliases: they compare equal to Virtualise (2) and Immersive
        /// (3).
        /// </summary>
        Virtualized = Virtualise,
        Dynamic = Immersive
    }

    public enum StereoVirtualizerMode
    {
        StereoVirtualizerDisableMode,
        StereoVirtualizerEnableMode,
        StereoVirtualizerReverbOnlyMode,
        ErrorOccured,
        StereoVirtualizerSetByDevice,
        Approaching,
        DolbyAudioVirtualizerAtmos,
        Off,
        StereoVirtualizer,
        AirPressure,
        ClosedBooth,
        ClassicRoom,
        /// <summary>
        /// Six aliases collapse onto three values: EnableMode and Enable equal 1, Disable equals 0,
        /// and ReverbOnlyMode, Reverberation and EnableOnlyReverb equal 2.
        /// </summary>
        EnableMode = StereoVirtualizerEnableMode,
        ReverbOnlyMode = StereoVirtualizerReverbOnlyMode,
        Enable = StereoVirtualizerEnableMode,
        Disable = StereoVirtualizerDisableMode,
        Reverberation = StereoVirtualizerReverbOnlyMode,
        EnableOnlyReverb = StereoVirtualizerReverbOnlyMode
    }

    public enum SampleRate
    {
        SampleRate48KHz,
        SampleRate96KHz,
        DXDRate,
        HiRes,
        Lpcm_16_44_1,
        Lpcm_24_96,
        Standard,
        /// <summary>
        /// These six aliases map onto just two values, 0 and 1, so a stored value cannot show which
        /// of its names was used.
        /// </summary>
        SampleRate48 = SampleRate48KHz,
        SampleRate96 = SampleRate96KHz,
        Sample48KHz = SampleRate48KHz,
        Rate48 = SampleRate48KHz,
        Sample96KHz = SampleRate96KHz,
        Rate96 = SampleRate96KHz
    }
}
