/*
 * Stand orientation page. The move buttons are limited to the stand's endstops, or to 2 and 72
 * degrees when it is uncalibrated. Next passes the current angle on to the setup conductor. An
 * info icon in the navigation bar opens a help sheet.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Setup;
using OneApp.Interfaces;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.TVStand;

internal class TVStandPositionPageModel : StandBasePageModel
{
	private readonly Lazy<ISheetManager> _sheetManager;

	public override string InfoText => FeatureResources.StandPositionInfoText;

	public override string NextButtonText => FeatureResources.GeneralConfirm;

	public override bool IgnoreEndstops => false;

	public TVStandPositionPageModel(Lazy<ISheetManager> sheetManager, Lazy<IProductList> productList)
		: base(productList)
	{
		PageTitle = FeatureResources.ProductStandOrientation;
		RightNavigationItems = new List<NavigationItem>
		{
			new NavigationItem(ImageType.IconInfoActive, new RelayCommand(OpenHelpText))
		};
		_sheetManager = sheetManager;
		FooterViewModel.UseSecondaryButton(NextButtonText, NextCommand);
	}

	protected override void CheckButtons()
	{
		double offset = 0.4;
		// Uses a 0.4 degree margin with inclusive comparisons. For example, uncalibrated with
		// angle 2.3 gives 2.3 >= 2 + 0.4 = 2.4, which is false, so right is disabled, while left
		// stays enabled up to 71.6.
		MoveRightEnabled = CurrentAngle >= (IsCalibrated ? EndstopCounterClockwise : 2f) + offset;
		MoveLeftEnabled = CurrentAngle <= (IsCalibrated ? EndstopClockwise : 72f) - offset;
	}

	protected override async void Next()
	{
		await base.SetupConductor.NextComponentAsync(TaskParams.CreateStandByPositionAngleParameter(0f, CurrentAngle));
	}

	protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
		await base.OnViewInitializedAsync(parameters);
		// Runs after the base call so IsCalibrated is already known. The defaults written here
		// match the fallbacks in CheckButtons and give the view limits to draw.
		if (!IsCalibrated)
		{
			EndstopClockwise = 72f;
			EndstopCounterClockwise = 2f;
			RaisePropertyChanged("EndstopClockwise");
			RaisePropertyChanged("EndstopCounterClockwise");
		}
	}

	private void OpenHelpText()
	{
		BasicSelectionSheetModel sheet = new BasicSelectionSheetModel
		{
			Title = FeatureResources.ProductStandOrientation,
			BodyText = FeatureResources.StandPositionHelpDescription
		};
		// The sheet call is not awaited, so the help action returns at once.
		_sheetManager.Value.DisplayBasicSelectionSheetAsync(sheet);
	}
}
