/*
 * Shows the lights step of hardware setup. The product type comes from the setup conductor's
 * parameters. On view initialisation, DetermineLightText builds the body from that type's lights
 * header and body, with bold tags turned into spans. The footer button and NextCommand both call
 * Next, which moves the conductor to its next component.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Application.Helpers;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Buttons.Settings;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Features.ProductSetup.Hardware
{
	/// <summary>
	/// The light viewmodel is only used as a hardware stage.
	/// </summary>
	public class LightsViewModel : ImageContentArchetypeViewModel
	{
		private FormattedText _lightsBodyText;
		
		public LightsViewModel()
		{
			PageTitle = FeatureResources.PageTitleLight;
			// NextCommand and the footer's guarded command both run the same Next method.
			NextCommand = new RelayCommand(Next);
			FooterViewModel.IsStatic = true;
			FooterViewModel.UsePrimaryButton(FeatureResources.SetupProductFlowButtonNext,
				new GuardedRelayCommand(Next));
		}

		public RelayCommand NextCommand { get; }

		public FormattedText LightsBodyText
		{
			get => _lightsBodyText;
			private set => Set(ref _lightsBodyText, value);
		}

		protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
		{
			// Parameters or ProductSetup can be null, leaving ProductType null, and then header
			// and body are both null.
			ProductType = SetupConductor.Parameters?.ProductSetup?.ProductType;
			ProductImageType = ProductImageType.Lights;
			DetermineLightText();
			
			return base.OnViewInitializedAsync(parameters);
		}
		
		private void DetermineLightText()
		{
			var header = ProductType?.HardwareSetup.LightsLabelHeader;
			var loremIpsum = ProductType?.HardwareSetup.LightsLabelBody;

			// KeepConcat joins the header and body into one string, and ConvertBoldTagsToSpan then
			// turns its bold tags into spans.
			LightsBodyText = new FormattedText(TempTextHelper.KeepConcat(header, loremIpsum), true).ConvertBoldTagsToSpan();
		}

		/// <summary>
		/// It is async void because the relay commands take a synchronous action; the conductor
		/// call is awaited inside.
		/// </summary>
		private async void Next()
		{
			await SetupConductor
				.NextComponentAsync();
		}
	}
}
