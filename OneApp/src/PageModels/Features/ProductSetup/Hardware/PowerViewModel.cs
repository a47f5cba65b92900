/*
 * Shows the power step of hardware setup. On initialisation it reads the colour and product type
 * from the setup conductor's parameters and picks the text for that type. DH14 gets three bullet
 * lines, DE16 gets two, and both switch to the bullet layout and a "ready to connect" title. Any
 * other type gets one formatted paragraph built from its power header and body, with the type's
 * display name filled in. The footer button runs Next, which advances the conductor.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces.Factories;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Buttons.Settings;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Features.ProductSetup.Hardware;

/// <summary>
/// The power viewmodel is only used as a hardware stage.
/// </summary>
public class PowerViewModel : ImageContentArchetypeViewModel
{
	private string _productTypeDisplayName;
	private FormattedText _powerBodyText;
	private List<FormattedText> _powerBodyTextMultipleLines;
	private ColorMetadata _color;
	private bool _useBulletLayout;

	public PowerViewModel()
	{
		PageTitle = FeatureResources.PageTitlePower;
		FooterViewModel.IsStatic = true;
		FooterViewModel.UsePrimaryButton(FeatureResources.SetupProductFlowButtonNext, new GuardedRelayCommand(Next));
	}

	/// <summary>
	/// This is the same resource text as the footer button's label, exposed for binding.
	/// </summary>
	public string PrimaryButtonContent => FeatureResources.SetupProductFlowButtonNext;

	public FormattedText PowerBodyText 
	{
		get => _powerBodyText;
		private set => Set(ref _powerBodyText, value);
	}

	public List<FormattedText> PowerBodyTextMultipleLines
	{
		get => _powerBodyTextMultipleLines;
		private set => Set(ref _powerBodyTextMultipleLines, value);
	}

	public bool UseBulletLayout
	{
		get => _useBulletLayout;
		set => Set(ref _useBulletLayout, value);
	}

	public ColorMetadata Color 
	{ 
		get => _color; 
		private set => Set(ref _color, value);
	}
		
	protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
		// Without setup parameters nothing is set, so neither body text property has a value and
		// the bullet layout stays off.
		if (SetupConductor.Parameters is not null)
		{
			// A missing colour falls back to a new ColorMetadata, so bindings get an instance
			// rather than null.
			Color = SetupConductor.Parameters.Color ?? new();
			ProductType = SetupConductor.Parameters.ProductSetup?.ProductType;
			ProductImageType = ProductImageType.Power;
			_productTypeDisplayName = ProductType?.DisplayName;

			DeterminePowerText();
		}

		return base.OnViewInitializedAsync(parameters);
	}

	private async void Next()
	{
		await SetupConductor
			.NextComponentAsync();
	}

	private void DeterminePowerText()
	{
		// The `is true` check sends a null ProductType to the default branch instead of throwing.
		if(ProductType?.Equals(ProductTypeFactory.AllProducts.DH14) is true)
		{
			SetupDH14PowerText();
			UseBulletLayout = true;
		}
		else if(ProductType?.Equals(ProductTypeFactory.AllProducts.DE16) is true)
		{
			SetupDE16PowerText();
			UseBulletLayout = true;
		}
		else
		{
			SetupDefaultPowerText();
		}
	}
	
	private void SetupDH14PowerText()
	{
		// This replaces the title set in the constructor; only the DH14 and DE16 paths change it.
		PageTitle = FeatureResources.GenericReadyToConnectQuestion;
		PowerBodyTextMultipleLines = new List<FormattedText>
		{
			new (FeatureResources.PowerSetupMakeSureTurnedOn),
			new(FeatureResources.PowerSetupPutHeadsetOnHead),
			new(FeatureResources.PowerSetupH100BluetoothPairing)
		};
	}
	
	private void SetupDE16PowerText()
	{
		PageTitle = FeatureResources.GenericReadyToConnectQuestion;
		PowerBodyTextMultipleLines = new List<FormattedText>
		{
			new (FeatureResources.PowerSetupDE16LabelHeader),
			new(FeatureResources.PowerSetupDE16LabelBody)
		};
	}

	private void SetupDefaultPowerText()
	{
		// Without a display name there is nothing to format the templates with, so PowerBodyText
		// is left unset.
		if (_productTypeDisplayName is null)
			return;

		// SafeFormat puts the display name into the type's header and body templates.
		var header = ProductType?.HardwareSetup.PowerLabelHeader.SafeFormat(_productTypeDisplayName);
		var loremIpsum = ProductType?.HardwareSetup.PowerLabelBody.SafeFormat(_productTypeDisplayName);

		// An empty header makes the body alone the text; otherwise KeepConcat joins header and
		// body, and both paths then turn break keywords into new lines and bold tags into spans.
		if (string.IsNullOrEmpty(header))
		{
			PowerBodyText = new FormattedText(loremIpsum?.ReplaceBreakKeywordsWithNewLines(), true).ConvertBoldTagsToSpan();
		}
		else
		{
			PowerBodyText = new FormattedText(TempTextHelper.KeepConcat(header, loremIpsum).ReplaceBreakKeywordsWithNewLines(), true).ConvertBoldTagsToSpan();
		}
	}
}
