/*
 * Defines two enums for app content: FileFormat for asset file types and VideoType as the key of a
 * product video. Most VideoType members carry an EnumMember string, which serializers that honour
 * the attribute write and read in place of the C# name. Only the two FileFormat aliases have
 * values set by hand. Every other member's number comes from its position, starting at 0.
 */
using System.Runtime.Serialization;

namespace OneApp.Core.Interfaces.Managers.AppContent
{
    /// <summary>
    /// By position, JPEG is 0, WebP is 1, PNG is 2 and Json is 3.
    /// </summary>
    public enum FileFormat
    {
        JPEG,
        WebP,
        PNG,
        Json,
        /// <summary>
        /// Jpeg and Png are aliases, not new values: Jpeg is 0 like JPEG and Png is 2 like PNG. So
        /// FileFormat.Jpeg == FileFormat.JPEG is true, parsing either spelling gives the same
        /// value, and ToString on 0 or 2 may print either name.
        /// </summary>
        Jpeg = JPEG,
        Png = PNG
    }

    /// <summary>
    /// Numbers follow member order, so BasicOperation is 0 and default(VideoType) is
    /// BasicOperation. Inserting or reordering members shifts the number of every later member, and
    /// any stored or transmitted number would then point at a different video.
    /// </summary>
    public enum VideoType
    {
    /// <summary>
    /// The EnumMember string is the serialized form: BasicOperation is written as basic_operation,
    /// and reading basic_operation yields BasicOperation. Each string must stay unique, or two
    /// members would map to the same text.
    /// </summary>
    [EnumMember(Value = "basic_operation")]
    BasicOperation,
    [EnumMember(Value = "fabric_cover")]
    FabricCover,
    [EnumMember(Value = "floor_stand")]
    FloorStand,
    [EnumMember(Value = "rubber_cover")]
    RubberCover,
    [EnumMember(Value = "power_cable")]
    PowerCable,
    [EnumMember(Value = "charge_with_usbc")]
    ChargeWithUsbC,
    [EnumMember(Value = "charging_case")]
    ChargingCase,
    [EnumMember(Value = "carrying_case")]
    CarryingCase,
    [EnumMember(Value = "charging_ipad")]
    ChargingIpad,
    [EnumMember(Value = "daily_use")]
    DailyUse,
    [EnumMember(Value = "bluetooth_pairing")]
    BluetoothPairing,
    /// <summary>
    /// The text anc cannot be turned into the member name ActiveNoiseCancellation by changing case
    /// or underscores, so lookups by text must use the string.
    /// </summary>
    [EnumMember(Value = "anc")]
    ActiveNoiseCancellation,
    [EnumMember(Value = "transparency_mode")]
    TransparencyMode,
    [EnumMember(Value = "screw_in_legs")]
    ScrewInLegs,
    [EnumMember(Value = "google_assistant")]
    GoogleAssistant,
    [EnumMember(Value = "boot_up_lights")]
    BootUpLights,
    [EnumMember(Value = "fix_screws_in_wall")]
    FixScrews,
    [EnumMember(Value = "attach_wall_bracket")]
    WallBracket,
    [EnumMember(Value = "favourites")]
    Favourites,
    [EnumMember(Value = "power_view")]
    PowerView,
    [EnumMember(Value = "voice_assistant")]
    VoiceAssistant,
    [EnumMember(Value = "lights_view")]
    LightsView,
    [EnumMember(Value = "directional_sound")]
    DirectionalSound,
    [EnumMember(Value = "microphone")]
    Microphone,
    [EnumMember(Value = "microphone_disable")]
    MirocrophoneDisable,
    [EnumMember(Value = "calls")]
    Calls,
    [EnumMember(Value = "sources")]
    Sources,
    [EnumMember(Value = "access_settings")]
    AccessSetiings,
    [EnumMember(Value = "factory_reset")]
    FactoryReset,
    [EnumMember(Value = "orientation")]
    Orientation,
    /// <summary>
    /// These four strings share the assembly- prefix with a two-digit suffix and use hyphens, so
    /// GettingStarted is written as assembly-01, not getting_started.
    /// </summary>
    [EnumMember(Value = "assembly-01")]
    GettingStarted,
    [EnumMember(Value = "assembly-02")]
    AssembleSpeaker,
    [EnumMember(Value = "assembly-03")]
    AttachCables,
    [EnumMember(Value = "assembly-04")]
    FinishSetup,
    /// <summary>
    /// Uses a hyphen like the assembly entries, unlike the underscore strings around it.
    /// </summary>
    [EnumMember(Value = "beam-width")]
    BeamWidth,
    [EnumMember(Value = "stereo-pairing")]
    StereoPair,
    [EnumMember(Value = "playing_together")]
    PlayingTogether,
    [EnumMember(Value = "tutorial_play_pause")]
    TutorialPlayPause,
    [EnumMember(Value = "play_pause")]
    PlayPause,
    [EnumMember(Value = "tutorial_volume")]
    TutorialVolume,
    [EnumMember(Value = "bluetooth")]
    Bluetooth,
    [EnumMember(Value = "volume")]
    Volume,
    [EnumMember(Value = "tutorial_next")]
    TutorialNext,
    [EnumMember(Value = "next_prev")]
    NextPrev,
    /// <summary>
    /// NextPrev and NextPrevious are separate members with the distinct strings next_prev and
    /// next_previous, so each string reads back as its own member.
    /// </summary>
    [EnumMember(Value = "next_previous")]
    NextPrevious,
    [EnumMember(Value = "mute")]
    Mute,
    [EnumMember(Value = "new_product_in_home")]
    NewProductInHome,
    [EnumMember(Value = "tutorial_playing_together")]
    TutorialPlayingTogether,
    [EnumMember(Value = "step1")]
    Step1,
    [EnumMember(Value = "step2")]
    Step2,
    [EnumMember(Value = "step3")]
    Step3,
    [EnumMember(Value = "step4")]
    Step4,
    [EnumMember(Value = "step5")]
    Step5,
    [EnumMember(Value = "step6")]
    Step6,
    [EnumMember(Value = "step7")]
    Step7,
    [EnumMember(Value = "step8")]
    Step8,
    [EnumMember(Value = "step9")]
    Step9,
    [EnumMember(Value = "intro")]
    Intro,
    /// <summary>
    /// Outro is written as outtro, which differs from the member name, so matching on the name
    /// alone would miss it.
    /// </summary>
    [EnumMember(Value = "outtro")]
    Outro,
    [EnumMember(Value = "wifi_LED")]
    WifiLED,
    [EnumMember(Value = "app_individual")]
    AppIndividual,
    [EnumMember(Value = "app_stereo")]
    AppStereo,
    [EnumMember(Value = "daily_use_intro")]
    DailyUseIntro,
    [EnumMember(Value = "charge_phone")]
    ChargePhone,
    [EnumMember(Value = "battery_status")]
    BatteryStatus,
    [EnumMember(Value = "wifi_setup")]
    WifiSetup,
    [EnumMember(Value = "wifi_reset")]
    WifiReset,
    [EnumMember(Value = "single_press")]
    SinglePress,
    [EnumMember(Value = "long_press")]
    LongPress,
    [EnumMember(Value = "neartap")]
    NearTap,
    /// <summary>
    /// From here to the end no member has an EnumMember attribute, so a serializer that honours the
    /// attribute falls back to the C# name, for example A5TutorialPairing is written as
    /// A5TutorialPairing.
    /// </summary>
    A5TutorialPairing,
    A5TutorialSkip,
    AccessSettingsHalo,
    ActiveNoiseCancellationH9,
    BeamWidthControl,
    BluetoothPairingE8MKIII,
    CallsH95,
    ChargingWithCaseE8mk2,
    ChargingWithPadE8mk2,
    ChargingWithUSBCE8mk2,
    DE16TutorialANCGestures,
    DE16TutorialMediaGestures,
    DE16TutorialMultiPoint,
    DE16TutorialVolumeGestures,
    DP3TutorialPlayPause,
    DP3TutorialVolume,
    DailyUseE8mk2,
    DailyUseJalnoroEdge,
    FactoryResetHalo,
    FavouritesHalo,
    H9_VoiceAssistant,
    Light,
    MicrophoneA5,
    MicrophoneParisGVA,
    /// <summary>
    /// None is near the end, not at 0, so an unset VideoType field holds BasicOperation, not None.
    /// Code that needs the no-video case must assign VideoType.None explicitly.
    /// </summary>
    None,
    Power,
    ProductAppRemoteBalanceFifthPreset,
    ProductAppRemoteDH14AutomaticOnOff,
    ProductAppRemoteDH14BluetoothPairing,
    ProductAppRemoteDH14Gestures,
    ProductAppRemoteDH14ManualOnOff,
    ProductAppRemoteDH14MediaVolume,
    ProductAppRemoteDH14PauseResume,
    ProductAppRemoteDH14QuickListen,
    ProductAppRemoteDH14WorldVolume,
    ProductAppRemoteMozartMicVolumeInCallMode,
    ProductAppRemoteMozartPlayPause,
    ProductAppRemoteMozartProtoype6DisableMic,
    ProductAppRemoteMozartProtoype6SkipSong,
    ProductOrientation,
    SourcesHalo,
    TransparencyModeH9,
    VoiceAssistantCommonGreekGYA,
    VoiceAssistantNewYork,
    WelcomeVideo
    }
}
