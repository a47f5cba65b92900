/*
 * Navigation entry points for developer and design-system pages: component galleries, archetype
 * examples, product assets, diagnostics, local caches and toggles, and product-specific settings
 * and connection tools. Most methods take no argument. The others pass what the target page needs,
 * such as a jabberId, a ProductInfo, a list archetype type, or a product type name and color id.
 */
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces;

public interface IDeveloperNavigationService
{
    /// <summary>
    /// Both of these pages address a device by its jabberId string.
    /// </summary>
    void NavigateToBleDevicePage(string jabberId);
    void NavigateToSyrotecAnalyticsPage(string jabberId);
    void NavigateToFormsTexts();
    void NavigateToFormsLoadingSpinner();
    void NavigateToFormsButtonContainers();
    void NavigateToImages();
    void NavigateToLotties();
    void NavigateToRalvinexDesignSystem();

    void NavigateToFormsControls();
    void NavigateToColors();

    void NavigateToFormsLabels();

    void NavigateToFormsArchetypes();
    void NavigateToFormsGrids();
    void NavigateToFormsTabViews();
    void NavigateToFormsSliders();
    void NavigateToFormsSnackbars();
    void NavigateToFormsButtons();
    void NavigateToFormsListItems();
    void NavigateToFormsFormFields();
    void NavigateToFormsCards();

    void NavigateToArchetypeBigTitleExample();
    void NavigateToArchetypeImageContentExample();
    void NavigateToArchetypeVideoContentExample();
    void NavigateToArchetypeListContentExample(ListArchetypeTypesEnum type);
    void NavigateToArchetypeScrollContentExample();
    void NavigateToArchetypeTextContentExample();
    void NavigateToExternalApps();
    void NavigateToRalvinexAnimationsOverview();
    void NavigateToPlayerProgressViewTypes();
    void NavigateToSheetsOverview();
    void NavigateToInformationTextExample();
    void NavigateToMenuDeveloper();
    void NavigateToProductListForAssets();
    /// <summary>
    /// Takes only the product type name; NavigateToProductAssets below also needs a colorId, which
    /// narrows the view to one color of that type.
    /// </summary>
    void NavigateToProductAssetColorList(string productTypeName);
    void NavigateToProductAssets(string productTypeName, string colorId);

    void NavigateToUwbDiagnosticsPage();

    void NavigateToLocalCaches();
    void NavigateToABToggles();
    void NavigateToFormsNotifications();

    void NagivateToDeveloperProductSettings();
    /// <summary>
    /// Both spatial audio pages receive the ProductInfo of the product whose settings they show.
    /// </summary>
    void NavigateToSpatialAudioSettings(ProductInfo productInfo);
    void NavigateToAdvancedSpatialAudio(ProductInfo productInfo);
    void NavigateToAdvancedSoundOptions();
    void NavigateToSyrotecCaseSoftwareUpdatePage();

    void NavigateToBleDiscoveryPage();

    void NavigateToMfiCertification();

    void NavigateToSyrotecSecureCaseConnection();
}
