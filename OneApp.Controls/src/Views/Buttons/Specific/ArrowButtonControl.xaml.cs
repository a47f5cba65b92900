/*
 * Builds a rounded grey button that fills its layout slot and shows the given icon; a tap plays a
 * click haptic, then runs the supplied command with a null parameter.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Styles;
using OneApp.Core.Models.Images;
using OneApp.Controls.Views.Custom;
using OneApp.Styles;

namespace OneApp.Controls.Views.Buttons.Specific;
public class ArrowButtonControl : Button {
	public ArrowButtonControl(ImageType icon, RelayCommand command) {
		Margin = new Thickness(SharedDimens.Spacing4);
		BackgroundColor = RalvinexColors.ActionGrey;
		BorderColor = Colors.Transparent;
		Padding = 0;
		CornerRadius = 15;
		HorizontalOptions = LayoutOptions.Fill;
		VerticalOptions = LayoutOptions.Fill;
		// The CustomImage is used only to resolve the icon into an ImageSource for the button.
		CustomImage image = new CustomImage { LocalImage = icon, Aspect = Aspect.AspectFit };
		ImageSource = image.Source;

		//set up command
		Command = new Command(() => {
			HapticFeedback.Perform(HapticFeedbackType.Click);
			command.Execute(null);
		});
	}
}
