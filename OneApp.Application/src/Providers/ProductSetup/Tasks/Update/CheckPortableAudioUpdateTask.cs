/*
 * Decides during product setup whether a portable audio product should enter the software update
 * phase, setting SkipCurrentPhase on the execution context when it should not. Audio case play
 * types and products without in-setup update support are skipped immediately. Products with a
 * known product error follow a stricter path that throws SetupTaskException when a required update
 * is missing or the battery is too low. Other products are skipped when the general requirement
 * check fails. Finally the phase runs only when the product's own update check reports an
 * available update.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Session;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Application.SoftwareUpdate;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Application.SoftwareUpdate.ProductErrorHandling;
using OneApp.Application.SoftwareUpdate.UpdateChecking;
using OneApp.Cloud;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Managers;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Helpers;
using PlayType = OneApp.Core.Models.Product.Configurations.PlayProductTypesEnum;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update;

public abstract class CheckPortableAudioUpdateTask : SoftwareUpdateSetupTaskBase
{
	private readonly SoftwareUpdateInfoRetriever _updateInfoRetriever;

	private readonly PortableSoftwareRequirementChecker _softwareUpdateRequirementChecker = new PortableSoftwareRequirementChecker();

	private readonly KnownProductErrorEvaluator _knownProductErrorEvaluator = new KnownProductErrorEvaluator();

	private readonly ILogger _logger = LoggerFactory.CreateLogger("CheckPortableAudioUpdateTask");

	protected CheckPortableAudioUpdateTask(IAppServices appServices, IRepository repository, ISessionManager sessionManager, IAppLoader appLoader, ISoftwareUpdateMonitor softwareUpdateMonitor)
		: base(appLoader, softwareUpdateMonitor)
	{
		_updateInfoRetriever = new SoftwareUpdateInfoRetriever(appServices, repository, sessionManager);
	}

	protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default(CancellationToken))
	{
		Unfinished.Tango.FUTURE("Have a chat about what to do with this in the future");
		// The three case play types are skipped here before any capability or update check,
		// whatever their update support.
		if (ProductTypeFactory.GetByProductInfo(parameters.ProductInfo).Capabilities.PortableAudioCapabilities.PlayType == PlayType.AudioCase || ProductTypeFactory.GetByProductInfo(parameters.ProductInfo).Capabilities.PortableAudioCapabilities.PlayType == PlayType.AudioCaseNano || ProductTypeFactory.GetByProductInfo(parameters.ProductInfo).Capabilities.PortableAudioCapabilities.PlayType == PlayType.AudioCaseMicro)
		{
			executionContext.SkipCurrentPhase = true;
		}
		else if (!ProductTypeFactory.GetByProductInfo(parameters.ProductInfo).Capabilities.PortableAudioCapabilities.SupportsUpdateInSetup)
		{
			executionContext.SkipCurrentPhase = true;
		}
		else
		{
			SetTaskLoadingState(enabled: true);
			KnownProductErrorEvaluation evaluation = _knownProductErrorEvaluator.EvaluateProduct(parameters.ProductInfo);
			// Products with no known error are skipped quietly when requirements fail; products
			// with a known error instead get the stricter check, which throws rather than
			// skipping.
			if (!evaluation.HasKnownProductError)
			{
				if (!(await _softwareUpdateRequirementChecker.CanStartUpdate(parameters.Product)))
				{
					executionContext.SkipCurrentPhase = true;
					// The loading state is turned off before this early return because the reset
					// at the end of the method is not reached from here.
					SetTaskLoadingState(enabled: false);
					return;
				}
			}
			else
			{
				await PerformSpecialPreUpdateRequirementsCheckAsync(evaluation, parameters.Product);
			}
			if (!(await CheckForAvailableUpdatesAsync(parameters)))
			{
				executionContext.SkipCurrentPhase = true;
			}
			SetTaskLoadingState(enabled: false);
		}
	}

	/// <summary>
	/// Returns true only when the product's update check returns UpdateAvailable; a null product or
	/// null SoftwareUpdate gives false.
	/// </summary>
	private async Task<bool> CheckForAvailableUpdatesAsync(SetupParameters parameters)
	{
		// Outside live builds, Syrotec products also get SoftwareVersionTarget set to the new
		// version formatted with four parts, or null when no new version is reported.
		if (!StaticBuildTypeManager.IsLiveAnyWhere && parameters.Product is ISyrotecProduct syrotecProduct)
		{
			AppProductSoftwareUpdateInfo appProductSoftwareUpdateInfo = await _updateInfoRetriever.RetreiveProductSoftwareUpdateInfoAsync(syrotecProduct);
			parameters.SoftwareVersionTarget = appProductSoftwareUpdateInfo.UpdateInfo?.NewVersion is { } newVersion ? VersionHelper.ConvertVersionToString(newVersion.Version, 4) : null;
		}
		if (parameters.Product?.SoftwareUpdate != null)
		{
			return await parameters.Product.SoftwareUpdate.CheckForUpdateAvailableAsync() == SetupUpdateCheckState.UpdateAvailable;
		}
		return false;
	}

	/// <summary>
	/// Only the two "update required" errors are checked; None and the "no update required" errors
	/// fall through with no check, as does any value not listed.
	/// </summary>
	private async Task PerformSpecialPreUpdateRequirementsCheckAsync(KnownProductErrorEvaluation evaluation, IProduct product)
	{
		_logger.Info("The product has a special error, which means we handle it in a special way");
		switch (evaluation.KnownProductError)
		{
		case KnownProductErrorsEnum.BatteryIssueUpdateRequired:
		case KnownProductErrorsEnum.HighResSamplingRateIssueUpdateRequired:
			if (!(await _softwareUpdateRequirementChecker.HasSoftwareUpdateAsync(product)))
			{
				throw new SetupTaskException("No update, but an update is required")
				{
					ErrorMessage = new ErrorMessageBlock(FeatureResources.GeneralNoUpdateDetected, FeatureResources.UpdateRequiredToFixCriticalIssue)
				};
			}
			if (!(await _softwareUpdateRequirementChecker.DoesPortableProductHaveSufficientBatteryAsync(product)))
			{
				throw new SetupTaskException("The product has insufficient power for update")
				{
					ErrorMessage = new ErrorMessageBlock(FeatureResources.GeneralLowBattery, FeatureResources.GeneralChargeToXXXProcentagesToInstallUpdate.SafeFormat(30))
				};
			}
			break;
		case KnownProductErrorsEnum.None:
		case KnownProductErrorsEnum.BatteryIssueNoUpdateRequired:
		case KnownProductErrorsEnum.HighResSamplingRateIssueNoUpdateRequired:
			break;
		}
	}
}
