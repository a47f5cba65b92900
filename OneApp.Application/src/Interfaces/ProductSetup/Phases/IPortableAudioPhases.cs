/*
 * Names the phases for portable audio products, starting with the Bluetooth pairing check, color,
 * naming and cloud registration. They continue through updates, case firmware, background update
 * and voice assistant finalizing. Each returns an IProductSetupPhase.
 */
namespace OneApp.Application.Interfaces.ProductSetup.Phases
{
    public interface IPortableAudioPhases
    {
        IProductSetupPhase CheckAudioBluetoothPairingPhase();
        IProductSetupPhase AutoColorPhase();
        IProductSetupPhase CreatePortableProductAndAddToCloud();
        IProductSetupPhase RenamePhase();
        IProductSetupPhase UpdateFromSettingsPhase();
        IProductSetupPhase DowngradeFromSettingsPhase();
        IProductSetupPhase ReadyForGoogleAssistantPhase();
        IProductSetupPhase VoiceAssistantFinalizePhase();
        IProductSetupPhase SetProductNamePhase();
        IProductSetupPhase InitializePhase();
        /// <summary>
        /// This is the only phase method in these interfaces that takes a parameter. isLate
        /// defaults to false, matching the isLate flag on the in-app pairing task creators.
        /// </summary>
        IProductSetupPhase InAppPairingPhase(bool isLate = false);
        IProductSetupPhase SoftwareUpdatePhase();
        IProductSetupPhase XboxPairingPhase();
        IProductSetupPhase XboxPairingFromSettingsPhase();
        IProductSetupPhase OwnerShipFromSettingsPhase();
        IProductSetupPhase CaseAppFirmwarePhase();
        IProductSetupPhase CaseAppFirmwareDonePhase();
        IProductSetupPhase BackgroundUpdatePhase();
    }
}
