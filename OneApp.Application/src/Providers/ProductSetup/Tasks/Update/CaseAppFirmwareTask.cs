/*
 * Runs a charging-case firmware update over BLE once the case has restarted in FOTA mode.
 * OnExecuteAsync first secures a connection to a case that matches the product's serial and
 * carries the FOTA marker, using GetFotaCaseAsync and IsFotaCaseFound when the current case is not
 * connected. For a PlayCaseBleProduct it then drives a FotaControl and waits on a
 * TaskCompletionSource. That source is settled from the control's StatusChanged events:
 * OnStatusChanged reports progress through PackageStatus, signals success through Complete, and
 * passes failures on as exceptions. The task-level fields are shared state between the awaited
 * flow and these event handlers, so they are all set before any handler can run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;
using OneApp.Play;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio;
using Plugin.BLE.Abstractions.Contracts;
using static OneApp.Utilities.Factories.SetupErrorMessageFactory;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update;

public class CaseAppFirmwareTask : SoftwareUpdateSetupTaskBase
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CaseAppFirmwareTask));

	private readonly IBleDiscoveryManager _bleDiscoveryManager;

	private readonly ICaseManager _caseManager;

	private readonly IAppEssentialsService _appEssentialsService;

	private readonly ITinyMessengerHub _tinyMessengerHub;

	/// <summary>
	/// Awaited by OnExecuteAsync until the FOTA transfer finishes; completed by Complete or faulted
	/// by OnStatusChanged, and nulled after a FotaException so later events do nothing.
	/// </summary>
	private TaskCompletionSource<bool> _completionSource;

	private IRalvinexCaseBleProduct _caseProduct;

	private SetupParameters _parameters;

	/// <summary>
	/// Stays false until UpdateAsync returns, so PackageStatus ignores any progress events raised
	/// before then.
	/// </summary>
	private bool _doneCalculatingPackages;

	private SetupExecutionContext _executionContext;

	public CaseAppFirmwareTask(IBleDiscoveryManager bleDiscoveryManager, ICaseManager caseManager, IAppLoader appLoader, IAppEssentialsService appEssentialsService, ITinyMessengerHub tinyMessengerHub, ISoftwareUpdateMonitor softwareUpdateMonitor)
		: base(appLoader, softwareUpdateMonitor)
	{
		_bleDiscoveryManager = bleDiscoveryManager;
		_caseManager = caseManager;
		_appEssentialsService = appEssentialsService;
		_tinyMessengerHub = tinyMessengerHub;
	}

	protected override void OnAppGoToBackground()
	{
		base.OnAppGoToBackground();
		_logger.Warn("app went to background");
	}

	protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default(CancellationToken))
	{
		_parameters = parameters;
		_executionContext = executionContext;
		// A fresh source is created on every run, so a result or exception left over from an
		// earlier run cannot end this one.
		_completionSource = new TaskCompletionSource<bool>();
		UpdateMonitorWithStateOnly(CommonSoftwareUpdateStatesEnum.Awaiting);
		_logger.Info("Preparing software update 2/2");
		_logger.Info("Starting update");
		_tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.Started(_parameters.Product.ProductInfo.Serial));
		_caseProduct = _caseManager.CaseProduct;
		// Waits five seconds before checking the case connection; the delay observes the token, so
		// cancelling here throws before any connection work starts.
		await Task.Delay(5000, cancellationToken);
		try
		{
			// A null case is treated the same as a disconnected one: the case is looked up again
			// as a FOTA-mode device.
			if (_caseProduct?.IsBleConnected != true)
			{
				_logger.Info("connecting to case in fota mode");
				await GetFotaCaseAsync(parameters);
			}
			else if (_caseProduct?.FriendlyName?.Contains(BleCommonConstants.FotaMode) == false)
			{
				_logger.Info("case is not in fota mode - somewhere it did not disconnect");
				await _caseProduct.DisconnectAsync(cancellationToken);
			}
		}
		catch (SetupTaskException setupTaskException)
		{
			_logger.Error("something wrong connecting the case");
			ErrorMessageBlock errorMessage = OTAErrorMessagesFactory.ConstructCaseOTATimeoutOnNotificationsMessage(OneApp.Strings.FeatureResources.GeneralChargingCase.SafeFormat(parameters.Product.ProductType.DisplayName));
			_tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.Failed(_parameters.Product.ProductInfo.Serial));
			SetErrorMessage(errorMessage, $"Exception/SetupTaskException Failed to update case - fota status changed {setupTaskException}");
		}
		await Task.Delay(5000, cancellationToken);
		using (_appEssentialsService.KeepScreenTurnedOn())
		{
			try
			{
				if (_caseProduct is PlayCaseBleProduct playCaseProduct)
				{
					try
					{
						// Polls every 500 ms and tries a connection of at most 25 seconds each
						// round; any device is accepted by the filter because the product instance
						// is already chosen.
						while (!_caseProduct.IsBleConnected && !cancellationToken.IsCancellationRequested)
						{
							await Task.Delay(500, cancellationToken);
							if (!_caseProduct.IsBleConnected)
							{
								await _caseProduct.ConnectAsync((IDevice d) => true, new CancellationTokenSource(PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds).Token);
							}
						}
					}
					catch (Exception ex)
					{
						_logger.Error($"something went wrong connecting to case in FOTA mode {ex} {ex.StackTrace}");
						_tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.Failed(_parameters.Product.ProductInfo.Serial));
						ErrorMessageBlock errorMessage = OTAErrorMessagesFactory.ConstructCaseOTAUpdateFailedMessage(OneApp.Strings.FeatureResources.GeneralChargingCase.SafeFormat(parameters.Product.ProductType.DisplayName));
						SetErrorMessage(errorMessage, $"something went wrong connecting to case in FOTA mode {ex} {ex.StackTrace}");
					}
					OneApp.SharedPortableAudio.Extensions.FOTA.FotaControl fotaControl = new OneApp.SharedPortableAudio.Extensions.FOTA.FotaControl(playCaseProduct, _bleDiscoveryManager);
					// InitializeAsync returning false is turned into a FotaException below, so it
					// is reported through the same failure path as a failed transfer.
					bool initialized = await fotaControl.InitializeAsync();
					try
					{
						if (initialized)
						{
							_tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.Started(_parameters.Product.ProductInfo.Serial));
							// The handler is attached before UpdateAsync starts, so status events
							// raised during the transfer reach OnStatusChanged.
							fotaControl.StatusChanged += OnStatusChanged;
							await fotaControl.UpdateAsync(_parameters.SoftwareUri);
							_doneCalculatingPackages = true;
							// Resumes only after OnStatusChanged settles the source; a faulted
							// source makes this await rethrow, and the catch below or the outer
							// catch handles it according to the exception's type.
							await _completionSource.Task;
							fotaControl.StatusChanged -= OnStatusChanged;
							await fotaControl.DisposeAsync();
							_logger.Info("let's dispose of the fota case - update was successful");
							await Task.Delay(5000, cancellationToken);
						}
						else
						{
							_logger.Error("Can't initialize case, for update! (Mostly because it can't connect to case)");
							throw new OneApp.Utilities.Exceptions.FotaException();
						}
					}
					catch (OneApp.Utilities.Exceptions.FotaException ex)
					{
						_logger.Error($"something wrong updating the fota object {ex}");
						ErrorMessageBlock errorMessage = OTAErrorMessagesFactory.ConstructCaseOTAUpdateFailedMessage(OneApp.Strings.FeatureResources.GeneralChargingCase.SafeFormat(parameters.Product.ProductType.DisplayName));
						fotaControl.StatusChanged -= OnStatusChanged;
						// Clearing the source makes later TrySetResult or TrySetException calls
						// from late status events no-ops.
						_completionSource = null;
						_tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.Failed(_parameters.Product.ProductInfo.Serial));
						SetErrorMessage(errorMessage, $"Failed to update fota object - fota status changed {ex}");
					}
				}
				else
				{
					_tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.Failed(_parameters.Product.ProductInfo.Serial));
					ErrorMessageBlock errorMessage = OTAErrorMessagesFactory.ConstructCaseOTAUpdateFailedMessage(OneApp.Strings.FeatureResources.GeneralChargingCase.SafeFormat(parameters.Product.ProductType.DisplayName));
					SetErrorMessage(errorMessage, $"Failed to update case - case was {_caseProduct} ");
				}
			}
			catch (Exception ex)
			{
				_logger.Error($"something wrong with case update {ex}");
				_tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.Failed(_parameters.Product.ProductInfo.Serial));
				ErrorMessageBlock errorMessage = OTAErrorMessagesFactory.ConstructCaseOTAUpdateFailedMessage(OneApp.Strings.FeatureResources.GeneralChargingCase.SafeFormat(parameters.Product.ProductType.DisplayName));
				SetErrorMessage(errorMessage, $"Failed to update case - fota status changed {ex}");
			}
		}
	}

	/// <summary>
	/// Checks events in order: completion wins, then an error or the app being in the background
	/// faults the wait, and every other event is treated as progress.
	/// </summary>
	private void OnStatusChanged(object sender, OneApp.SharedPortableAudio.Extensions.FOTA.FotaStatus e)
	{
		if (e.Complete)
		{
			_logger.Info("Completed FOTA update");
			if (_parameters != null)
			{
				_tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.FOTACompleted(_parameters.Product.ProductInfo.Serial));
			}
			Complete();
		}
		else if (e.FotaException != null || OneApp.Utilities.App.ApplicationStateHandler.ApplicationState == OneApp.Utilities.App.ApplicationState.Background)
		{
			_completionSource?.TrySetException(e.FotaException ?? new OneApp.Utilities.Exceptions.FotaException());
		}
		else
		{
			PackageStatus(e.TotalPackages, e.SentPackages);
		}
	}

	/// <summary>
	/// Converts sent and total packages into a whole percentage; for example 37 of 120 gives 30.83,
	/// rounded to 31 and reported as in progress, while 120 of 120 gives 100 and reports Succeeded.
	/// A total of zero is skipped to avoid dividing by zero.
	/// </summary>
	private void PackageStatus(int total, int sent)
	{
		if (_doneCalculatingPackages && total != 0)
		{
			// Math.Round with default midpoint handling rounds halves to even, so 1 of 8 (12.5)
			// reports 12.
			double percentage = Math.Round((double)sent / total * 100.0, 0);
			if (percentage < 100.0)
			{
				_logger.Info($"PackageStatus updating; percentage={percentage}");
				UpdateMonitorWithProgress(CommonSoftwareUpdateStatesEnum.InProgress, percentage);
			}
			else
			{
				_logger.Info("PackageStatus Fininishing case update");
				UpdateMonitorWithStateOnly(CommonSoftwareUpdateStatesEnum.Succeeded);
			}
		}
	}

	/// <summary>
	/// Declared async void so the synchronous event handler can call it; the 250 ms delay runs
	/// before the awaited flow resumes, and TrySetResult does nothing if the source is already
	/// settled or nulled.
	/// </summary>
	private async void Complete()
	{
		_logger.Info("Completed FOTA update and continue to Register");
		await Task.Delay(250);
		_completionSource?.TrySetResult(result: true);
	}

	/// <summary>
	/// Scans for at most ten seconds for a case that passes IsFotaCaseFound; if the scan yields
	/// nothing, the case the manager already holds is used, provided it passes the same check.
	/// </summary>
	private async Task GetFotaCaseAsync(SetupParameters parameters)
	{
		try
		{
			using CancellationTokenSource fotaCaseToken = new CancellationTokenSource(TimeSpan.FromSeconds(10.0));
			_logger.Info("GetFotaCaseAsync trying to find case");
			_caseProduct = await _bleDiscoveryManager.FindCaseAsync((IRalvinexCaseBleProduct x) => IsFotaCaseFound(x, parameters), fotaCaseToken.Token);
			if (_caseProduct == null && IsFotaCaseFound(_caseManager.CaseProduct, parameters))
			{
				_caseProduct = _caseManager.CaseProduct;
			}
		}
		catch (Exception ex)
		{
			_logger.Error(ex, "Can't get fota case - GetFotaCaseAsync");
			if (_parameters?.Product?.ProductInfo != null)
			{
				_tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.Failed(_parameters.Product.ProductInfo.Serial));
			}
			ErrorMessageBlock errorMessage = OTAErrorMessagesFactory.ConstructCaseOTAUpdateFailedMessage(OneApp.Strings.FeatureResources.GeneralChargingCase.SafeFormat(parameters.Product.ProductType.DisplayName));
			SetErrorMessage(errorMessage, $"Failed to update case - GetFotaCaseAsync {ex}");
		}
	}

	/// <summary>
	/// Requires both a serial equal to the product's serial and the FOTA marker in the device name
	/// or the friendly name. The product's own serial is used first, with the serial read from the
	/// BLE device as a fallback.
	/// </summary>
	private bool IsFotaCaseFound(IRalvinexCaseBleProduct bleProduct, SetupParameters parameters)
	{
		try
		{
			if (bleProduct != null)
			{
				_logger.Info("IsFotaCaseFound trying to match serials between earbuds and bleProduct - hopefully it is a FOTA case");
				string serial = bleProduct.Serial ?? bleProduct.Device.GetSerial();
				bool serialMatches = serial != null && serial == parameters.Product.ProductInfo.Serial;
				bool hasFotaMarker = (bleProduct.Device.Name?.Contains(BleCommonConstants.FotaMode) ?? false) || (bleProduct.FriendlyName?.Contains(BleCommonConstants.FotaMode) ?? false);
				return serialMatches && hasFotaMarker;
			}
			return false;
		}
		catch (Exception ex)
		{
			_logger.Error(ex, "Can't get fota case - IsFotaCaseFound");
			if (_parameters?.Product?.ProductInfo != null)
			{
				_tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.Failed(_parameters.Product.ProductInfo.Serial));
			}
			ErrorMessageBlock errorMessage = OTAErrorMessagesFactory.ConstructCaseOTAUpdateFailedMessage(OneApp.Strings.FeatureResources.GeneralChargingCase.SafeFormat(parameters.Product.ProductType.DisplayName));
			SetErrorMessage(errorMessage, $"Failed to update case - IsFotaCaseFound {ex}");
		}
		return false;
	}
}
