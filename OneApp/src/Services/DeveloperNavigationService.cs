/*
 * Maps each developer-menu action to a page or view type and hands it to Push, in some cases with
 * a string dictionary of navigation parameters. Most methods take no input and push a page with no
 * parameters. Methods that need context build a dictionary keyed by shared NavigationParameter
 * constants, and the receiving page finds each value under that same key. The map holds only
 * strings, so enum and ProductInfo arguments are serialized to JSON before pushing. The class
 * declares no fields, so its methods can be called in any order.
 */
using System.Collections.Generic;
using System.Text.Json;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services.UIServices;
using OneApp.Core.Interfaces.Services.ViewLocation;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Pages.Menu.Developer;
using OneApp.Pages.Menu.Developer.RalvinexDesignSystem;
using OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;
using OneApp.Pages.Menu.Developer.Certification;
using OneApp.Pages.Menu.Developer.Discovery;
using OneApp.Pages.Menu.Developer.Playground;
using OneApp.Pages.Products.Internal;
using OneApp.Pages.Products.Settings.Developer;
using OneApp.Layouts.Archetypes.ExamplesViews;
using OneApp.Pages.Menu.Developer.ABToggles;
using OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Sheets;
using OneApp.Pages.Menu.Developer.UwbDiagnostics;
using OneApp.Pages.Menu.Developer.Products.Syrotec;
using OneApp.Views.ProductControl.SoundControl;

namespace OneApp.Services
{
    /// <summary>
    /// Implements IDeveloperNavigationService using Push overloads with and without a parameter
    /// dictionary; each method that navigates makes exactly one Push call.
    /// </summary>
    public class DeveloperNavigationService : NavigationServiceBase, IDeveloperNavigationService
    {
        /// <summary>
        /// Forwards the jabber id as a raw string under JabberIdParameterKey with no check here, so
        /// a null id becomes a null dictionary value.
        /// </summary>
        public void NavigateToBleDevicePage(string jabberId)
        {
            var parameters = new Dictionary<string, string>
            {
                { Core.Constants.NavigationParameter.JabberIdParameterKey, jabberId },
            };

            Push<DeveloperBleProductInvestigatorPage>(parameters);
        }

        /// <summary>
        /// Uses the same key as the BLE investigator page, so both pages receive the product
        /// identity in the same way.
        /// </summary>
        public void NavigateToSyrotecAnalyticsPage(string jabberId)
        {
            var parameters = new Dictionary<string, string>
            {
                { Core.Constants.NavigationParameter.JabberIdParameterKey, jabberId },
            };

            Push<DeveloperSyrotecAnalyticsPage>(parameters);
        }

        public void NavigateToPlayerProgressViewTypes()
        {
            Push<PlayerProgressViewTypes>();
        }

        /// <summary>
        /// Each Forms* method here pushes one design-system showcase view with no parameters, so
        /// adding another needs only a new method and view type.
        /// </summary>
        public void NavigateToFormsTexts()
        {
            Push<FormsTextsView>();
        }

        public void NavigateToFormsLoadingSpinner()
        {
            Push<FormsLoadingSpinnersView>();
        }

        public void NavigateToFormsButtonContainers()
        {
            Push<FormsButtonContainersView>();
        }

        /// <summary>
        /// Images, lotties and colors follow the same pattern: a single parameterless push each.
        /// </summary>
        public void NavigateToImages()
        {
            Push<RalvinexDesignImagesPage>();
        }

        public void NavigateToLotties()
        {
            Push<RalvinexDesignLottiesView>();
        }

        public void NavigateToRalvinexDesignSystem()
        {
            Push<RalvinexDesignSystemView>();
        }

        public void NavigateToFormsControls()
        {
            Push<FormsControlsView>();
        }

        public void NavigateToColors()
        {
            Push<RalvinexDesignColorsView>();
        }

        public void NavigateToFormsLabels()
        {
            Push<FormsLabelsView>();
        }

        public void NavigateToFormsArchetypes()
        {
            Push<FormsArchetypesView>();
        }

        public void NavigateToFormsGrids()
        {
            Push<FormsGridsView>();
        }

        public void NavigateToFormsTabViews()
        {
            Push<FormsTabViewsView>();
        }

        public void NavigateToFormsSliders()
        {
            Push<FormsSlidersView>();
        }

        public void NavigateToFormsSnackbars()
        {
            Push<FormsSnackbarsView>();
        }

        public void NavigateToFormsButtons()
        {
            Push<FormsButtonsView>();
        }

        public void NavigateToFormsListItems()
        {
            Push<FormsListItemsView>();
        }

        public void NavigateToFormsFormFields()
        {
            Push<FormsFormFieldsView>();
        }

        public void NavigateToFormsCards()
        {
            Push<FormsCardsView>();
        }

        /// <summary>
        /// Among the archetype examples only the list variant takes an argument; the others push
        /// their example page directly.
        /// </summary>
        public void NavigateToArchetypeBigTitleExample()
        {
            Push<FixedArchetypeExample>();
        }

        public void NavigateToArchetypeImageContentExample()
        {
            Push<ImageContentArchetypeExample>();
        }

        public void NavigateToArchetypeVideoContentExample()
        {
            Push<VideoContentArchetypeExample>();
        }

        /// <summary>
        /// With default System.Text.Json options an enum serializes as its numeric value, so a
        /// member whose underlying value is 2 is sent as the string 2. Renumbering
        /// ListArchetypeTypesEnum therefore changes what the example page receives.
        /// </summary>
        public void NavigateToArchetypeListContentExample(ListArchetypeTypesEnum type)
        {
            var parameters = new Dictionary<string, string>
            {
                { Core.Constants.NavigationParameter.ListArchetypeTypeParameterKey, JsonSerializer.Serialize(type) },
            };

            Push<ListArchetypeExample>(parameters);
        }

        public void NavigateToArchetypeScrollContentExample()
        {
            Push<ContentArchetypeExample>();
        }

        public void NavigateToArchetypeTextContentExample()
        {
            Push<TextContentArchetypeExample>();
        }

        public void NavigateToExternalApps()
        {
            Push<ExternalAppsPage>();
        }

        public void NavigateToRalvinexAnimationsOverview()
        {
            Push<ExamplePageAnimationsPage>();
        }

        public void NavigateToSheetsOverview()
        {
            Push<ExamplePageFormsSheetsPage>();
        }

        public void NavigateToTidalSearch()
        {
        }

        public void NavigateToInformationTextExample()
        {
        }

        public void NavigateToMediaComponents()
        {
            Push<MediaComponentsPage>();
        }

        public void NavigateToUwbDiagnosticsPage()
        {
            Push<UwbDiagnosticsPage>();
        }

        public void NavigateToProductListForAssets()
        {
            Push<ProductListForAssetsView>();
        }

        public void NavigateToTileButton()
        {
        }

        public void NavigateToMenuDeveloper()
        {
            Push<MenuDeveloperView>();
        }

        /// <summary>
        /// The product type name goes under ProductTypeNameKey for the color list.
        /// </summary>
        public void NavigateToProductAssetColorList(string productTypeName)
        {
            var parameters = new Dictionary<string, string>
            {
                { Core.Constants.NavigationParameter.ProductTypeNameKey, productTypeName },
            };

            Push<ProductAssetColorListView>(parameters);
        }

        /// <summary>
        /// Here the same kind of value goes under ProductTypeKey, not ProductTypeNameKey as in the
        /// color list, so the two views read it from different keys. The color id is added as a
        /// second entry.
        /// </summary>
        public void NavigateToProductAssets(string productTypeName, string colorId)
        {
            var parameters = new Dictionary<string, string>
            {
                { Core.Constants.NavigationParameter.ProductTypeKey, productTypeName },
                { Core.Constants.NavigationParameter.AssetColorIdKey, colorId },
            };

            Push<ProductAssetsView>(parameters);
        }

        public void NavigateToLocalCaches()
        {
        }

        public void NavigateToABToggles()
        {
            Push<ABTogglesPage>();
        }

        public void NavigateToFormsNotifications()
        {
            Push<ExamplePageFormsNotificationsPage>();
        }

        public void NagivateToDeveloperProductSettings()
        {
            Push<DeveloperProductSettingsPage>();
        }

        public void NavigateToAdvancedSoundOptions()
        {
            Push<DeveloperAdvancedSoundOptionsPage>();
        }

        /// <summary>
        /// ProductInfo is serialized to JSON under the general ParameterKey. Only what
        /// System.Text.Json can serialize from it survives the trip, and a null productInfo becomes
        /// the string null.
        /// </summary>
        public void NavigateToSpatialAudioSettings(ProductInfo productInfo)
        {
            var parameters = new Dictionary<string, string>
            {
                [Core.Constants.NavigationParameter.ParameterKey] = JsonSerializer.Serialize(productInfo)
            };

            Push<DeveloperSpatialAudioSettingsPage>(parameters);
        }

        /// <summary>
        /// Uses the same JSON hand-off as the spatial audio settings page, but targets the advanced
        /// settings page.
        /// </summary>
        public void NavigateToAdvancedSpatialAudio(ProductInfo productInfo)
        {
            var parameters = new Dictionary<string, string>
            {
                [Core.Constants.NavigationParameter.ParameterKey] = JsonSerializer.Serialize(productInfo)
            };

            Push<DeveloperProductSpatialAudioAdvancedSettingsPage>(parameters);
        }

        /// <summary>
        /// The remaining Syrotec, BLE and certification pages take no parameters.
        /// </summary>
        public void NavigateToSyrotecCaseSoftwareUpdatePage()
        {
            Push<DeveloperSyrotecCaseUpdatePage>();
        }

        public void NavigateToBleDiscoveryPage()
        {
            Push<DeveloperBleDiscoveryPage>();
        }

        public void NavigateToMfiCertification()
        {
            Push<DeveloperMfiCertificationPage>();
        }

        public void NavigateToSyrotecSecureCaseConnection()
        {
            Push<DeveloperSyrotecCaseSecureConnectionPage>();
        }
    }
}
