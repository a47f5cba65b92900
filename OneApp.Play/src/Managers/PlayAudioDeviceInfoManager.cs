/*
 * Holds the device-name data for a Play product. InitAsync reads the product's DeviceNameProperty
 * into DeviceName. SetFriendlyNameAsync writes a new name, and if the product reports it back,
 * copies it into DeviceName and the shared ProductInfo and announces the change.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Info;
using OneApp.Play.Api.Device;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Utilities;

namespace OneApp.Play.Managers;

public class PlayAudioDeviceInfoManager
	: PortableAudioProductManagerBase,
	IProductDeviceInfoManager,
	IDisposable
{
	readonly ITinyMessengerHub _tinyMessengerHub;
	readonly ProductInfo _productInfo;

	public PlayAudioDeviceInfoManager(ITinyMessengerHub tinyMessengerHub, ProductInfo productInfo)
	{
		_tinyMessengerHub = tinyMessengerHub;
		_productInfo = productInfo;
	}

	public string DeviceName { get; private set; }

	/// <summary>
	/// Null unless the product from the base class is a PlayPortableAudioProduct, in which case
	/// InitAsync leaves DeviceName unset.
	/// </summary>
	PlayPortableAudioProduct PlayProduct => PortableProduct as PlayPortableAudioProduct;

	/// <summary>
	/// Success is judged by reading FriendlyName back after the write, not by the write call
	/// itself; with no product it returns false. Only on success is ProductInfo marked for
	/// synchronization and a PushProductsMessage published.
	/// </summary>
	public async Task<bool> SetFriendlyNameAsync(string newFriendlyName)
	{
		var didSucceed = false;

		if (PortableProduct != null)
		{
			await PortableProduct.WriteDeviceNameAsync(newFriendlyName, CancellationToken.None);

			didSucceed = PortableProduct.FriendlyName == newFriendlyName;

			if (didSucceed)
			{
				_productInfo.FriendlyName = newFriendlyName;
				DeviceName = newFriendlyName;
				_productInfo.RegisterForSynchronization();

				_tinyMessengerHub.Publish(new PushProductsMessage());
			}
		}

		return didSucceed;
	}

	public Task<DeviceInfoClass> GetDeviceInfoAsync()
	{
		// Name falls back to an empty string when the product or its device is missing.
		return Task.FromResult(new DeviceInfoClass()
		{
			FriendlyNameIsEditable = true,
			Name = PortableProduct?.Device?.Name ?? string.Empty,
		});
	}

	public Task<List<DevicePeripheralInfo>> GetDevicePeripheralsAsync() => DebugTask.ShouldNotBeCalledAsync<List<DevicePeripheralInfo>>();

	public Task<List<ModuleInfo>> GetModulesInfoAsync() => DebugTask.ShouldNotBeCalledAsync<List<ModuleInfo>>(new List<ModuleInfo>());

	protected override async Task InitAsync()
	{
		if (PlayProduct?.DeviceNameProperty is { } deviceName)
		{
			var readDeviceName = await deviceName.Value.ValueTask;
			DeviceName = readDeviceName.Value;
		}
	}
}
