/*
 * A page where the user moves a stand to choose its standby angle, used both in setup and from
 * settings. It builds on StandBasePageModel. The move buttons are enabled within the calibrated
 * endstops, or within default ranges while the stand is uncalibrated. Confirm either passes the
 * angle to the next setup component or writes it to the stand and navigates back one page. A help
 * button opens a sheet that explains the standby position.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Providers;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Products.Settings.TVStand;
using OneApp.Strings;

namespace OneApp.PageModels.TVStand;

internal class TVStandStandbyPositionPageModel : StandBasePageModel
{
    /// <summary>
    /// Centering ends within this many degrees of the middle, for example 34 to 40 for a floor
    /// stand.
    /// </summary>
    private const int Threshold = 3;
    private readonly ISheetManager _sheetManager;
    private readonly Lazy<INavigationService> _navigationService;

    public TVStandStandbyPositionPageModel(ISheetManager sheetManager, Lazy<IProductList> productList, Lazy<INavigationService> navigationService)
        : base(productList)
    {
        PageTitle = FeatureResources.GeneralStandbyPosition;
        RightNavigationItems = new List<Core.Models.Common.Menus.NavigationItem>
        {
            new Core.Models.Common.Menus.NavigationItem(ImageType.Help, new CommunityToolkit.Mvvm.Input.RelayCommand(OpenHelpText)),
        };

        _sheetManager = sheetManager;
        _navigationService = navigationService;

        FooterViewModel.UseHeroButton(NextButtonText, NextCommand);
    }

    public override string NextButtonText => FeatureResources.GeneralConfirm;

    /// <summary>
    /// Reported as false here, while the calibration page reports true.
    /// </summary>
    public override bool IgnoreEndstops => false;

    private float MidAngle => IsFloorStand ? 37f : 0f;

    protected override void OnAnglesChanged(object? sender, StandAngles e)
    {
        base.OnAnglesChanged(sender, e);
        // Here the base handler runs first and the centering check second, which is the reverse of
        // the calibration page.
        if (e.CurrentAngle >= MidAngle - Threshold && e.CurrentAngle <= MidAngle + Threshold)
        {
            Centering = false;
        }
    }

    protected override void CheckButtons()
    {
        double treshhold = 0.4;
        if (IsFloorStand)
        {
            // For a floor stand, move-right is allowed down to EndstopCounterClockwise plus 0.4,
            // or 2.4 when uncalibrated. Move-left is allowed up to EndstopClockwise minus 0.4, or
            // 71.6 when uncalibrated.
            MoveRightEnabled = CurrentAngle >= (IsCalibrated ? EndstopCounterClockwise : 2) + treshhold ;
            MoveLeftEnabled = CurrentAngle <= (IsCalibrated ? EndstopClockwise : 72) - treshhold;
        }
        else if (IsLeft)
        {
            // For a wall mount, the move toward 0 stops at 0.4. The outward move stops 0.4 before
            // EndstopClockwise, or before 60 when uncalibrated, on either side.
            MoveRightEnabled = CurrentAngle > 0 + treshhold;
            MoveLeftEnabled = CurrentAngle < (IsCalibrated ? EndstopClockwise : 60) - treshhold;
        }
        else
        {
            MoveLeftEnabled = CurrentAngle > 0 + treshhold;
            MoveRightEnabled = CurrentAngle < (IsCalibrated ? EndstopClockwise : 60) -treshhold;
        }
    }

    protected override async void Next()
    {
        float angle = CurrentAngle;
        // Only wall mounts below 2 are lowered by 0.2, so 1.5 is saved as 1.3. Floor-stand angles
        // are used unchanged.
        if (!IsFloorStand && CurrentAngle < 2)
        {
            angle -= 0.2f;
        }

        if (IsSetupFlow)
        {
            // In setup, the angle goes to the next component as a task parameter and is not
            // written to the stand here.
            await SetupConductor.NextComponentAsync(TaskParams.CreateStandByPositionAngleParameter(angle, 0));
        }
        else
        {
            if (Product != null)
            {
                await Product.TvStand.SetStandbyPositionAsync(angle);
            }

            // Goes back one page after the save, even when Product is null and nothing was saved.
            _navigationService.Value.GoBack(1);
        }
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        await base.OnViewInitializedAsync(parameters);
        // The info text is chosen after the base initialization has run, based on IsFloorStand.
        InfoText = IsFloorStand ? FeatureResources.StandbyPositionDescription : FeatureResources.StandbyPositionDescriptionWallmount;
    }

    private void OpenHelpText()
    {
        var basicSelectionSheetModel = new BasicSelectionSheetModel
        {
            Title = FeatureResources.GeneralStandbyPosition,
            BodyText = FeatureResources.StandbyStandPositionHelpDescription,
        };
        _sheetManager.DisplayBasicSelectionSheetAsync(basicSelectionSheetModel);
    }
}
