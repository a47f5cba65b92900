/*
 * Lets the user agree to share usage data for a product's Chromecast source, inside or outside
 * product setup. OnViewInitializedAsync finds the product: during a New or Transfer setup it comes
 * from the setup conductor's parameters, and otherwise from the JabberIdKey navigation parameter.
 * Accept sends the opt-in first, then leaves the page; Decline leaves the page without sending
 * anything. Both leave the same way: in setup the conductor advances with all four skip flags
 * false, and otherwise the app navigates back to product info.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.ChromeCast;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Features.ProductSetup.GoogleCast;

public class GoogleChromecast2HelpImprovePageModel : ContentArchetypeViewModel
{
	/// <summary>
	/// Navigation parameter name whose value is only read when the page is not opened from setup.
	/// </summary>
	public const string JabberIdKey = "JabberIdKey";

	public GoogleChromecast2HelpImprovePageModel(IAppServices appServices, IAppManagers appManagers)
	{
		_appServices = appServices;
		_appManagers = appManagers;
		PageTitle = FeatureResources.GoogleCast20HelpImproveTitle;
			
		FooterViewModel.UseSecondaryButton(FeatureResources.GeneralDecline, new AsyncRelayCommand(DeclineAsync));
		FooterViewModel.UseHeroButton(FeatureResources.GeneralAccept, new AsyncRelayCommand(AcceptAsync));
	}
	
	private readonly IAppServices _appServices;
	private readonly IAppManagers _appManagers;
	private IProduct _product;

	public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Hamburger;

	protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
		// The setup context wins: during a New or Transfer setup, a JabberIdKey parameter is
		// ignored even if one is passed.
		if (IsFromSetup())
		{
			var product = SetupConductor.Parameters?.Product;
			// A null setup product leaves _product unset, so Accept skips the data call and only
			// advances.
			if(product is not null)
			{
				_product = product;
			}
		}
		else if(parameters.TryGetValue(JabberIdKey, out string jabberId) && !string.IsNullOrEmpty(jabberId))
		{
			// The resolved value is stored as is; a null result makes AgreeToSendDataToGoogleAsync
			// return early.
			_product = _appManagers.ProductList.ResolveByJabberId(jabberId);
		}

		return base.OnViewInitializedAsync(parameters);
	}
	
	/// <summary>
	/// The property pattern is false when Parameters is null and for any other start type, such as
	/// Reconfigure.
	/// </summary>
	private bool IsFromSetup() => SetupConductor.Parameters?.StartType is (SetupStartType.New or SetupStartType.Transfer);
	
	private Task DeclineAsync()
	{
		if (IsFromSetup())
		{
			return SetupConductor.NextComponentAsync(TaskParams.CreateSkipComponentsParameter(false, false, false, false));
		}
		else
		{
			GoBackToProductInfo();
			return Task.CompletedTask;
		}
	}

	private async Task AcceptAsync()
	{
		// The opt-in is awaited before leaving, so a failure notification appears first; the page
		// is left whatever the result.
		await AgreeToSendDataToGoogleAsync();

		if (IsFromSetup())
		{
			await SetupConductor.NextComponentAsync(TaskParams.CreateSkipComponentsParameter(false, false, false, false));
		}
		else
		{
			GoBackToProductInfo();
		}
	}

	private async Task AgreeToSendDataToGoogleAsync()
	{
		if (_product is null)
			return;

		// The loading indicator stays up until the call returns and any error notification has
		// been raised.
		using (PageLoader.CreateLoadingScope())
		{
			// A missing Chromecast source counts as failure (false), and so does a false reply;
			// either one shows the generic error.
			var result = await (_product?.Sources.ChromeCast?.SetShareUsageDataAsync(new ChromeCastSetupInfo(), true) ?? Task.FromResult(false));
			_logger.Info($"result for share data is {result}");

			if (!result)
				_appServices.Notification.ShowNotification(new(FeatureResources.GeneralError, NotificationType.Error));
		}
	}

	private void GoBackToProductInfo()
	{
		_appServices.Navigation.NavigateBackToProductInfo();
	}
}
