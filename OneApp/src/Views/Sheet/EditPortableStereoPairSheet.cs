/*
 * Edits a portable stereo pair in a hero sheet, stacking a title, a Stereo/Sync segmented control,
 * the pair control and the footer buttons in that order. The view model is the binding context,
 * and while the sheet is open its OnShouldClose event dismisses the sheet. Segment taps and swaps
 * go to the view model's commands, and the pair control shows the view model's bound properties.
 */
using System;
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.StereoPair;
using OneApp.Controls.Views.Tabbars;
using OneApp.Core.Models.TrueWireless;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Sheet;

namespace OneApp.Views.Sheet;

public class EditPortableStereoPairSheet : Controls.Views.Sheets.HeroSheetBase
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger("EditPortableStereoPairSheet");
	private readonly EditPortableStereoPairSheetViewModel _model;
	private StackLayout _contentStack;

	public EditPortableStereoPairSheet(EditPortableStereoPairSheetViewModel model)
	{
		_contentStack = new StackLayout();
		BindingContext = _model = model;
		PrepareUIElements();
	}

	public override void Opened()
	{
		// Subscribed on open and removed in Closed, so a closed sheet no longer reacts when the
		// view model asks to close.
		_model.OnShouldClose += OnShouldCloseFromViewModel;
	}

	public override void Closed(bool isCancelled)
	{
		_model.OnShouldClose -= OnShouldCloseFromViewModel;
		base.Closed(isCancelled);
	}
	private void OnShouldCloseFromViewModel(object sender, EventArgs e)
	{
		// Runs without being awaited from the event handler, and a failed dismissal is only logged
		// as a warning.
		BackgroundTask.RunNonBlocking(RequestDismissFromSheetAsync(), ex => _logger.Warn(ex, "Failed to dismiss portable stereo sheet"));
	}

	private void PrepareUIElements()
	{
		// The order of the calls below sets the top-to-bottom order of the sheet's sections.
		Content = _contentStack;
		SetTitle();
		SetSegmentedTiles();
		SetStereoPairControl();
		SetButtons();
	}

	private void SetStereoPairControl()
	{
		var control = new StereoPairControl
		{
			VerticalOptions = LayoutOptions.Center,
			Margin = new Microsoft.Maui.Thickness(0, SharedDimens.Spacing64, 0, 0),
			SwapCommand = _model.SwapStereoSideCommand,
		};
		control.SetBinding(StereoPairControl.FirstProductProperty, nameof(_model.MainProduct));
		control.SetBinding(StereoPairControl.SecondProductProperty, nameof(_model.SecondaryProduct));
		// Position indicators and the swap action are both tied to IsSyncPositionSelected, so they
		// are shown and hidden together.
		control.SetBinding(StereoPairControl.HasPositionIndicatorsProperty, nameof(_model.IsSyncPositionSelected));
		control.SetBinding(StereoPairControl.CanSwapPositionProperty, nameof(_model.IsSyncPositionSelected));
		_contentStack.Add(control);
	}

	private void SetSegmentedTiles()
	{
		var control = new SegmentedControl
		{
			Margin = new Microsoft.Maui.Thickness(
				SharedDimens.Spacing16,
				SharedDimens.Spacing16,
				SharedDimens.Spacing16,
				SharedDimens.Spacing8),
			BackgroundColor = RalvinexColors.ActionGrey,
		};
		var segmentStereo = FeatureResources.GeneralStereo;
		var segmentSync = FeatureResources.GeneralSync;
		control.AddSegment(segmentStereo, null);
		control.AddSegment(segmentSync, null);
		control.SelectedSegment = _model.PairedChannelSetting == ChannelSettings.Stereo ? segmentSync : segmentStereo;
		control.OnTapCommand = _model.OnSegmentedControlSelectionChangedCommand;
		_contentStack.Children.Add(control);
	}

	private void SetButtons()
	{
		var control = new FooterButtonContainer();
		// The footer's buttons and their commands come from the view model's container view model
		// through these bindings.
		control.SetBindingsForContainer(_model.FooterButtonContainerViewModel);
		_contentStack.Children.Add(control);
	}

	private void SetTitle()
	{
		var titleLabel = new H4Label { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start };
		titleLabel.AttachViewModel(_model.TitleLabelVM);
		titleLabel.SetupBindings();
		_contentStack.Children.Add(titleLabel);
	}
}
