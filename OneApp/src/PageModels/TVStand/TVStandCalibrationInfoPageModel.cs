/*
 * An intro page shown before a stand calibration. It picks its image, title and instructions from
 * two facts: whether the product is a floor stand, judged from its proxy link type, and whether
 * the setup category is rotation calibration. Pressing Start stores a move target in the
 * conductor's shared parameters and then advances to the next component. The target is 37 degrees
 * for a floor stand and 0 otherwise, each toward the clockwise end.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.TVStand;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Providers;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.TVStand;

internal class TVStandCalibrationInfoPageModel : ImageTextArchetypeViewModel
{
    private IProduct _product;
    private bool _isFloorStand;
    /// <summary>
    /// Each info text has its break keywords turned into new lines once, when the page model is
    /// built.
    /// </summary>
    private string _floorStandInfoText = FeatureResources.StandCalibrateFloorStandInfo.ReplaceBreakKeywordsWithNewLines();
    private string _mountInfoText = FeatureResources.StandCalibrateMountInfo.ReplaceBreakKeywordsWithNewLines();
    private string _rotationFloorStandInfoText = FeatureResources.StandCalibrateFloorStandRotationInfo.ReplaceBreakKeywordsWithNewLines();
    private string _rotationMountInfoText = FeatureResources.StandCalibrateMountRotationInfo.ReplaceBreakKeywordsWithNewLines();

    private string _floorStandTitle = FeatureResources.GeneralCalibrateStand;
    private string _mountTitle = FeatureResources.GeneralCalibrateWallmount;
    private string _rotationFloorStandTitle = FeatureResources.GeneralRotationLimits;
    private string _rotationMountTitle = FeatureResources.GeneralRotationLimit;

    public TVStandCalibrationInfoPageModel()
    {
        FooterViewModel.UseContainer = true;
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = SetupConductor.Parameters.Product;
        // Rotation calibration is selected only by the exact StandSetupRotationCalibration
        // category. Every other category gets the plain calibration texts.
        bool isRotation = SetupConductor.Parameters.SetupCategory == SetupCategory.StandSetupRotationCalibration;
        _isFloorStand = StandTypeHelper.IsFloorStand(_product.ProductInfo.ProxyLinkType);
        ProductInfo = _product.ProductInfo;
        ProductImageType = _isFloorStand ? ProductImageType.InitialSetupFloorstand : ProductImageType.InitialSetupMount;

        // This is a nested choice: stand type first, then rotation or not. For example, a wall
        // mount in rotation calibration gets GeneralRotationLimit, and a floor stand outside
        // rotation gets GeneralCalibrateStand.
        PageTitle = _isFloorStand ? isRotation ? _rotationFloorStandTitle : _floorStandTitle : isRotation ? _rotationMountTitle : _mountTitle;

        FooterViewModel.IsStatic = true;
        FooterViewModel.UseHeroButton(FeatureResources.GeneralStart, new RelayCommand(StartCalibration));

        // The body text uses the same two-level choice as the title, so title and text always
        // describe the same case.
        string calibrateStandText = _isFloorStand ? isRotation ? _rotationFloorStandInfoText : _floorStandInfoText : isRotation ? _rotationMountInfoText :  _mountInfoText;
        FormattedText = new FormattedText(calibrateStandText);
        return base.OnViewInitializedAsync(parameters);
    }

    private void StartCalibration()
    {
        // 37 matches the floor-stand middle angle used by the calibration and standby pages. The
        // target is written before advancing, so it is already in the parameters when the next
        // component starts.
        SetupConductor.Parameters.StandMoveToPosition = new SetupStandMove(_isFloorStand ? 37 : 0, SetupStandMoveDirection.ClockwiseEnd);
        SetupConductor.NextComponentAsync();
    }
}
