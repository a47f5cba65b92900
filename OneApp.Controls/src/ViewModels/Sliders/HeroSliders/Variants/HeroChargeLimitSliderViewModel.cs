using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.ViewModels.Sliders.HeroSliders.Variants
{
	/// <summary>
	/// This slider is used for the battery charging limit
	/// </summary>
	public class HeroChargeLimitSliderViewModel : HeroSliderViewModelBase
	{
		/// <summary>
		/// The only hero slider command set here is the touch-release one; the throttled command
		/// stays null unless set from outside.
		/// </summary>
		public HeroChargeLimitSliderViewModel()
		{
			ChargeLimitTextViewModel = new LabelViewModel(true);

			SliderTouchReleasedWithNewValueCommand = new RelayCommand<double>(OnSliderTouchReleasedWithNewValue);
		}

		/// <summary>
		/// Gets / sets the charge limit changed command
		/// </summary>
		public RelayCommand<int> ChargerLimitChangedCommand { get; set; }

		/// <summary>
		/// Is executed when the user stops sliding the slider and has set a new value.
		/// </summary>
		/// <param name="newSliderValue"></param>
		private void OnSliderTouchReleasedWithNewValue(double newSliderValue)
		{
			// The argument is ignored and the current SliderValue is used. The double is cut to an
			// int, so 2.7 becomes step 2, which is 90%.
			var chargeLimitValue = ConvertChargeLimitStepToChargeLimitValue((HeroChargeLimitSliderStepsEnum)(int)SliderValue);

			ChargerLimitChangedCommand?.TryExecute(chargeLimitValue);
		}

		/// <summary>
		/// Gets the textview model for the battery charging limit label
		/// </summary>
		public LabelViewModel ChargeLimitTextViewModel { get; }

		/// <summary>
		/// Sets battery charging limit from code
		/// </summary>
		public void SetSlideValueFromCode(double chargeLimit)
		{
			// Only exact values are mapped; 87 becomes the full charge step.
			var chargeLimitStep = ConvertChargeLimitValueToChargeLimitStep(chargeLimit);

			// The change is not sent back to the device, so the label has to be refreshed by hand.
			UpdateSliderValueWithoutInvokation((int)chargeLimitStep);

			UpdateChargeLimitText();
		}

		/// <summary>
		/// Is called when the slider value has changed.
		/// </summary>
		protected override void OnSliderValueChanged()
		{
			UpdateChargeLimitText();
		}

		/// <summary>
		/// Renders the slider value (0..4) to a text (80%, 85%, 90%, 95%, 100%)
		/// </summary>
		private void UpdateChargeLimitText()
		{
			// Any step outside 0 to 3, including negative values, shows 100%.
			var chargeLimitValue = ConvertChargeLimitStepToChargeLimitValue((HeroChargeLimitSliderStepsEnum)(int)SliderValue);

			ChargeLimitTextViewModel.Text = $"{chargeLimitValue}%";
		}

		/// <summary>
		/// Converts the slider value (0..4) to a % value (80, 85, 90, 95, 100)
		/// </summary>
		/// <param name="chargeLimitStep"></param>
		/// <returns></returns>
		private int ConvertChargeLimitStepToChargeLimitValue(HeroChargeLimitSliderStepsEnum chargeLimitStep)
		{
			switch (chargeLimitStep)
			{
				case HeroChargeLimitSliderStepsEnum.Limit80:
					return 80;
				case HeroChargeLimitSliderStepsEnum.Limit85:
					return 85;
				case HeroChargeLimitSliderStepsEnum.Limit90:
					return 90;
				case HeroChargeLimitSliderStepsEnum.Limit95:
					return 95;
				// Anything that is not one of the four lower steps maps to 100.
				default:
					return 100;
			}
		}

		/// <summary>
		/// Converts the % value (80, 85, 90, 95, 100) to a slider value (0..4)
		/// </summary>
		/// <param name="chargeLimitValue"></param>
		/// <returns></returns>
		private HeroChargeLimitSliderStepsEnum ConvertChargeLimitValueToChargeLimitStep(double chargeLimitValue)
		{
			switch (chargeLimitValue)
			{
				case 80:
					return HeroChargeLimitSliderStepsEnum.Limit80;
				case 85:
					return HeroChargeLimitSliderStepsEnum.Limit85;
				case 90:
					return HeroChargeLimitSliderStepsEnum.Limit90;
				case 95:
					return HeroChargeLimitSliderStepsEnum.Limit95;
				// Every value other than 80, 85, 90 or 95 falls back to full charge.
				default:
					return HeroChargeLimitSliderStepsEnum.FullCharge;
			}
		}
	}
}
