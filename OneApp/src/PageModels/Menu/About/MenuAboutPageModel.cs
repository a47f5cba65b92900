/*
 * Page model for the About page. It exposes a version label, two action cells for terms of use and
 * privacy policy, and the hidden menu command, which it delegates to a HiddenMenuHandler built
 * from the same injected services. On load it decides whether China-specific conditions apply. If
 * they do, the cells lose their right arrow image and both actions open an in-app page instead of
 * a browser URL.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Constants;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes;
using CommunityToolkit.Mvvm.Input;
using System.Windows.Input;

namespace OneApp.PageModels.Menu.About;

public class MenuAboutPageModel : FixedArchetypeModel
{
	private readonly CoreDeviceInformation _deviceInformation;
	private readonly INavigationService _navigationService;
	private readonly IStorageService _storageService;
	private readonly IDeviceInfoProvider _deviceInfoProvider;
	private readonly IRegionalCapabilityService _regionalCapabilityManager;
	/// <summary>
	/// Created and owned by this page model; DialogCommand simply exposes the handler's command.
	/// </summary>
	private readonly HiddenMenuHandler _hiddenMenuHandler;

	/// <summary>
	/// Stays false until OnDerivedLoadAsync finishes, so a tap before loading completes opens the
	/// browser URLs.
	/// </summary>
	private bool _showSpecialConditionsForChina;
	private string _version;
	private CommandActionCellViewModel _termsOfUseAction;
	private CommandActionCellViewModel _privacyPolicyAction;

	public MenuAboutPageModel(
		CoreDeviceInformation deviceInformation,
		IExternalAccessoryService externalAccessoryService,
		IAppConfiguration appConfiguration,
		IFeatureFlagManager featureFlagManager,
		IDialogService dialogService,
		ITinyMessengerHub messengerHub,
		INavigationService navigationService,
		IStorageService storageService,
		IProductList productList,
		IDeviceInfoProvider deviceInfoProvider,
		IMailComposerService mailComposerService,
		IRegionalCapabilityService regionalCapabilityManager,
		IAppLogsProvider appLogsProvider,
		IAppServices appServices)
	{
		PageTitle = Strings.FeatureResources.PageTitleAbout;

		_hiddenMenuHandler = new HiddenMenuHandler(
			featureFlagManager,
			deviceInformation,
			navigationService,
			mailComposerService,
			appServices,
			appLogsProvider,
			dialogService,
			messengerHub,
			appConfiguration,
			externalAccessoryService,
			productList);

		_termsOfUseAction = new CommandActionCellViewModel(
			Strings.FeatureResources.RegisterSentenceTerms,
			new RelayCommand(NavigateToTermsOfUse),
			rightFontImage: FontImageEnum.ArrowNext)
			{ AccessibleHint = true };

		_privacyPolicyAction = new CommandActionCellViewModel(
			Strings.FeatureResources.RegisterSentencePrivacyPolicy,
			new RelayCommand(NavigateToPrivacyPolicy),
			rightFontImage: FontImageEnum.ArrowNext)
			{ AccessibleHint = true };

		_deviceInformation = deviceInformation;
		_navigationService = navigationService;
		_storageService = storageService;
		_deviceInfoProvider = deviceInfoProvider;
		_regionalCapabilityManager = regionalCapabilityManager;
		// Joins the two parts with a dot, for example "3.2" and "145" give "3.2.145"; the Version
		// property then prefixes the localized header.
		_version = _deviceInfoProvider.VersionNumber + "." + _deviceInfoProvider.BuildVersionNumber;
	}

	public string Version => $"{Strings.FeatureResources.AboutLabelVersionHeader} {_version}";

	public ICommand DialogCommand => _hiddenMenuHandler.DialogCommand;

	public CommandActionCellViewModel TermsOfUseAction => _termsOfUseAction;

	public CommandActionCellViewModel PrivacyPolicyAction => _privacyPolicyAction;

	protected override async Task OnDerivedLoadAsync()
	{
		var isInChina = await _regionalCapabilityManager.CheckIfUserIsInChinaAsync();
		// True only on Android, and only when the stored preference or the regional check reports
		// China. For example, an iOS user in China gets false. The regional check is always
		// awaited, even when the stored preference is already true.
		_showSpecialConditionsForChina = (_storageService.LoadPreference("UserIsInChinaStorageKey", false) || isInChina) && _deviceInformation.PlatformType == PlatformType.Android;

		if (_showSpecialConditionsForChina)
		{
			// The arrow is removed only here; nothing in this page model sets it back.
			_termsOfUseAction.RightImage = null;
			_privacyPolicyAction.RightImage = null;
		}
	}

	private void NavigateToTermsOfUse()
	{
		if (_showSpecialConditionsForChina)
		{
			// The bool argument is false here for terms and true in NavigateToPrivacyPolicy for
			// the privacy policy.
			_navigationService.NavigateToChinesePrivacyPolicyOrTermsAndConditions(false);
		}
		else
		{
			// The returned task is discarded, so a failure to open the browser is not observed
			// here.
			_ = Browser.OpenAsync(LicenseConstants.TermsUrl);
		}
	}

	private void NavigateToPrivacyPolicy()
	{
		if (_showSpecialConditionsForChina)
		{
			_navigationService.NavigateToChinesePrivacyPolicyOrTermsAndConditions(true);
		}
		else
		{
			_ = Browser.OpenAsync(LicenseConstants.PrivacyUrl);
		}
	}
}
