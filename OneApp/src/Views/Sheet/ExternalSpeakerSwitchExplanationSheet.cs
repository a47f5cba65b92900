/*
 * Explains flipping the external speaker switch, stacking a description, an auto-playing
 * flip-switch animation and a button from top to bottom under a headline title. The button only
 * dismisses the sheet, and opening or closing it does nothing more.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.Sheets;
using OneApp.Core.Models.Animation;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.Views.Sheet;

public class ExternalSpeakerSwitchExplanationSheet : SheetBase
{
	public ExternalSpeakerSwitchExplanationSheet()
	{
		SetupUI();
	}

	private void SetupUI()
	{
		TitleLabel = new HeadlineView();
		Title = FeatureResources.ExternalSpeakerFlipTitle;
		var description = new B31Label { Text = FeatureResources.ExternalSpeakerFlipDescription, Margin = new Microsoft.Maui.Thickness(SharedDimens.Spacing16) };
		var flippedAnimationView = new AppAnimationView
		{
			VerticalOptions = LayoutOptions.Start,
			HorizontalOptions = LayoutOptions.Center,
			WidthRequest = 120,
			HeightRequest = 120,
			AnimationType = LottieAnimationTypes.Flipswitch,
			AutoPlay = true,
		};
		// The command awaits the dismissal request and sets no result.
		var button = new PrimaryButton
		{
			Text = FeatureResources.ExternalSpeakerSwitchFlipped,
			Margin = new Microsoft.Maui.Thickness(SharedDimens.Spacing16),
			Command = new RelayCommand(async () => await RequestDismissFromSheetAsync()),
		};
		var stackLayout = new StackLayout();
		stackLayout.Children.Add(description);
		stackLayout.Children.Add(flippedAnimationView);
		stackLayout.Children.Add(button);
		Content = stackLayout;
	}

	public override void Opened()
	{
	}

	public override void Closed(bool isCancelled)
	{
	}
}
