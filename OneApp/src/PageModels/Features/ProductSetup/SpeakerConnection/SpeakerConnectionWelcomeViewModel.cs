/*
 * Welcome step of the speaker connection setup, showing a stereo pair kit image and a welcome text
 * for the product from the setup parameters. The primary button advances to the next setup
 * component, and the secondary button skips the whole current phase.
 */
using OneApp.Core.Models.Common.Text;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Application.Factories;

namespace OneApp.PageModels.Features.ProductSetup.SpeakerConnection;

public class SpeakerConnectionWelcomeViewModel : ImageTextArchetypeViewModel
{
	#region Constructors

	public SpeakerConnectionWelcomeViewModel()
	{
		PageTitle = FeatureResources.WirelessPowerLinkTitle;

		FooterViewModel.IsStatic = true;
		FooterViewModel.UseSecondaryButton(FeatureResources.GeneralLater, new GuardedRelayCommand(SkipWirelessPowerLink));
		FooterViewModel.UsePrimaryButton(FeatureResources.WirelessPowerLinkSetUpWithTv, new GuardedRelayCommand(SetUpWirelessPowerLink));
	}

	#endregion

	#region Event Handlers

	protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
		ProductInfo = SetupConductor.Parameters?.ProductInfo;
		// Uses the S58 product type when the setup parameters give none.
		ProductType = SetupConductor.Parameters?.ProductSetup?.ProductType ?? ProductTypeFactory.AllProducts.S58;
		ProductImageType = Core.Models.Images.ProductImageType.StereoPairKit;

		FormattedText = new FormattedText(FeatureResources.WirelessPowerLinkWelcomeDescriptionText);

		return base.OnViewInitializedAsync(parameters);
	}

	#endregion

	#region View Events

	/// <summary>
	/// The commands take synchronous actions, so these handlers are async void and their exceptions
	/// are not seen by the command.
	/// </summary>
	private async void SetUpWirelessPowerLink()
	{
		await SetupConductor.NextComponentAsync();
	}

	private async void SkipWirelessPowerLink()
	{
		await SetupConductor.SkipCurrentPhaseAsync();
	}

	#endregion
}
