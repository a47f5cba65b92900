using CommunityToolkit.Mvvm.Input;

using OneApp.Core.Models;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Timers;

namespace OneApp.Controls.ViewModels.Sliders.HeroSliders;

/// <summary>
/// A basic class for the Hero slider view models
/// The derived classes have to implement the abstract class and have to define a SliderValueChangedCommand and a SliderTouchReleasedWithNewValueCommand
/// </summary>
public abstract class HeroSliderViewModelBase : ControlViewModelBase
{
	/// <summary>
	/// The logger.
	/// </summary>
	private static readonly ILogger _logger = LoggerFactory.CreateLogger("HeroSliderViewModelBase");

	/// <summary>
	/// contains the currently selected value.
	/// </summary>
	private double _sliderValue;

	/// <summary>
	/// Throttles slider value changes until there was no user interaction for 1 second.
	/// </summary>
	private readonly ThrottlingExecutor<double> _sliderValueThrottlingExecutor;

	/// <summary>
	/// stores the beginning slider value when the user starts to change the volume.
	/// </summary>
	private double _startedSliderValue;

	/// <summary>
	/// Implement this event handler to react to all slider value changes.
	/// </summary>
	protected abstract void OnSliderValueChanged();

	/// <summary>
	/// The throttler is given a one-second interval (1000 ms) and calls
	/// SliderValueChangedByThrottling.
	/// </summary>
	public HeroSliderViewModelBase()
	{
		_sliderValueThrottlingExecutor = new ThrottlingExecutor<double>(SliderValueChangedByThrottling, 1000);
	}

	/// <summary>
	/// StoppedSlide compares the end value against this value, so call it when a touch starts.
	/// </summary>
	public void StartedSlide()
	{
		// save off the value where we started sliding.
		_startedSliderValue = SliderValue;
	}

	/// <summary>
	/// handle slider stop events.
	/// </summary>
	public void StoppedSlide()
	{
		// if we ended in a new location, then lock it down and send the command to the device.
		if (Math.Abs(_startedSliderValue - SliderValue) > 0.01)
		{
			// The property is read once, so the null check and the call use the same command.
			RelayCommand<double> command = SliderTouchReleasedWithNewValueCommand;

			command?.TryExecute(SliderValue);
		}
	}

	/// <summary>
	/// This command is fired, when the command is released, and has been moved to a new value.
	/// </summary>
	internal RelayCommand<double> SliderTouchReleasedWithNewValueCommand { get; set; }

	/// <summary>
	/// This command is fired, when the slider's value was changed and there was no user interaction for 1 second.
	/// </summary>
	internal RelayCommand<double> SliderValueChangedByThrottlingCommand { get; set; }

	/// <summary>
	/// Gets or sets the selected Slider value
	/// </summary>
	public double SliderValue
	{
		get => _sliderValue;
		set
		{
			// An unchanged value returns early and neither notifies the subclass nor restarts the
			// throttle.
			if (!Set(ref _sliderValue, value))
			{
				return;
			}

			// The subclass is notified before the throttler sees the value.
			OnSliderValueChanged();
			_sliderValueThrottlingExecutor.ChangeValue(_sliderValue);
		}
	}

	/// <summary>
	/// sets the slider value without invoking the setter or other events
	/// </summary>
	/// <param name="sliderValue"></param>
	protected void UpdateSliderValueWithoutInvokation(double sliderValue)
	{
		// Sets the value directly, so neither OnSliderValueChanged nor the throttler runs; changes
		// of 0.01 or less are ignored.
		if (Math.Abs(_sliderValue - sliderValue) > 0.01)
		{
			_sliderValue = sliderValue;
			RaisePropertyChanged(nameof(SliderValue));
		}
	}

	/// <summary>
	/// is called, when the slider's value has been changed and there was no user interaction for 1 second.
	/// </summary>
	/// <param name="sliderValue"></param>
	private void SliderValueChangedByThrottling(double sliderValue)
	{
		// A null command gives null, not false, so only a command that refuses to run is logged.
		if(SliderValueChangedByThrottlingCommand?.TryExecute(sliderValue) == false)
		{
			_logger.Debug(() => "Did not execute slide value changed by throttling.");
		}
	}
}
