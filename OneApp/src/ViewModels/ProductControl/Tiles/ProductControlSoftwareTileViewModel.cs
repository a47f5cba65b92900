/*
 * Shows the software update status of a product and routes taps to the right update page. OnLoad
 * queries the update session once and stores the answer in _updateInfo, which then decides the
 * tile text, the icon, the active flag and where a press navigates. Online and offline changes
 * only toggle IsEnabled.
 */
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Host.Navigation.ProductNavigation.UpdateViews;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Managers;
using OneApp.Core.Managers.Session.SoftwareUpdate;
using OneApp.Core.Models.Animation;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlSoftwareTileViewModel : ProductControlTileViewModel
{
    /// <summary>
    /// Null until OnLoad's query completes. A press before then goes to the general update check,
    /// because the ?. test is not true.
    /// </summary>
    private UpdateSessionProductInfo _updateInfo;

    public ProductControlSoftwareTileViewModel(IProduct product, int columns = 1) : base(product, columns)
    {
        Title = FeatureResources.ProductInfoSoftwareLabel;
        FontImage = FontImageEnum.PencilPaper;
    }

    public override async void OnLoad()
    {
        // The EX-type flag is passed on to the update query.
        var isEXType = Product.CheckIfProductIsEXType();
        _updateInfo = await AppManagers.SessionManager.UpdateSession.DoesThisProductHaveAnUpdateAsync(Product, isEXType);
        Value = GetAppropriateValueText(_updateInfo);
        FontImage = GetAppropriateIcon(_updateInfo);
        IsActive = _updateInfo.HasUpdateOrIsInUpdateMode;

        base.OnLoad();
    }

    public override void OnTilePressed(Microsoft.Maui.Graphics.Rect? originBounds = null)
    {
        _ = originBounds;
        base.OnTilePressed();
        if (_updateInfo?.HasCaseUpdateOrStuckInFotaMode == true)
        {
            AppServices.Navigation.NavigateToCaseUpdate(Product.ProductInfo.JabberId, false);
        }
        else
        {
            AppServices.Navigation.NavigateToCheckSoftwareUpdate(Product.ProductInfo.JabberId);
        }
    }

    public override void OnProductChangedToOnline()
    {
        IsEnabled = true;
        base.OnProductChangedToOnline();
    }

    public override void OnProductChangedToOffline()
    {
        IsEnabled = false;
        base.OnProductChangedToOffline();
    }

    private static string GetAppropriateValueText(UpdateSessionProductInfo updateInfo)
    {
        // The first matching pattern wins. For example, a case stuck in FOTA mode that also has an
        // update shows the continue-update text, and a product update is reported only when the
        // case has neither.
        return updateInfo switch
        {
            { CaseStuckInFotaMode: true } => FeatureResources.SoftwareUpdateCaseContinueUpdateFromFotaMode,
            { CaseHasUpdate: true } => FeatureResources.PageTitleCaseUpdate,
            { ProductHasUpdate: true } => FeatureResources.GeneralUpdateNew,
            _ => FeatureResources.SoftwareUpToDate,
        };
    }

    private static FontImageEnum GetAppropriateIcon(UpdateSessionProductInfo updateInfo)
    {
        // Uses the same flag as IsActive, so the exclamation icon appears exactly when the tile is
        // active.
        if (updateInfo?.HasUpdateOrIsInUpdateMode == true)
        {
            return FontImageEnum.Exclamation;
        }

        return FontImageEnum.Check;
    }
}
