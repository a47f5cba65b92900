/*
 * Builds and shows a menu of diagnostic actions behind a single command. The constructor reads the
 * feature-flag text once and binds DialogCommand to DisplayHiddenMenu, which rebuilds the item
 * list on every invocation and passes it to the dialog service. Each item pairs a label with a
 * handler that mostly forwards to navigation, logging or log-sharing services. Extra items appear
 * only outside the Live environment, and a further group appears only on iOS within that. Sending
 * logs first asks the log provider which sharing route to take, then either uploads the logs or
 * hands them to the mail composer.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Notification;
using OneApp.Logging;
using OneApp.Play.Threading.Extensions;
using System.Windows.Input;
using NotificationType = OneApp.Core.Models.Messaging.NotificationType;

namespace OneApp.PageModels.Menu.About;

public class HiddenMenuHandler
{
	/// <summary>
	/// Static, so every instance writes through the same logger.
	/// </summary>
	protected static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(HiddenMenuHandler));
	private readonly CoreDeviceInformation _deviceInformation;
	private readonly IProductList _productList;
	private readonly INavigationService _navigationService;
	private readonly IExternalAccessoryService _externalAccessoryService;
	private readonly IAppConfiguration _appConfiguration;
	private readonly IDialogService _dialogService;
	private readonly ITinyMessengerHub _messengerHub;
	private readonly IAppLogsProvider _appLogsProvider;
	private readonly IAppServices _appServices;
	private readonly IMailComposerService _mailComposerService;
	private readonly IPlatformLoggerFactory _platformLoggerFactory;

	/// <summary>
	/// Assigned only in the constructor, so flags changed later affect neither whether "Show
	/// Feature Flags" appears nor the text it shows until a new handler is built.
	/// </summary>
	private string _featureFlags;

	public HiddenMenuHandler(
		IFeatureFlagManager featureFlagManager,
		CoreDeviceInformation deviceInformation,
		INavigationService navigationService,
		IMailComposerService mailComposerService,
		IAppServices appServices,
		IAppLogsProvider appLogsProvider,
		IDialogService dialogService,
		ITinyMessengerHub messengerHub,
		IAppConfiguration appConfiguration,
		IExternalAccessoryService externalAccessoryService,
		IProductList productList)
	{
		_deviceInformation = deviceInformation;
		_navigationService = navigationService;
		// Taken from the static LoggerFactory rather than injected; both the trace-logging and the
		// log-deletion items act on this factory.
		_platformLoggerFactory = LoggerFactory.PlatformLoggerFactory;
		_mailComposerService = mailComposerService;
		_appServices = appServices;
		_appLogsProvider = appLogsProvider;
		_dialogService = dialogService;
		_messengerHub = messengerHub;
		_appConfiguration = appConfiguration;
		_externalAccessoryService = externalAccessoryService;
		_productList = productList;

		_featureFlags = featureFlagManager.GetFeatureFlagsAsString();
		DialogCommand = new RelayCommand(DisplayHiddenMenu);
	}

	public event EventHandler<(string productName, string variantName)>? NotificationSelected;

	public ICommand DialogCommand { get; }

	/// <summary>
	/// Items appear in the order they are added. Counted: a Live build with no flag text gets 6
	/// items; a non-Live iOS build with flag text gets 6 + 1 + 8 + 5 = 20, including the two
	/// separators.
	/// </summary>
	private MenuInfo ConstructMenuInfo()
	{
		var menuInfo = new MenuInfo();

		menuInfo.MenuItemInfos.Add(new MenuItemInfo("View full log", NavigateToLogViewer, "ViewLog"));
		menuInfo.MenuItemInfos.Add(new MenuItemInfo("View warnings and errors", NavigateToLogViewerWarningsAndErrorsOnly, "ViewLogWarnings"));
		menuInfo.MenuItemInfos.Add(new MenuItemInfo("Increase logging", IncreaseLogging, "IncreaseLogging"));
		menuInfo.MenuItemInfos.Add(new MenuItemInfo("Send logs to email", SendLogsToEmail, "SendLogsToEmail"));
		menuInfo.MenuItemInfos.Add(new MenuItemInfo("Delete log file", DeleteLogFile, "DeleteLogFile"));
		menuInfo.MenuItemInfos.Add(new MenuItemInfo("Activate FeatureFlag", ActivateFeatureFlag, "ActivateFeatureFlag"));

		if (!string.IsNullOrEmpty(_featureFlags))
		{
			menuInfo.MenuItemInfos.Add(new MenuItemInfo("Show Feature Flags", ShowFeatureFlags, "FeatureFlags"));
		}

		if (_appConfiguration.AppEnvironment != Core.Models.AppEnvironment.Live)
		{
			// Separator rows have no action and an empty identifier.
			menuInfo.MenuItemInfos.Add(new MenuItemInfo("-----", null, string.Empty));
			menuInfo.MenuItemInfos.Add(new MenuItemInfo("Disable Software Update", DisableSoftwareUpdate, "DisableSoftwareUpdate"));
			menuInfo.MenuItemInfos.Add(new MenuItemInfo("Enable multi setup for mozart", EnableMultiSetupMozart, "EnableMultiSetupMozart"));
			menuInfo.MenuItemInfos.Add(new MenuItemInfo("Test notifications (iOS will display in 6 sec)", MakeNotification, "TestNotifications"));
			menuInfo.MenuItemInfos.Add(new MenuItemInfo("Crash app", CrashApp, "CrashApp"));
			menuInfo.MenuItemInfos.Add(new MenuItemInfo("Product selector", OpenProductSelector, "ProductSelector"));
			menuInfo.MenuItemInfos.Add(new MenuItemInfo("Local caches", OpenLocalCaches, "LocalCaches"));

			menuInfo.MenuItemInfos.Add(new MenuItemInfo("-----", null, string.Empty));

			// This check sits inside the non-Live branch, so Live iOS builds never get these
			// items.
			if (_deviceInformation.PlatformType == PlatformType.iOS)
			{
				menuInfo.MenuItemInfos.Add(new MenuItemInfo("In app pairing picker", () => _externalAccessoryService.ShowBluetoothPairingAsync(), "StartExternalAccessoryProtocolSession"));
				menuInfo.MenuItemInfos.Add(new MenuItemInfo("Go to MFi Certification", GoToMfiCertification, "MFi Certification"));
				menuInfo.MenuItemInfos.Add(new MenuItemInfo("StartExternalAccessoryProtocolSession", _externalAccessoryService.StartExternalAccessoryProtocolSession, "StartExternalAccessoryProtocolSession"));
				menuInfo.MenuItemInfos.Add(new MenuItemInfo("Send bytes", _externalAccessoryService.SendBytes, "Send bytes"));
				menuInfo.MenuItemInfos.Add(new MenuItemInfo("StopExternalAccessoryProtocolSession", _externalAccessoryService.StopExternalAccessoryProtocolSession, "StopExternalAccessoryProtocolSession"));
			}
		}

		return menuInfo;
	}

	private void DisplayHiddenMenu()
	{
		// Built fresh on each tap, so the environment and platform checks are evaluated again
		// every time the menu opens.
		var data = ConstructMenuInfo().MenuItemInfos.ToList();

		_dialogService.ShowDialogMenu(data);
	}

	private void EnableMultiSetupMozart()
	{
		_navigationService.NavigateToEnableMultiSetup();
	}

	private async void ShowFeatureFlags()
	{
		await _dialogService.ShowMessageAsync(_featureFlags, "Feature flags");
	}

	private void ActivateFeatureFlag()
	{
		_navigationService.NavigateToFeatureFlagEnabler();
	}

	private void GoToMfiCertification()
	{
		_navigationService.Developer.NavigateToMfiCertification();
	}

	/// <summary>
	/// The exception is thrown on a thread-pool thread after 100 ms and rethrown at the await
	/// inside this async void method, where no caller can catch it.
	/// </summary>
	private async void CrashApp()
	{
		await Task.Run(async () =>
		{
			await Task.Delay(100);
			throw new Exception("Intentional Exception thrown to crash App from the About view");
		});
	}

	private void IncreaseLogging()
	{
		// The 20-minute span is also hard-coded in the notification text and the trace message, so
		// all three must change together.
		_platformLoggerFactory.EnableTraceLoggingForLimitedTime(TimeSpan.FromMinutes(20));

		_messengerHub.Publish(new NotificationMessage("Increased logging for 20 minutes", NotificationType.Info, CooldownDuration.None, null, null));
		_logger.Trace(() => $"Logging increased to trace for 20 minutes");
	}

	private async void DeleteLogFile()
	{
		// A true result is treated as cancellation and leaves the log file in place; only the
		// other answer deletes it and publishes the success notice.
		var wasCancelled = await _dialogService.ShowPromptAsync("Sure you want to delete the logs?", "Delete logs", "Cancel", "Delete");

		if (wasCancelled)
		{
			return;
		}

		_platformLoggerFactory.DeleteCurrentLogFile();

		_messengerHub.Publish(new NotificationMessage("Log deleted", NotificationType.Success, CooldownDuration.None, null, null));
	}

	private void DisableSoftwareUpdate()
	{
		_navigationService.NavigateToDisableSoftwareUpdate();
	}

	private void NavigateToLogViewer()
	{
		_navigationService.NavigateToLogViewer(false);
	}

	private void NavigateToLogViewerWarningsAndErrorsOnly()
	{
		_navigationService.NavigateToLogViewer(true);
	}

	private async void MakeNotification()
	{
	}

	private void OpenProductSelector()
	{
		_navigationService.NavigateToProductSetupSelector();
	}

	private void OpenLocalCaches()
	{
		_navigationService.Developer.NavigateToLocalCaches();
	}

	private async void SendLogsToEmail()
	{
		// Only these two route strings do anything; any other value, null included, ends the
		// method silently with no notification.
		switch (await _appLogsProvider.GetSharingOptionsAsync())
		{
			case "UploadAppLogsToPHC":
				await UploadToPHCAsync();
				break;
			case "ShareBySystemSheet":
				await ShowShareOptions();
				break;
		}
	}

	private async Task UploadToPHCAsync()
	{
		_logger.Debug(() => $"send to phc");

		var wasOperationSuccess = await _appLogsProvider.UploadAppLogsToPHCAsync();

		// Returns early so a failed upload shows only the failure notification and never the
		// success one.
		if (!wasOperationSuccess)
		{
			_appServices.Notification.ShowNotification(new NotificationMessage(Strings.FeatureResources.AboutUploadLogsToPHCError, NotificationType.Failure, CooldownDuration.None, null, null));

			return;
		}

		_appServices.Notification.ShowNotification(new NotificationMessage(Strings.FeatureResources.AboutUploadLogsToPHCSuccess, NotificationType.Success, CooldownDuration.None, null, null));
	}

	private async Task ShowShareOptions()
	{
		var result = await _appLogsProvider.GetAppLogsAsync();

		// A null result shows the failure notification and skips the mail composer; any other
		// result is passed to it as attachments.
		if (result is null)
		{
			_appServices.Notification.ShowNotification(new NotificationMessage(Strings.FeatureResources.AboutUploadLogsToPHCError, NotificationType.Failure, CooldownDuration.None, null, null));

			return;
		}

		_mailComposerService.SendAttachments(result);
	}
}
