/*
 * A rounded grey button showing one image that turns touches into commands: a press gives a click
 * haptic and runs StartLongPressCommand, and a release runs StopLongPressCommand. The touch effect
 * is attached when the control is built, but its handler is only hooked up between OnLoad and
 * OnUnload, so the host must call these in pairs.
 */
using OneApp.Controls.Effects;
using OneApp.Controls.Styles;
using OneApp.Core.Models.Images;
using OneApp.Controls.Views.Custom;
using OneApp.Logging;
using OneApp.Styles;
using OneApp.Utilities.Extensions;
using System.Windows.Input;

namespace OneApp.Controls.Helpers;

public class LongPressControl : Microsoft.Maui.Controls.Border
{
	private const string TAG = "PressAndLongPressControl";
	private static readonly ILogger _logger = LoggerFactory.CreateLogger(TAG);
	private readonly CustomImage _image;
	private readonly TouchUpDownEffect _touchEffect;

	public LongPressControl(ImageType imageType)
	{
		_image = new CustomImage();
		_touchEffect = new TouchUpDownEffect();
		this.BackgroundColor = RalvinexColors.ActionGrey;
		StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
		{
			CornerRadius = SharedDimens.Spacing8
		};
		Padding = 0;
		_image.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Center;
		_image.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center;
		_image.LocalImage = imageType;
		Effects.Add(_touchEffect);
		Content = _image;
	}
	public ICommand StartLongPressCommand { get; set; }
	public ICommand StopLongPressCommand { get; set; }
	public void OnLoad()
	{
		// Calling OnLoad twice without OnUnload in between subscribes the handler twice, so each
		// touch would run its command twice.
		_touchEffect.TouchAction += TouchEffect_TouchAction;
	}
	public void OnUnload()
	{
		_touchEffect.TouchAction -= TouchEffect_TouchAction;
	}
	void TouchEffect_TouchAction(object sender, TouchUpDownEventArgs args)
	{
		// Any action type other than Pressed or Released is ignored.
		switch (args.ActionType)
		{
			case TouchUpDownActionType.Pressed:
				StartContinuousAction();
				break;
			case TouchUpDownActionType.Released:
				StopContinuousAction();
				break;
		}
	}
	void StartContinuousAction()
	{
        // Only the press gives haptic feedback; the release does not.
        Microsoft.Maui.Devices.HapticFeedback.Perform(Microsoft.Maui.Devices.HapticFeedbackType.Click);
		StartLongPressCommand.TryExecute();
	}
	void StopContinuousAction()
	{
		StopLongPressCommand.TryExecute();
	}
}
