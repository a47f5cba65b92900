/*
 * Turns a product the app has found, or one it already knows, into a SetupParameters object and
 * hands it to IProductSetupConductor.StartSetupAsync, which runs the actual flow. Found products
 * are routed by kind. BLE products go through ProductTypeFactory and a BLE audio factory.
 * Bonjour-discovered products are checked for network reachability first and wrapped in
 * SettingsOnlySetupProduct. Every settings-driven entry point goes through
 * ConstructSetupParametersForSettingsSetup, which stamps the current navigation level and the
 * product's own type and info, so those methods differ only in category, start type and a few
 * extra fields. RunFlowAsync wraps any of these entry points and reports the conductor's
 * completion result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.ProductSetup.Setups;
using OneApp.Application.Models.ProductSetup;
using OneApp.SettingsOnly.Models;
using NodaTime;
using OneApp.Core.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Logging;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Messages;
using OneApp.Core.Models.AudioSources;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Configurations;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.PUC;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SetupParameters;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Play.Generic.Models.Product;
using OneApp.Products.Shared.Interfaces.Product;

using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Helpers;

using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.Managers;
using OneApp.Utilities.Interfaces;
using OneApp.Utilities.Interfaces.Networking;
using OneApp.SharedPlatforms.Ble;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup;

/// <summary>
/// Holds no state of its own between calls: each entry point builds a fresh SetupParameters, and
/// all collaborators are read through Lazy wrappers.
/// </summary>
public class ProductSetupInitializer : IProductSetupInitializer
{
	/// <summary>
	/// Static, so one logger named after the class is shared by every instance.
	/// </summary>
	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductSetupInitializer));

	/// <summary>
	/// All dependencies are Lazy, so a service is only resolved the first time a method reaches for
	/// it. A path that never touches, say, the BLE factories never creates them.
	/// </summary>
	private readonly Lazy<IProductSetupConductor>
		_productSetupConductor;

	private readonly Lazy<IBonjourDiscoveryManager> _bonjourDiscoveryManager;
	private readonly Lazy<IDialogService> _dialogService;
	private readonly Lazy<IBlePortableAudioFactory> _blePortableAudioFactory;
	private readonly Lazy<IBleConnectedAudioFactory> _bleConnectedAudioFactory;
	private readonly Lazy<IProductLocator> _productLocator;
	private readonly Lazy<ITinyMessengerHub> _messengerHub;
	private readonly Lazy<IConnectedAudioInfoManager> _connectedAudioInfoManager;
	private readonly Lazy<IWirelessNetworkSetupManager> _wirelessNetworkSetupManager;
	private readonly Lazy<INetworkPlatformAdapter> _networkPlatformAdapter;
	private readonly Lazy<INotificationManager> _notificationManager;
	private readonly Lazy<IProductList> _productList;
	private readonly Lazy<INavigationService> _navigationService;

	/// <summary>
	/// The constructor only stores the Lazy wrappers and resolves nothing, so building this class
	/// never forces any dependency into existence.
	/// </summary>
	public ProductSetupInitializer(
		Lazy<IProductSetupConductor> productSetupConductor,
		Lazy<IBonjourDiscoveryManager> bonjourDiscoveryManager,
		Lazy<IDialogService> dialogService,
		Lazy<IBlePortableAudioFactory> blePortableAudioFactory,
		Lazy<IBleConnectedAudioFactory> bleConnectedAudioFactory,
		Lazy<IProductLocator> productLocator,
		Lazy<ITinyMessengerHub> messengerHub,
		Lazy<IConnectedAudioInfoManager> connectedAudioInfoManager,
		Lazy<IWirelessNetworkSetupManager> wirelessNetworkSetupManager,
		Lazy<INetworkPlatformAdapter> networkPlatformAdapter,
		Lazy<INotificationManager> notificationManager,
		Lazy<IProductList> productList,
		Lazy<INavigationService> navigationService)
	{
		_productSetupConductor = productSetupConductor;
		_bonjourDiscoveryManager = bonjourDiscoveryManager;
		_dialogService = dialogService;
		_blePortableAudioFactory = blePortableAudioFactory;
		_bleConnectedAudioFactory = bleConnectedAudioFactory;
		_productLocator = productLocator;
		_messengerHub = messengerHub;
		_connectedAudioInfoManager = connectedAudioInfoManager;
		_wirelessNetworkSetupManager = wirelessNetworkSetupManager;
		_networkPlatformAdapter = networkPlatformAdapter;
		_notificationManager = notificationManager;
		_productList = productList;
		_navigationService = navigationService;
	}

	/// <summary>
	/// These properties unwrap the Lazy fields on use. The navigation service has no such property
	/// and is read through _navigationService.Value directly.
	/// </summary>
	private IProductSetupConductor ProductSetupConductor => _productSetupConductor.Value;
	private IBonjourDiscoveryManager BonjourDiscoveryManager => _bonjourDiscoveryManager.Value;
	private IDialogService DialogService => _dialogService.Value;
	private IBlePortableAudioFactory BlePortableAudioFactory => _blePortableAudioFactory.Value;
	private IBleConnectedAudioFactory BleConnectedAudioFactory => _bleConnectedAudioFactory.Value;
	private IProductLocator ProductLocator => _productLocator.Value;
	private ITinyMessengerHub MessengerHub => _messengerHub.Value;
	private IConnectedAudioInfoManager ConnectedAudioInfoManager => _connectedAudioInfoManager.Value;
	private IWirelessNetworkSetupManager WirelessNetworkSetupManager => _wirelessNetworkSetupManager.Value;
	private INetworkPlatformAdapter NetworkPlatformAdapter => _networkPlatformAdapter.Value;
	private INotificationManager NotificationManager => _notificationManager.Value;
	private IProductList ProductList => _productList.Value;

	/// <summary>
	/// Dispatches on the runtime kind of the found product. IBleProduct is tested first, so an
	/// object that is both kinds takes the BLE path.
	/// </summary>
	public Task InitializeProductSetupAsync(IFoundProduct product, SetupStartType setupStartType, ColorMetadata? color = null, Core.Models.Product.ProductSetup? setup = null)
	{
		switch (product)
		{
			case IBleProduct bleProduct:
				return InitializeProductSetupAsync(bleProduct, setupStartType, color, setup);

			case DiscoveredProduct discoveredProduct:
				// The Bonjour path has no parameter for a ProductSetup, so any setup passed in is
				// dropped here.
				return InitializeProductSetupAsync(discoveredProduct, setupStartType, color);
		}

		// A found product of any other kind is ignored, and the returned task is already complete.
		return Task.CompletedTask;
	}

	/// <summary>
	/// Both products must be of the same kind, decided by the first product's pattern and the
	/// second's type check. A mixed BLE and Bonjour pair falls to default and starts nothing.
	/// </summary>
	public Task InitializeProductPairSetupAsync(IFoundProduct firstProduct, IFoundProduct secondProduct,
		SetupStartType setupStartType, ColorMetadata? color = null)
	{
		switch (firstProduct)
		{
			case IBleProduct firstBleProduct when secondProduct is IBleProduct secondBleProduct:
				return InitializeProductSetupAsync(firstBleProduct, secondBleProduct, setupStartType, color);
			case DiscoveredProduct firstBonjourProduct when secondProduct is DiscoveredProduct secondBonjourProduct:
				return InitializeProductSetupAsync(firstBonjourProduct, secondBonjourProduct, setupStartType);
			default:
				return Task.CompletedTask;
		}
	}

	/// <summary>
	/// Starts from a ProductSetup the caller already has rather than a found device.
	/// DiscoveryMethod is set to Ble and the category comes from MultipleTypesSetupCategory.
	/// </summary>
	public async Task InitializeProductSetupAsync(Core.Models.Product.ProductSetup product)
	{
		// Only the King and Queen groups are accepted; both build parameters the same way.
		if (product.Group == ProductGroup.King)
		{
			var setupParameters = new SetupParameters(SetupStartType.Initial)
			{
				NavigationStackLevelOnStart = _navigationService.Value.GetCurrentNavigationLevel(),
				DiscoveryMethod = DiscoveryMethod.Ble,
				ProductSetup = product,
				SetupCategory = product.MultipleTypesSetupCategory
			};
			await ProductSetupConductor.StartSetupAsync(setupParameters);
		}
		else if (product.Group == ProductGroup.Queen)
		{
			var setupParameters = new SetupParameters(SetupStartType.Initial)
			{
				NavigationStackLevelOnStart = _navigationService.Value.GetCurrentNavigationLevel(),
				DiscoveryMethod = DiscoveryMethod.Ble,
				ProductSetup = product,
				SetupCategory = product.MultipleTypesSetupCategory
			};
			await ProductSetupConductor.StartSetupAsync(setupParameters);
		}
		else
		{
			// Any other group throws, and because the method is async the exception surfaces on
			// the returned task rather than at the call.
			throw new ArgumentException($"Parameter {product.Group} not handled");
		}
	}

	/// <summary>
	/// Re-runs setup for a product already known by its ProductInfo by locating it again on the
	/// network or BLE. If found, it goes through the same dispatcher as a fresh discovery, with the
	/// ProductResetting start type.
	/// </summary>
	public async Task InitializeProductReSetupAsync(ProductInfo productInfo)
	{
		// Passes a 15-second TimeSpan to the locator. A null result leads to the error
		// notification below instead of a setup.
		var product =
			await ProductLocator.FindSpecificProductAsync(productInfo, TimeSpan.FromSeconds(15));

		if (product is not null)
		{
			var color = (ColorMetadata?)null;

			// A color is only passed on when ColorMap exists and contains the "cover" key. Its
			// value becomes the first ColorMetadata argument, and the second argument is a fixed
			// string.
			if (productInfo.ColorMap != null && productInfo.ColorMap.ContainsKey("cover"))
			{
				color = new ColorMetadata(productInfo.ColorMap["cover"], "000000");
			}

			await InitializeProductSetupAsync(product, SetupStartType.ProductResetting, color);
		}
		else
		{
			// The notification joins the two resource strings with a newline and uses NoCooldown,
			// so it is shown on every failed attempt.
			var message = $"{FeatureResources.ProductSetupCannotFind}{Environment.NewLine}{FeatureResources.ProductSetupCannotFindFactoryReset}";
			NotificationManager.ShowNotification(new NotificationMessage(message, NotificationType.Error, CooldownDuration.NoCooldown));
		}
	}

	/// <summary>
	/// specificVersion is passed as versionAsText, so a null here sets SoftwareVersionTarget to
	/// null rather than to the helper's default.
	/// </summary>
	public Task InitializeSoftwareUpdateFromSettingsAsync(IProduct product, string? specificVersion)
	{
		// Portable products get their own update category; every other IProduct uses the general
		// UpdateSoftware category.
		var setupCategory = product.IsPortableProduct ?
			SetupCategory.PortableAudioUpdateSoftware :
			SetupCategory.UpdateSoftware;

		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, setupCategory, SetupStartType.OnlySoftwareUpdate, versionAsText: specificVersion);

		// Of the settings entry points, only this one sets IsFromSettings.
		setupParameters.IsFromSettings = true;

		return ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	/// <summary>
	/// Case update: the start type depends on whether a single earbud is allowed. That flag is also
	/// copied into the parameters, so the conductor sees it both ways.
	/// </summary>
	public Task InitializeCaseFirmwareUpdateAsync(IProduct product, AccessoriesSoftwareUpdateInfo? version, OneApp.SharedPlatforms.Interfaces.Product.IRalvinexCaseBleProduct? caseProduct,
		bool allowsCaseUpdateWithSingleEarbud)
	{
		SetupCategory categoryType = SetupCategory.UpdateCase;
		SetupStartType startType = allowsCaseUpdateWithSingleEarbud ? SetupStartType.OnlySoftwareUpdateOnly1Earbud : SetupStartType.OnlySoftwareUpdate;

		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, categoryType, startType);

		setupParameters.SoftwareUri = version?.Uri;
		// With a null version, both SoftwareUri and SoftwareVersionTarget stay null. Otherwise the
		// version is formatted by VersionHelper with the argument 3.
		setupParameters.SoftwareVersionTarget = version != null ? VersionHelper.ConvertVersionToString(version.Version, 3) : null;
		setupParameters.CaseProduct = caseProduct;
		setupParameters.AllowsCaseUpdateWithSingleEarbud = allowsCaseUpdateWithSingleEarbud;

		return ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	/// <summary>
	/// The target version is written after construction and so replaces the default versionAsText
	/// value set by the helper.
	/// </summary>
	public Task InitializeSoftwareDowngradeAsync(IProduct product, string version)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.DowngradeSoftware, SetupStartType.OnlySoftwareUpdate);

		setupParameters.SoftwareVersionTarget = version;

		return ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	/// <summary>
	/// Like most settings entry points below, this reuses the OnlySoftwareUpdate start type and
	/// differs only in SetupCategory.
	/// </summary>
	public async Task InitializeCastSetupAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.SelectCast, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	public async Task InitializeCast2SetupAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.SelectCast2, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	public async Task InitializeShapeSelectDesignAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.SelectShapeDesign, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	public async Task InitializeShapeDiagnosticsAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.ShapeDiagnostics, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	public async Task InitializeColorPickerAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.Color, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	public async Task InitializeSpeakerPositionAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.SpeakerPosition, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	/// <summary>
	/// This entry has no IProduct. It builds a ProductSetup by hand with an empty name, the
	/// PostGoogleHome category and a ProductType labelled by a fixed string, and it starts with
	/// FromGvaProposal.
	/// </summary>
	public async Task InitializePostGoogleHomeAsync(string ipAdress)
	{
		var setupParameters = new SetupParameters(SetupStartType.FromGvaProposal)
		{
			NavigationStackLevelOnStart = _navigationService.Value.GetCurrentNavigationLevel(),
			ProductSetup = new Core.Models.Product.ProductSetup(
				string.Empty,
				SetupCategory.PostGoogleHome,
				null,
				new ProductType("From google home")),

			SetupCategory = SetupCategory.PostGoogleHome,
		};

		// GVAInfo is written through without a null check, so SetupParameters must provide a
		// non-null GVAInfo for this start type.
		setupParameters.GVAInfo.IPAddress = ipAdress;

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	public async Task InitializeRoomCompensationAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.DynamicEq, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	public async Task InitializeProductWirelessPowerLinkAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
				product, SetupCategory.WirelessPowerLink, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	public async Task InitializeProductStereoPairAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.StereoPair, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}
	public async Task InitializeChooseLanguageAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.ChooseLanguage, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeSetupRemoteProductAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.SettingsRemoteSystem, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeProductOrientationAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.NormalProductOrientation, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeXboxPairingAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.XboxPairing, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	/// <summary>
	/// Uses the TransferOwnership start type. Unlike the discovered-product and King BLE paths,
	/// this settings path does not set IsOwnerSetupFlow.
	/// </summary>
	public async Task InitializeOwnershipAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.IndividualOwnership, SetupStartType.TransferOwnership);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	/// <summary>
	/// Runs any initializer method as one awaited flow and returns the conductor's boolean outcome.
	/// For example, a caller can pass p =&gt; p.InitializeColorPickerAsync(product) and await the
	/// result.
	/// </summary>
	public async Task<bool> RunFlowAsync(Func<IProductSetupInitializer, Task> flowInitialiser)
	{
		// The completion task is obtained before the flow is started, so it already exists when
		// StartSetupAsync runs. It is awaited only after the initializer call returns.
		var awaitingResult = ProductSetupConductor.AwaitCompletionAsync();
		await flowInitialiser.Invoke(this);
		return await awaitingResult;
	}

	public async Task InitializeWisaPowerLinkSpeakerIdentificationFromSettingsAsync(IProduct product, SetupStartType setupStartType)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.WisaPowerLinkSpeakerIdentification, setupStartType);
		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	/// <summary>
	/// This and the next three connected-speaker entries pass isSecondaryFlow true and attach the
	/// caller's ConnectedSpeakersParameters after construction.
	/// </summary>
	public async Task InitializeSearchForWisaPowerLinkSpeakerAsync(IProduct product, SetupStartType setupStartType, ConnectedSpeakersParameters wisaPowerLinkSetupParameters)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.WisaPowerLinkSearch, setupStartType, true);
		setupParameters.ConnectedSpeakersParameters = wisaPowerLinkSetupParameters;

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeSearchForDigitalPowerlinkAsync(IProduct product, SetupStartType setupStartType, ConnectedSpeakersParameters wisaPowerLinkSetupParameters)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.XlinkSearch, setupStartType, true);
		setupParameters.ConnectedSpeakersParameters = wisaPowerLinkSetupParameters;

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeThirdPartyPowerLinkSpeakerAsync(IProduct product, SetupStartType setupStartType, ConnectedSpeakersParameters wisaPowerLinkSetupParameters)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.ThirdPartyPowerLinkSpeaker, setupStartType, true);
		setupParameters.ConnectedSpeakersParameters = wisaPowerLinkSetupParameters;

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializePowerLinkSpeakerIdentificationAsync(IProduct product, SetupStartType setupStartType, ConnectedSpeakersParameters wisaPowerLinkSetupParameters)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.BusSpeakerIdentification, setupStartType, true);
		setupParameters.ConnectedSpeakersParameters = wisaPowerLinkSetupParameters;

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeExternalSpeakerSetupFromModularAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.ExternalSpeakerSetup, SetupStartType.OnlySoftwareUpdate);
		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	/// <summary>
	/// An offset of -1 makes NavigationStackLevelOnStart one below the current level; for example,
	/// a current level of 4 is stored as 3.
	/// </summary>
	public async Task InitializeListeningPositionSetupAsync(IProduct product, SetupStartType setupStartType = SetupStartType.OnlySoftwareUpdate)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.ListeningPosition, setupStartType, offsetStackLevelOnStart: -1);
		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeManualListeningPositionSetupAsync(IProduct product, SetupStartType setupStartType = SetupStartType.OnlySoftwareUpdate)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.ManualListeningPosition, setupStartType, offsetStackLevelOnStart: -1);
		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	/// <summary>
	/// The group and position ids are copied as given; nothing here checks them for null or empty.
	/// </summary>
	public async Task InitializeListeningPositionRerunRoomSenseAsync(IProduct product, string speakerGroupId, string listeningPositionId)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.ListeningPositionRerunRoomSense, SetupStartType.OnlySoftwareUpdate);

		setupParameters.ListeningPositionSpeakerGroupId = speakerGroupId;
		setupParameters.ListeningPositionId = listeningPositionId;
		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeListeningPositionRoomCompensationAsync(IProduct product, string speakerGroupId, string listeningPositionId)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.ListeningPositionRoomCompensation, SetupStartType.OnlySoftwareUpdate);

		setupParameters.ListeningPositionSpeakerGroupId = speakerGroupId;
		setupParameters.ListeningPositionId = listeningPositionId;

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeStandCalibrationSetupFromSettingsAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.CalibrateStand, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeStandRotationCalibrationSetupFromSettingsAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.CalibrateStandRotation, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeStandCalibrationSetupFromModularAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.CalibrateStandFromModular, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeRemoteControlSetupAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.RemoteControl, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeRemoteControlSetupFromSettingsAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.RemoteControlFromSettings, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeTvScreenSetupFromModularAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.TvScreenSelection, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeTvScreenSetupFromSettingsAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.TvScreenSelectionFromSettings, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializePUCIntroAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.PUCIntro, SetupStartType.OnlySoftwareUpdate);

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	/// <summary>
	/// The PUC source setting is set after construction because the helper has no parameter for it.
	/// </summary>
	public async Task InitializePUCSetupAsync(IProduct product, PUCSourceSetting setting)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.PUCAudioSetup, SetupStartType.OnlySoftwareUpdate);

		setupParameters.PUCSourceSetting = setting;

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	public async Task InitializeProductTutorialAsync(IProduct product)
	{
		var setupParameters = ConstructSetupParametersForSettingsSetup(
			product, SetupCategory.ProductTutorial, SetupStartType.OnlySoftwareUpdate);
		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	/// <summary>
	/// Shared builder for settings-driven flows. It records the navigation level plus offset and
	/// creates a new ProductSetup from the product's display name, the category, null and the
	/// product's type. It also carries the product itself and its ProductInfo.
	/// </summary>
	private SetupParameters ConstructSetupParametersForSettingsSetup(
	 IProduct product,
	 SetupCategory setupCategory,
	 SetupStartType setupStartyType = SetupStartType.OnlySoftwareUpdate,
	 bool isSecondaryFlow = false,
	 int offsetStackLevelOnStart = 0,
	 string? versionAsText = "")
	{
		// Only products that implement IPortableProduct supply a BLE portable audio product; for
		// others, BlePortableAudioProduct stays null.
		var portableProduct = product as OneApp.SharedPortableAudio.Interfaces.IPortableProduct;

		return new SetupParameters(setupStartyType)
		{
			IsSecondaryFlow = isSecondaryFlow,
			NavigationStackLevelOnStart = _navigationService.Value.GetCurrentNavigationLevel() + offsetStackLevelOnStart,
			ProductSetup = new Core.Models.Product.ProductSetup(
					product.ProductType.DisplayName,
					setupCategory,
					null,
					product.ProductType),

			SetupCategory = setupCategory,
			BlePortableAudioProduct = portableProduct?.GetPortableProduct(),
			ProductInfo = product.ProductInfo,
			Product = product,
			SoftwareVersionTarget = versionAsText
		};
	}

	/// <summary>
	/// Bonjour path. It checks reachability first, then sets up a SettingsOnlySetupProduct over the
	/// network managers and starts the flow.
	/// </summary>
	private async Task InitializeProductSetupAsync(DiscoveredProduct discoveredProduct,
		SetupStartType setupStartType, ColorMetadata? color, string? firstSerial = null)
	{
		// An unreachable product shows a message and returns without starting a flow, so the
		// returned task still completes normally.
		bool isReachable = await BonjourDiscoveryManager.IsReachableOnNetworkAsync(discoveredProduct);
		if (!isReachable)
		{
			await DialogService.ShowMessageAsync(FeatureResources.AddProductNotReachable);
			return;
		}

		// productType.Setup may be null here; it is accessed with ?., so SetupCategory becomes
		// null rather than throwing.
		var productType = ProductTypeFactory.GetProductTypeByDiscoveredProduct(discoveredProduct);

		_logger.Info($"[DiscoveredProduct] Starting setup flow for type '{productType.TypeName}'. Name: {discoveredProduct.FriendlyName}. Serial: {discoveredProduct.Serial}");

		var setupParameters = new SetupParameters(setupStartType)
		{
			NavigationStackLevelOnStart = _navigationService.Value.GetCurrentNavigationLevel(),
			DiscoveredProduct = discoveredProduct,
			DiscoveryMethod = DiscoveryMethod.Bonjour,
			ProductSetup = productType.Setup,
			SetupCategory = productType.Setup?.MultipleTypesSetupCategory,
			SetupProduct = new SettingsOnlySetupProduct(
				discoveredProduct,
				ConnectedAudioInfoManager,
				WirelessNetworkSetupManager,
				NetworkPlatformAdapter),
			Color = color
		};

		// firstSerial is only set when a King BLE product is redirected here, and that call does
		// not pass it. In the shown code it therefore stays null on this path.
		if (firstSerial is not null)
		{
			// Looks up the first unit by exact serial match in the known products. With no match,
			// FirstUnitSpeaker is set to null.
			var firstProduct = ProductList.Products.FirstOrDefault(x => x.ProductInfo.Serial.Equals(firstSerial));
			setupParameters.FirstUnitSpeaker = firstProduct;
		}

		// Owner flow is turned on only for the OnlySoftwareUpdate and TransferOwnership start
		// types.
		if (setupParameters.StartType is SetupStartType.OnlySoftwareUpdate or SetupStartType.TransferOwnership)
		{
			setupParameters.IsOwnerSetupFlow = true;
		}

		await ProductSetupConductor.StartSetupAsync(setupParameters);
	}

	/// <summary>
	/// BLE path. The product type decides between the King flow, which wraps a connected-audio
	/// product, and the Queen flow, which wraps a portable-audio product. Any other group throws
	/// ArgumentException.
	/// </summary>
	private async Task InitializeProductSetupAsync(IBleProduct product, SetupStartType setupStartType, ColorMetadata? color, Core.Models.Product.ProductSetup? setup, string? firstSerial = null)
	{
		var productType = ProductTypeFactory.GetProductTypeByBleProduct(product);

		// An unknown category breaks into an attached debugger and logs a warning, but setup still
		// continues with that type.
		if (productType.ProductCategory == ProductCategory.Unknown)
		{
			if (Debugger.IsAttached)
			{
				Debugger.Break();
			}
			_logger.Warn("Product category is unknown");
		}

		_logger.Info($"[BleProduct] Starting setup flow for type '{productType.TypeName}'. Name: {product.FriendlyName}. Serial: {product.Serial}");

		// For King products, a matching Bonjour discovery takes priority. A non-empty serial equal
		// to the BLE serial sends the product down the network path instead.
		if (productType.Group == ProductGroup.King)
		{
			var discoveredBonjourProduct = BonjourDiscoveryManager.DiscoveredProducts
				.FirstOrDefault(x => !string.IsNullOrEmpty(x.Serial) && x.Serial.Equals(product.Serial));

			if (discoveredBonjourProduct is not null)
			{
				_logger.Info($"Ble discovered product: {product.FriendlyName}. Serial: {product.Serial} was also found as a bonjour discovered product and the setup will skip wifi set up");

				// Only the start type and color are forwarded; the setup argument and firstSerial
				// are not used on that path.
				await InitializeProductSetupAsync(discoveredBonjourProduct, setupStartType, color);
				return;
			}

			// Creation failures are only traced, so bleConnectedAudioProduct can be null when it
			// is passed to SetupProduct and the parameters.
			IBleConnectedAudioProduct? bleConnectedAudioProduct = null;
			try
			{
				bleConnectedAudioProduct = BleConnectedAudioFactory.Create(product);
			}
			catch (Exception ex)
			{
				_logger.Trace(() => $"Failed to init product: {ex.Message}");
			}

			var setupParameters = new SetupParameters(setupStartType)
			{
				NavigationStackLevelOnStart = _navigationService.Value.GetCurrentNavigationLevel(),
				BleConnectedAudioProduct = bleConnectedAudioProduct,
				SetupProduct = new SetupProduct(
					bleConnectedAudioProduct,
					MessengerHub,
					DialogService),
				DiscoveryMethod = DiscoveryMethod.Ble,
				ProductSetup = productType.Setup,
				SetupCategory = productType.Setup.SingleTypeSetupCategory,
				Color = color
			};

			if (firstSerial is not null)
			{
				var firstProduct = ProductList.Products.FirstOrDefault(x => x.ProductInfo.Serial.Equals(firstSerial));
				setupParameters.FirstUnitSpeaker = firstProduct;
			}

			// When the caller's setup carries that specific type from
			// ProductTypeFactory.AllProducts, the category becomes first-unit search and the
			// caller's setup replaces the type's own. productType is also swapped, so the
			// SetActiveType call below uses the same type.
			if (setup?.ProductType is ProductType contourType && contourType == ProductTypeFactory.AllProducts.BeovisionContour)
			{
				setupParameters.SetupCategory = SetupCategory.BeovisionContourFirstUnitSearch;
				setupParameters.ProductSetup = setup;
				productType = ProductTypeFactory.AllProducts.BeovisionContour;
			}

			if (setupStartType is SetupStartType.OnlySoftwareUpdate or SetupStartType.TransferOwnership)
			{
				setupParameters.IsOwnerSetupFlow = true;
			}

			// Called after the possible override above, so the active type is set on whichever
			// ProductSetup ended up in the parameters.
			setupParameters.ProductSetup.SetActiveType(productType);

			await ProductSetupConductor.StartSetupAsync(setupParameters);
		}
		else if (productType.Group == ProductGroup.Queen)
		{
			// Unlike the King path, creation here is not wrapped in try/catch, so a factory
			// exception escapes to the caller's task.
			var blePortableAudioProduct = BlePortableAudioFactory.Create(product);

			_logger.Info($"Setup product::: friendlyname: {blePortableAudioProduct.FriendlyName} - Serial {blePortableAudioProduct.Serial}" );

			var setupParameters = new SetupParameters(setupStartType)
			{
				NavigationStackLevelOnStart = _navigationService.Value.GetCurrentNavigationLevel(),
				BlePortableAudioProduct = blePortableAudioProduct,
				DiscoveryMethod = DiscoveryMethod.Ble,
				ProductSetup = productType.Setup,
				SetupCategory = productType.Setup.SingleTypeSetupCategory,
				Color = color
			};

			setupParameters.ProductSetup.SetActiveType(productType);

			await ProductSetupConductor.StartSetupAsync(setupParameters);
		}
		else
		{
			throw new ArgumentException($"Parameter {productType.Group} not handled");
		}
	}

	/// <summary>
	/// Pair setup over BLE. The type is taken from the first product only, and the whole body is
	/// wrapped so any failure is logged as a warning instead of reaching the caller.
	/// </summary>
	private async Task InitializeProductSetupAsync(IBleProduct firstProduct, IBleProduct secondProduct, SetupStartType setupStartType, ColorMetadata? color)
	{
		try
		{
			IBleConnectedAudioProduct? bleConnectedAudioProduct = null;
			IBleConnectedAudioProduct? secondBleConnectedAudioProduct = null;
			// Both products are created inside one try. If the first Create throws, neither is
			// set; if the second throws, only the first is set. Either way, the SetupProduct
			// objects receive the nulls.
			try
			{
				bleConnectedAudioProduct = BleConnectedAudioFactory.Create(firstProduct);
				secondBleConnectedAudioProduct = BleConnectedAudioFactory.Create(secondProduct);
			}
			catch (Exception ex)
			{
				_logger.Trace(() => $"Failed to init product: {ex.Message}");
			}

			var productType = ProductTypeFactory.GetProductTypeByBleProduct(firstProduct);

			var setupParameters = new SetupParameters(setupStartType)
			{
				BleConnectedAudioProduct = bleConnectedAudioProduct,
				SecondBleConncedAudioProduct = secondBleConnectedAudioProduct,
				SetupProductPair = new SetupProductPair(
					new SetupProduct(bleConnectedAudioProduct, MessengerHub, DialogService),
					new SetupProduct(secondBleConnectedAudioProduct,
						MessengerHub, DialogService)),
				DiscoveryMethod = DiscoveryMethod.Ble,
				ProductSetup = productType.Setup,
				SetupCategory = productType.Setup?.SingleTypeSetupCategory,
				Color = color
			};

			// Setup is read with ?. above but used directly here; a null Setup throws and is
			// caught by the outer handler.
			setupParameters.ProductSetup.SetActiveType(productType);

			await ProductSetupConductor.StartSetupAsync(setupParameters);
		}
		catch (Exception exception)
		{
			_logger.Warn($"Something went wrong starting dual set up {exception}");
		}
	}

	/// <summary>
	/// Pair setup over Bonjour. Both products must be reachable, and the type and log details come
	/// mainly from the first product.
	/// </summary>
	private async Task InitializeProductSetupAsync(DiscoveredProduct firstProduct, DiscoveredProduct secondProduct, SetupStartType setupStartType)
	{
		try
		{
			// Both reachability checks run together, and the method waits for both results before
			// deciding.
			var checks = await Task.WhenAll(new List<Task<bool>>()
			{
				BonjourDiscoveryManager.IsReachableOnNetworkAsync(firstProduct),
				BonjourDiscoveryManager.IsReachableOnNetworkAsync(secondProduct),
			});

			// One unreachable product is enough to cancel, with a single shared message and no
			// indication of which one failed.
			if (checks.Any(x => x is false))
			{
				await DialogService.ShowMessageAsync(FeatureResources.AddProductNotReachable);
				return;
			}

			var productType = ProductTypeFactory.GetProductTypeByDiscoveredProduct(firstProduct);

			_logger.Info($"Starting setup flow for type '{productType.TypeName}'. Name: {firstProduct.FriendlyName}. Serial: {firstProduct.Serial}Second name: {secondProduct.FriendlyName} Serial: {secondProduct.Serial}");

			var setupParameters = new SetupParameters(setupStartType)
			{
				DiscoveredProduct = firstProduct,
				DiscoveredSecondProduct = secondProduct,
				SetupProductPair = new SetupProductPair(
					new SettingsOnlySetupProduct(firstProduct, ConnectedAudioInfoManager, WirelessNetworkSetupManager, NetworkPlatformAdapter),
					new SettingsOnlySetupProduct(secondProduct,ConnectedAudioInfoManager, WirelessNetworkSetupManager, NetworkPlatformAdapter)),
				DiscoveryMethod = DiscoveryMethod.Bonjour,
				ProductSetup = productType.Setup,
				SetupCategory = productType.Setup?.MultipleTypesSetupCategory
			};

			if (setupParameters.StartType is SetupStartType.OnlySoftwareUpdate or SetupStartType.TransferOwnership)
			{
				setupParameters.IsOwnerSetupFlow = true;
			}

			await ProductSetupConductor.StartSetupAsync(setupParameters);
		}
		catch (Exception exception)
		{
			_logger.Warn($"Something went wrong starting dual set up {exception}");
		}
	}
}
