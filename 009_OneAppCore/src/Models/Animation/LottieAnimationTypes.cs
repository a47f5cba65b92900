namespace OneApp.Core.Models.Animation;

/// <summary>
/// Animation types; the names are looked up as resources, so renaming one breaks its lookup.
/// </summary>
public enum LottieAnimationTypes
{
  None,
  Error,
  Loading,
  LoadingSignalStrength,
  LoadingProducts,
  Mic,
  Play,
  PlayWhite,
  ProductWaves,
  MicrophoneAnimation,
  PowerlinkSwitch,
  SplashLoadingLogo,
  LoadingSpinnerYellow,
  LoadingSpinnerWhite,
  LoadingSpinnerBigYellowCircle,
  SweepAnimation,
  WaitAnimation,
  SoundModeBandOnTheWall,
  SoundModeStereo,
  SoundModeSocial,
  Favourite1,
  Favourite2,
  Favourite3,
  Favourite4,
  PlayerFavourite,
  PlayerPlayPause,
  PlayerQueue,
  PlayerRepeat,
  PlayerShuffle,
  PlayerVolumeWhite,
  PlayerVolumeBlack,
  Stereo,
  Immersive,
  /// <summary>
  /// The headtracking variants are separate animations from the plain ones.
  /// </summary>
  Immersive_Headtracking,
  Virtualise,
  Virtualise_Headtracking,
  DirectivityNarrow,
  DirectivityWide,
  SweetSpotSuccess,
  ANCMax,
  ANCNeutral,
  ANCTransparency,
  Game,
  Chat,
  OwnVoice,
  BackgroundSoftwareUpdateCircularProgress,
  TalmeVikEarbuds,
  FlexibleSweetSpotExperienceSuccess,
  FlexibleSweetSpotExperienceFailure,
  FlexibleSweetSpotExperienceCalibratingRight,
  FlexibleSweetSpotExperienceCalibratingLeft
}
