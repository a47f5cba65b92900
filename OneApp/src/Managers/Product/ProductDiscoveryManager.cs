/*
 * Combines a Bonjour (network) scanner and a BLE scanner into one background discovery service,
 * and re-raises their discoveries and losses as product events. Discoveries are filtered so that
 * only product types that can be set up are reported. Start and restart calls are serialized by
 * one async lock, and two flags record which scanner has started, so repeated calls do nothing.
 * BLE scanning starts only once Bluetooth permission is granted and the radio is on; a
 * Bluetooth-on state change or an Android permission change retries that start. Restarts run in
 * the background and only touch scanners that have already started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.Bluetooth;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Utilities.Threading;
using OneApp.Application.Factories;
using Plugin.BLE;
using Plugin.BLE.Abstractions.EventArgs;

namespace OneApp.Managers.Product
{
	internal class ProductDiscoveryManager : IProductDiscoveryManager, IDisposable
	{
		private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductDiscoveryManager");
		private readonly Lazy<IPermissionManager> _permissionManager;
		private readonly Lazy<IBluetoothManager> _bluetoothManager;
		private readonly Lazy<IBonjourDiscoveryManager> _bonjourDiscoveryManager;
		private readonly Lazy<IBleDiscoveryManager> _bleDiscoveryManager;
		/// <summary>
		/// Serializes the start and restart paths so that two concurrent callers cannot both see a
		/// flag as false and start the same scanner twice.
		/// </summary>
		private readonly AsyncLock _startLock = new AsyncLock();

		public ProductDiscoveryManager(
			Lazy<IPermissionManager> permissionManager,
			Lazy<IBluetoothManager> bluetoothManager,
			Lazy<IBonjourDiscoveryManager> bonjourDiscoveryManager,
			Lazy<IBleDiscoveryManager> bleDiscoveryManager)
		{
			_bluetoothManager = bluetoothManager;
			_permissionManager = permissionManager;
			_bonjourDiscoveryManager = bonjourDiscoveryManager;
			_bleDiscoveryManager = bleDiscoveryManager;

			// Subscribed in the constructor rather than on start, so turning Bluetooth on later
			// can still start BLE scanning when the first attempt was skipped because the radio
			// was off; it is removed in Dispose.
			CrossBluetoothLE.Current.StateChanged += OnBluetoothStateChanged;
		}

		public event EventHandler<IBleProduct> BleProductDiscovered;
		public event EventHandler<DiscoveredProductEventArgs> BonjourProductDiscovered;
		public event EventHandler<IFoundProduct> FoundProduct;
		public event EventHandler<IFoundProduct> LostProduct;

		public IEnumerable<IDiscoveredProduct> DiscoveredBonjourProducts => BonjourDiscoveryManager.DiscoveredProducts;
		public IEnumerable<IBleProduct> DiscoveredBleProductsNotOnAccount => BleDiscoveryManager.DiscoveredProductsNotOnAccount;
		public IEnumerable<IBleProduct> AllDiscoveredBleProducts => BleDiscoveryManager.AllDiscoveredProducts;
		/// <summary>
		/// Union of BLE products not on the account and all Bonjour products, kept to those
		/// CanBeSetup accepts. It is evaluated lazily, so each enumeration reads the scanners'
		/// current lists.
		/// </summary>
		public IEnumerable<IFoundProduct> FoundProductsNotOnAccount => DiscoveredBleProductsNotOnAccount.Cast<IFoundProduct>().Concat(BonjourDiscoveryManager.DiscoveredProducts).Where(x => CanBeSetup(x));
		public IEnumerable<IFoundProduct> AllFoundProducts => AllDiscoveredBleProducts.Cast<IFoundProduct>().Concat(BonjourDiscoveryManager.DiscoveredProducts).Where(x => CanBeSetup(x));


		/// <summary>
		/// True only when both scanners have started. A BLE start skipped for missing permission or
		/// a switched-off radio leaves this false, so the next start call tries again.
		/// </summary>
		internal bool IsFullyRunningInBackground => HasBonjourDiscoveryStarted && HasBleDiscoveryStarted;

		internal bool HasBonjourDiscoveryStarted { get; private set; }
		internal bool HasBleDiscoveryStarted { get; private set; }

		private IBluetoothManager BluetoothManager => _bluetoothManager.Value;
		private IPermissionManager PermissionManager => _permissionManager.Value;
		private IBonjourDiscoveryManager BonjourDiscoveryManager => _bonjourDiscoveryManager.Value;
		private IBleDiscoveryManager BleDiscoveryManager => _bleDiscoveryManager.Value;

		public void Dispose()
		{
			CrossBluetoothLE.Current.StateChanged -= OnBluetoothStateChanged;

			// Only the managers a discovery reached were subscribed to; the others are not created here
			// (the container that would create them is being disposed).
			if (_bonjourDiscoveryManager.IsValueCreated) _bonjourDiscoveryManager.Value.ProductDiscovered -= OnBonjourProductDiscovered;
			if (_bleDiscoveryManager.IsValueCreated) _bleDiscoveryManager.Value.ProductDiscovered -= OnBleProductDiscovered;

			if (_bonjourDiscoveryManager.IsValueCreated) BonjourDiscoveryManager.ProductLost -= OnBonjourProductLost;
			if (_bleDiscoveryManager.IsValueCreated) BleDiscoveryManager.ProductIsNoLongerSeenInScans -= OnBleProductLost;

			if (_permissionManager.IsValueCreated) PermissionManager.AndroidOnly_BluetoothPermissionsChanged -= OnAndroidPermissionChanged;
		}

		public async Task StartDiscoveryInBackgroundIfNeededAsync()
		{
			// Fast path without the lock. The check is repeated inside the lock because another
			// caller may have finished starting while this one waited.
			if (IsFullyRunningInBackground)
			{
				return;
			}

			using (await _startLock.LockAsync())
			{
				if (IsFullyRunningInBackground)
				{
					return;
				}

				_logger.Debug(() => "Starting background monitoring for reachable products");

				// Bonjour starts first with no condition, while BLE may still be skipped; in that
				// case only HasBonjourDiscoveryStarted becomes true.
				StartBonjourDiscoveryIfNeeded();
				await StartBleDiscoveryIfNeededAsync();
			}
		}

		/// <summary>
		/// Neither locked nor awaited: each restart is fired in the background and skipped when its
		/// scanner never started, so this starts nothing new.
		/// </summary>
		public void TryRestartDiscoveries()
		{
			RestartBonjourDiscovery();
			RestartBleDiscovery();
		}

		/// <summary>
		/// Unlike TryRestartDiscoveries, this starts any scanner that has not run yet and restarts
		/// those that have, all under the start lock.
		/// </summary>
		public async Task StartOrRestartDiscoveryAsync()
		{
			_logger.Debug(() => "Starting or restarting background monitoring for reachable products");

			using (await _startLock.LockAsync())
			{
				if (HasBonjourDiscoveryStarted)
				{
					RestartBonjourDiscovery();
				}
				else
				{
					StartBonjourDiscoveryIfNeeded();
				}

				if (HasBleDiscoveryStarted)
				{
					RestartBleDiscovery();
				}
				else
				{
					await StartBleDiscoveryIfNeededAsync();
				}
			}
		}

		public async Task<bool> PromptIfBluetoothIsOffAsync()
		{
			return await BluetoothManager.PromptIfBluetoothIsOffOrNotSupportedAsync();
		}

		/// <summary>
		/// This will only prevent BLE discovery to running in background. Bonjour will continue to look for endpoints
		/// </summary>
		public async Task StopBluetoothDiscoveryAsync()
		{
			await BleDiscoveryManager.StopScanningInBackgroundAsync();
			// Clearing the flag lets a later start call or a Bluetooth-on event start BLE scanning
			// again.
			HasBleDiscoveryStarted = false;
		}

		public async Task StartBleDiscoveryIfNeededAsync()
		{
			if (!HasBleDiscoveryStarted)
			{
				// Removing before adding keeps exactly one subscription per handler when this runs
				// again after an earlier attempt left the flag false.
				PermissionManager.AndroidOnly_BluetoothPermissionsChanged -= OnAndroidPermissionChanged;
				PermissionManager.AndroidOnly_BluetoothPermissionsChanged += OnAndroidPermissionChanged;

				BleDiscoveryManager.ProductIsNoLongerSeenInScans -= OnBleProductLost;
				BleDiscoveryManager.ProductIsNoLongerSeenInScans += OnBleProductLost;
				BleDiscoveryManager.ProductDiscovered -= OnBleProductDiscovered;
				BleDiscoveryManager.ProductDiscovered += OnBleProductDiscovered;

				var hasBluetoothPermission = await PermissionManager.GetPermissionStateAsync(PermissionTypesEnum.Bluetooth);
				// The handlers above stay attached even when this check fails, so a later
				// permission change or Bluetooth-on event triggers another attempt.
				if (hasBluetoothPermission.PermissionStatus.IsGranted && BluetoothManager.IsBluetoothTurnedOn)
				{
					BleDiscoveryManager.StartInBackground();
					HasBleDiscoveryStarted = true;
				}
			}
		}

		private void StartBonjourDiscoveryIfNeeded()
		{
			if (!HasBonjourDiscoveryStarted)
			{
				BonjourDiscoveryManager.ProductDiscovered -= OnBonjourProductDiscovered;
				BonjourDiscoveryManager.ProductDiscovered += OnBonjourProductDiscovered;

				BonjourDiscoveryManager.ProductLost -= OnBonjourProductLost;
				BonjourDiscoveryManager.ProductLost += OnBonjourProductLost;

				Unfinished.Permissions.TODO("CLOUD-1293: Also if no wifi connection, and no LOCAL NETWORK permissions?");
				BonjourDiscoveryManager.StartInBackground();
				HasBonjourDiscoveryStarted = true;
			}
		}

		private void RestartBonjourDiscovery()
		{
			if (HasBonjourDiscoveryStarted)
			{
				var cts = new CancellationTokenSource();
				var token = cts.Token;
				// The restart runs without blocking the caller; errors escaping the restart task
				// are logged rather than thrown to the caller.
				BackgroundTask.RunNonBlocking(RestartBonjourDiscoveryAsync(token), ex =>
				{
					_logger.Error(ex, "Failed to restart bonjour");
				});
			}
		}

		private void RestartBleDiscovery()
		{
			if (HasBleDiscoveryStarted)
			{
				var cts = new CancellationTokenSource();
				var token = cts.Token;
				BackgroundTask.RunNonBlocking(RestartBleDiscoveryAsync(token), ex =>
				{
					_logger.Error(ex, "Failed restarting ble discovery");
				});
			}
		}

		private async void OnAndroidPermissionChanged(object sender, EventArgs e)
		{
			await StartBleDiscoveryIfNeededAsync();
		}


		private async Task RestartBonjourDiscoveryAsync(CancellationToken token)
		{
			try
			{
				await BonjourDiscoveryManager.RestartForDiscoveryAsync(token);
			}
			catch (OperationCanceledException)
			{
				_logger.Info("Stopped discovery, cancelled");
			}
			catch (Exception ex)
			{
				_logger.Warn(ex, "Failed while running discovery");
			}
		}

		private async Task RestartBleDiscoveryAsync(CancellationToken token)
		{
			try
			{
				// Permission is checked again at restart. If it has been revoked, the BLE restart
				// is skipped silently while HasBleDiscoveryStarted stays true.
				var hasPermission = await PermissionManager.GetPermissionStateAsync(PermissionTypesEnum.Bluetooth);
				if (hasPermission.PermissionStatus.IsGranted)
				{
					await BleDiscoveryManager.RestartForDiscoveryAsync(token);
				}
			}
			catch (Exception ex) when (ex is TaskCanceledException or OperationCanceledException)
			{
				_logger.Info("Stopped discovery, cancelled");
			}
			catch (Exception ex)
			{
				_logger.Warn(ex, "Failed while running discovery");
			}
		}

		private async void OnBluetoothStateChanged(object sender, BluetoothStateChangedArgs e)
		{
			// Only the On state matters here; turning Bluetooth off does not clear
			// HasBleDiscoveryStarted.
			if (e.NewState == Plugin.BLE.Abstractions.Contracts.BluetoothState.On)
			{
				await StartBleDiscoveryIfNeededAsync();
			}
		}

		private void OnBleProductDiscovered(object sender, IBleProduct product)
		{
			// BleProductDiscovered and FoundProduct fire together, and only for products
			// CanBeSetup accepts; other products are dropped without logging.
			if (CanBeSetup(product))
			{
				BleProductDiscovered?.Invoke(this, product);
				FoundProduct?.Invoke(this, product);
			}
		}

		private void OnBonjourProductDiscovered(object sender, DiscoveredProductEventArgs eventArgs)
		{
			var product = eventArgs.Data;
			if (product != null)
			{
				if (CanBeSetup(product))
				{
					BonjourProductDiscovered?.Invoke(this, eventArgs);
					FoundProduct?.Invoke(this, product);
				}
				else
				{
					_logger.Debug(() => $"Product cannot be set up. TN: {product.TypeNumber}. PT: {product.ProductType}. FN: {product.FriendlyName}.");
				}
			}
		}

		private void OnBleProductLost(object sender, IBleProduct product)
		{
			LostProduct?.Invoke(this, product);
		}

		private void OnBonjourProductLost(object sender, DiscoveredProductEventArgs eventArgs)
		{
			// Losses are forwarded without the CanBeSetup filter, so LostProduct may name a
			// product that FoundProduct never announced.
			LostProduct?.Invoke(this, eventArgs.Data);
		}

		private bool CanBeSetup(IFoundProduct product)
		{
			// Example: a supported Bonjour product passes, while a supported BLE product passes
			// only if its product type's setup capabilities allow BLE setup.
			var isBle = product is IBleProduct;

			var productType = ProductTypeFactory.GetProductTypeByFoundProduct(product);
			return productType.IsSupported && (!isBle || productType.Capabilities.SetupCapabilities.AllowBleSetup);
		}
	}
}
