/*
 * Creates portable-audio setup phases on demand, building a new phase object on every call. Each
 * phase gets the injected task factory and, for most of them, the navigation service. Application
 * events reach only one phase.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.ProductSetup.Phases;
using OneApp.Application.Providers.ProductSetup.Phases.FromSettings;
using OneApp.Application.Providers.ProductSetup.Phases.Intune;
using OneApp.Application.Providers.ProductSetup.Phases.PortableAudio;
using OneApp.Application.Providers.ProductSetup.Phases.VoiceAssistant;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.Facades;

public class PortableAudioPhases(
    INavigationService navigationService,
    ISetupTaskFactory setupTaskFactory,
    IApplicationEvents applicationEvents)
    : IPortableAudioPhases
{
    private readonly INavigationService _navigationService = navigationService;
    private readonly ISetupTaskFactory _setupTaskFactory = setupTaskFactory;
    /// <summary>
    /// Read only by CreatePortableProductAndAddToCloud, the one method that passes application
    /// events to its phase.
    /// </summary>
    private readonly IApplicationEvents _applicationEvents = applicationEvents;

    public IProductSetupPhase RenamePhase() =>
        new PortableAudioRenamePhase(_setupTaskFactory, _navigationService);

    public IProductSetupPhase CheckAudioBluetoothPairingPhase() =>
        new CheckAudioBluetoothPairingPhase(_setupTaskFactory, _navigationService);

    /// <summary>
    /// AutoColorPhase is one of five phases here built from the task factory alone. The others are
    /// UpdateFromSettingsPhase, XboxPairingFromSettingsPhase, CaseAppFirmwareDonePhase and
    /// BackgroundUpdatePhase.
    /// </summary>
    public IProductSetupPhase AutoColorPhase() =>
        new AutoColorPhase(_setupTaskFactory);

    public IProductSetupPhase CreatePortableProductAndAddToCloud() =>
        new PortableAudioCreateProductPhase(_setupTaskFactory, _navigationService, _applicationEvents);

    public IProductSetupPhase UpdateFromSettingsPhase() =>
        new PortableAudioUpdateFromSettingsPhase(_setupTaskFactory);

    public IProductSetupPhase DowngradeFromSettingsPhase() =>
        new PortableAudioDowngradeFromSettingsPhase(_setupTaskFactory, _navigationService);

    public IProductSetupPhase ReadyForGoogleAssistantPhase() =>
        new ReadyForGoogleAssistantPhase(_setupTaskFactory, _navigationService);

    public IProductSetupPhase VoiceAssistantFinalizePhase() =>
        new VoiceAssistantFinalizePhase(_setupTaskFactory, _navigationService);

    public IProductSetupPhase SetProductNamePhase() =>
        new SetProductNamePhase(_setupTaskFactory, _navigationService);

    /// <summary>
    /// InitializePhase builds BluetoothInitializePhase, so the portable initialize step is the
    /// Bluetooth one.
    /// </summary>
    public IProductSetupPhase InitializePhase() =>
        new BluetoothInitializePhase(_setupTaskFactory, _navigationService);

    public IProductSetupPhase XboxPairingPhase() =>
        new XboxPairingPhase(_setupTaskFactory, _navigationService);

    public IProductSetupPhase XboxPairingFromSettingsPhase() =>
        new XboxPairingFromSettingsPhase(_setupTaskFactory);

    /// <summary>
    /// isLate defaults to false and is forwarded unchanged. For example, InAppPairingPhase() passes
    /// false, while InAppPairingPhase(true) passes true.
    /// </summary>
    public IProductSetupPhase InAppPairingPhase(bool isLate = false) =>
        new InAppPairingPhase(_setupTaskFactory, _navigationService, isLate);

    /// <summary>
    /// SoftwareUpdatePhase builds PortableAudioUpdatePhase, which is a different class from the one
    /// built by the connected facade's UpdatePhase.
    /// </summary>
    public IProductSetupPhase SoftwareUpdatePhase() =>
        new PortableAudioUpdatePhase(_setupTaskFactory, _navigationService);

    /// <summary>
    /// The method name spells OwnerShip with a capital S, but it returns
    /// OwnershipFromSettingsPhase.
    /// </summary>
    public IProductSetupPhase OwnerShipFromSettingsPhase() =>
        new OwnershipFromSettingsPhase(_setupTaskFactory, _navigationService);

    public IProductSetupPhase CaseAppFirmwarePhase() =>
        new CaseAppFirmwarePhase(_setupTaskFactory, _navigationService);

    public IProductSetupPhase CaseAppFirmwareDonePhase() =>
        new CaseAppFirmwareDonePhase(_setupTaskFactory);

    public IProductSetupPhase BackgroundUpdatePhase() =>
        new BackgroundUpdatePhase(_setupTaskFactory);
}
