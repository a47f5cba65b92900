/*
 * A calibration page for one rotation limit of a TV stand; the side comes from a JSON boolean
 * under IsLeftKey. It builds on StandBasePageModel. It overrides the angle handler to stop
 * floor-stand moves that cross the middle and to end centering near the middle, and it recomputes
 * the move and confirm button states from the current angle. On confirm it saves calibrated
 * endstops, stores the next move target in the conductor parameters, and advances the flow. On
 * init a floor stand sitting on the wrong side of the middle is first driven back to it before the
 * user can set the limit.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Controls.Extensions;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Providers;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Products.Settings.TVStand;
using OneApp.Strings;

namespace OneApp.PageModels.TVStand;

internal class TVStandCalibrationPageModel : StandBasePageModel
{
    /// <summary>
    /// The navigation parameter under this key must hold a JSON boolean, "true" for the left limit
    /// and "false" for the right.
    /// </summary>
    public const string IsLeftKey = "IsLeftKey";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TVStandCalibrationPageModel));
    private readonly ISheetManager _sheetManager;

    private string _floorStandTitle = FeatureResources.GeneralCalibrateStand;
    private string _mountTitle = FeatureResources.GeneralCalibrateWallmount;
    private string _rotationFloorStandTitle = FeatureResources.GeneralRotationLimits;
    private string _rotationMountTitle = FeatureResources.GeneralRotationLimit;
    private string _floorStandInfoText = FeatureResources.StandCalibrateFloorStandInfo.ReplaceBreakKeywordsWithNewLines();
    private string _mountInfoText = FeatureResources.StandCalibrateMountInfo.ReplaceBreakKeywordsWithNewLines();
    private string _rotationFloorStandInfoText = FeatureResources.StandCalibrateFloorStandRotationInfo;
    private string _rotationMountInfoText = FeatureResources.StandCalibrateMountRotationInfo;

    /// <summary>
    /// This margin in degrees is kept from each boundary before a button turns off. For example,
    /// with 0.4 a left floor-stand limit can be confirmed only above 37.4.
    /// </summary>
    private float _threshold = 0.4f;

    public TVStandCalibrationPageModel(ISheetManager sheetManager, Lazy<IProductList> productList)
        : base(productList)
    {
        _sheetManager = sheetManager;

        RightNavigationItems = new List<Core.Models.Common.Menus.NavigationItem>
        {
            new Core.Models.Common.Menus.NavigationItem(ImageType.Help, new Microsoft.Maui.Controls.Command(OpenHelpText)),
        };

        FooterViewModel.UseContainer = true;
    }

    public override string NextButtonText => FeatureResources.GeneralConfirm;

    /// <summary>
    /// Reported as true here, while the standby position page reports false.
    /// </summary>
    public override bool IgnoreEndstops => true;

    public override bool Centering
    {
        get
        {
            return base.Centering;
        }

        set
        {
            // Every change to Centering immediately recomputes the button states.
            base.Centering = value;
            CheckButtons();
        }
    }

    private float MaxFloorAngle => 35;

    private float MaxMountAngle => 60;

    /// <summary>
    /// The middle of the stand's travel: 37 degrees for a floor stand and 0 for other stands.
    /// </summary>
    private float MidAngle => IsFloorStand ? 37f : 0f;

    protected override void OnAnglesChanged(object? sender, StandAngles e)
    {
        if (IsFloorStand && !Centering)
        {
            // While not centering, a floor-stand move toward the middle stops once it reaches it,
            // so each limit stays on its own half. For example, on the right limit a move left
            // that reports 37.2 is stopped.
            if (!IsLeft && e.CurrentAngle >= MidAngle && MovingLeft)
            {
                _ = StopMoveAsync();
            }

            if (IsLeft && e.CurrentAngle <= MidAngle && MovingRight)
            {
                _ = StopMoveAsync();
            }
        }

        // Within 1.5 of the middle, centering counts as done. For a floor stand that is 35.5 to
        // 38.5. Clearing it also refreshes the buttons through the Centering setter.
        if (e.CurrentAngle >= MidAngle - 1.5 && e.CurrentAngle <= MidAngle + 1.5)
        {
            Centering = false;
        }

        // The base handler runs last, after the stop and centering checks above.
        base.OnAnglesChanged(sender, e);
    }

    protected override void CheckButtons()
    {
        if (IsFloorStand)
        {
            if (IsLeft)
            {
                // For the left floor-stand limit, Confirm and move-right need an angle above 37.4
                // and no centering. Move-left stays on below 71.6.
                NextEnabled = !Centering && CurrentAngle > 37 + _threshold;
                MoveRightEnabled = CurrentAngle > 37 + _threshold && !Centering;

                MoveLeftEnabled = CurrentAngle < 72 - _threshold;
            }
            else
            {
                // For the right floor-stand limit, Confirm and move-left need an angle below 36.6
                // and no centering. Move-right stays on above 2.4.
                NextEnabled = !Centering && CurrentAngle < 37 - _threshold;
                MoveRightEnabled = CurrentAngle > 2 + _threshold;

                MoveLeftEnabled = CurrentAngle < 37 - _threshold && !Centering;
            }
        }
        else
        {
            // For other stands, Confirm depends only on centering being off. The outward move
            // stops 0.4 short of 60.
            NextEnabled = !Centering;
            if (IsLeft)
            {
                MoveRightEnabled = !Centering;
                MoveLeftEnabled = CurrentAngle < 60 - _threshold;
            }
            else
            {
                MoveLeftEnabled = true;
                MoveRightEnabled = CurrentAngle < 60 - _threshold && !Centering;
            }
        }

        // Both footer buttons follow NextEnabled because init places Confirm on either the hero or
        // the secondary button.
        FooterViewModel.Hero.IsEnabled = NextEnabled;
        FooterViewModel.Secondary.IsEnabled = NextEnabled;
    }

    protected override async void Next()
    {
        bool result = false;

        // For the right floor-stand limit and for wall mounts the direction stays None. Only the
        // left floor-stand limit gets CounterClockwiseEnd.
        SetupStandMoveDirection direction = SetupStandMoveDirection.None;
        float moveToAngle = 37f;
        if (IsFloorStand)
        {
            if (IsLeft)
            {
                direction = SetupStandMoveDirection.CounterClockwiseEnd;
                // The current angle replaces one of the two saved endstops: the first argument for
                // the left limit and the second for the right. The other argument keeps the
                // stand's existing endstop value.
                result = await Product.TvStand.SetCalibratedAnglesAsync(CurrentAngle, EndstopCounterClockwise);
            }
            else
            {
                result = await Product.TvStand.SetCalibratedAnglesAsync(EndstopClockwise, CurrentAngle);
            }
        }
        else
        {
            moveToAngle = 0f;
            // For other stands the current angle is saved with 0 as the second value, and the move
            // target becomes 0.
            result = await Product.TvStand.SetCalibratedAnglesAsync(CurrentAngle, 0f);
        }

        // The move target is stored whether or not saving succeeded. The flow advances only when
        // the save reports success.
        SetupConductor.Parameters.StandMoveToPosition = new SetupStandMove(moveToAngle, direction);

        if (result)
        {
            await SetupConductor.NextComponentAsync();
        }
        else
        {
            _logger.Error("Can't save endstops on stand");
        }
    }

    protected override async System.Threading.Tasks.Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // A missing key throws from the indexer, and a value that is not a JSON boolean makes
        // Deserialize throw.
        IsLeft = JsonSerializer.Deserialize<bool>(parameters[IsLeftKey]);
        // IsCalibration is set before the base initialization runs.
        IsCalibration = true;
        await base.OnViewInitializedAsync(parameters);

        PageTitle = IsFloorStand ?
            IsLeft
            ? FeatureResources.GeneralLeftRotationLimitFloorstand
            : FeatureResources.GeneralRightRotationLimitFloorstand
            : FeatureResources.GeneralRotationLimit;

        InfoText = IsFloorStand ?
            IsLeft
            ? FeatureResources.GeneralLeftRotationLimitFloorstandInfo
            : FeatureResources.GeneralRightRotationLimitFloorstandInfo
            : FeatureResources.GeneralRotationLimitWallmountInfo;

        StandAngles angles = await Product.TvStand.GetAngleAsync();

        if (IsRotationFlowOnly)
        {
            // In the rotation-only flow, Confirm goes on the hero button for the right floor-stand
            // limit and for other stands, and on the secondary button for the left floor-stand
            // limit. Outside that flow it always uses the secondary button.
            if ((!IsLeft && IsFloorStand) || !IsFloorStand)
            {
                FooterViewModel.UseHeroButton(NextButtonText, NextCommand, false);
            }
            else
            {
                FooterViewModel.UseSecondaryButton(NextButtonText, NextCommand, false);
            }
        }
        else
        {
            FooterViewModel.UseSecondaryButton(NextButtonText, NextCommand, false);
        }

        // Centering for floor stand
        if (IsFloorStand && ((angles.CurrentAngle >= MidAngle + 2 && !IsLeft) || (angles.CurrentAngle <= MidAngle - 2 && IsLeft)))
        {
            // Centering starts when a floor stand sits 2 or more degrees past the middle on the
            // wrong side for this limit; for example, a right limit at 40 is at least 39. The
            // stand is then driven to 37, and OnAnglesChanged ends centering once it is within
            // 1.5.
            Centering = true;
            await Product.TvStand.SetAngleAsync(MidAngle);
        }
        else
        {
            // Otherwise the angles just read are run through the same handler, which sets the
            // initial button states.
            OnAnglesChanged(this, angles);
        }
    }

    private void OpenHelpText()
    {
        // The help sheet picks its title and text by stand type and by whether this is the
        // rotation-only flow, the same split the calibration info page uses.
        var basicSelectionSheetModel = new Controls.ViewModels.Sheets.BasicSelectionSheetModel
        {
            Title = IsFloorStand
                ? IsRotationFlowOnly
                    ? _rotationFloorStandTitle
                    : _floorStandTitle
                : IsRotationFlowOnly
                    ? _rotationMountTitle
                    : _mountTitle,
            BodyText = IsFloorStand
                ? IsRotationFlowOnly
                    ? _rotationFloorStandInfoText
                    : _floorStandInfoText
                : IsRotationFlowOnly
                    ? _rotationMountInfoText
                    : _mountInfoText,
        };
        _ = _sheetManager.DisplayBasicSelectionSheetAsync(basicSelectionSheetModel);
    }
}
