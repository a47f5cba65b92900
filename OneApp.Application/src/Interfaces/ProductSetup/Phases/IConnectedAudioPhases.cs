/*
 * Names the phases available for connected audio products, each returned as an IProductSetupPhase
 * from a parameterless method. Many come in pairs of a setup variant and a FromSettings variant,
 * for update, speaker position, stereo pair, remote control and others. Rerunning a step from
 * settings therefore uses a separate phase rather than a flag. Versioned and regional variants,
 * such as V22 and WifiPhaseForChina, sit beside the plain ones in the same way. The interface
 * imposes no order on these phases; callers decide which of them to run.
 */
using OneApp.Core.Models.IntegratedSetup;

namespace OneApp.Application.Interfaces.ProductSetup.Phases
{
    public interface IConnectedAudioPhases
    {
        /// <summary>
        /// Initialize phases are split by product family into separate methods, including the
        /// Mozart, staged soundbar, V22 and PUC ones further down.
        /// </summary>
        IProductSetupPhase DratedexInitializePhase();
        IProductSetupPhase ChromecastPhase();
        IProductSetupPhase ColorPickerPhase();
        IProductSetupPhase ColorPickerFromSettingsPhase();
        IProductSetupPhase HardwareSetupPhase();
        IProductSetupPhase DiscoverTypePhase();
        IProductSetupPhase FindByIpPhase();
        IProductSetupPhase GoogleHomeCompletedPhase();
        IProductSetupPhase V22GoogleHomeCompletedPhase();
        IProductSetupPhase CreateProductPhase();
        IProductSetupPhase CheckRelationshipPhase();
        /// <summary>
        /// RenamePhase and UpdateFromSettingsPhase also appear with identical signatures on
        /// IPortableAudioPhases. A class implementing both interfaces satisfies both with one
        /// public method unless it uses explicit interface implementation.
        /// </summary>
        IProductSetupPhase RenamePhase();
        IProductSetupPhase SpatialInteractionsPhase();
        IProductSetupPhase SpeakerPositionPhase();
        IProductSetupPhase SoundDirectionPhase();
        IProductSetupPhase SpeakerPositionFromSettingsPhase();
        IProductSetupPhase UpdatePhase();
        IProductSetupPhase UpdateFromSettingsPhase();
        IProductSetupPhase WifiPhase();
        IProductSetupPhase WifiPhaseForChina();
        IProductSetupPhase SettingsDonePhase();
        IProductSetupPhase StereoPairFromSettingsPhase();
        IProductSetupPhase ConfigureProductPhase();
        IProductSetupPhase ConfigureProductWithAccountPhase();
        IProductSetupPhase ProductOrientationFromSettingsPhase();
        IProductSetupPhase RoomCompensationPhase();
        IProductSetupPhase MozartFinalizePhase();
        IProductSetupPhase RenameForChinaPhase();
        IProductSetupPhase StageSoundBarInitializePhase();
        IProductSetupPhase SetupRemoteProductPhase();
        IProductSetupPhase MozartUpdatePhase();
        IProductSetupPhase ChooseLanguageFromSettingsPhase();
        IProductSetupPhase SetupRemoteProductFromSettingsPhase();
        IProductSetupPhase SetupInitializeV22Phase();
        IProductSetupPhase WirelessPowerLinkPhase();
        IProductSetupPhase WirelessPowerLinkFromSettingsPhase();
        IProductSetupPhase StereoPairPhase();
        IProductSetupPhase MozartSoundSystemSetupInitializePhase();
        IProductSetupPhase DRATEDEX2FinalizePhase();
        IProductSetupPhase ConnectedSpeakersPhase();
        IProductSetupPhase PowerLinkIdentifySpeakersPhase();
        IProductSetupPhase WisaSearchPhase();
        IProductSetupPhase ThirdPartySpeakersPhase();
        IProductSetupPhase ListeningPositionSetupPhase();
        IProductSetupPhase ManualListeningPositionSetupPhase();
        IProductSetupPhase ListeningPositionRerunRoomsensePhase();
        IProductSetupPhase ListeningPositionRoomCompensation();
        IProductSetupPhase StandCalibrationSetupPhase();
        IProductSetupPhase StandRotationCalibrationSetupPhase();
        IProductSetupPhase RemoteControlSetupPhase();
        IProductSetupPhase RemoteControlSetupFromSettingsPhase();
        IProductSetupPhase TvScreenSetupPhase();
        IProductSetupPhase PUCInitializePhase();
        IProductSetupPhase PUCSetupDevicePhase();
        IProductSetupPhase PUCDonePhase();
        IProductSetupPhase ProductTutorialPhase();
        IProductSetupPhase ProductTutorialFromSetupPhase();
        IProductSetupPhase DigitalPowerlinkIdentifyPhase();
    }
}
