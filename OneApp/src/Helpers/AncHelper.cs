/*
 * Converts noise-control values between four scales: the signed ANC value whose presets span
 * -100..100 with 0 as neutral, a UI slider that adds a 20-step dead band on each side of zero
 * (-120..120), a game/chat mix centered on 50, and preset codes 125..131 centered on 128. Preset
 * conversions pass through the ANC scale and then the slider. The remaining methods turn these
 * values into titles, strength labels, Baldwin modes, three-step levels and earbud presets. All
 * members are static and keep no state.
 */
using System;
using OneApp.Syrotec.Api.Anc;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Product.ANC;

namespace OneApp.Helpers;

public static class AncHelper
{
    /// <summary>
    /// Full ANC range on each side of zero; the preset bands below split it at half (50) and at one
    /// short of full (99).
    /// </summary>
    private const int ApiSteps = 100;
    /// <summary>
    /// Width of the slider's neutral zone around zero, split evenly: the 20 steps below and the 20
    /// above all map to ANC 0.
    /// </summary>
    private const int NeutralSteps = 40;
    private const int HalfNeutral = NeutralSteps / 2;

    /// <summary>
    /// Pushes nonzero values 20 outward so the slider keeps a neutral zone; 0 stays 0. Example: 50
    /// → 70, -50 → -70, 100 → 120.
    /// </summary>
    public static int AncToSliderValue(int e)
        => e >= 0 ? e + (e > 0 ? HalfNeutral : 0) : e - HalfNeutral;

    /// <summary>
    /// Inverse of AncToSliderValue: slider values from -20 to 20 collapse to 0, and all others move
    /// 20 toward zero. Example: 70 → 50, -95 → -75, 15 → 0.
    /// </summary>
    public static int SliderValueToAnc(int e)
        => e < -NeutralSteps / 2 ? e + NeutralSteps / 2 : e <= NeutralSteps / 2 ? 0 : e - NeutralSteps / 2;

    /// <summary>
    /// Applies the same dead band, halves the result and recenters on 50, so slider -120..120
    /// becomes 0..100. Integer division truncates toward zero: slider 23 gives 3 / 2 = 1 → 51, and
    /// slider -23 gives -1 → 49.
    /// </summary>
    public static int SliderValueToGameChat(int e)
        => ((e < -NeutralSteps / 2) ? e + NeutralSteps / 2 : (e > NeutralSteps / 2) ? e - NeutralSteps / 2 : 0) / 2 + 50;

    public static int GameChatToSliderValue(int e)
    {
        // Doubles the distance from 50 to undo the halving. Example: 51 → 2 → slider 22, which
        // SliderValueToGameChat turns back into 51.
        var a = (e - 50) * 2;
        // Zero stays at the center, and other offsets are pushed 20 outward past the dead band.
        // Example: 100 → 100 → 120, and 0 → -100 → -120.
        return a <= 0 ? ((a >= 0 ? 0 : a - NeutralSteps / 2)) : a + NeutralSteps / 2;
    }

    /// <summary>
    /// Preset 128 is neutral. 125..127 map to -100, -75 and -25, and 129..131 map to 25, 75 and
    /// 100, before the dead band is added (126 → -75 → slider -95). Codes outside 125..131 clamp to
    /// the end values.
    /// </summary>
    public static int AncPresetToSliderValue(int e) => AncToSliderValue(e switch
    {
        <= 125 => -100,
        126 => -75,
        127 => -25,
        128 => 0,
        129 => 25,
        130 => 75,
        >= 131 => 100
    });

    /// <summary>
    /// Converts the slider back to the ANC value, then bins it: below -99 → 125, -99..-51 → 126,
    /// -50..-1 → 127, 0 → 128, 1..50 → 129, 51..99 → 130, above 99 → 131. Each preset round-trips:
    /// 127 → slider -45 → ANC -25 → 127.
    /// </summary>
    public static int SliderValueToAncPreset(int e)
        => SliderValueToAnc(e) switch
        {
            < -ApiSteps + 1 => 125,
            >= -ApiSteps + 1 and < -ApiSteps / 2 => 126,
            >= -ApiSteps / 2 and < 0 => 127,
            0 => 128,
            > 0 and <= ApiSteps / 2 => 129,
            > ApiSteps / 2 and <= ApiSteps - 1 => 130,
            > ApiSteps - 1 => 131
        };

    /// <summary>
    /// Only the sign of the value picks the title. During a call a positive value shows the
    /// own-voice title instead of transparency.
    /// </summary>
    public static string GetSliderTitle(int apiValue, bool inCall)
    => apiValue switch
    {
        < 0 => OneApp.Strings.FeatureResources.ProductControlAdvancedAncSliderAnc,
        > 0 when inCall => OneApp.Strings.FeatureResources.ProductControlAdvancedAncSliderOwnVoice,
        > 0 => OneApp.Strings.FeatureResources.ProductControlAdvancedAncSliderTransparency,
        _ => OneApp.Strings.FeatureResources.ProductControlAdvancedAncSliderNeutral
    };

    /// <summary>
    /// Value -100 or below gives Anc. Value 100 or above gives Transparency, or VoiceCall during
    /// a call. Exactly 0 gives Off. Every other value gives AncNA.
    /// </summary>
    public static BaldwinAncTransparencyMode GetBaldwinAncState(int value, bool inCall = false)
    {
        if (value > -100)
        {
            if (value < ApiSteps)
            {
                return value != 0 ? BaldwinAncTransparencyMode.AncNA : BaldwinAncTransparencyMode.Off;
            }
            return inCall ? BaldwinAncTransparencyMode.VoiceCall : BaldwinAncTransparencyMode.Transparency;
        }
        return BaldwinAncTransparencyMode.Anc;
    }

    public static BaldwinAncTransparencyMode ConvertAncTransparencyLevelToBaldwin(AncOrTransparencyLevels level)
    {
        // The three transparency levels collapse into Transparency, and the low and medium ANC
        // levels collapse into AncOnly, while plain Anc keeps Anc. Any level not listed falls
        // through to AncNA.
        switch (level)
        {
            case AncOrTransparencyLevels.Off:
                return BaldwinAncTransparencyMode.Off;
            case AncOrTransparencyLevels.Anc:
                return BaldwinAncTransparencyMode.Anc;
            case AncOrTransparencyLevels.TransparencyLow:
                return BaldwinAncTransparencyMode.Transparency;
            case AncOrTransparencyLevels.TransparencyMedium:
                return BaldwinAncTransparencyMode.Transparency;
            case AncOrTransparencyLevels.TransparencyHigh:
                return BaldwinAncTransparencyMode.Transparency;
            case AncOrTransparencyLevels.AncLow:
                return BaldwinAncTransparencyMode.AncOnly;
            case AncOrTransparencyLevels.AncMedium:
                return BaldwinAncTransparencyMode.AncOnly;
        }
        return BaldwinAncTransparencyMode.AncNA;
    }

    /// <summary>
    /// Centered on 50 like SliderValueToGameChat: lower values read Game and higher values read
    /// Chat, both as literal text. Exactly 50 uses the neutral resource title.
    /// </summary>
    public static string GetGameSliderTitle(int apiValue)
    => apiValue switch
    {
        < 50 => "Game",
        > 50 => "Chat",
        _ => OneApp.Strings.FeatureResources.ProductControlAdvancedAncSliderNeutral,
    };

    /// <summary>
    /// Subtracting 128 turns the preset code into a signed offset. 125..127 get the ANC title,
    /// 129..131 get the transparency or own-voice title, and 128 gets the neutral one.
    /// </summary>
    public static string GetSliderTitleForPreset(int apiValue, bool inCall)
        => GetSliderTitle(apiValue - 128, inCall);

    /// <summary>
    /// Labels strength by magnitude only: 0 → empty, 1..33 Low, 34..66 Medium, 67..99 High, 100 and
    /// above Max. Example: -75 → 75 → High.
    /// </summary>
    public static string GetValueString(int apiValue)
        => Math.Abs(apiValue) switch
        {
            <= 0 => "",
            > 0 and <= 33 => OneApp.Strings.FeatureResources.GeneralLow,
            > 33 and <= 66 => OneApp.Strings.FeatureResources.GeneralMedium,
            > 66 and <= 99 => OneApp.Strings.FeatureResources.GeneralHigh,
            > 99 => OneApp.Strings.FeatureResources.GeneralMax,
        };

    /// <summary>
    /// Measures the distance from the 50 center, with narrower bands and no Max: 1..15 Low, 16..33
    /// Medium, above 33 High. Example: 90 → 40 → High; 50 gives an empty string.
    /// </summary>
    public static string GetGameValueString(int apiValue)
        => Math.Abs(50 - apiValue) switch
        {
            <= 0 => "",
            > 0 and <= 15 => OneApp.Strings.FeatureResources.GeneralLow,
            > 15 and <= 33 => OneApp.Strings.FeatureResources.GeneralMedium,
            > 33 => OneApp.Strings.FeatureResources.GeneralHigh,
        };

    /// <summary>
    /// Symmetric around 128 but with no Medium step: 127 and 129 read Low, 126 and 130 read High,
    /// and 125 and 131 read Max. Unknown codes give an empty string.
    /// </summary>
    public static string GetValueStringForPreset(int apiValue)
        => apiValue switch
        {
            125 => OneApp.Strings.FeatureResources.GeneralMax,
            126 => OneApp.Strings.FeatureResources.GeneralHigh,
            127 => OneApp.Strings.FeatureResources.GeneralLow,
            128 => "",
            129 => OneApp.Strings.FeatureResources.GeneralLow,
            130 => OneApp.Strings.FeatureResources.GeneralHigh,
            131 => OneApp.Strings.FeatureResources.GeneralMax,
            _ => string.Empty
        };

    /// <summary>
    /// Drops the direction of a preset and keeps only its strength on a 0/30/60/90 scale, so 125
    /// and 131 both give 90. Unknown codes give 0.
    /// </summary>
    public static int Convert(int valueFromHeadphones)
    {
        switch (valueFromHeadphones)
        {
            case 125:
                return 90;
            case 126:
                return 60;
            case 127:
                return 30;
            case 128:
                return 0;
            case 129:
                return 30;
            case 130:
                return 60;
            case 131:
                return 90;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Takes Convert's output: 90 → level 3 and 60 → level 2. 30, 0 and any other value all give
    /// level 1, so neutral and unknown values also land on level 1.
    /// </summary>
    public static int ConvertToLevels(int valueFromHeadphones)
    {
        switch (valueFromHeadphones)
        {
            case 90:
                return 3;
            case 60:
                return 2;
            case 30:
            case 0:
                return 1;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Bins a 0..90 strength into levels: 61..90 → 3, 31..60 → 2, 0..30 → 1. Negative values and
    /// values above 90 fall back to 1. Example: 45 → 2.
    /// </summary>
    public static int ConvertFromLevels(int valueFromSlider)
    {
        switch (valueFromSlider)
        {
            case int x when x > 60 && x < 91:
                return 3;
            case int x when x > 30 && x < 61:
                return 2;
            case int x when x >= 0 && x < 31:
                return 1;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Rebuilds a preset from a level and the earbud state. Noise-cancel states use the ANC side (3
    /// → 125, 1 → 127), and transparent states use the transparency side (3 → 131, 1 → 129). An
    /// unknown level picks the strongest preset, and any other state, such as Adaptive or Neutral,
    /// gives 128. Round trip: 126 → Convert 60 → level 2 → 126 under NoiseCancel.
    /// </summary>
    public static int ConvertSliderForEarbuds(int valueForHeadphones, ANCStateEnum ancState)
    {
        if (ancState == ANCStateEnum.NoiseCancel || ancState == ANCStateEnum.NoiseCancelNoWind)
        {
            switch (valueForHeadphones)
            {
                case 3:
                    return 125;
                case 2:
                    return 126;
                case 1:
                    return 127;
                default:
                    return 125;
            }
        }

        if (ancState == ANCStateEnum.Transparent || ancState == ANCStateEnum.TransparentNoWind)
        {
            switch (valueForHeadphones)
            {
                case 3:
                    return 131;
                case 2:
                    return 130;
                case 1:
                    return 129;
                default:
                    return 131;
            }
        }

        return 128;
    }

    /// <summary>
    /// Each NoWind variant shares the name of its base state. Any state not listed gives an empty
    /// string.
    /// </summary>
    public static string GetAncStateName(ANCStateEnum state)
    {
        switch (state)
        {
            case ANCStateEnum.Adaptive:
                return "Adaptive";
            case ANCStateEnum.NoiseCancel:
                return "NoiseCancel";
            case ANCStateEnum.NoiseCancelNoWind:
                return "NoiseCancel";
            case ANCStateEnum.Transparent:
                return "Transparent";
            case ANCStateEnum.TransparentNoWind:
                return "Transparent";
            case ANCStateEnum.Neutral:
                return "Neutral";
            case ANCStateEnum.NeutralNoWind:
                return "Neutral";
            default:
                return string.Empty;
        }
    }
}
