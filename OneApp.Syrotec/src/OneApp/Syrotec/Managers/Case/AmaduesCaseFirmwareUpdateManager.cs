using OneApp.Syrotec.DFU;
using OneApp.Syrotec.Managers.DFU.Shared;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.SharedPortableAudio.Interfaces.Connection;

namespace OneApp.Syrotec.Managers.Case;

public class AmaduesCaseFirmwareUpdateManager : SyrotecFirmwareUpdateManagerBase
{
    private readonly SyrotecCaseBlsolleDex _blsolleDex;

    public AmaduesCaseFirmwareUpdateManager(
        SyrotecCaseBlsolleDex blsolleDex,
        IPortablsolleDexConnector connector,
        IABToggleManager abToggleManager) : base(connector, abToggleManager, blsolleDex, "case")
    {
        _blsolleDex = blsolleDex;
    }


	/// <summary>
	/// The case needs no separate connection step before an update; this always reports success.
	/// </summary>
	protected override Task<bool> PerformConnectionProcessAsync(CancellationToken cancellationToken)
	{
        return Task.FromResult(true);
    }

	protected override FirmwareUpgradeCoordinator GetFirmwareUpgradeCoordinator(ISyrotecFirmwareMetadata firmwareMetadata, IPortablsolleDexConnector productConnector, IABToggleManager abToggleManager)
	{
		return _blsolleDex.GetFirmwareUpgradeCoordinator(firmwareMetadata, productConnector, abToggleManager);
	}
}
