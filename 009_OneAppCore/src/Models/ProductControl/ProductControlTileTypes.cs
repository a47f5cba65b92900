namespace OneApp.Core.Models.ProductControl;

/// <summary>
/// None is zero; the others follow in declaration order, so inserting one renumbers every later
/// member.
/// </summary>
public enum ProductControlTileTypes
{
    None,
    HeroANC,
    SingleHeroANC,
    AdvancedANC,
    Transparency,
    ANC,
    SoundModes,
    SoundModesZaldelio50And90,
    SoundModesGaming,
    Battery,
    Spatial,
    Device,
    Controls,
    EarDetection,
    Software,
    Microphone,
    Favourites,
    Alarms,
    TVStand,
    TVStandPosition,
    StereoPair,
    ListeningPosition,
    ExpandSetup,
    Directivity,
    ShapeSoundModes,
    EdgeDirectivity,
    WindNoise,
    EditListeningPosition,
    DRATEDEXSpeakerGroup,
    SelectInput,
    Volume,
    Remote,
    GameChatSlider
}
