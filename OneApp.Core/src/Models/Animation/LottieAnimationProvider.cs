/*
 * Maps animation types to bundled JSON file paths and to spoken accessibility labels, both as
 * extension methods on LottieAnimationTypes. ToAnimationPath delegates to a private switch that
 * picks a file base name and wraps it as Animations/<name>.json. That switch picks a white or
 * black variant for some types when dark mode is on. Types without a file yield an empty string
 * rather than a path, so callers can test for empty before loading. GetReadableAnimationString
 * takes most labels from localized resources and a few from fixed English text.
 */
using OneApp.Core.Extensions;
using OneApp.Strings;

namespace OneApp.Core.Models.Animation;

public static class LottieAnimationProvider
{
    /// <summary>
    /// Public entry point; isDarkMode defaults to false, so callers that omit it get the light
    /// variant. For example, Mic resolves to Animations/mic_animation_black.json.
    /// </summary>
    public static string ToAnimationPath(this LottieAnimationTypes lottieAnimationType, bool isDarkMode = false)
    {
        return GetLottieAnimationPath(lottieAnimationType, isDarkMode);
    }

    /// <summary>
    /// The default here never applies, because the one caller always passes isDarkMode through.
    /// </summary>
    private static string GetLottieAnimationPath(LottieAnimationTypes lottieAnimationType,
                                                 bool isDarkMode = false)
    {
        // Only Mic, Play and the three sound mode types vary with isDarkMode; every other type
        // names one file for both themes. Play in dark mode returns the same file as PlayWhite.
        string animationFile = lottieAnimationType switch
        {
            LottieAnimationTypes.Error =>                           "error_animation",
            LottieAnimationTypes.Loading =>                         "loading",
            LottieAnimationTypes.SplashLoadingLogo =>               "splash_animation",
            LottieAnimationTypes.LoadingProducts =>                 "looking_for_products_spinner",
            LottieAnimationTypes.LoadingSignalStrength =>           "loading_signalstrength",
            LottieAnimationTypes.LoadingSpinnerYellow =>            "spinner_beoyellow",
            LottieAnimationTypes.LoadingSpinnerWhite =>             "spinner_beowhite",
            LottieAnimationTypes.Mic =>                             isDarkMode ? "mic_animation_white" : "mic_animation_black",
            LottieAnimationTypes.Play =>                            isDarkMode ? "play_animation_white" : "play_animation",
            LottieAnimationTypes.PlayWhite =>                       "play_animation_white",
            LottieAnimationTypes.ProductWaves =>                    "product-waves",
            LottieAnimationTypes.SweepAnimation =>                  "sweep_animation",
            LottieAnimationTypes.SoundModeBandOnTheWall =>          isDarkMode ? "shape_band_white" : "shape_band_black",
            LottieAnimationTypes.SoundModeStereo =>                 isDarkMode ? "shape_stereo_white" : "shape_stereo_black",
            LottieAnimationTypes.SoundModeSocial =>                 isDarkMode ? "shape_social_white" : "shape_social_black",
            LottieAnimationTypes.MicrophoneAnimation =>             "microphone_animation",
            LottieAnimationTypes.WaitAnimation =>                   "sweep_waiting",
            LottieAnimationTypes.Favourite1 =>                      "mozart_fav_1",
            LottieAnimationTypes.Favourite2 =>                      "mozart_fav_2",
            LottieAnimationTypes.Favourite3 =>                      "mozart_fav_3",
            LottieAnimationTypes.Favourite4 =>                      "mozart_fav_4",
            LottieAnimationTypes.PowerlinkSwitch =>                 "powerlink_switch",
            LottieAnimationTypes.LoadingSpinnerBigYellowCircle =>   "loading_spinner_big_yellow_circle",
            LottieAnimationTypes.PlayerPlayPause =>                 "play_pause",
            LottieAnimationTypes.PlayerFavourite =>                 "favourite",
            LottieAnimationTypes.PlayerQueue =>                     "queue",
            LottieAnimationTypes.PlayerRepeat =>                    "repeat",
            LottieAnimationTypes.PlayerShuffle =>                   "shuffle",
            LottieAnimationTypes.PlayerVolumeBlack =>               "volume_black",
            LottieAnimationTypes.PlayerVolumeWhite =>               "volume_white",
            LottieAnimationTypes.Immersive =>                       "immersive",
            LottieAnimationTypes.Immersive_Headtracking =>          "immersive_headtracking",
            LottieAnimationTypes.Stereo =>                          "stereo",
            LottieAnimationTypes.Virtualise =>                      "virtualise",
            LottieAnimationTypes.Virtualise_Headtracking =>         "virtualise_headtracking",
            LottieAnimationTypes.DirectivityNarrow =>               "directivity_narrow",
            LottieAnimationTypes.DirectivityWide =>                 "directivity_wide",
            LottieAnimationTypes.SweetSpotSuccess =>                "directivity_sweetspot_success",
            LottieAnimationTypes.ANCMax =>                          "anc_max",
            LottieAnimationTypes.ANCNeutral =>                      "anc_neutral",
            LottieAnimationTypes.ANCTransparency =>                 "anc_transparency",
            LottieAnimationTypes.Game =>                            "game",
            LottieAnimationTypes.Chat =>                            "chat",
            LottieAnimationTypes.OwnVoice =>                        "own_voice",
            LottieAnimationTypes.BackgroundSoftwareUpdateCircularProgress => "background_update_progress_bar",
            LottieAnimationTypes.TalmeVikEarbuds =>                "talmevik_earbuds",
            LottieAnimationTypes.FlexibleSweetSpotExperienceSuccess =>      "flexible_sweetspot_experience_success",
            LottieAnimationTypes.FlexibleSweetSpotExperienceFailure =>      "flexible_sweetspot_experience_failure",
            LottieAnimationTypes.FlexibleSweetSpotExperienceCalibratingRight => "flexible_sweetspot_experience_calibrating_right",
            LottieAnimationTypes.FlexibleSweetSpotExperienceCalibratingLeft =>  "flexible_sweetspot_experience_calibrating_left",
            _ =>                                                    string.Empty
        };

        // The fallback arm yields an empty name, and this check returns it unchanged instead of
        // building Animations/.json, so an empty result always means no file is mapped.
        if (string.IsNullOrEmpty(animationFile))
        {
            return string.Empty;
        }

        // For example, SweepAnimation gives Animations/sweep_animation.json, and SoundModeStereo
        // in dark mode gives Animations/shape_stereo_white.json.
        return $"Animations/{animationFile}.json";
    }

    /// <summary>
    /// Returns the accessibility label for an animation. Several types have a file but no label
    /// here, such as ProductWaves, TalmeVikEarbuds and the flexible sweet spot types, so they
    /// fall through to an empty string.
    /// </summary>
    public static string GetReadableAnimationString(this LottieAnimationTypes type)
    {
        // Most labels are localized resource strings, and all six loading types plus
        // LoadingSpinnerBigYellowCircle share the one loading label. The three sound mode types
        // and PowerlinkSwitch return fixed English text that is not localized. Favourite1 to
        // Favourite4 fill the favourite template with their own number through SafeFormat; for
        // example, Favourite3 formats it with 3. Theme plays no part here, so Mic has one label
        // whether its dark or light file is shown, and PlayerVolumeBlack and PlayerVolumeWhite
        // share one label.
        return type switch
        {
            LottieAnimationTypes.Error => FeatureResources.ShapeConfigurationStatusError,
            LottieAnimationTypes.Loading => FeatureResources.VoiceOverLoading,
            LottieAnimationTypes.SplashLoadingLogo => FeatureResources.VoiceOverLoading,
            LottieAnimationTypes.LoadingProducts => FeatureResources.VoiceOverLoading,
            LottieAnimationTypes.LoadingSignalStrength => FeatureResources.VoiceOverLoading,
            LottieAnimationTypes.LoadingSpinnerYellow => FeatureResources.VoiceOverLoading,
            LottieAnimationTypes.LoadingSpinnerWhite => FeatureResources.VoiceOverLoading,
            LottieAnimationTypes.Mic => FeatureResources.ProductSupportMicrophone,
            LottieAnimationTypes.Play => FeatureResources.VoiceOverPlaying,
            LottieAnimationTypes.PlayWhite => FeatureResources.VoiceOverPlaying,
            LottieAnimationTypes.SweepAnimation => FeatureResources.RoomCompensationMeasuring,
            LottieAnimationTypes.SoundModeBandOnTheWall => "Band on the Wall",
            LottieAnimationTypes.SoundModeStereo => "Stereo",
            LottieAnimationTypes.SoundModeSocial => "Social",
            LottieAnimationTypes.MicrophoneAnimation => FeatureResources.ProductSupportMicrophone,
            LottieAnimationTypes.WaitAnimation => FeatureResources.VoiceOverWaiting,
            LottieAnimationTypes.Favourite1 => StringExtensions.SafeFormat(FeatureResources.GeneralFavoriteXXX, 1),
            LottieAnimationTypes.Favourite2 => StringExtensions.SafeFormat(FeatureResources.GeneralFavoriteXXX, 2),
            LottieAnimationTypes.Favourite3 => StringExtensions.SafeFormat(FeatureResources.GeneralFavoriteXXX, 3),
            LottieAnimationTypes.Favourite4 => StringExtensions.SafeFormat(FeatureResources.GeneralFavoriteXXX, 4),
            LottieAnimationTypes.PowerlinkSwitch => "Power Link",
            LottieAnimationTypes.LoadingSpinnerBigYellowCircle => FeatureResources.VoiceOverLoading,
            LottieAnimationTypes.PlayerPlayPause => FeatureResources.Play,
            LottieAnimationTypes.PlayerFavourite => FeatureResources.GeneralFavorite,
            LottieAnimationTypes.PlayerQueue => FeatureResources.VoiceOverQueue,
            LottieAnimationTypes.PlayerRepeat => FeatureResources.VoiceOverRepeat,
            LottieAnimationTypes.PlayerShuffle => FeatureResources.GeneralShuffle,
            LottieAnimationTypes.PlayerVolumeBlack => FeatureResources.ProductTutorialTelveroE8SportFourthStepTitle,
            LottieAnimationTypes.PlayerVolumeWhite => FeatureResources.ProductTutorialTelveroE8SportFourthStepTitle,
            LottieAnimationTypes.Immersive => FeatureResources.GeneralImmersive,
            LottieAnimationTypes.Immersive_Headtracking => FeatureResources.VoiceOverImmersiveHeadtracking,
            LottieAnimationTypes.Stereo => FeatureResources.StereoPairingStereoTitle,
            LottieAnimationTypes.Virtualise => FeatureResources.GeneralVirtualize,
            LottieAnimationTypes.Virtualise_Headtracking => FeatureResources.VoiceOverVirtualizeHeadtracking,
            LottieAnimationTypes.DirectivityNarrow => FeatureResources.VoiceOverBeamdirectionNarrow,
            LottieAnimationTypes.DirectivityWide => FeatureResources.VoiceOverBeamdirectionWide,
            LottieAnimationTypes.SweetSpotSuccess => FeatureResources.GeneralSuccess,
            LottieAnimationTypes.ANCMax => FeatureResources.VoiceOverActiveNoiseCancellationMax,
            LottieAnimationTypes.ANCNeutral => FeatureResources.VoiceOverBeamdirectionneutral,
            LottieAnimationTypes.ANCTransparency => FeatureResources.VoiceOverActiveNoiseCancellationTransparency,
            LottieAnimationTypes.Game => FeatureResources.VoiceOverGame,
            LottieAnimationTypes.Chat => FeatureResources.VoiceOverChat,
            LottieAnimationTypes.OwnVoice => FeatureResources.VoiceOverOwnvoice,
            _ => string.Empty
        };
    }
}
