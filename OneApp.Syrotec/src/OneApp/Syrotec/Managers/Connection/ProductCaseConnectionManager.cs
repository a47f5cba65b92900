/*
 * Specializes the portable connection manager for a product's case. The case to connect to is the
 * discovered case whose serial matches the owning product's serial. When that case disconnects it
 * is removed from the discovery list, so later polls find nothing until it is discovered again.
 */
#nullable enable

using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using Plugin.BLE.Abstractions.Contracts;
using OneApp.Core.Models.DeviceInfo;

namespace OneApp.Syrotec.Managers.Connection;

public class ProductCaseConnectionManager : PortableConnectionManagerBase
{
	public ProductCaseConnectionManager(
		IBleDiscoveryManager bleDiscoveryManager,
		CoreDeviceInformation deviceInformation,
		IBluetoothLE ble,
		string productForCaseSerial,
		Action supplyManagersWithBleProductCallback) : base(bleDiscoveryManager, deviceInformation, ble, supplyManagersWithBleProductCallback, $"case: {productForCaseSerial}")
	{
		_productForCaseSerial = productForCaseSerial;
	}

	protected override IBleProduct? GetDiscoveredProductIfAny()
	{
		return BleDiscoveryManager.DiscoveredCaseProducts.FirstOrDefault(x => x.Serial == _productForCaseSerial);
	}

	protected override void OnDeviceDisconnected(IDevice device, bool isIntentionally)
	{
		// Removes the product by serial and manufacturer product identifier, on both intentional
		// and unintentional disconnects.
		BleDiscoveryManager.RemoveProduct(device.GetSerial(), device.GetManufactorData().ProductIdentifier);
	}

	private readonly string _productForCaseSerial;
}
