/*
 * Mount orientation page: the move buttons stay within 0 degrees and the clockwise endstop, or 60
 * degrees when uncalibrated, and Next passes the current angle on to the setup conductor. Endstops
 * are respected.
 */
using System;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Setup;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.TVStand;

public class TVMountPositionPageModel : StandBasePageModel
{
	public override string InfoText => FeatureResources.StandMountPositionInfo;

	public override string NextButtonText => FeatureResources.GeneralConfirmPosition;

	public override bool IgnoreEndstops => false;

	public TVMountPositionPageModel(Lazy<IProductList> productList)
		: base(productList)
	{
		PageTitle = FeatureResources.GeneralMountOrietantion;
		FooterViewModel.UseSecondaryButton(NextButtonText, NextCommand);
	}

	protected override void CheckButtons()
	{
		// Keeps a 0.4 degree margin inside each limit. For example, uncalibrated with angle 59.7
		// gives 59.7 < 60 - 0.4 = 59.6, which is false, so the button moving away from 0 is
		// disabled. A left mount swaps which button moves toward 0.
		double offset = 0.4;
		if (IsLeft)
		{
			MoveRightEnabled = CurrentAngle > 0.0 + offset;
			MoveLeftEnabled = CurrentAngle < (IsCalibrated ? EndstopClockwise : 60f) - offset;
		}
		else
		{
			MoveLeftEnabled = CurrentAngle > 0.0 + offset;
			MoveRightEnabled = CurrentAngle < (IsCalibrated ? EndstopClockwise : 60f) - offset;
		}
	}

	protected override async void Next()
	{
		await base.SetupConductor.NextComponentAsync(TaskParams.CreateStandByPositionAngleParameter(0f, CurrentAngle));
	}
}
