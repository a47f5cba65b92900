/*
 * Maps a product family name to the grouped rows of its controls guide. TelveroEleven is the only
 * family mapped, and its guide has media, volume and call groups built once when the class is
 * first used. Any other family gets null.
 */
using OneApp.Application.Factories;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Strings;

namespace OneApp.Resources.Guides;

public static class ProductControlsGuideMapper
{
    /// <summary>
    /// Static initializers run in declaration order, so this list must stay above
    /// _controlsGuideMap, or the map would capture null. Rows within a group differ only in the
    /// resources and ImageType passed. The two volume rows share an image and differ by the left or
    /// right side resource, and their group is the only one with a description resource.
    /// </summary>
    private static readonly List<GroupObservableCollection<InfoActionCellViewModel>> _telveroElevenControls = new()
    {
        new GroupObservableCollection<InfoActionCellViewModel>(FeatureResources.GeneralMedia, new List<InfoActionCellViewModel>
        {
            new(FeatureResources.ProductSupportDailyUseGestureTap, null, null, ImageType.GestureTap, FeatureResources.DH2TutorialStep_PlayPause_Title),
            new(FeatureResources.GeneralDoubleTap, null, null, ImageType.GestureDoubleTap, FeatureResources.GestureTrackForward),
            new(FeatureResources.GeneralTripleTap, null, null, ImageType.GestureTripleTap, FeatureResources.GestureTrackBack),
            new(FeatureResources.GeneralTapAndHold, null, null, ImageType.GestureTapAndHold, FeatureResources.GeneralANCTransparency)
        }),
        new GroupObservableCollection<InfoActionCellViewModel>(FeatureResources.ProductSupportDailyUseActionVolume, new List<InfoActionCellViewModel>
        {
            new(FeatureResources.GeneralDoubleTapAndHold, FeatureResources.GeneralLeftSide, null, ImageType.GestureVolumeHoldDoubleTap, FeatureResources.ProductSupportDailyUseActionVolumeDown),
            new(FeatureResources.GeneralDoubleTapAndHold, FeatureResources.GeneralRightSide, null, ImageType.GestureVolumeHoldDoubleTap, FeatureResources.ProductSupportDailyUseActionVolumeUp)
        }, FeatureResources.EabudsVolumeControlsGuideDescription),
        new GroupObservableCollection<InfoActionCellViewModel>(FeatureResources.GeneralCalls, new List<InfoActionCellViewModel>
        {
            new(FeatureResources.ProductSupportDailyUseGestureTap, null, null, ImageType.GestureTap, FeatureResources.AcceptTermsButtonAccept),
            new(FeatureResources.GeneralDoubleOrTripleTap, null, null, ImageType.GestureDoubleTap, FeatureResources.GeneralCallRejectEndCall),
            new(FeatureResources.GeneralTapAndHold, null, null, ImageType.GestureTapAndHold, FeatureResources.GeneralANCTransparency)
        })
    };

    /// <summary>
    /// The map and its lists are single shared instances, so every caller asking for a family
    /// receives the same list object.
    /// </summary>
    private static Dictionary<string, List<GroupObservableCollection<InfoActionCellViewModel>>> _controlsGuideMap = new()
    {
        { ProductTypeFactory.AllProducts.TelveroEleven.FamilyName, _telveroElevenControls },
    };

    public static List<GroupObservableCollection<InfoActionCellViewModel>>? GetProductControlsList(ProductType productType)
    {
        // On a miss, TryGetValue leaves controlsList null, and the method returns that null.
        _controlsGuideMap.TryGetValue(productType.FamilyName, out var controlsList);
        return controlsList;
    }
}
