/*
 * Exposes one method per connected-audio setup phase, each building a new phase object from the
 * two injected services and returning it as IProductSetupPhase. The navigation service and task
 * factory are captured once from the primary constructor and shared by every phase this class
 * creates. Because every method uses new, each call yields a separate phase with its own
 * components. Beyond the two fields, this class keeps no state between calls. Several method names
 * differ from the class they build, so trace a flow by the constructed type.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.ProductSetup.Phases;
using OneApp.Application.Providers.ProductSetup.Phases.Dratedex;
using OneApp.Application.Providers.ProductSetup.Phases.ColorPicker;
using OneApp.Application.Providers.ProductSetup.Phases.ConnectedSpeakers;
using OneApp.Application.Providers.ProductSetup.Phases.FromSettings;
using OneApp.Application.Providers.ProductSetup.Phases.ListeningPosition;
using OneApp.Application.Providers.ProductSetup.Phases.Mozart;
using OneApp.Application.Providers.ProductSetup.Phases.Remote;
using OneApp.Application.Providers.ProductSetup.Phases.TV;
using OneApp.Application.Providers.ProductSetup.Phases.TVStand;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.Facades;

public class ConnectedAudioPhases(
    INavigationService navigationService,
    ISetupTaskFactory setupTaskFactory) : IConnectedAudioPhases
{
    /// <summary>
    /// Copied from the primary-constructor parameter into a readonly field, so the reference cannot
    /// be reassigned later in the class.
    /// </summary>
    private readonly INavigationService _navigationService = navigationService;
    private readonly ISetupTaskFactory  _setupTaskFactory  = setupTaskFactory;

    /// <summary>
    /// Built from the task factory alone, like UpdateFromSettingsPhase, SettingsDonePhase,
    /// CreateProductPhase, CheckRelationshipPhase, FindByIpPhase, both configure phases and
    /// MozartUpdatePhase. These nine are the only phases here that get no navigation service.
    /// </summary>
    public IProductSetupPhase DratedexInitializePhase()                                => new DratedexInitializePhase(_setupTaskFactory);
    public IProductSetupPhase WifiPhase()                                         => new WifiPhase(_setupTaskFactory,                       _navigationService);
    /// <summary>
    /// Builds a separate China-specific class rather than passing a flag to WifiPhase.
    /// RenameForChinaPhase follows the same split.
    /// </summary>
    public IProductSetupPhase WifiPhaseForChina()                                 => new WifiPhaseForChina(_setupTaskFactory,               _navigationService);
    public IProductSetupPhase ChromecastPhase()                                   => new ChromecastPhase(_setupTaskFactory,                 _navigationService);
    /// <summary>
    /// UpdatePhase builds ConnectedAudioUpdatePhase and UpdateFromSettingsPhase builds
    /// ConnectedAudioUpdateFromSettingsPhase, so these method names drop the ConnectedAudio prefix.
    /// </summary>
    public IProductSetupPhase UpdatePhase()                                       => new ConnectedAudioUpdatePhase(_setupTaskFactory,       _navigationService);
    public IProductSetupPhase UpdateFromSettingsPhase()                           => new ConnectedAudioUpdateFromSettingsPhase(_setupTaskFactory);
    public IProductSetupPhase SettingsDonePhase()                                 => new SettingsDonePhase(_setupTaskFactory);
    /// <summary>
    /// Builds ConnectedAudioRenamePhase. PortableAudioPhases has a RenamePhase method that builds a
    /// different class, so the facade chosen decides which rename flow runs.
    /// </summary>
    public IProductSetupPhase RenamePhase()                                       => new ConnectedAudioRenamePhase(_setupTaskFactory,       _navigationService);
    /// <summary>
    /// The method name lacks the Setup word that the built class SpatialInteractionsSetupPhase
    /// carries.
    /// </summary>
    public IProductSetupPhase SpatialInteractionsPhase()                          => new SpatialInteractionsSetupPhase(_setupTaskFactory,   _navigationService);
    public IProductSetupPhase SpeakerPositionPhase()                              => new SpeakerPositionPhase(_setupTaskFactory,            _navigationService);
    public IProductSetupPhase SpeakerPositionFromSettingsPhase()                  => new SpeakerPositionFromSettingsPhase(_setupTaskFactory,_navigationService);
    public IProductSetupPhase CreateProductPhase()                                => new ConnectedAudioCreateProductPhase(_setupTaskFactory);
    public IProductSetupPhase CheckRelationshipPhase()                            => new CheckRelationshipPhase(_setupTaskFactory);
    public IProductSetupPhase HardwareSetupPhase()                                => new HardwareSetupPhase(_setupTaskFactory,              _navigationService);
    public IProductSetupPhase DiscoverTypePhase()                                 => new DiscoverTypePhase(_setupTaskFactory,               _navigationService);
    public IProductSetupPhase SoundDirectionPhase()                               => new SoundDirectionPhase(_setupTaskFactory,             _navigationService);
    public IProductSetupPhase ColorPickerPhase()                                  => new ColorPickerPhase(_setupTaskFactory,                _navigationService);
    public IProductSetupPhase ColorPickerFromSettingsPhase()                      => new ColorPickerFromSettingsPhase(_setupTaskFactory,    _navigationService);
    /// <summary>
    /// GoogleHomeCompletedPhase builds DirectedFromGooglePhase, whereas the V22 variant on the next
    /// line builds a class of its own name.
    /// </summary>
    public IProductSetupPhase GoogleHomeCompletedPhase()                          => new DirectedFromGooglePhase(_setupTaskFactory,         _navigationService);
    public IProductSetupPhase V22GoogleHomeCompletedPhase()                       => new V22GoogleHomeCompletedPhase(_setupTaskFactory,     _navigationService);
    public IProductSetupPhase FindByIpPhase()                                     => new FindByIpPhase(_setupTaskFactory);
    public IProductSetupPhase ConfigureProductPhase()                             => new ConfigureProductPhase(_setupTaskFactory);
    public IProductSetupPhase ConfigureProductWithAccountPhase()                  => new ConfigureProductWithAccountPhase(_setupTaskFactory);
    public IProductSetupPhase ProductOrientationFromSettingsPhase()               => new ProductOrientationFromSettingsPhase(_setupTaskFactory, _navigationService);
    public IProductSetupPhase RoomCompensationPhase()                             => new RoomCompensationPhase(_setupTaskFactory,           _navigationService);
    /// <summary>
    /// MozartFinalizePhase builds MozartConnectedAudioFinalizePhase with navigation.
    /// MozartUpdatePhase on the next line takes only the task factory.
    /// </summary>
    public IProductSetupPhase MozartFinalizePhase()                               => new MozartConnectedAudioFinalizePhase(_setupTaskFactory,_navigationService);
    public IProductSetupPhase MozartUpdatePhase()                                 => new MozartUpdatePhase(_setupTaskFactory);
    public IProductSetupPhase RenameForChinaPhase()                               => new RenameForChinaPhase(_setupTaskFactory,             _navigationService);
    public IProductSetupPhase StageSoundBarInitializePhase()                      => new StageSoundBarInitializePhase(_setupTaskFactory,    _navigationService);
    /// <summary>
    /// SetupRemoteProductPhase builds SetRemoteProductPhase, while its from-settings variant builds
    /// SetupRemoteProductFromSettingsPhase. The two class names do not share a stem.
    /// </summary>
    public IProductSetupPhase SetupRemoteProductPhase()                           => new SetRemoteProductPhase(_setupTaskFactory,           _navigationService);
    public IProductSetupPhase ChooseLanguageFromSettingsPhase()                   => new ChooseLanguageFromSettingsPhase(_setupTaskFactory, _navigationService);
    public IProductSetupPhase SetupRemoteProductFromSettingsPhase()               => new SetupRemoteProductFromSettingsPhase(_setupTaskFactory, _navigationService);
    public IProductSetupPhase SetupInitializeV22Phase()                           => new SetupInitializeV22Phase(_setupTaskFactory,         _navigationService);
    /// <summary>
    /// WirelessPowerLinkPhase and its from-settings counterpart are distinct classes, each created
    /// fresh per call.
    /// </summary>
    public IProductSetupPhase WirelessPowerLinkPhase()                            => new WirelessPowerLinkPhase(_setupTaskFactory,          _navigationService);
    public IProductSetupPhase WirelessPowerLinkFromSettingsPhase()                => new WirelessPowerLinkFromSettingsPhase(_setupTaskFactory, _navigationService);
    /// <summary>
    /// The non-settings stereo pair flow. The settings flow is StereoPairFromSettingsPhase further
    /// down, which builds the Mozart-named class.
    /// </summary>
    public IProductSetupPhase StereoPairPhase()                                   => new StereoPairPhase(_setupTaskFactory,                 _navigationService);
    public IProductSetupPhase MozartSoundSystemSetupInitializePhase()             => new MozartSoundSystemSetupInitializePhase(_setupTaskFactory, _navigationService);
    /// <summary>
    /// The interface member is spelled DRATEDEX2 while the class is Dratedex2FinalizePhase.
    /// </summary>
    public IProductSetupPhase DRATEDEX2FinalizePhase()                                 => new Dratedex2FinalizePhase(_setupTaskFactory,                   _navigationService);
    public IProductSetupPhase ConnectedSpeakersPhase()                            => new ConnectedSpeakersPhase(_setupTaskFactory,              _navigationService);
    /// <summary>
    /// Returns the two-component powerlink phase that identifies the speakers and then asks for the
    /// left/right speaker role.
    /// </summary>
    public IProductSetupPhase PowerLinkIdentifySpeakersPhase()                    => new PowerLinkIdentifySpeakersPhase(_setupTaskFactory,      _navigationService);
    /// <summary>
    /// StereoPairFromSettingsPhase builds StereoPairMozartFromSettingsPhase, the ten-component
    /// phase that checks capability, creates the pair, updates the cloud and sets the pair name.
    /// The word Mozart appears only in the class name.
    /// </summary>
    public IProductSetupPhase StereoPairFromSettingsPhase()                       => new StereoPairMozartFromSettingsPhase(_setupTaskFactory,   _navigationService);
    public IProductSetupPhase WisaSearchPhase()                                   => new WisaSearchPhase(_setupTaskFactory,                     _navigationService);
    public IProductSetupPhase ThirdPartySpeakersPhase()                           => new ThirdPartySpeakersPhase(_setupTaskFactory,             _navigationService);
    public IProductSetupPhase ListeningPositionSetupPhase()                       => new ListeningPositionSetupPhase(_setupTaskFactory,         _navigationService);
    public IProductSetupPhase ManualListeningPositionSetupPhase()                 => new ManualListeningPositionSetupPhase(_setupTaskFactory,   _navigationService);
    public IProductSetupPhase ListeningPositionRerunRoomsensePhase()              => new ListeningPositionRerunRoomsensePhase(_setupTaskFactory,_navigationService);
    /// <summary>
    /// This method name lacks the Phase suffix its siblings carry, but it still returns a new
    /// ListeningPositionRoomCompensationPhase.
    /// </summary>
    public IProductSetupPhase ListeningPositionRoomCompensation()                 => new ListeningPositionRoomCompensationPhase(_setupTaskFactory, _navigationService);
    public IProductSetupPhase StandCalibrationSetupPhase()                        => new StandCalibrationSetupPhase(_setupTaskFactory,          _navigationService);
    public IProductSetupPhase StandRotationCalibrationSetupPhase()                => new StandRotationCalibrationSetupPhase(_setupTaskFactory,  _navigationService);
    public IProductSetupPhase RemoteControlSetupPhase()                           => new RemoteControlSetupPhase(_setupTaskFactory,             _navigationService);
    public IProductSetupPhase RemoteControlSetupFromSettingsPhase()               => new RemoteControlSetupFromSettingsPhase(_setupTaskFactory, _navigationService);
    public IProductSetupPhase TvScreenSetupPhase()                                => new TvScreenSetupPhase(_setupTaskFactory,                  _navigationService);
    /// <summary>
    /// The three PUC methods build separate initialize, setup-device and done phase objects. This
    /// class holds no state between them.
    /// </summary>
    public IProductSetupPhase PUCInitializePhase()                                => new PUCInitializePhase(_setupTaskFactory,                  _navigationService);
    public IProductSetupPhase PUCSetupDevicePhase()                               => new PUCSetupDevicePhase(_setupTaskFactory,                 _navigationService);
    public IProductSetupPhase PUCDonePhase()                                      => new PUCDonePhase(_setupTaskFactory,                        _navigationService);
    /// <summary>
    /// ProductTutorialPhase and ProductTutorialFromSetupPhase build two distinct classes, both with
    /// navigation.
    /// </summary>
    public IProductSetupPhase ProductTutorialPhase()                              => new ProductTutorialPhase(_setupTaskFactory,                _navigationService);
    public IProductSetupPhase ProductTutorialFromSetupPhase()                     => new ProductTutorialFromSetupPhase(_setupTaskFactory,       _navigationService);
    /// <summary>
    /// Returns the single-component phase whose only task navigates to digital powerlink
    /// identification.
    /// </summary>
    public IProductSetupPhase DigitalPowerlinkIdentifyPhase()                     => new DigitalPowerlinkIdentifyPhase(_setupTaskFactory,      _navigationService);
}
