/*
 * Drives a product settings list page for the product named in the navigation parameters. View
 * initialization resolves the product and creates a ProductSettingsContentSupplier. Loading fills
 * GroupedList from that supplier and subscribes to reachability, connection, power and Bluetooth
 * changes, and unloading detaches those handlers. Each of these changes funnels into
 * SetReachabilityOrConnectivity, which recomputes the reachable and connected flags, enables or
 * disables list cells and refreshes the primary button. That button either reconnects a
 * disconnected portable product or starts re-setup of an owned, unreachable product on Wi-Fi,
 * while a separate sheet collects a removal reason before the product is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using CommunityToolkit.Mvvm.Input;

using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Application.Utils;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Navigation.NavigationButtons;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Provisioning;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Dialog;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Loading;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Core.Options;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Layouts.Archetypes.Events;
using OneApp.Logging;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Connection;
using OneApp.SharedPortableAudio.Models.Power;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Result;
using OneApp.Utilities.Threading;

using Plugin.BLE;
using Plugin.BLE.Abstractions.EventArgs;

using SyrotecProduct = OneApp.Syrotec.Interfaces.ISyrotecProduct;
using BackgroundUpdatePreferenceChecker = OneApp.Syrotec.Managers.SoftwareUpdate.BackgroundUpdatePreferenceChecker;
using PortableProduct = OneApp.SharedPortableAudio.Interfaces.IPortableProduct;

namespace OneApp.PageModels.Features.Products.Settings
{
	public class ProductSettingsViewModel : ListArchetypeViewModel
	{
		/// <summary>
		/// Navigation parameter keys read with the dictionary indexer in OnViewInitializedAsync. A
		/// missing JabberIdKey throws before _product is assigned. A missing or non-boolean
		/// ComingFromPushKey throws after _product is set but before _contentSupplier is created.
		/// Either exception is caught there and logged.
		/// </summary>
		public const string JabberIdKey = nameof(JabberIdKey);
		public const string ComingFromPushKey = nameof(ComingFromPushKey);

		private static readonly ILogger _logger = LoggerFactory.CreateLogger($"{nameof(ProductSettingsViewModel)}");

		/// <summary>
		/// Used both as the visible label and as the reason value of the extra removal option,
		/// which AddInternalUseRemoveOption adds only in internal or debug builds.
		/// </summary>
		private const string InternalUseRemoveOption = "Internal Use";

		private readonly IAppServices _appServices;
		private readonly IAppManagers _appManagers;
		private readonly Lazy<IProductSetupInitializer> _setupConductorInitializer;
		private readonly Lazy<ITinyMessengerHub> _tinyMessenger;
		private readonly Lazy<IRegionalCapabilityService> _regionalCapabilityService;
		private readonly Lazy<INetworkPlatformAdapter> _networkPlatformAdapter;
		private readonly Lazy<IFeatureFlagManager> _featureFlagManager;
		private readonly Lazy<ILanguageProvider> _languageProvider;
		private readonly Lazy<IProductGestureManager> _gestureManager;
		private readonly Lazy<IApplicationEvents> _applicationEvents;

		private readonly IDialogManager _dialogManager;

		/// <summary>
		/// Built from appServices.Storage in the constructor; RemoveProductAsync uses it to reset
		/// the background-update preference after a successful removal.
		/// </summary>
		private readonly BackgroundUpdatePreferenceChecker _preferenceChecker;

		private ListSheetModel sheetModel;

		/// <summary>
		/// Cancelled in OnDerivedUnloadAsync; it is created once with the instance and never
		/// replaced.
		/// </summary>
		private readonly CancellationTokenSource _connectionCancellationTokenSource = new();

		private ProductSettingsContentSupplier _contentSupplier;

		private IProduct _product;
		private BaseButtonContainerViewModel _buttonsVM;

		/// <summary>
		/// Keys are localized resource texts and values are fixed English strings, and each pair is
		/// handed to one radio cell. If two resource texts were equal, the collection initializer
		/// would throw ArgumentException while the view model is constructed.
		/// </summary>
		private readonly Dictionary<string, string> removeOptions = new()
		{
			{ FeatureResources.RemovsolleDexSellingOrGivingReasonText, "Selling or giving away the product" },
			{ FeatureResources.RemovsolleDexTechnicalIssuesReasonText, "Experiencing technical issues" },
			{ FeatureResources.RemovsolleDexHelpedWithInstallationReasonText, "Helped with installation" },
			{ FeatureResources.RemovsolleDexPreferNotToSayReasonText, "Prefer not to say" }
		};
		/// <summary>
		/// Stays empty until ProductRemovalReasonChanged stores the selected reason; that same
		/// handler is the only code that enables the Remove button, so removal from the sheet
		/// always follows a selection.
		/// </summary>
		private string _productRemoveReason = string.Empty;
		private bool _isPortableProductConnected;
		/// <summary>
		/// Set only by SetReachabilityOrConnectivity, and only for portable products; it feeds
		/// IsUnreachablePortableAudioProduct.
		/// </summary>
		public bool IsPortableProductConnected
		{
			get => _isPortableProductConnected;
			private set => Set(ref _isPortableProductConnected, value);
		}

		private bool _isProductReachable;
		public bool IsProductReachable
		{
			get => _isProductReachable;
			private set => Set(ref _isProductReachable, value);
		}

		/// <summary>
		/// Taken from ProductInfo.Relation during view initialization and left false when
		/// ProductInfo is null.
		/// </summary>
		private bool _hasOwnerRelationToDevice;
		public bool HasOwnerRelationToDevice
		{
			get => _hasOwnerRelationToDevice;
			private set => Set(ref _hasOwnerRelationToDevice, value);
		}

		/// <summary>
		/// Turned on near the end of OnDerivedLoadAsync, after the list is built and the
		/// subscriptions are set, but before the first reachability pass.
		/// </summary>
		private bool _productFinishedLoading;
		public bool ProductFinishedLoading
		{
			get => _productFinishedLoading;
			private set => Set(ref _productFinishedLoading, value);
		}

		/// <summary>
		/// Filled only on load and only for connected products with the stereo-pair setup
		/// capability. It is passed to GetStandardCategoryAsync, and while it is true
		/// SetReachabilityOrConnectivity keeps every General cell disabled.
		/// </summary>
		private bool _isSecondaryProduct;
		private bool _comingFromPush;
		private bool _buttonsVisible;
		private ISheetManager _sheetManager;

		public ProductSettingsViewModel(IAppServices appServices,
			IAppManagers appManagers,
			IDialogManager dialogManager,
			Lazy<IProductSetupInitializer> setupConductorInitializer,
			Lazy<ITinyMessengerHub> tinyMessenger,
			Lazy<IRegionalCapabilityService> regionalCapabilityService,
			Lazy<INetworkPlatformAdapter> networkPlatformAdapter,
			Lazy<IFeatureFlagManager> featureFlagManager,
			Lazy<ILanguageProvider> languageProvider,
			Lazy<IProductGestureManager> gestureManager,
			Lazy<IApplicationEvents> applicationEvents,
			ISheetManager sheetManager)
		{
			_dialogManager = dialogManager;
			_sheetManager = sheetManager;

			// Unlike the dialog and sheet managers above, the remaining dependencies are
			// null-checked, so a missing one fails construction here.
			_appServices = appServices.ThrowIfParameterIsNull(nameof(appServices));
			_appManagers = appManagers.ThrowIfParameterIsNull(nameof(appManagers));
			_setupConductorInitializer = setupConductorInitializer.ThrowIfParameterIsNull(nameof(setupConductorInitializer));
			_tinyMessenger = tinyMessenger.ThrowIfParameterIsNull(nameof(tinyMessenger));
			_regionalCapabilityService = regionalCapabilityService.ThrowIfParameterIsNull(nameof(regionalCapabilityService));
			_networkPlatformAdapter = networkPlatformAdapter.ThrowIfParameterIsNull(nameof(networkPlatformAdapter));
			_featureFlagManager = featureFlagManager.ThrowIfObjectIsNull(nameof(featureFlagManager));
			_languageProvider = languageProvider.ThrowIfParameterIsNull(nameof(languageProvider));
			_gestureManager = gestureManager.ThrowIfParameterIsNull(nameof(gestureManager));
			_applicationEvents = applicationEvents.ThrowIfObjectIsNull(nameof(applicationEvents));

			// Uses the appServices parameter directly; a null value has already thrown at the
			// check above.
			_preferenceChecker = new BackgroundUpdatePreferenceChecker(appServices.Storage);

			ListArchetypeType = ListArchetypeTypesEnum.Settings;
			PageTitle = FeatureResources.PageTitleSettings;

			ItemSelectedCommand = new RelayCommand<ArchetypeGroupedItemViewModel>(ItemSelected);
			PrimaryActionCommand = new RelayCommand(PrimaryAction);
			RemoveProductCommand = new RelayCommand(ConstructRemoveProductSheet);
		}

		private IProductSetupInitializer ProductSetupInitializer => _setupConductorInitializer.Value;

		private ITinyMessengerHub TinyMessenger => _tinyMessenger.Value;

		private INetworkPlatformAdapter Network => _networkPlatformAdapter.Value;

		private IFeatureFlagManager FeatureFlagManager => _featureFlagManager.Value;

		public override bool UseBigTitle => true;

		public RelayCommand<ArchetypeGroupedItemViewModel> ItemSelectedCommand { get; }

		public RelayCommand PrimaryActionCommand { get; }

		public RelayCommand RemoveProductCommand { get; }

		/// <summary>
		/// Checks the portable case first. A disconnected portable product gets the connect text
		/// whatever its owner relation; a non-portable product gets the re-setup text only when the
		/// re-setup conditions hold; otherwise the result is an empty string.
		/// </summary>
		public string PrimaryButtonContent
		{
			get
			{
				if (IsUnreachablePortableAudioProduct)
				{
					return FeatureResources.GeneralConnect;
				}
				if (IsUnreachableConnectedAudioProductWithOwnerRelation)
				{
					return FeatureResources.ProductInfoViewReSetupButton;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Also gated on ButtonsVisible, which SetButtonsAsync turns on only after the list exists,
		/// so the button cannot show before the settings are built.
		/// </summary>
		public bool NeedPrimaryButton => ButtonsVisible && (IsUnreachablePortableAudioProduct || IsUnreachableConnectedAudioProductWithOwnerRelation);

		public bool ButtonsVisible
		{
			get => _buttonsVisible;
			private set => Set(ref _buttonsVisible, value);
		}

		public string RemoveProductButtonContent => FeatureResources.RemovsolleDex;

		public bool IsPortableAudioProduct => _product?.IsPortableProduct == true;

		public bool IsUnreachablePortableAudioProduct => IsPortableAudioProduct && !IsPortableProductConnected;

		/// <summary>
		/// All four conditions must hold: not portable, not reachable, owner relation and Wi-Fi.
		/// Evaluating it resolves the lazy network adapter on first use.
		/// </summary>
		public bool IsUnreachableConnectedAudioProductWithOwnerRelation => IsPortableAudioProduct is false && IsProductReachable is false
			&& HasOwnerRelationToDevice && Network.IsOnWifi;

		/// <summary>
		/// Any failure while resolving the product is logged rather than rethrown, so base
		/// initialization still runs and _product may remain null for the later load.
		/// </summary>
		protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
		{
			try
			{
				_product = _appManagers.ProductList.ResolveByJabberId(parameters[JabberIdKey]);
				_comingFromPush = bool.Parse(parameters[ComingFromPushKey]);

				if (_product == null)
				{
					_logger.Error("An error occurred while retrieving the product information");
				}
				else
				{
					_contentSupplier = new ProductSettingsContentSupplier(_product, PageLoader, _appServices, _appManagers, _setupConductorInitializer, _regionalCapabilityService, _featureFlagManager, _languageProvider, _gestureManager, _applicationEvents, _sheetManager);

					if (_product.ProductInfo != null)
					{
						HasOwnerRelationToDevice = _product.ProductInfo.Relation == DeviceRelation.Owner;
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "An error occurred while retrieving the product information");
			}

			await base.OnViewInitializedAsync(parameters);
		}

		/// <summary>
		/// The order matters. The secondary-product check must finish before the list is built
		/// because its result shapes the General section. The list must exist before
		/// SetReachabilityOrConnectivity runs, since that method enables cells in GroupedList. The
		/// connection subscription goes into SubscriptionDisposables, which DisposeSubscriptions
		/// releases on unload.
		/// </summary>
		protected override async Task OnDerivedLoadAsync()
		{
			if (_product == null)
			{
				_logger.Error("Could not perform LoadAsync since product is null");
				return;
			}

			// Only ProductType is null-checked here; Capabilities and SetupCapabilities are
			// dereferenced directly.
			if (_product.ProductType?.Capabilities.SetupCapabilities.SupportsMozartStereoPair == true && _product.IsConnected)
			{
				_isSecondaryProduct = await _product.SpeakerLink.IsSecondaryAsync();
			}

			// Subscribed only when a supplier exists; unload removes this handler only when both
			// the supplier and GroupedList are non-null.
			if (_product is PortableProduct portableProduct && _contentSupplier != null)
			{
				portableProduct.VaDataChanged += _contentSupplier.OnVADataChanged;
				if (_comingFromPush)
				{
					await ConnectToPortableAudioProductAsync(_product);
				}
			}

			await GenerateSettingsItemListAsync();

			_contentSupplier?.StartRegionalSettingTask();

			LoadProductIfConnected();
			SubscriptionDisposables.Add(_product.ConnectionManager.ListenForConnectionChanges().GuardedSubscribe(OnPortableConnectivityStateChanged));

			ProductFinishedLoading = true;
			SetReachabilityOrConnectivity();

			_product.IsReachableChanged += OnReachabilityChanged;
			// CrossBluetoothLE.Current is a static instance, so this subscription holds the view
			// model until the matching removal in OnDerivedUnloadAsync runs.
			CrossBluetoothLE.Current.StateChanged += OnBluetoothStateChanged;
			RaisePropertyChanged(nameof(NeedPrimaryButton));
		}

		/// <summary>
		/// Every detach step shares one try block. An exception skips the steps after it but is
		/// logged, and base unloading still runs.
		/// </summary>
		protected override async Task OnDerivedUnloadAsync()
		{
			try
			{
				if (_product != null)
				{
					_product.IsReachableChanged -= OnReachabilityChanged;
				}

				if (GroupedList is not null && _contentSupplier is not null)
				{
					if (_product is PortableProduct portableProduct)
					{
						portableProduct.VaDataChanged -= _contentSupplier.OnVADataChanged;
					}

					// Detaches the supplier's value-changed handler from every switch cell in the
					// General group.
					foreach (var action in GroupedList
						 .Where(x => x.TypeName == SupportCategory.General.ToString()).SelectMany(x => x))
					{
						if (action is SwitchActionCellViewModel switchActionCell)
						{
							switchActionCell.ValueChanged -= _contentSupplier.SwitchCell_ValueChanged;
						}
					}
				}
				_connectionCancellationTokenSource.Cancel();
				DisposeSubscriptions();
				// Removes the power-status handler that LoadProductIfConnected attaches.
				UnloadPortableProduct();
				CrossBluetoothLE.Current.StateChanged -= OnBluetoothStateChanged;
			}
			catch (Exception e)
			{
				_logger.Error(e, $"An error has occured on unloading {nameof(ProductSettingsViewModel)}");
			}

			await base.OnDerivedUnloadAsync();
		}

		/// <summary>
		/// Acts only for a non-null, disconnected product. It waits up to five seconds for the
		/// connection stream to report true. Otherwise it shows an error view whose Retry button
		/// calls this method again inside a new loading scope, and whose Close button returns to
		/// the main tab with no history.
		/// </summary>
		protected async Task ConnectToPortableAudioProductAsync(IProduct product)
		{
			// A null product makes the left side null, which is not equal to false, so nothing
			// happens.
			if (product?.IsConnected == false)
			{
				var connectionString = string.Format(FeatureResources.ProductControlViewConnectingToProduct, product.FriendlyName);
				UpdateLoadingPageWithText(connectionString, "");

				var isConnected = await product.ConnectionManager.Connect().WaitWithTimeoutAsync(isConnected => isConnected,
					PortableAudioConnectionTimeouts.ConnectionTimeOut5Seconds);

				if (isConnected is false)
				{
					var errorRetryButtonState = ErrorMessageButtonState.Create()
						.SetupPrimaryButton(FeatureResources.GeneralRetry, async () =>
						{
							using (PageLoader.CreateLoadingScope())
							{
								_logger.Info($"Retrying BLE connection for {product.LogName}");
								await ConnectToPortableAudioProductAsync(product);
							}
						})
						.SetupSecondaryButton(FeatureResources.GeneralClose, () =>
						{
							_appServices.Navigation.NavigateToMainTabNoHistory();
						});

					var errorData = new ErrorMessageBlock(FeatureResources.GeneralWeCannotReachYourProduct,
						FeatureResources.PortablsolleDexNotConnectedInstructions, errorRetryButtonState);

					_dialogManager.DisplayErrorView(new ErrorMessageModel().FromMessageBlock(errorData));
				}
			}
		}

		/// <summary>
		/// Supplier cleanup happens at page finalization, separately from the per-load detaching in
		/// OnDerivedUnloadAsync.
		/// </summary>
		protected override Task OnPageFinalizedAsync()
		{
			_contentSupplier?.CleanUp();
			return base.OnPageFinalizedAsync();
		}

		/// <summary>
		/// Started from PrimaryAction as async void, so its exceptions are not observed by the
		/// caller. It allows a 25-second connection window. A failed attempt shows the connection
		/// error view and returns without refreshing reachability; a non-portable or already
		/// connected product only gets the refresh.
		/// </summary>
		private async void TryReconnect()
		{
			using (PageLoader.CreateLoadingScope())
			{
				UpdateLoadingPageWithText(FeatureResources.GeneralConnectingToProduct, "");
				// The property pattern matches when IsConnected is false.
				if (_product is PortableProduct portableProduct && portableProduct is not { IsConnected: true })
				{
					var result = await _product.ConnectionManager.Connect(token: default, isSelected: false)
						.WaitWithTimeoutAsync(x => x, PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
					if (!result)
					{
						_dialogManager.TryDisplayConnectionErrorView(new PortableConnectionResult(result));
						return;
					}

					LoadProductIfConnected();
				}

				SetReachabilityOrConnectivity();
			}
		}

		/// <summary>
		/// Each call builds a fresh radio group, cell list and button container. Because _buttonsVM
		/// is replaced, a reason selection enables the Remove button of the most recently built
		/// sheet.
		/// </summary>
		private async void ConstructRemoveProductSheet()
		{
			var radioModel = CreateRadioModel();
			radioModel.RadioSelectionHasChanged += ProductRemovalReasonChanged;

			var cellItemsList = CreateCells(radioModel);

			// Handle Buttons
			_buttonsVM = CreateButtonViewModel();

			var navigationOptions = CreateNavigationOptions();

			var formattedText = CreateFormattedText();

			// The product name may be null here, so SafeFormat fills the explanation body.
			sheetModel = new(FeatureResources.RemovsolleDex, FeatureResources.RemovsolleDexExplenationBody.SafeFormat(_product?.FriendlyName), cellItemsList, _buttonsVM, "",
				formattedText);

			await _sheetManager.DisplayListSheetAsync(sheetModel, true);
		}

		private RadioGroupViewModel CreateRadioModel()
		{
			var radioModel = new RadioGroupViewModel();

			foreach (var option in removeOptions)
			{
				if (ShouldSkipRemoveOption(option))
				{
					continue;
				}

				radioModel.Add(new RadioActionCellViewModel(option.Value, option.Key, false));
			}

			AddInternalUseRemoveOption(radioModel);
			return radioModel;
		}

		/// <summary>
		/// The installation-help reason is hidden for portable products only.
		/// </summary>
		private bool ShouldSkipRemoveOption(KeyValuePair<string, string> option)
		{
			return option.Key == FeatureResources.RemovsolleDexHelpedWithInstallationReasonText && _product?.IsPortableProduct == true;
		}

		private void AddInternalUseRemoveOption(RadioGroupViewModel radioModel)
		{
			if (StaticBuildTypeManager.IsInternalOrDebug)
			{
				radioModel.Add(new RadioActionCellViewModel(InternalUseRemoveOption, InternalUseRemoveOption, false));
			}
		}

		/// <summary>
		/// Radio reason cells come first, followed by one "Other" row that opens the free-text
		/// reason page.
		/// </summary>
		private List<ActionCellBaseViewModel> CreateCells(RadioGroupViewModel radioModel)
		{
			var actionCellViewModels = new List<ActionCellBaseViewModel>();
			actionCellViewModels.AddRange(radioModel);

			actionCellViewModels.Add(new CommandActionCellViewModel(FeatureResources.RemovsolleDexOtherReasonText, new RelayCommand(ShowRemoveProductOtherInfoPage),
				ImageType.RightChevron));
			return actionCellViewModels;
		}

		private BaseButtonContainerViewModel CreateButtonViewModel()
		{
			var buttonVM = new BaseButtonContainerViewModel();
			// Starts disabled; ProductRemovalReasonChanged enables it once any reason is picked.
			buttonVM.UseDestructiveButton(FeatureResources.GeneralRemove, new AsyncRelayCommand(RemoveProductAsync), isEnabled: false);

			return buttonVM;
		}

		/// <summary>
		/// Gives the sheet's navigation "Other" option the same action as the "Other" cell.
		/// </summary>
		private Dictionary<string, ICommand> CreateNavigationOptions()
		{
			return new Dictionary<string, ICommand>
			{
				{ FeatureResources.GeneralOther, new RelayCommand(ShowRemoveProductOtherInfoPage) }
			};
		}

		private FormattedText CreateFormattedText()
		{
			// The troubleshoot link tag inside the meta text is bound to GoToTroubleshoot.
			var formattedText = new FormattedText(FeatureResources.RemovsolleDexExplanationMeta.ReplaceBreakKeywordsWithNewLines());
			formattedText.SetLink(Core.Extensions.StringExtensions.GoToTroubleshootLinkTag, new RelayCommand(GoToTroubleshoot));
			return formattedText;
		}

		/// <summary>
		/// Closes the sheet before navigating, and does nothing when no sheet has been built or the
		/// product has no info.
		/// </summary>
		private void GoToTroubleshoot()
		{
			if (_product?.ProductInfo != null && sheetModel is not null)
			{
				sheetModel.CloseSheet();
				_appServices.Navigation.NavigateToTroubleshoot(_product.ProductInfo.JabberId);
			}
		}

		/// <summary>
		/// When RemoveProductAsync returns false, nothing further happens and the sheet stays open.
		/// </summary>
		private async Task RemoveProductAsync()
		{
			await Task.Delay(200);
			if (await _appManagers.ProductManager.RemoveProductAsync(_product, _productRemoveReason))
			{
				// Background-update preference is reset only for Syrotec products that support it,
				// and only after removal succeeded.
				var supportsBackgroundUpdates = _product?.ProductInfo.SupportsBackgroundUpdates();
				if (_product is SyrotecProduct syrotecProduct && supportsBackgroundUpdates is true)
				{
					_preferenceChecker.ResetBackgroundUpdatePreference(syrotecProduct.ProductInfo);
				}

				// Checked after removal succeeded; with no products left the user is sent to new
				// product setup, otherwise to the main tab with no history.
				if (!_appManagers.ProductList.Products.Any())
				{
					_appServices.Navigation.NavigateToNewProductSetupSelector();
				}
				else
				{
					_appServices.Navigation.NavigateToMainTabNoHistory();
				}
			}
		}

		/// <summary>
		/// The string the radio group reports is stored as the removal reason. Any selection,
		/// including the internal option, enables the Remove button.
		/// </summary>
		private void ProductRemovalReasonChanged(object sender, string e)
		{
			_productRemoveReason = e;
			if (_buttonsVM != null)
			{
				_buttonsVM.Destructive.IsEnabled = true;
			}
		}

		/// <summary>
		/// Does nothing when no sheet exists; a null product passes a null JabberId to the reason
		/// view.
		/// </summary>
		private void ShowRemoveProductOtherInfoPage()
		{
			if (sheetModel is not null)
			{
				sheetModel.CloseSheet();
				_appServices.Navigation.NavigateToRemoveProductReasonView(_product?.ProductInfo.JabberId);
			}
		}

		/// <summary>
		/// Runs only for a connected portable product with device info. A non-empty device-reported
		/// name that differs from ProductInfo.FriendlyName replaces it and registers the info for
		/// synchronization.
		/// </summary>
		private void LoadProductIfConnected()
		{
			if (_product is PortableProduct portableProduct && portableProduct.IsConnected && portableProduct.DeviceInfo != null)
			{
				// Update the protocol-based friendly name
				var friendlyName = portableProduct.DeviceInfo.DeviceName;

				// Update the product name to sync to cloud if needed
				if (!string.IsNullOrEmpty(friendlyName) && !portableProduct.ProductInfo.FriendlyName.Equals(friendlyName))
				{
					portableProduct.ProductInfo.FriendlyName = friendlyName;
					portableProduct.ProductInfo.RegisterForSynchronization();
				}

				// SetReachabilityOrConnectivity removes this handler when the product disconnects,
				// and TryReconnect calls this method again after reconnecting, so the handler is
				// re-attached.
				portableProduct.PowerStandBy.PowerStatusChanged += OnPowerStatusChanged;
				_ = portableProduct.PowerStandBy.PowerStatus;
			}
		}

		private void UnloadPortableProduct()
		{
			if (_product is PortableProduct portableProduct && portableProduct.PowerStandBy is not null)
			{
				portableProduct.PowerStandBy.PowerStatusChanged -= OnPowerStatusChanged;
			}
		}

		/// <summary>
		/// Uses the same two conditions, in the same order, as PrimaryButtonContent, so the action
		/// always matches the label shown.
		/// </summary>
		private void PrimaryAction()
		{
			if (IsUnreachablePortableAudioProduct)
			{
				TryReconnect();
			}
			else if (IsUnreachableConnectedAudioProductWithOwnerRelation)
			{
				NavigateToReSetupOfProduct();
			}
		}

		/// <summary>
		/// Lets the supplier re-check the product before the flags and cell states are recomputed.
		/// </summary>
		private void OnReachabilityChanged(object sender, ProductEventArgs eventArgs)
		{
			_contentSupplier?.CheckProduct();
			SetReachabilityOrConnectivity();
		}

		private void OnPowerStatusChanged(object sender, BlePowerState powerState)
		{
			SetReachabilityOrConnectivity();
		}

		private void OnPortableConnectivityStateChanged(bool obj)
		{
			SetReachabilityOrConnectivity();
		}

		private void OnBluetoothStateChanged(object sender, BluetoothStateChangedArgs e)
		{
			SetReachabilityOrConnectivity();
		}

		/// <summary>
		/// Central refresh, called on load, after reconnect and from every change handler. Portable
		/// products take both flags from IsConnected. Others take reachability from the connection
		/// manager and show a negative notification, throttled by a cooldown, while unreachable.
		/// </summary>
		private void SetReachabilityOrConnectivity()
		{
			if (_product == null)
			{
				return;
			}

			if (IsPortableAudioProduct)
			{
				IsPortableProductConnected = _product.IsConnected;
				IsProductReachable = _product.IsConnected;

				if (!_product.IsConnected)
				{
					UnloadPortableProduct();
				}
			}
			else
			{
				IsProductReachable = _product.ConnectionManager.IsConnected;

				if (IsProductReachable is false)
				{
					var notificationMessage = new NotificationMessage(FeatureResources.HomsolleDexNotConnected, NotificationType.Negative, CooldownDuration.NotificationCooldown);
					_appManagers.NotificationManager.ShowNotification(notificationMessage);
				}
			}

			RaisePropertyChanged(nameof(NeedPrimaryButton));
			RaisePropertyChanged(nameof(PrimaryButtonContent));

			// Example: for a reachable secondary product, every General cell is disabled, while
			// Support command cells stay enabled unless their info text says the update is coming
			// later or needs a software update.
			if (GroupedList != null)
			{
				foreach (var action in GroupedList.Where(x => x.TypeName == SupportCategory.General.ToString()).SelectMany(x => x))
				{
					if (action is CommandActionCellViewModel commandActionCell)
					{
						action.IsEnabled = (commandActionCell.InfoValue != FeatureResources.UpdatsolleDexStatusComingLater &&
											   commandActionCell.InfoValue != FeatureResources.GeneralRequiresSoftwareUpdate) &&
						IsProductReachable && !_isSecondaryProduct;
					}
					else
					{
						action.IsEnabled = IsProductReachable && !_isSecondaryProduct;
					}
				}

				foreach (var supportAction in GroupedList.Where(x => x.TypeName == SupportCategory.Support.ToString()).SelectMany(x => x))
				{
					if (supportAction is CommandActionCellViewModel supportCommandActionCell)
					{
						supportAction.IsEnabled = (supportCommandActionCell.InfoValue != FeatureResources.UpdatsolleDexStatusComingLater &&
											supportCommandActionCell.InfoValue != FeatureResources.GeneralRequiresSoftwareUpdate) &&
										IsProductReachable;
					}
					else
					{
						supportAction.IsEnabled = IsProductReachable;
					}
				}

				// Runs after both loops, so the supplier can re-enable settings the loops just
				// disabled.
				_contentSupplier?.EnableAlwaysEnabledSettings();
			}

			if (_contentSupplier is not null)
			{
				// Started without awaiting on every refresh; failures are only logged.
				BackgroundTask.RunNonBlocking(_contentSupplier.UpdateSoftwareIndicatorAsync(), exception =>
				{
					_logger.Error(exception, "Failed updating software indicator");
				});
			}
		}

		/// <summary>
		/// Taps on disabled items are ignored even when they carry a command.
		/// </summary>
		private void ItemSelected(ArchetypeGroupedItemViewModel item)
		{
			if (item.IsEnabled)
			{
				item.Command.TryExecute();
			}
		}

		/// <summary>
		/// The specific section is added before the general one, and each is added only when it has
		/// cells. GroupedList is replaced as a whole. Without a supplier the list stays empty, but
		/// the buttons are still made visible.
		/// </summary>
		private async Task GenerateSettingsItemListAsync()
		{
			var specificSettings = new GroupListObservableCollection();

			if (_contentSupplier != null)
			{
				// Get Specific Settings Section
				var specifcSettingsSection = await _contentSupplier.GetSpecificCategoryAsync();
				if (specifcSettingsSection?.Any() == true)
				{
					specificSettings.Add(specifcSettingsSection);
				}

				// Check if BetaProgram Enabled
				var showMozartBeta = FeatureFlagManager.MozartBetaSoftwareFlagEnabled(EvaluationContext.WithoutProductContext);

				// Get General Settings Section
				var generalSettings = await _contentSupplier.GetStandardCategoryAsync(_isSecondaryProduct, showMozartBeta);

				// Add category only if it has cell items
				if (generalSettings.Any())
				{
					specificSettings.Add(generalSettings);
				}

				_contentSupplier.CheckProduct();
			}

			GroupedList = specificSettings;
			await SetButtonsAsync();
		}

		/// <summary>
		/// Shows the buttons only after a 100 ms delay and then re-raises NeedPrimaryButton, which
		/// depends on ButtonsVisible.
		/// </summary>
		private async Task SetButtonsAsync()
		{
			await Task.Delay(100);
			ButtonsVisible = true;
			RaisePropertyChanged(nameof(NeedPrimaryButton));
		}

		/// <summary>
		/// Runs as async void from PrimaryAction. The loading scope covers the whole re-setup
		/// initialization, and a null product does nothing.
		/// </summary>
		private async void NavigateToReSetupOfProduct()
		{
			if (_product != null)
			{
				using (PageLoader.CreateLoadingScope())
				{
					UpdateLoadingPageWithText(FeatureResources.ProductInfoViewReSetupLoadingMessage, "");
					await ProductSetupInitializer.InitializeProductReSetupAsync(_product.ProductInfo);
				}
			}
		}
	}
}
