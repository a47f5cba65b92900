/*
 * Adapts the shared firmware update manager to the charging case. The base is built with the case
 * BLE product and the label "case". The pre-update connection step is skipped and reported as
 * successful. The upgrade coordinator is supplied by that same case product.
 */
using OneApp.Syrotec.DFU;
using OneApp.Syrotec.Managers.DFU.Shared;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.SharedPortableAudio.Interfaces.Connection;

namespace OneApp.Syrotec.Managers.Case;

public class AmaduesCaseFirmwareUpdateManager : SyrotecFirmwareUpdateManagerBase
{
    private readonly SyrotecCaseBleProduct _bleProduct;

    public AmaduesCaseFirmwareUpdateManager(
        SyrotecCaseBleProduct bleProduct,
        IPortableProductConnector connector,
        IABToggleManager abToggleManager) : base(connector, abToggleManager, bleProduct, "case")
    {
        _bleProduct = bleProduct;
    }


	/// <summary>
	/// The case needs no separate connection step before an update; this always reports success.
	/// </summary>
	protected override Task<bool> PerformConnectionProcessAsync(CancellationToken cancellationToken)
	{
        return Task.FromResult(true);
    }

	protected override FirmwareUpgradeCoordinator GetFirmwareUpgradeCoordinator(ISyrotecFirmwareMetadata firmwareMetadata, IPortableProductConnector productConnector, IABToggleManager abToggleManager)
	{
		// Delegates to the product, so the coordinator comes from the same case product that was
		// handed to the base constructor.
		return _bleProduct.GetFirmwareUpgradeCoordinator(firmwareMetadata, productConnector, abToggleManager);
	}
}
