/*
 * Polls the discovery manager's product lists every 500 ms, after asking it to restart its
 * scanners, until a predicate matches or a timeout passes. The Find methods differ in which list
 * they read: BLE products not on the account, Bonjour products, or the combined setup-candidate
 * list. FindSpecificProductAsync matches a known product by serial first, then by a BLE name
 * containing the serial, then by product type, and keeps a type-only match as a fallback. No state
 * is held here besides the discovery manager.
 */
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Managers.Product
{
	public class ProductLocator : IProductLocator
	{
		private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductLocator");

		private readonly IProductDiscoveryManager _discoveryManager;

		public ProductLocator(IProductDiscoveryManager discoveryManager)
		{
			_discoveryManager = discoveryManager;
		}

		public async Task<IBleProduct> FindBleProductAsync(Predicate<IBleProduct> productPredicate, TimeSpan discoveryTimeout, CancellationToken cancellationToken)
		{
			// The restart is fire-and-forget, so the first passes may still see lists from before
			// the restart.
			_discoveryManager.TryRestartDiscoveries();

			var startTime = DateTime.UtcNow;
			// The timeout is checked before each pass, so a zero timeout returns null without
			// looking. A pass can overshoot the timeout by one 500 ms delay plus predicate time,
			// and cancellation surfaces as a TaskCanceledException from the delay rather than as
			// null.
			while (DateTime.UtcNow.Subtract(startTime) < discoveryTimeout)
			{
				foreach (var product in _discoveryManager.DiscoveredBleProductsNotOnAccount)
				{
					if (productPredicate(product))
					{
						return product;
					}
				}

				await Task.Delay(500, cancellationToken);
			}

			return null;
		}

		public async Task<IFoundProduct> FindBonjourProductAsync(Predicate<IDiscoveredProduct> productPredicate, TimeSpan discoveryTimeout, CancellationToken cancellationToken)
		{
			_discoveryManager.TryRestartDiscoveries();

			var startTime = DateTime.UtcNow;
			while (DateTime.UtcNow.Subtract(startTime) < discoveryTimeout)
			{
				foreach (var product in _discoveryManager.DiscoveredBonjourProducts)
				{
					if (productPredicate(product))
					{
						return product;
					}
				}

				await Task.Delay(500, cancellationToken);
			}

			return null;
		}

		public async Task<IFoundProduct> FindProductAsync(Predicate<IFoundProduct> productPredicate, TimeSpan discoveryTimeout, CancellationToken cancellationToken)
		{
			_discoveryManager.TryRestartDiscoveries();

			var startTime = DateTime.UtcNow;
			while (DateTime.UtcNow.Subtract(startTime) < discoveryTimeout)
			{
				// Re-read on each pass because the property enumerates the scanners' current lists
				// lazily.
				var setupCandidates = _discoveryManager.FoundProductsNotOnAccount;
				foreach (var setupCandidate in setupCandidates)
				{
					if (productPredicate(setupCandidate))
					{
						return setupCandidate;
					}
				}

				await Task.Delay(500, cancellationToken);
			}

			return null;
		}

		public async Task<IFoundProduct> FindProductAsync(Func<IFoundProduct, Task<bool>> productPredicate, TimeSpan discoveryTimeout, CancellationToken cancellationToken)
		{
			_discoveryManager.TryRestartDiscoveries();

			var startTime = DateTime.UtcNow;
			while (DateTime.UtcNow.Subtract(startTime) < discoveryTimeout)
			{
				var setupCandidates = _discoveryManager.FoundProductsNotOnAccount;
				foreach (var setupCandidate in setupCandidates)
				{
					// The predicate is awaited one candidate at a time, so a slow predicate delays
					// both the rest of the pass and the timeout check.
					if (await productPredicate(setupCandidate))
					{
						return setupCandidate;
					}
				}

				await Task.Delay(500, cancellationToken);
			}

			return null;
		}

		/// <summary>
		/// A single snapshot with no waiting. Bonjour products are matched by type number and
		/// product type, BLE products by advertised type, type number or BLE name, and any other
		/// kind is excluded.
		/// </summary>
		public List<IFoundProduct> FindSetupCandidates(ProductSetup productSetup)
		{
			return _discoveryManager.FoundProductsNotOnAccount.Where(x =>
			{
				switch (x)
				{
					case DiscoveredProduct discoveredProduct:
						return productSetup.MatchesOnTypeNumber(discoveredProduct.TypeNumber, discoveredProduct.ProductType.ToString());

					case IBleProduct bleProduct:
						return productSetup.MatchesOnBleNameOrNumber(
							bleProduct.OptionalAdvertisedProductType,
							bleProduct.BleAdvertisedTypeNumber,
							bleProduct.BLEName);
				}

				return false;
			}).ToList();
		}

		public async Task<IFoundProduct> FindBleSetupProductsAsync(ProductSetup productSetup, TimeSpan discoveryTimeout)
		{
			_discoveryManager.TryRestartDiscoveries();

			var discoveredProduct = await FindProductAsync(x =>
			{
				if (x is IBleProduct bleProduct)
				{
					// Connected audio setups match on the advertised product type alone. Other
					// groups need BLE setup allowed before matching on name or number; otherwise
					// the product is rejected.
					if (productSetup.Group == ProductGroup.ConnectedAudio)
					{
						return productSetup.MatchesOnProductType(bleProduct.OptionalAdvertisedProductType);
					}

					if (productSetup.Capabilities.SetupCapabilities.AllowBleSetup)
					{
						return productSetup.MatchesOnBleNameOrNumber(
							bleProduct.OptionalAdvertisedProductType,
							bleProduct.BleAdvertisedTypeNumber,
							bleProduct.BLEName);
					}
				}

				return false;
			}, discoveryTimeout, CancellationToken.None);

			// Only these two BLE kinds are returned to the caller.
			if (discoveredProduct is IBlePortableAudioProduct or IBleConnectedAudioProduct)
			{
				return discoveredProduct;
			}

			if (discoveredProduct is IBleProduct)
			{
				await DebugTask.ShouldNotBeCalledAsync("Expecting the discovered BLE product to a Portable or Connected Audio product", nameof(FindBleSetupProductsAsync));
			}

			// Null when nothing matched within the timeout, or when the match is a BLE product of
			// another kind.
			return null;
		}

		public async Task<IFoundProduct> FindSpecificProductAsync(ProductInfo productInfo, TimeSpan discoveryTimeout)
		{
			_discoveryManager.TryRestartDiscoveries();

			// Checked after the restart request, so a null product info still triggers a restart.
			if (productInfo == null)
			{
				return null;
			}

			IFoundProduct discoveredProduct = null;
			IFoundProduct productWithAtLeastSameType = null;
			var startTime = DateTime.UtcNow;
			// A non-null match that is not returned ends the loop after the delay, so at most one
			// type-only candidate is ever considered.
			while (discoveredProduct == null && DateTime.UtcNow.Subtract(startTime) < discoveryTimeout)
			{
				// Example: with productInfo.Serial "X", this first looks for an exact serial match
				// among all found products, including those on the account. It then tries a BLE
				// product whose friendly name contains "X", and finally any not-on-account product
				// of the same product type.
				discoveredProduct = _discoveryManager.AllFoundProducts?.FirstOrDefault(foundProduct => foundProduct.Serial != null && foundProduct.Serial.Equals(productInfo.Serial));
				if (discoveredProduct == null)
				{
					discoveredProduct = _discoveryManager.AllFoundProducts?.FirstOrDefault(foundProduct => foundProduct is IBleProduct && (foundProduct.FriendlyName?.Contains(productInfo.Serial) ?? false));
				}
				if (discoveredProduct == null)
				{
					discoveredProduct = _discoveryManager.FoundProductsNotOnAccount?.FirstOrDefault(foundProduct => ProductTypeFactory.GetProductTypeByFoundProduct(foundProduct).Equals(ProductTypeFactory.GetByProductInfo(productInfo)));
				}

				// A serial in the name, or an equal serial, returns at once. Otherwise the
				// type-only match is kept only when its name holds no serial and it has no serial
				// of its own, so it could still be the product.
				if (discoveredProduct?.FriendlyName?.Contains(productInfo.Serial) == true || discoveredProduct?.Serial == productInfo.Serial)
				{
					return discoveredProduct;
				}
				else if (!SerialExtractor.ContainsSerialNumber(discoveredProduct?.FriendlyName ?? string.Empty))
				{
					if (discoveredProduct?.Serial == null)
					{
						productWithAtLeastSameType = discoveredProduct;
					}
				}

				// No cancellation token here: the method runs until a match is returned or the
				// timeout passes.
				await Task.Delay(500);
			}

			// Null when no candidate qualified, including when the loop ended on a type match that
			// carried a serial or had one in its name.
			return productWithAtLeastSameType;
		}

		public ProductType ResolveProductTypeByBleProduct(BleProduct bleProduct)
		{
			return ProductTypeFactory.GetProductTypeByBleProduct(bleProduct);
		}
	}
}
