/*
 * Keeps a local, ordered copy of the products held by the product list, tracks which one is
 * selected, and drives connection, standby and removal around that selection. Product list events,
 * speaker-link and integrated-setup changes all lead to RebuildProducts. It reconciles _products
 * under a lock, hooks or unhooks per-product handlers, schedules staggered connection starts and
 * rebuilds the home-page snapshot that Products returns. Reading Products triggers a one-time
 * initialization that restores the saved selection from session storage. Selection always goes
 * through SetSelectedProduct and DoSetSelectedProduct, which persist the serial and raise the
 * change events. App state changes disconnect products in the background and reconnect them when
 * active.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
namespace OneApp.Managers;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using global::OneApp.Application.Extensions;
using global::OneApp.Application.Interfaces.External.Sonos;
using global::OneApp.Application.Interfaces.Managers;
using global::OneApp.Application.Interfaces.Services;
using global::OneApp.Controls.ViewModels.Dialogs;
using global::OneApp.Core.Events;
using global::OneApp.Core.Extensions;
using global::OneApp.Core.Interfaces;
using global::OneApp.Core.Interfaces.External.Zenith;
using global::OneApp.Core.Interfaces.Managers;
using global::OneApp.Core.Interfaces.Product;
using global::OneApp.Core.Interfaces.Services;
using global::OneApp.Core.Interfaces.Storage;
using global::OneApp.Core.Models;
using global::OneApp.Core.Models.Cloud;
using global::OneApp.Core.Models.Common;
using global::OneApp.Core.Models.Location;
using global::OneApp.Core.Models.Messaging;
using global::OneApp.Core.Models.Messaging.Analytics;
using global::OneApp.Core.Models.Networking;
using global::OneApp.Core.Models.Product;
using global::OneApp.Helpers;
using global::OneApp.Interfaces;
using global::OneApp.Logging;
using global::OneApp.SharedPlatforms.Developer;
using global::OneApp.SharedPlatforms.Interfaces.Ble;
using global::OneApp.SharedPortableAudio.Interfaces;
using global::OneApp.Strings;
using global::OneApp.Utilities.App;
using global::OneApp.Utilities.Extensions;
using global::OneApp.Utilities.Messaging;
using global::OneApp.Utilities.Threading;

internal class ProductManager : IProductManager
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductManager));
	private readonly IAppManagers _appManagers;
	private readonly IAppServices _appServices;
	private readonly Lazy<ITinyMessengerHub> _messengerHub;
	private readonly Lazy<ISessionStorage> _sessionStorage;
	private readonly Lazy<IProductList> _productList;
	private readonly Lazy<IDialogManager> _dialogManager;
	private readonly Lazy<IConnectionScheduler> _connectionScheduler;
	private readonly Lazy<ICaseManager> _caseManager;
	private readonly Lazy<ISpeakerLinkGroupManager> _speakerLinkGroupManager;
	private readonly Lazy<IBonjourDiscoveryManager> _bonjourDiscoveryManager;

	/// <summary>
	/// Guards _products and _immutableProducts while RebuildProducts reconciles them and SignOut
	/// clears them.
	/// </summary>
	private readonly Lock _lockList = new();
	/// <summary>
	/// Guards the one-time initialization in InitializeProductsList, together with the unlocked
	/// fast-path check of _isInitialized.
	/// </summary>
	private readonly Lock _lockInitialized = new();
	/// <summary>
	/// Serializes the background disconnect of portable products with their reconnect when the app
	/// becomes active, so the pending list is not changed while it is iterated.
	/// </summary>
	private readonly Lock _portableAudioReconnectLock = new();

	private readonly List<IProduct> _products = [];
	/// <summary>
	/// Filled only when entering the background with DisconnectOnEnterBackground set, and drained
	/// and cleared when the app becomes active again.
	/// </summary>
	private readonly List<IProduct> _previouslyConnectedPortableAudioProducts = [];

	/// <summary>
	/// Home-page snapshot of the products that pass CanBeShownOnHomePage, so it can hold fewer
	/// products than _products. It is null after sign-out until the next rebuild.
	/// </summary>
	private IImmutableList<IProduct> _immutableProducts;
	/// <summary>
	/// Reset by SignOut, so the next read of Products rebuilds the list and restores a selection
	/// again.
	/// </summary>
	private bool _isInitialized;
	/// <summary>
	/// Loaded from session storage during initialization and used by CheckSelectedProduct to
	/// restore the last selection by serial.
	/// </summary>
	private string _selectedProductSerial;
	private IProduct _selectedProduct;

	public ProductManager(
		IAppManagers appManagers,
		IAppServices appServices,
		Lazy<ITinyMessengerHub> messengerHub,
		Lazy<ISessionStorage> sessionStorage,
		Lazy<IProductList> productList,
		Lazy<IDialogManager> dialogManager,
		Lazy<IConnectionScheduler> connectionScheduler,
		Lazy<ICaseManager> caseManager,
		Lazy<ISpeakerLinkGroupManager> speakerLinkGroupManager,
		Lazy<IStorageService> storageService,
		Lazy<IBonjourDiscoveryManager> bonjourDiscoveryManager)
	{
		_appManagers = appManagers;
		_appServices = appServices;
		_messengerHub = messengerHub;
		_sessionStorage = sessionStorage;
		_productList = productList;
		_dialogManager = dialogManager;
		_connectionScheduler = connectionScheduler;
		_caseManager = caseManager;
		_speakerLinkGroupManager = speakerLinkGroupManager;
		_bonjourDiscoveryManager = bonjourDiscoveryManager;

		// Any change in the product list reloads the local copy. A newly discovered product that
		// already exists locally can take over the selection.
		ProductList.OnAllProductsChanged += MergeProductsIntoLocalList;
		ProductList.DiscoveredProductAdded += DiscoveredProductAdded;

		MessengerHub.Subscribe<SignedOutMessage>(_ => SignOut());
		MessengerHub.Subscribe<AppStateMessage>(OnAppStateMessage);

		// Subscribe to BootCompletedMessage (replay to handle subscription after message already published)
		MessengerHub.SubscribeAndReplay<BootCompletedMessage>(m =>
		{
			InitializeProductsList();
		});

		MessengerHub.Subscribe<IntegratedSetupDetectedMessage>(HandleIntegratedSetupDetected);
		ApplicationStateHandler.ApplicationStateChanged += OnApplicationStateChanged;
	}

	public event EventHandler<EventArg<IProduct>> SelectedProductChanged;

	public event EventHandler<EventArg<IProduct>> SelectedControlProductChanged;

	public event EventHandler<EventArg<IProduct>> SelectedProductNameChanged;

	public event EventHandler<EventArg<IReadOnlyCollection<IProduct>>> ProductsChanged;

	public event EventHandler<IReadOnlyCollection<LocationItem>> OnLocationsChanged;

	/// <summary>
	/// Only DoSetSelectedProduct assigns this, and every assignment is logged together with the
	/// product's connection state.
	/// </summary>
	public IProduct SelectedProduct
	{
		get => _selectedProduct;
		private set
		{
			_selectedProduct = value;
			_logger.Info($"SelectedProduct changed; name={(_selectedProduct is null ? null : DeveloperProductHelper.GetDebuggingOwnerName(_selectedProduct, ""))} isConnected={_selectedProduct?.IsConnected}");
		}
	}

	/// <summary>
	/// Set together with SelectedProduct in DoSetSelectedProduct, but the public setter lets
	/// callers change it on its own without raising SelectedControlProductChanged.
	/// </summary>
	public IProduct SelectedControlProduct { get; set; }

	public IReadOnlyCollection<IProduct> AllProducts => Products;

	/// <summary>
	/// Drops setup-only software, secondary products of a pair, and products whose cloud
	/// configuration hides them. A product with no cloud configuration is kept.
	/// </summary>
	public IReadOnlyCollection<IProduct> AllNotSettingsOnlyProducts => Products
		.Where(x => x.ProductType.ProductSoftware != ProductSoftware.Setup)
		.Where(x => !x.ProductInfo.IsSecondary)
		.Where(x =>
		{
			var config = x.ProductInfo.DeviceCloudConfiguration;
			return !(config != null && config.HideInAppList);
		})
		.ToImmutableList();

	public IReadOnlyCollection<IProduct> AllPortableAudioProducts => Products
		.Where(x => x.IsPortableProduct)
		.ToImmutableList();

	public IReadOnlyCollection<IProduct> AllNotPortableAudioProducts => Products
		.Where(x => !x.IsPortableProduct)
		.ToImmutableList();

	public bool DisconnectOnEnterBackground { get; set; }

	public bool OpenSelectedProduct { get; set; }

	private IReadOnlyCollection<IProduct> Products
	{
		get
		{
			// Every read initializes first, so the first caller anywhere builds the list. After
			// initialization this is only a flag check.
			InitializeProductsList();

			// Returns an empty immutable list, rather than null, when nothing has been built yet
			// or after sign-out.
			return _immutableProducts = _immutableProducts ?? new List<IProduct>().ToImmutableList();
		}
	}

	private IProductList ProductList => _productList.Value;

	private ITinyMessengerHub MessengerHub => _messengerHub.Value;

	private ISessionStorage SessionStorage => _sessionStorage.Value;

	private ICaseManager CaseManager => _caseManager.Value;

	private IConnectionScheduler ConnectionScheduler => _connectionScheduler.Value;

	private ISpeakerLinkGroupManager SpeakerLinkGroupManager => _speakerLinkGroupManager.Value;

	public IList<IProduct> GetProductsByTag(string tag)
	{
		return Products.Where(x => x.ProductInfo.Tags.Contains(tag)).ToList();
	}

	/// <summary>
	/// Products with the override capability skip the CanBeSelected check. The serial is persisted
	/// only on success, so reselecting the current product returns false and stores nothing.
	/// </summary>
	public bool SetSelectedProduct(IProduct product)
	{
		_selectedProductSerial = product?.ProductInfo?.Serial;

		var result = DoSetSelectedProduct(product, product?.ProductType?.Capabilities.DranoLorCapabilities.ShowOverrideCanBeSelected ?? false);

		if (result.IsSuccess)
		{
			if (product?.ProductType?.Capabilities.BnrCapabilities.SupportsWakeOnLan == true)
			{
				if (product?.IsConnected != true)
				{
					// Wake-on-LAN is fire-and-forget and runs only for a product that is not yet
					// connected.
					BackgroundTask.RunNonBlocking(_appManagers.WakeOnLanManager.WakeUpProductAsync(product), true);
				}
			}

			// Clearing the selection with null leaves result.Value null, so a null serial is
			// persisted and no selection is restored at the next start.
			_selectedProductSerial = result.Value?.ProductInfo.Serial;
			SessionStorage.SetSelectedProductSerial(_selectedProductSerial);

			return true;
		}

		return false;
	}

	public void InitializeProductsList()
	{
		// Unlocked fast path. The second check inside the lock stops two racing callers from both
		// rebuilding.
		if (_isInitialized)
		{
			return;
		}

		using (_lockInitialized.EnterScope())
		{
			if (_isInitialized)
			{
				return;
			}

			_selectedProductSerial = SessionStorage.GetSelectedProductSerial();

			RebuildProducts();

			// Set before CheckSelectedProduct, which reads Products and re-enters this method; it
			// then returns at once instead of initializing again.
			_isInitialized = true;
		}

		// Runs outside the lock and only on the call that performed initialization.
		CheckSelectedProduct();
	}

	public async Task StandbyAllProductsAsync()
	{
		// Deferred query that both lists below enumerate, filtering on IsReachable each time.
		var reachableProducts = AllProducts?.OfType<IProduct>().Where(x => x.IsReachable) ?? [];

		// At most two all-standby-capable products send the all-standby request. With three such
		// products, only the first two in list order take part.
		var standbyManagers = reachableProducts
			.Where(p => p.IsAllStandbyCapable())
			.Select(p => p.Power)
			.OfType<IProductPowerManager>()
			.Take(2)
			.ToList();

		// Every standby-capable product gets its own standby request. A product that has both
		// capabilities receives both calls, and the two groups run concurrently.
		var standbyManagersSecondary = reachableProducts
			.Where(p => p.IsStandbyCapable())
			.Select(p => p.Power)
			.OfType<IProductPowerManager>()
			.ToList();

		var taskList = new[]
		{
			Task.WhenAll(standbyManagers.Select(p => p.EnterAllStandbyAsync())),
			Task.WhenAll(standbyManagersSecondary.Select(p => p.EnterStandbyAsync()))
		};

		await Task.WhenAll(taskList);
	}

	public async Task<bool> RemoveProductAsync(IProduct product, string reason)
	{
		if (product is null)
		{
			_logger.Debug(() => $"{nameof(RemoveProductAsync)}: {nameof(product)} is null (Reason: {reason})");
			return false;
		}

		try
		{
			// The stereo pair is broken before removal so that both speakers have their pair state
			// reset.
			var pair = GetPairProducts(product);
			if (pair.HasValue)
			{
				var (primary, secondary) = pair.Value;
				// A primary can come back with a null secondary when the secondary is not in the
				// list; no pair is broken then.
				if (primary != null && secondary != null)
				{
					await BreakPairAsync(primary, secondary);
				}
			}

			var removed = await ProductList.RemoveProductAsync(product, reason);

			if (removed)
			{
				if (product is IPortableProduct)
				{
					// If we are portable, we need to disconnect the clever case as well.
					product.ConnectionManager.Disconnect(CancellationToken.None);

					if (product.ProductType?.Capabilities.PortableAudioCapabilities.HasCleverCase == true && CaseManager.CaseProduct != null)
					{
						await CaseManager.CaseProduct.DisconnectAsync(CancellationToken.None);
					}

					// Special case for specific products with Spatial Audio Test completed.
					if (product.ProductType == Application.Factories.ProductTypeFactory.AllProducts.DH14)
					{
						var serialNo = product.ProductInfo?.Serial;
						if (serialNo != null)
						{
							// The stored result is keyed per serial, so only this product's entry
							// is deleted.
							_appServices.Storage.DeletePreference("SpatialAudioResultKey" + serialNo);
						}
					}

					if (product.ProductType == Application.Factories.ProductTypeFactory.AllProducts.DE16)
					{
						if (product is global::OneApp.Syrotec.Interfaces.ISyrotecProduct syrotecProduct)
						{
							if (syrotecProduct.SyrotecProductCaseManager.ProductCase is Syrotec.SyrotecCaseAppProduct caseProduct)
							{
								caseProduct.ConnectionManager.Disconnect(CancellationToken.None);
							}
						}
					}
				}

				// Clear card data if the product supports modular setup
				if (product.ProductType.Capabilities.SetupCapabilities.SupportsModularSetup)
				{
					// Runs for any removed product, portable or not.
					ProductControlCardHelper.RemoveAllCardData(product, _appServices.Storage);
				}

				// Publish the analytics message signalling that the product was removed
				MessengerHub.Publish(new ProductRemovalAnalyticsMessageBase(AnalyticTypes.AppProductRemoved, product?.ProductInfo));

				// Always select a product after product removal, use fallback scenarios to find an active product
				var newPreferredProduct =
					Products.Where(p => p.CanBeSelected || p.ProductType.Capabilities.DranoLorCapabilities.ShowOverrideCanBeSelected)
						.OrderByDescending(p => p.IsConnected)
						.FirstOrDefault();

				// Connected products sort first because true orders above false. With no
				// selectable product left, null is passed and the selection is cleared.
				SetSelectedProduct(newPreferredProduct);

				return true;
			}

			// The list refused the removal: a warning notification is shown and false is returned.
			// Exceptions end the same way below.
			_logger.Error($"Error during removal of product {product?.FriendlyName}");

			MessengerHub.Publish(new NotificationMessage(FeatureResources.ProductsDialogRemovalError, NotificationType.Warning));

			return false;
		}
		catch (Exception ex)
		{
			_logger.Error(ex, $"Error during removal of product {product?.FriendlyName}");

			MessengerHub.Publish(new NotificationMessage(FeatureResources.ProductsDialogRemovalError, NotificationType.Warning));
		}

		return false;
	}

	public void ReloadProductsList()
	{
		ReloadProducts();
	}

	public void SetLocations(IReadOnlyCollection<LocationItem> locations)
	{
		OnLocationsChanged?.Invoke(this, locations);
	}

	private async Task BreakPairAsync(IProduct primary, IProduct secondary)
	{
		// The group manager is asked to break the pair only when the primary is reachable. Stereo
		// pair state is reset on both products regardless, in parallel.
		if (primary?.IsReachable == true)
		{
			await SpeakerLinkGroupManager.BreakPairAsync(primary, secondary, false);
		}

		var tasks = new[]
		{
			SpeakerLinkGroupManager.ResetStereoPairStateForProductAsync(primary),
			SpeakerLinkGroupManager.ResetStereoPairStateForProductAsync(secondary)
		};

		await Task.WhenAll(tasks);
	}

	/// <summary>
	/// Looks products up in the product list itself, not in the home-page snapshot, since
	/// secondaries are usually filtered out of the app lists.
	/// </summary>
	private (IProduct primary, IProduct secondary)? GetPairProducts(IProduct product)
	{
		var productInfo = product.ProductInfo;
		if (productInfo is not null)
		{
			if (productInfo.IsSecondary)
			{
				var primarySerial = productInfo.DeviceCloudConfiguration?.Primary ?? string.Empty;

				var primary = ProductList.Products.OfType<IProduct>().FirstOrDefault(x => primarySerial.Equals(x.ProductInfo?.Serial));

				// A secondary whose primary is not found falls through to the primary check and
				// otherwise yields null.
				if (primary is not null)
				{
					return (primary, product);
				}
			}

			if (productInfo.IsPrimary)
			{
				// Only the first listed secondary is paired. The tuple is returned even when no
				// matching secondary is found.
				var secondarySerial = productInfo.DeviceCloudConfiguration?.Secondaries?.FirstOrDefault() ?? string.Empty;

				var secondary = ProductList.Products.OfType<IProduct>().FirstOrDefault(x => secondarySerial.Equals(x.ProductInfo?.Serial));

				return (product, secondary);
			}
		}

		return null;
	}

	private void SignOut()
	{
		using (_lockList.EnterScope())
		{
			_products.Clear();
			_immutableProducts = null;
		}

		// Reset outside the list lock. The next Products read rebuilds from the product list.
		_isInitialized = false;

		// Passing null skips the membership check in DoSetSelectedProduct, so clearing the
		// selection does not re-trigger initialization through Products.
		SetSelectedProduct(null);
	}

	private void MergeProductsIntoLocalList(object sender, EventArgs args)
	{
		ReloadProducts();

		// Runs after ReloadProducts, whose CheckSelectedProduct call saw a selection. Clearing it
		// here therefore does not pick a replacement in this call.
		if (SelectedProduct != null && !Products.Contains(SelectedProduct))
		{
			SetSelectedProduct(null);
		}
	}

	private void DiscoveredProductAdded(object sender, ProductEventArgs e)
	{
		// Matches by Equals against the home-page snapshot, so a discovered product not shown on
		// the home page is ignored.
		var existingProduct = Products.FirstOrDefault(x => x.Equals(e.Product));

		if (existingProduct != null && !existingProduct.Equals(SelectedProduct))
		{
			// Select new preferred product (if existing product is selectable)
			if (existingProduct.CanBeSelected || existingProduct.ProductType.Capabilities.DranoLorCapabilities.ShowOverrideCanBeSelected)
			{
				SetSelectedProduct(existingProduct);
			}
		}
	}

	private void ReloadProducts()
	{
		// The selection is re-checked and listeners are told only when the rebuild added or
		// removed products.
		if (RebuildProducts())
		{
			CheckSelectedProduct();

			ProductsChanged?.Invoke(this, new EventArg<IReadOnlyCollection<IProduct>>(_immutableProducts));
		}
	}

	// Returns true if something changed
	private bool RebuildProducts()
	{
		PerfTrace.Write("Rebuilding Products");

		var somethingChanged = false;

		try
		{
			var orderedProducts = ProductList.OrderedProducts;
			using (_lockList.EnterScope())
			{
				// The first callback handles products that have left the ordered list and the
				// second handles new ones; an existing product that equals an incoming one raises
				// neither. Either callback marks the rebuild as changed.
				_products.Weave(orderedProducts, (existingProduct, product) => existingProduct.Equals(product), existingProductToRemove =>
				{
					_logger.Trace(() => "Removing product:" + existingProductToRemove.FriendlyName);

					existingProductToRemove.ProductInfo.OnFriendlyNameUpdated -= OnProductNameChanged;

					if (existingProductToRemove is Dratedex.Models.DratedexProduct dratedexProductToRemove)
					{
						dratedexProductToRemove.IntegratedSetup.IntegratedSetupChanged -= OnProductIntegratedSetupChanged;
					}

					// Uses the same conditions as the add callback below, so every handler
					// attached there is detached here.
					if (!existingProductToRemove.IsPortableProduct && existingProductToRemove.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
					{
						existingProductToRemove.SpeakerLink.SpeakerLinkChanged -= SpeakerLink_SpeakerLinkChanged;
					}

					somethingChanged = true;
				}, newProduct =>
				{
					_logger.Trace(() => "Adding product:" + newProduct.FriendlyName);

					newProduct.ProductInfo.OnFriendlyNameUpdated += OnProductNameChanged;

					if (newProduct is Dratedex.Models.DratedexProduct dratedexProductToAdd)
					{
						dratedexProductToAdd.IntegratedSetup.IntegratedSetupChanged += OnProductIntegratedSetupChanged;
					}

					if (!newProduct.IsPortableProduct && newProduct.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
					{
						newProduct.SpeakerLink.SpeakerLinkChanged += SpeakerLink_SpeakerLinkChanged;
					}

					somethingChanged = true;

					return newProduct;
				});

				// When doing a delayed startup we don't want to start all connections at once. Use the ConnectionScheduler to stagger the start
				// of each product, wait for reachable event instead of await when connecting and use overload to connect to specific cancelationToken.
				BackgroundTask.RunNonBlocking(TryConnectToProductsAsync(), (exc) =>
				{
					_logger.Warn("Failed while doing delayed connect to products: " + exc.Message);
				});

				// Rebuilt while the list lock is still held, so readers never see a snapshot from
				// a half-reconciled list.
				_immutableProducts = _products.Where(p => p.CanBeShownOnHomePage).ToImmutableList();
			}

			_logger.Debug(() => "Products: " + _immutableProducts.Count);
		}
		catch (Exception ex)
		{
			// On failure the method still reports whatever changes were made before the exception.
			_logger.Error(ex, "Failed to load products from productmanager: " + ex.Message);
		}

		return somethingChanged;
	}

	private void OnApplicationStateChanged(object sender, EventArgs e)
	{
		MessengerHub.Publish(new ApplicationStateMessage { IsApplicationInBackground = ApplicationStateHandler.ApplicationState is ApplicationState.Background });

		if (ApplicationStateHandler.ApplicationState is ApplicationState.Background)
		{
			// The selected product keeps its connection in the background. Every other
			// non-portable product is disconnected.
			foreach (var product in AllNotPortableAudioProducts.Where(x => !x.Equals(SelectedProduct)))
			{
				product?.ConnectionManager.Disconnect(default, false);
			}

			if (DisconnectOnEnterBackground)
			{
				// Only portable products that are connected at this moment are recorded for
				// reconnection.
				lock (_portableAudioReconnectLock)
				{
					foreach (var product in AllPortableAudioProducts.Where(x => x.IsConnected))
					{
						product?.ConnectionManager.Disconnect(default, false);
						_previouslyConnectedPortableAudioProducts.Add(product);
					}
				}
			}
		}
		else // ApplicationState == Active
		{
			_logger.Info("Start connecting to all products, starting with the selected product");

			// Discovery is resumed before the recorded portable products reconnect and before the
			// staggered connection of all products.
			_bonjourDiscoveryManager.Value.Resume();

			// Always reconnect our previously connected portable audio products
			TryConnectToPreviouslyConnectedPortableAudioProducts();

			// When doing delayed startup we don't want to start all connections at once. Use the ConnectionScheduler to stagger the start
			// of each product, wait for reachable event instead of await when connecting and use overload to connect to specific cancelationToken
			BackgroundTask.RunNonBlocking(TryConnectToProductsAsync(), (exc) =>
			{
				_logger.Warn("Failed while doing delayed connect to products: " + exc.Message);
			});
		}
	}

	private void TryConnectToPreviouslyConnectedPortableAudioProducts()
	{
		// Prevent problems when re-connect and subscribing to events while Disconnecting in parallel
		lock (_portableAudioReconnectLock)
		{
			foreach (var product in _previouslyConnectedPortableAudioProducts)
			{
				product.ConnectionManager.Connect();
			}

			// Cleared under the same lock, so a product is reconnected once per return to the
			// foreground.
			_previouslyConnectedPortableAudioProducts.Clear();
		}
	}

	private async Task TryConnectToProductsAsync()
	{
		// Gets the whole reconciled list, including products hidden from the home page, with the
		// selected product passed separately to the scheduler.
		await ConnectionScheduler.ScheduleConnectionStartsAsync(SelectedProduct, _products);
	}

	private void OnProductNameChanged(object sender, EventArgs e)
	{
		if (sender is ProductInfo productInfo)
		{
			// Renames of products other than the selected one raise nothing here.
			if (productInfo.Equals(SelectedProduct?.ProductInfo))
			{
				SelectedProductNameChanged?.Invoke(this, new EventArg<IProduct>(SelectedProduct));
			}
		}
	}

	private void OnProductIntegratedSetupChanged(object sender, EventArgs e)
	{
		ReloadProducts();
	}

	private ResultBlockWithException<IProduct> DoSetSelectedProduct(IProduct product, bool ignoreCanBeSelected = false)
	{
		// Selecting the current product fails. When both are null, clearing an empty selection
		// fails too.
		if (Equals(product, SelectedProduct))
		{
			return new ResultBlockWithException<IProduct>(false);
		}

		if (!ignoreCanBeSelected)
		{
			if (product is not null && !product.CanBeSelected)
			{
				_logger.Info($"The product '{product}' is not able to be selected. Product information will be shown.");

				// Without the override, a product that cannot be selected opens its info page
				// instead and the call fails.
				_appServices.Navigation.NavigateToProductInfo(product?.ProductInfo?.JabberId, false);

				return new ResultBlockWithException<IProduct>(false);
			}
		}

		if (ignoreCanBeSelected)
		{
			// With the override, a product that cannot be selected is selected without the list
			// membership check below.
			if (product is not null && !product.CanBeSelected)
			{
				SelectedProduct = product;
				SelectedControlProduct = product;
				SelectedProductChanged?.Invoke(this, new EventArg<IProduct>(SelectedProduct));
				SelectedControlProductChanged?.Invoke(this, new EventArg<IProduct>(SelectedControlProduct));

				return new ResultBlockWithException<IProduct>(true, product);
			}
		}

		// Only a product that is in the home-page snapshot is selected and raises the change events.
		// Null always passes this check, which clears the selection.
		if (product != null && !Products.Contains(product))
		{
			// Example: a selectable product that is not shown on the home page is rejected here
			// and the selection stays as it was.
			_logger.Warn($"Attempted to select a product ({product}) but the product was not part of the product list");

			return new ResultBlockWithException<IProduct>(false);
		}

		SelectedProduct = product;
		SelectedControlProduct = product;

		_logger.Info($"New product selected. Name={SelectedProduct?.FriendlyName}, Id={SelectedProduct?.ProductInfo.Serial} Reachable={SelectedProduct?.IsReachable}");
		SelectedProductChanged?.Invoke(this, new EventArg<IProduct>(product));
		SelectedControlProductChanged?.Invoke(this, new EventArg<IProduct>(SelectedControlProduct));

		return new ResultBlockWithException<IProduct>(true, product);
	}

	private void CheckSelectedProduct()
	{
		// Acts only when nothing is selected. An existing selection is never replaced here.
		if (SelectedProduct is null)
		{
			if (!string.IsNullOrEmpty(_selectedProductSerial))
			{
				// The saved serial wins even over a reachable product, so an unreachable saved
				// product is chosen over reachable ones.
				var located = Products.FirstOrDefault(pg => pg.ProductInfo.Serial == _selectedProductSerial);

				if (located is not null)
				{
					_logger.Debug(() => $"Check selected product {located.FriendlyName}, Reachable={located.IsReachable}");

					SetSelectedProduct(located);

					// Now connect to product if it's not portable audio product (in that case we connect when entering foreground)
					if (located is not IPortableProduct)
					{
						// The connect and the early return happen even if SetSelectedProduct
						// declined the product.
						located.ConnectionManager.Connect();
					}

					return;
				}
			}

			// Reachable and selectable
			var preferredProduct = Products.FirstOrDefault(pg => pg.IsReachable && (pg.CanBeSelected || pg.ProductType.Capabilities.DranoLorCapabilities.ShowOverrideCanBeSelected));

			if (preferredProduct is null)
			{
				// Selectable
				preferredProduct = Products.FirstOrDefault(x => x.CanBeSelected || x.ProductType.Capabilities.DranoLorCapabilities.ShowOverrideCanBeSelected);
			}

			if (preferredProduct is not null)
			{
				SetSelectedProduct(preferredProduct);

				// IsReachable could be false if ble product - anyhow try to connect
				preferredProduct.ConnectionManager.Connect();
			}
		}
	}

	private void OnAppStateMessage(AppStateMessage message)
	{
		// Reading Products here initializes the list if the app-state request arrives first.
		message.Response.SelectedProduct = SelectedProduct?.FriendlyName;
		message.Response.AllProducts = [.. Products.Select(p => p.FriendlyName)];
	}

	private async void HandleIntegratedSetupDetected(IntegratedSetupDetectedMessage msg)
	{
		// Places the slave and master names into the localized message, in that order.
		var dialogDataModel = new AppDialogViewModel(
			string.Format(FeatureResources.ProductIntegratedSetupDetectionMessage, msg.SlaveName, msg.MasterName),
			false);

		await _dialogManager.Value.DisplayNofiticationAsDialogAsync(dialogDataModel);
	}

	private void SpeakerLink_SpeakerLinkChanged(object sender, EventArgs e)
	{
		// We want to re-evaluate the whole list of products if any device available for group joining has changed
		RebuildProducts();
		CheckSelectedProduct();

		ProductsChanged?.Invoke(this, new EventArg<IReadOnlyCollection<IProduct>>(_immutableProducts));
	}
}
