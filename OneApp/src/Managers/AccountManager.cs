/*
 * Holds the signed-in user's account state: the caches for the account, products, account options
 * and presets, plus flags for which music services are configured. The constructor wires the
 * reactions. A sign-out message runs LogOut. Internet, Deezer and DLNA server changes re-run
 * RunCheckStatusAsync. Account cache updates are re-raised as OnAccountChanged.
 * InitializeCachesFromCloud fills the caches in a fixed sequence, and the impersonation methods
 * empty every cache before calling it again. User, terms, marketing and email calls go to the
 * repository, and the last fetched UserInfo is kept in _user for the email checks until logout.
 */
using Sentry;
using OneApp;
using OneApp.Sources;
using OneApp.Syrotec;
using OneApp.Syrotec.Interfaces;
using OneApp.Play;
using OneApp.Play.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Ble;
using PhoneNumbers;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Caches;
using OneApp.Application.Interfaces.Loggers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Cloud;
using OneApp.Controls;
using OneApp.Core;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loggers;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Bluetooth;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Configurations;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Loggers;
using OneApp.Core.Models.Marketing;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ToneTouch;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Models.Message;
using OneApp.Sources.Deezer.Utilities;
using OneApp.Sources.Tidal.Access;
using OneApp.Strings;
using OneApp.Managers.Data.Cache;
using OneApp.Utilities.Threading;

namespace OneApp.Managers
{
	public class AccountManager : IAccountManager
	{
		#region Readonly Fields

		/// <summary>
		/// These caches are used directly, while most other dependencies are wrapped in Lazy and
		/// reached through the private properties below, so they are resolved on first use.
		/// </summary>
		private readonly ICache<Account> _accountCache;
		private readonly ICollectionCache<ProductInfo> _productCache;
		private readonly IPresetCache<ToneTouchData> _presetCache;
		private readonly ICache<AccountOptions> _accountOptionsCache;


		private readonly Lazy<ITinyMessengerHub> _messengerHub;
		private readonly Lazy<IRepository> _repository;
		private readonly Lazy<IDeezerIdentity> _deezerAccessToken;
		private readonly Lazy<IAuthenticationManager> _authenticationManager;
		private readonly Lazy<IDlnaServerManager> _dlnaServerManager;
		private readonly Lazy<ICollectionCache<ProductTypeInfo>> _productTypeCache;
		private readonly Lazy<ICaseManager> _caseManager;
		private readonly Lazy<IProductList> _productList;
		private readonly Lazy<IConnectOnLaunchManager> _connectOnLaunchManager;
		private readonly Lazy<ITidalIdentity> _tidalIdentity;

		private readonly IDeviceLocationManager _deviceLocationManager;

		#endregion

		#region Constructors

		public AccountManager(
			Lazy<ITinyMessengerHub> messengerHub,
			Lazy<IRepository> repository,
			Lazy<IDeezerIdentity> deezerIdentity,
			Lazy<IAuthenticationManager> authenticationManager,
			Lazy<IDlnaServerManager> dlnaServiceManager,
			ICache<Account> accountCache,
			ICollectionCache<ProductInfo> productCache,
			ICache<AccountOptions> accountOptionsCache,
			IPresetCache<ToneTouchData> presetCache,
			Lazy<ICollectionCache<ProductTypeInfo>> productTypeCache,
			Lazy<ICaseManager> caseManager,
			Lazy<IProductList> productList,
			Lazy<IConnectOnLaunchManager> connectOnLaunchManager,
			Lazy<ITidalIdentity> tidalIdentity,
			IDeviceLocationManager deviceLocationManager)
		{
			// Construction resolves the messenger hub and DLNA server manager lazies at once,
			// because the subscriptions below read their Value; the other lazy dependencies stay
			// unresolved until a method touches them.
			_messengerHub = messengerHub;
			_repository = repository;
			_deezerAccessToken = deezerIdentity;
			_authenticationManager = authenticationManager;
			_dlnaServerManager = dlnaServiceManager;
			_accountCache = accountCache;
			_productCache = productCache;
			_presetCache = presetCache;
			_productTypeCache = productTypeCache;
			_caseManager = caseManager;
			_productList = productList;
			_connectOnLaunchManager = connectOnLaunchManager;
			_tidalIdentity = tidalIdentity;
			_deviceLocationManager = deviceLocationManager;
			_accountOptionsCache = accountOptionsCache;

			// Subscribe to messages
			MessengerHub.Subscribe<SignedOutMessage>(_ => LogOut());

			// Since the internet is blocked at startup we need to re-check if internet-based
			// services are available
			SubscribeForServiceStatusMessage<InternetReestablishedMessage>();
			// Deezer sign-in and sign-out can change IsDeezerConfigured, so both re-run the status
			// check.
			SubscribeForServiceStatusMessage<DeezerSignedInMessage>();
			SubscribeForServiceStatusMessage<DeezerSignedOutMessage>();

			// A change in the known DLNA servers can change IsDlnaConfigured, so it also triggers
			// the status check.
			DlnaServerManager.DlnaServersUpdated += DlnaServerManager_DlnaServersUpdated;

			// Subscribe to AccountInfo updates
			_accountCache.OnItemUpdated += HandleOnAccountUpdated;
		}

		#endregion

		#region Events

		/// <summary>
		/// There is no backing delegate here: handlers are attached to and removed from the product
		/// cache's OnCollectionUpdated, so they are raised by that cache rather than by this class.
		/// </summary>
		public event EventHandler OnProductListUpdated
		{
			add => _productCache.OnCollectionUpdated += value;

			remove => _productCache.OnCollectionUpdated -= value;
		}

		/// <summary>
		/// Raised only from HandleOnAccountUpdated, carrying the account passed by the account
		/// cache's OnItemUpdated.
		/// </summary>
		public event EventHandler<EventArg<Account>> OnAccountChanged;

		#endregion

		#region Fields

		/// <summary>
		/// Static, so one logger is shared by every instance of this class.
		/// </summary>
		static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AccountManager));
		#endregion


		#region Class Properties

		/// <summary>
		/// Set only by CheckIfDeezerIsConfiguredAsync, so it holds its default false until a status
		/// check has completed while signed in.
		/// </summary>
		public bool IsDeezerConfigured { get; private set; }

		public bool IsTuneInConfigured { get; private set; }

		/// <summary>
		/// True when at least one known DLNA server exists, as of the last status check.
		/// </summary>
		public bool IsDlnaConfigured { get; private set; }

		public bool IsLocalMusicConfigured { get; private set; }

		#endregion

		#region Local Properties

		private ITinyMessengerHub MessengerHub { get { return _messengerHub.Value; } }

		private IDeezerIdentity DeezerAccessToken { get { return _deezerAccessToken.Value; } }
		private IAuthenticationManager AuthenticationManager { get { return _authenticationManager.Value; } }
		private IDlnaServerManager DlnaServerManager { get { return _dlnaServerManager.Value; } }

		private IRepository Repository { get { return _repository.Value; } }

		private ICollectionCache<ProductTypeInfo> ProductTypeCache => _productTypeCache.Value;

		private IProductList ProductList => _productList.Value;

		private ICaseManager CaseManager => _caseManager.Value;

		

		private IConnectOnLaunchManager ConnectOnLaunchManager => _connectOnLaunchManager.Value;

		#endregion


		#region Public Methods

		public Account GetAccount()
		{
			return _accountCache.Get();
		}

		public AccountOptions GetAccountOptions()
		{
			return _accountOptionsCache.Get();
		}

		public IEnumerable<ProductInfo> GetProducts()
		{
			return _productCache.Get();
		}

		/// <summary>
		/// Builds a new list on every call, so a caller can change it without affecting later
		/// calls, and the labels are read from the localized resources each time.
		/// </summary>
		public List<KeyValuePair<SalutationEnum, string>> GetSalutations()
		{
			return new List<KeyValuePair<SalutationEnum, string>>
			{
				new KeyValuePair<SalutationEnum, string>(SalutationEnum.Unknown, FeatureResources.AccountSettingsSalutationOptionUnknown),
				new KeyValuePair<SalutationEnum, string>(SalutationEnum.Mr, FeatureResources.AccountSettingsSalutationOptionMr),
				new KeyValuePair<SalutationEnum, string>(SalutationEnum.Mrs, FeatureResources.AccountSettingsSalutationOptionMrs),
				new KeyValuePair<SalutationEnum, string>(SalutationEnum.Ms, FeatureResources.AccountSettingsSalutationOptionMs),
				new KeyValuePair<SalutationEnum, string>(SalutationEnum.Dr, FeatureResources.AccountSettingsSalutationOptionDr),
			};
		}

		/// <summary>
		/// The Unknown entry reuses the salutation resource for its label, as the shown code reads.
		/// </summary>
		public List<KeyValuePair<GenderEnum, string>> GetGender()
		{
			return new List<KeyValuePair<GenderEnum, string>>
			{
				new KeyValuePair<GenderEnum, string>(GenderEnum.Unknown, FeatureResources.AccountSettingsSalutationOptionUnknown),
				new KeyValuePair<GenderEnum, string>(GenderEnum.Male, FeatureResources.GeneralGenderMale),
				new KeyValuePair<GenderEnum, string>(GenderEnum.Female, FeatureResources.GeneralGenderFemale),
				new KeyValuePair<GenderEnum, string>(GenderEnum.Other, FeatureResources.GeneralGenderOther),
			};
		}

		/// <summary>
		/// The whole list is handed to the cache, which updates it locally and sends a request to
		/// the cloud; shouldUpdateOrder is passed through unchanged.
		/// </summary>
		public Task UpdateProductsLocallyAsync(List<ProductInfo> list, bool shouldUpdateOrder = false)
		{
			return _productCache.UpdateLocallyAndMakeRequestToCloudAsync(list, shouldUpdateOrder);
		}

		/// <summary>
		/// Works on a copy of the cached list and finds the slot with List.IndexOf, which compares
		/// by Equals. For example, with cached [A, B, C] and a product equal to B, index is 1 and
		/// the list sent becomes [A, product, C].
		/// </summary>
		public async Task UpdateProductLocallyAsync(ProductInfo product)
		{
			var list = _productCache.Get().ToList();
			var index = list.IndexOf(product);

			// An unknown product gives -1 and the method returns without any cache update or cloud
			// request.
			if (index < 0)
			{
				return;
			}

			list[index] = product;


			await _productCache.UpdateLocallyAndMakeRequestToCloudAsync(list);
		}

		public void ClearAccount()
		{
			_accountCache.Clear();
		}

		/// <summary>
		/// The add goes through the product cache, which may refuse it because of brand protection.
		/// </summary>
		public async Task<ProductInfo> AddPairedDeviceAsync(ProductInfo product)
		{
			_logger.Debug(() => "Adding device to the cloud. Name: " + product?.ServiceName + " serial: " + product?.Serial);
			var productResult = await _productCache.AddAsync(product);
			// A refused add returns the cache's result at once, so no "added speaker" analytics
			// event is published.
			if (productResult?.PreventedByBrandProtection == true)
			{
				return productResult;
			}


			// The product count in the analytics message is read after AddAsync, so it reflects
			// the cache as it stands after the add.
			MessengerHub.Publish(new ProductAnalyticsMessageBase(product, AnalyticTypes.AddedSpeakerToMyHomeEvent, _productCache.Get().Count, null));

			return productResult;
		}


		public Task PushProductCacheAsync()
		{
			return _productCache.PushAsync();
		}

		/// <summary>
		/// Checks if a product is registered on
		/// the another account than the current
		/// </summary>
		/// <param name="product">The product to check</param>
		/// <returns>True if the product is registered on another account</returns>
		public Task<bool> ExistsOnAnotherAccountAsync(ProductInfo product)
		{
			// product is dereferenced here, so a null product throws instead of reaching the
			// repository.
			return Repository.ExistsOnAnotherAccountAsync(product.Serial);
		}

		/// <summary>
		/// Checks if a product serial is registered on
		/// the another account than the current
		/// </summary>
		/// <param name="serial">The serial </param>
		/// <returns>True if the product is registered on another account</returns>
		public Task<bool> ExistsOnAnotherAccountAsync(string serial)
		{
			return Repository.ExistsOnAnotherAccountAsync(serial);
		}

		/// <summary>
		/// A null options object is ignored and leaves the cache untouched.
		/// </summary>
		public async Task UpdateAccountOptionsCacheAsync(AccountOptions accountOptions)
		{
			if (accountOptions != null)
			{
				await _accountOptionsCache.SetAsync(accountOptions);
			}
		}

		public Task<bool> RemovePairedDeviceAsync(ProductInfo product, string reason = "")
		{
			return RemoveDeviceFromCloudAsync(product, reason);
		}
		/// <summary>
		/// Does nothing while signed out, leaving the caches as they are.
		/// </summary>
		public async Task InitializeCachesFromCloud()
		{
			if (!AuthenticationManager.IsSignedIn())
			{
				return;
			}

			_logger.Debug(() => "Updating type data from cloud");
			// Product type data is loaded before the account and product caches.
			await PrepareInitialDataAsync();

			// The account comes before the products: a Play product is built with the account's id.
			await _accountCache.InitializeAsync();
			await _productCache.InitializeAsync();
			// Device locations are initialized only after the account and products.
			await _deviceLocationManager.InitializeAsync();

			await _accountOptionsCache.InitializeAsync();

			// The crash handler scope is set from the account id, which is null when the account
			// cache holds no account.
			CrashHandler.UpdateScope(_accountCache.Get()?.Id);
		}

		/// <summary>
		/// Failures from ProductTypeCache.InitializeAsync reach the caller. Only a failure inside
		/// AddCloudInformation is logged and swallowed, and a null cache result is passed on as an
		/// empty list.
		/// </summary>
		public async Task PrepareInitialDataAsync()
		{
			await ProductTypeCache.InitializeAsync();
			try
			{
				ProductTypeFactory.AddCloudInformation(ProductTypeCache.Get()?.ToList() ?? new List<ProductTypeInfo>());
			}
			catch (Exception ex)
			{
				_logger.Error(ex, $"Exception: {ex.Message}");
			}
		}

		/// <summary>
		/// Saves the contact info.
		/// </summary>
		/// <param name="contactDto">Contact dto.</param>
		public async Task UpdateContactInfoAsync(ContactInfo contactDto)
		{
			// Without a cached account the new contact info is dropped and nothing is saved.
			var account = GetAccount();
			if (account != null)
			{
				account.ContactInfo = contactDto;
				await _accountCache.SetAsync(account);
			}
		}

		/// <summary>
		/// Resends the verification email
		/// </summary>
		/// <returns>True if successful</returns>
		public async Task<bool> ResendVerificationEmailAsync()
		{
			var success = await Repository.ResendVerificationEmailAsync();
			// Stores the repository's result in _hasRequestedVerification and returns that same
			// value.
			return _hasRequestedVerification = success;
		}

		/// <summary>
		/// Cancels the email verification.
		/// </summary>
		public async Task<bool> CancelEmailVerificationAsync()
		{
			return await Repository.CancelEmailVerificationAsync();
		}

		/// <summary>
		/// Refetches when forced or when the cached user is missing or not verified. Once a
		/// verified user is cached, later calls answer without a request.
		/// </summary>
		public async Task<bool> HasVerifiedEmailAsync(bool forceUpdate = false)
		{
			if (forceUpdate || _user?.IsVerified != true)
			{
				_user = await Repository.GetUserAsync();
			}

			// A user that is still null after fetching counts as verified: _user null, repository
			// returns null, result true.
			return _user?.IsVerified ?? true;
		}

		/// <summary>
		/// Fetches only when no user is cached, so an unconfirmed email changed elsewhere shows up
		/// only after _user is refreshed or cleared.
		/// </summary>
		public async Task<string> HasUnconfirmedEmailAsync()
		{
			if (_user == null)
			{
				_user = await Repository.GetUserAsync();
			}

			if (_user == null)
				return string.Empty;

			// Both a missing user and a null or empty unconfirmed email come back as string.Empty,
			// never null.
			return string.IsNullOrEmpty(_user.UnconfirmedEmail) ? string.Empty : _user.UnconfirmedEmail;
		}

		private bool _hasRequestedVerification;
		private UserInfo _user;


		/// <summary>
		/// Gets the user asynchronous.
		/// </summary>
		/// <returns>The user asynchronous.</returns>
		public async Task<UserInfo?> GetUserAsync()
		{
			// Always goes to the repository and does not store the result in _user, so it does not
			// affect the email checks.
			var user = await Repository.GetUserAsync();
			if (user != null)
			{
				return user;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Determines whether this instance has updated terms.
		/// </summary>
		/// <returns><c>true</c> if this instance has updated terms; otherwise, <c>false</c>.</returns>
		public async Task<bool> HasUpdatedTermsAsync()
		{
			var terms = await Repository.GetTermsAndPrivacyAsync();

			// True when either the latest terms or the latest privacy policy still needs
			// acceptance; a null response counts as nothing to accept.
			return (terms != null && (terms.UserShouldAcceptLatestTerms || terms.UserShouldAcceptLatestPrivacyPolicy));
		}

		/// <summary>
		/// Accepts the updated terms.
		/// </summary>
		/// <returns><c>true</c> if updated the terms were successfully accepted; otherwise, <c>false</c>.</returns>
		public async Task<bool> AcceptUpdatedTermsAsync()
		{
			var terms = await Repository.GetTermsAndPrivacyAsync();

			// The && short-circuits, so no update is sent when the fetch returns null; otherwise
			// the fetched terms object is sent back as it is.
			return (terms != null) && await Repository.UpdateTermsAndPrivacyAsync(terms);
		}

		public async Task<bool> HasAcceptedMarketingPermissionAsync()
		{
			var marketingPermissions = await Repository.GetMarketingPermissionsAsync();

			// The comparison with true handles a possibly null HasAnyInterests, so both false and
			// null give false.
			return (marketingPermissions != null && marketingPermissions.HasAnyInterests == true);
		}


		public async Task AcceptMarketingPermissionAsync()
		{
			// The fetched permissions serve only as a presence check; the update always sends the
			// same three interests set to true, whatever was fetched.
			var marketingPermissions = await Repository.GetMarketingPermissionsAsync();

			if (marketingPermissions != null)
			{
				var permissions = new Dictionary<string, bool>
				{
					{ "televisionInterest", true },
					{ "speakerInterest", true },
					{ "headphoneInterest", true }
				};

				await Repository.UpdateMarketingPermissionsAsync(permissions);
			}
		}


		/// <summary>
		/// Skipped while signed out, so the configured flags keep their last values.
		/// </summary>
		public async Task RunCheckStatusAsync()
		{
			if (!AuthenticationManager.IsSignedIn())
				return;

			// The Deezer check is awaited before the DLNA count is read, so the two flags update
			// one after the other.
			await Safe.CallAsync(
				async () =>
				{
					// Check availability of services
					var allTaskAsync = CheckIfDeezerIsConfiguredAsync();
					await Task.WhenAll(allTaskAsync);
					CheckIfDlnaIsConfigured();
				}, null);
		}

		/// <summary>
		/// A refresh of the account is requested only when the repository reports success; both
		/// flags from the repository are returned unchanged.
		/// </summary>
		public async Task<(bool, bool)> ChangeEmailAsync(string email)
		{
			var (isSuccessful, emailSent) = await Repository.ChangeAccountEmailAsync(email);
			if (isSuccessful)
			{
				MessengerHub.Publish(new RefreshAccountMessage());
			}

			return (isSuccessful, emailSent);
		}

		/// <summary>
		/// The impersonator is saved and every cache is emptied before the reload, so the reload
		/// does not start from data of the previous identity.
		/// </summary>
		public async Task SignInAsImpersonatorAsync(Core.Models.Accounts.Impersonator impersonator)
		{
			AuthenticationManager.SaveImpersonator(impersonator);
			_productCache.Clear();

			_accountCache.Clear();
			_accountOptionsCache.Clear();
			_presetCache.ClearAll();

			await InitializeCachesFromCloud();
		}

		/// <summary>
		/// The access code is revoked only on request and before the impersonator is deleted, since
		/// the pin code is read from the saved impersonator; the ?. chain passes null when none is
		/// saved.
		/// </summary>
		public async Task LogOutAsImpersonatorAsync(bool revokeCode)
		{
			if (revokeCode)
			{
				await RevokeImpersonatorAccessAsync(AuthenticationManager?.Impersonator?.PinCode);
			}

			AuthenticationManager.DeleteImpersonator();
			_productCache.Clear();

			_accountCache.Clear();
			_accountOptionsCache.Clear();
			_presetCache.ClearAll();

			await InitializeCachesFromCloud();
		}

		public async Task RevokeImpersonatorAccessAsync(string pinCode)
		{
			await Repository.RevokeAccountControlAccessCodesAsync(pinCode);
		}

		#endregion


		#region Private Methods

		/// <summary>
		/// Runs for every SignedOutMessage. The cache update times are reset to 0 first. Connected
		/// products are then disconnected while the product list is still available. Finally the
		/// user and every cache are cleared. Unlike the impersonation methods, this also empties
		/// the product type cache.
		/// </summary>
		private void LogOut()
		{
			_accountCache.SetUpdateTime(0);
			_productCache.SetUpdateTime(0);
			_accountOptionsCache.SetUpdateTime(0);

			DisconnectProducts();

			// Clear user.
			_user = null;

			_productCache.Clear();

			_accountCache.Clear();
			_productTypeCache.Value.Clear();
			_accountOptionsCache.Clear();
			_presetCache.ClearAll();
		}


		private Task CheckIfTidalIsConfiguredAsync()
		{
			return _tidalIdentity.Value.IsAuthenticatedAsync();
		}

		/// <summary>
		/// Assigned from the Deezer identity's authentication check, so a failing check leaves the
		/// previous value.
		/// </summary>
		private async Task CheckIfDeezerIsConfiguredAsync()
		{
			IsDeezerConfigured = await DeezerAccessToken.IsAuthenticatedAsync();
		}

		private void CheckIfDlnaIsConfigured()
		{
			IsDlnaConfigured = DlnaServerManager.KnownDlnaServers.Count > 0;
		}

		/// <summary>
		/// Event handlers must return void, so the status check is awaited inside an async void
		/// method.
		/// </summary>
		private async void DlnaServerManager_DlnaServersUpdated(object sender, EventArgs e)
		{
			await RunCheckStatusAsync();
		}

		/// <summary>
		/// The analytics event is published whatever RemoveAsync returns. Its count is read after
		/// removal, and is 0 when the cache returns null.
		/// </summary>
		private async Task<bool> RemoveDeviceFromCloudAsync(ProductInfo product, string reason = "")
		{
			_logger.Debug(() => "Removing device from the cloud. Name: " + product?.ServiceName + " serial: " + product.Serial);

			var result = await _productCache.RemoveAsync(product, reason);

			MessengerHub.Publish(new ProductAnalyticsMessageBase(product, AnalyticTypes.RemovedSpeakerEvent, _productCache.Get()?.Count ?? 0, null));

			return result;

		}

		/// <summary>
		/// Subscribes to messages containing information that can affect which services are
		/// available to the user
		/// </summary>
		/// <typeparam name="T">The message type to subscribe to</typeparam>
		private void SubscribeForServiceStatusMessage<T>() where T : class, ITinyMessage
		{
			// Every message of type T triggers a status check; the message content is not used.
			MessengerHub.Subscribe<T>(async sender => await RunCheckStatusAsync());
		}

		/// <summary>
		/// Re-raises the account cache's update as OnAccountChanged with this manager as the
		/// sender.
		/// </summary>
		private void HandleOnAccountUpdated(object sender, Account account)
		{
			OnAccountChanged?.Invoke(this, new EventArg<Account>(account));
		}

		private void ClearCacheOnDuplicateProducts()
		{
			try
			{
				Unfinished.Maintenance.TODO("Maybe we should remove this, since it break the app");

				var localProducts = _productCache.Get();
				var groupBySerialProducts = localProducts.GroupBy(p => p.JabberId);
				if (localProducts.Count > groupBySerialProducts.Count())
				{
					_logger.Debug(() => "Clearing duplicates from local product list");
					_productCache.Clear();
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		/// <summary>
		/// Runs during LogOut and makes three passes over the product list, then pauses background
		/// connect-on-launch.
		/// </summary>
		private void DisconnectProducts()
		{
			// Each product that reports IsConnected is disconnected without a cancellation token.
			this.ProductList.Products.Where(x => x?.IsConnected ?? false).ToList().ForEach(y => y?.ConnectionManager.Disconnect(CancellationToken.None));
			// For each product whose type has a clever case, the case manager's single case
			// product is cast to IBleProduct and asked to disconnect; the returned task is not
			// awaited.
			this.ProductList.Products.Where(p => p?.ProductType?.Capabilities.PortableAudioCapabilities.HasCleverCase == true).ToList().ForEach(r => ((IBleProduct)CaseManager.CaseProduct)?.DisconnectAsync(CancellationToken.None));
			// Syrotec products whose type can update a case disconnect their case's connection
			// manager.
			this.ProductList.Products.Where(p => p?.ProductType?.Capabilities.TypeCapabilities.SupportsSyrotec == true && p.ProductType.Capabilities.PortableAudioCapabilities.CanUpdateCase).ToList().ForEach((r) => (r as ISyrotecProduct)?.SyrotecProductCaseManager.ProductCase.ConnectionManager.Disconnect(CancellationToken.None));
			// Set after the disconnects so the connect-on-launch manager's background connecting
			// is paused once products are disconnected.
			this.ConnectOnLaunchManager.PauseConnectInTheBackground = true;

		}
	}
}
