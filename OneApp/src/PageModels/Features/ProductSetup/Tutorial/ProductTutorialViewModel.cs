/*
 * Walks the user through a product's tutorial one page at a time during setup, keeping the page
 * title, body text, product image and footer progress in step with the current index. The
 * constructor reads the product info from the setup parameters, copies the mapped steps and shows
 * the first one. Next and Previous move the index and reassign CurrentStep, whose setter refreshes
 * the title, texts, progress and button. Pressing Next on the last step hands control to the setup
 * conductor's next component.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Extensions;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Images;

namespace OneApp.PageModels.Features.ProductSetup.Tutorial;

public class ProductTutorialViewModel : ContentArchetypeViewModel
{
	private int _totalSteps;
	private ProductTutorialStep _currentStep;
	private int _currentIndex;
	private ProductInfo _productInfo;
	private ProductImageType _productImage;
	private readonly List<ProductTutorialStep> _allSteps = new();
	private int _currentStepNumber;

	public ProductTutorialViewModel()
	{
		PreviousCommand = new RelayCommand(Previous);
		NextCommand = new RelayCommand(Next);
		FooterViewModel.UsePrimaryButton(OneApp.Strings.FeatureResources.GeneralNext, NextCommand);
		// This must come before SetUpSteps, which resolves the product type from this field.
		ProductInfo = SetupConductor.Parameters.ProductInfo;
		SetUpSteps();

		// Initialize with first step
		if (_allSteps.Count > 0)
		{
			_currentIndex = 0;
			CurrentStep = _allSteps[_currentIndex];
			ProductImage = CurrentStep.ImageType;
		}
	}

	public Action<ProductTutorialStep> OnCurrentStepChanged { get; set; }
	public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Parent;

	public RelayCommand NextCommand { get; }
	public RelayCommand PreviousCommand { get; }

	public bool IsInSetup => SetupConductor?.Parameters != null;

	public int TotalSteps
	{
		get => _totalSteps;
		set
		{
			Set(ref _totalSteps, value);
			FooterViewModel.ProgressIndicatorMaxSteps = value;
		}
	}

	public int CurrentStepNumber
	{
		get => _currentStepNumber;
		set
		{
			Set(ref _currentStepNumber, value);
			FooterViewModel.ProgressIndicatorCurrentStep = value;
		}
	}

	public ProductTutorialStep CurrentStep
	{
		get => _currentStep;
		// The setter reads _currentIndex, so callers must move the index before assigning. For
		// example, with three steps and index 2, the step number becomes 3 and the primary button
		// reads Done. The button is reset to Next first, so stepping back from the last step
		// restores its label.
		private set
		{
			Set(ref _currentStep, value);
			PageTitle = value.Title;
			CurrentStepNumber = _currentIndex + 1;
			RaisePropertyChanged(nameof(BodyText));
			RaisePropertyChanged(nameof(DescriptionText));

			FooterViewModel.UsePrimaryButton(OneApp.Strings.FeatureResources.GeneralNext, NextCommand);

			if (_currentIndex == _allSteps.Count - 1)
			{
				FooterViewModel.Primary.Text = OneApp.Strings.FeatureResources.GeneralDone;
			}

			// This fires before the caller updates ProductImage, so a handler still sees the
			// previous step's image.
			OnCurrentStepChanged?.Invoke(value);
		}
	}

	public FormattedText BodyText => new FormattedText(_currentStep.HelpText, true).ConvertBoldTagsToSpan();
	public FormattedText DescriptionText => new FormattedText(_currentStep.AdditionalHelpText.ReplaceBreakKeywordsWithNewLines(), true).ConvertBoldTagsToSpan();

	public ProductInfo ProductInfo
	{
		get => _productInfo;
		private set => Set(ref _productInfo, value);
	}

	public ProductImageType ProductImage
	{
		get => _productImage;
		private set => Set(ref _productImage, value);
	}

	protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
		=> base.OnViewInitializedAsync(parameters);

	private void Next()
	{
		if (_currentIndex < _allSteps.Count - 1)
		{
			_currentIndex++;
			CurrentStep = _allSteps[_currentIndex];
			ProductImage = CurrentStep.ImageType;
		}
		else
		{
			// Last step - move to next setup component
			SetupConductor.NextComponentAsync();
		}
	}

	private void Previous()
	{
		if (_currentIndex > 0)
		{
			_currentIndex--;
			CurrentStep = _allSteps[_currentIndex];
			ProductImage = CurrentStep.ImageType;
		}
	}

	/// <summary>
	/// Copies the mapped list so the mapper's shared list is never changed here. When there is no
	/// mapping, the list stays empty and TotalSteps becomes zero.
	/// </summary>
	private void SetUpSteps()
	{
		var productType = ProductTypeFactory.GetByProductInfo(_productInfo);
		var productSteps = ProductTutorialStepMapper.GetProductSteps(productType);

		if (productSteps != null)
		{
			_allSteps.Clear();
			_allSteps.AddRange(productSteps);
		}

		TotalSteps = _allSteps.Count;
	}
}
