/*
 * Reads the Plugin.BLE bond state of a device, or of the device behind a product, and maps it to
 * the app's bond status. A null product or device reaches Convert as null through the
 * null-conditional chain and yields Unknown.
 */
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Models;

namespace OneApp.Syrotec.Managers.Case;

public static class BondingChecker
{
    public static AppBleBondStatus GetDeviceBondStatus(IBleProduct? bleProduct)
    {
        return GetDeviceBondStatus(bleProduct?.Device);
    }

	public static AppBleBondStatus GetDeviceBondStatus(IDevice? device)
	{
        return Convert(device?.BondState);
	}

    /// <summary>
    /// Null and any state not listed, such as not bonded, map to Unknown.
    /// </summary>
    private static AppBleBondStatus Convert(DeviceBondState? deviceBondState)
    {
		if (deviceBondState != null)
		{
			// Each listed state maps to the app enum member of the same name.
			switch (deviceBondState)
			{
				case DeviceBondState.NotSupported:
                    return AppBleBondStatus.NotSupported;
				case DeviceBondState.Bonding:
					return AppBleBondStatus.Bonding;
				case DeviceBondState.Bonded:
					return AppBleBondStatus.Bonded;
            }
		}
        return AppBleBondStatus.Unknown;
    }
}
