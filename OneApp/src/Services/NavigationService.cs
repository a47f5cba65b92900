/*
 * Turns each navigation request from the app into a page type and hands it to inherited helpers:
 * Push, TryGoBack, RemovePages, RemovePreviousPages and NavigateBackToAsync. Arguments reach a
 * page only as a string-to-string dictionary. Ids mostly go in as bare strings, while objects,
 * enums and most flags become JSON text through System.Text.Json, so each key and encoding must
 * match what the receiving page reads. A few methods pick between pages (tablet or phone, update
 * state, a feature flag, a Mozart switch), trim the back stack around a push, or publish an
 * analytics message before pushing. App.NavigationPage is the shared state read to set animation,
 * find a page to remove or count levels to pop.
 */
using System.Diagnostics;
using System.Text.Json;
using FFImageLoading.Helpers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Navigation;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product.ConnectedAudio.Bnr.Region;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.AlarmsAndTimers;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.RemoteControl;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.Support;
using OneApp.Logging;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;
using OneApp.PageModels.Features.Products.Settings;
using OneApp.PageModels.Modular;
using OneApp.PageModels.Products.Settings.Remote;
using OneApp.PageModels.Products.Support;
using OneApp.Pages;
using OneApp.Pages.Auth;
using OneApp.Pages.ZaldeLio;
using OneApp.Pages.BrandProtection;
using OneApp.Pages.ChinaSpecific;
using OneApp.Pages.ConnectedSpeakers;
using OneApp.Pages.Features.Homes;
using OneApp.Pages.Menu;
using OneApp.Pages.Menu.About;
using OneApp.Pages.Menu.Account;
using OneApp.Pages.Menu.Developer;
using OneApp.Pages.Menu.Permissions;
using OneApp.Pages.Menu.Settings;
using OneApp.Pages.Menu.Support;
using OneApp.Pages.Modular;
using OneApp.Pages.Music;
using OneApp.Pages.Music.Deezer;
using OneApp.Pages.Music.HomeMedia;
using OneApp.Pages.Music.Spotify;
using OneApp.Pages.Notifications;
using OneApp.Pages.ProductControl;
using OneApp.Pages.ProductControl.Alarms;
using OneApp.Pages.ProductControl.BluetoothManagement;
using OneApp.Pages.ProductControl.GestureCustomisation;
using OneApp.Pages.ProductControl.ListeningModes;
using OneApp.Pages.ProductControl.Xbox;
using OneApp.Pages.Products;
using OneApp.Pages.Products.DualMode;
using OneApp.Pages.Products.Features;
using OneApp.Pages.Products.Guides;
using OneApp.Pages.Products.InfoDetails;
using OneApp.Pages.Products.InfoDetails.Soundbar;
using OneApp.Pages.Products.puc;
using OneApp.Pages.Products.Selector;
using OneApp.Pages.Products.Settings;
using OneApp.Pages.Products.Settings.JalnoRoShape;
using OneApp.Pages.Products.Settings.Developer;
using OneApp.Pages.Products.Settings.Google;
using OneApp.Pages.Products.Settings.Light;
using OneApp.Pages.Products.Settings.ListeningPosition;
using OneApp.Pages.Products.Settings.ListeningPosition.Edit;
using OneApp.Pages.Products.Settings.Remote;
using OneApp.Pages.Products.Settings.Sources;
using OneApp.Pages.Products.Settings.Swap;
using OneApp.Pages.Products.Settings.Swap.EarbudSwap;
using OneApp.Pages.Products.Settings.TVStand;
using OneApp.Pages.Products.Settings.USBConnectedSpeaker;
using OneApp.Pages.Products.Software;
using OneApp.Pages.Products.Support;
using OneApp.Pages.ProductSetup.Alexa;
using OneApp.Pages.ProductSetup.Bluetooth;
using OneApp.Pages.ProductSetup.Common;
using OneApp.Pages.ProductSetup.Generic;
using OneApp.Pages.ProductSetup.Google;
using OneApp.Pages.ProductSetup.Hardware;
using OneApp.Pages.ProductSetup.Portable;
using OneApp.Pages.ProductSetup.Remote;
using OneApp.Pages.ProductSetup.Sound;
using OneApp.Pages.ProductSetup.SpeakerConnection;
using OneApp.Pages.ProductSetup.StereoPair;
using OneApp.Pages.ProductSetup.Support;
using OneApp.Pages.ProductSetup.Tutorial;
using OneApp.Pages.ProductSetup.Wifi;
using OneApp.Pages.Radio;
using OneApp.Pages.Store;
using OneApp.Pages.TV;
using OneApp.Pages.TVStand;
using OneApp.Pages.Warranty;
using OneApp.Views.ProductControl.HeadsetControls;
using OneApp.Views.ProductControl.HeadsetControls.AutomaticOnOff;
using OneApp.Views.ProductControl.HeadsetControls.CustomizableUI;
using OneApp.Views.ProductControl.SoundControl;
using OneApp.Views.ProductControl.SoundControl.AdvancedSound;
using OneApp.Views.ProductSetup.Chromecast;
using OneApp.Views.ProductSetup.SoftwareUpdate;
using OneApp.Views.Support;
using OneApp.Views.VoiceLanguage;

namespace OneApp.Services;

/// <summary>
/// Besides the messenger hub and the two sub-services it keeps no fields of its own. The back stack
/// is read from App.NavigationPage and changed only by calling helpers this class does not define
/// itself.
/// </summary>
internal class NavigationService : NavigationServiceBase, INavigationService
{
    /// <summary>
    /// Set once in the constructor and used only to publish view-loaded analytics messages just
    /// before certain pushes.
    /// </summary>
    private readonly ITinyMessengerHub _messengerHub;
    /// <summary>
    /// Static, so one logger is created for the type and shared by every instance.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(NavigationService));

    /// <summary>
    /// Created together with the service and never replaced, since the property has only a getter;
    /// developer-only navigation is reached through it.
    /// </summary>
    public IDeveloperNavigationService Developer { get; } = new DeveloperNavigationService();

    /// <summary>
    /// Like Developer, a get-only instance made once per NavigationService; media navigation goes
    /// through it.
    /// </summary>
    public IMediaNavigationService Media { get; } = new MediaNavigationService();

    public NavigationService(ITinyMessengerHub messengerHub)
    {
        // Stored without a null check, so a null hub only shows up as a NullReferenceException
        // when a method that publishes analytics runs.
        _messengerHub = messengerHub;
    }

    /// <summary>
    /// Forwards the requested depth to TryGoBack, which decides how many pages actually leave the
    /// stack; the default of 1 asks for a single pop.
    /// </summary>
    public void GoBack(int levels = 1)
    {
        TryGoBack(levels);
    }

    public void GoBack(NavigationStrategyType navigationStrategy)
    {
        // Only ModalOnboardingCloseSetup has a case; any other strategy value matches nothing and
        // the method returns with the stack unchanged.
        switch (navigationStrategy)
        {
            case NavigationStrategyType.ModalOnboardingCloseSetup:
                // The setup page was pushed on the current stack, so closing it pops that page.
                TryGoBack();
                break;
        }
    }

    public void NavigateBackToLevel(int navigationStackLevelOnStart)
    {
        // The argument is a stack level the caller saved when its flow began;
        // TryNavigateBackToLevel does the trimming back to that depth.
        TryNavigateBackToLevel(navigationStackLevelOnStart);
    }

    public void NavigateToWelcome(WelcomeNavigationOrigin welcomeNavigationOrigin = WelcomeNavigationOrigin.MenuAccount)
    {
        // Passes isRoot and isAnimated as true and no parameter dictionary, so the welcome page
        // starts with no arguments.
        Push<WelcomePage>(null, isRoot: true, isAnimated: true);
    }

    public void NavigateToTutorialStartView()
    {
        // Passes a null dictionary, not an empty one, as the parameterless methods here do; the
        // tutorial page gets no keys at all.
        Push<ProductTutorialStartPage>(null, isRoot: false);
    }

    public void NavigateToTutorialView()
    {
        Push<ProductTutorialPage>(null, isRoot: false);
    }

    public void NavigateToMainTabNoHistory()
    {
        // This value feeds isAnimated, not isRoot: both pushes below set isRoot to true. It is
        // true only when the page on top is SignInPage or CreateAccountPage, so leaving sign-in
        // animates the switch and any other starting page switches without animation.
        var isRoot = App.NavigationPage.CurrentPage is SignInPage or CreateAccountPage;

        // Tablets get ProductControlTabletPage. The early return keeps the phone page from being
        // pushed as well. For example, on a phone coming from CreateAccountPage, the code skips
        // this block and pushes ProductControlPage as root with animation.
        if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
        {
            Push<ProductControlTabletPage>(null, isRoot: true, isAnimated: isRoot);
            return;
        }

        Push<ProductControlPage>(null, isRoot: true, isAnimated: isRoot);
    }

    public void NavigateToSignIn()
    {
        Push<SignInPage>(null, isRoot: false);
    }

    public void NavigateToProductGuide(string jabberId, ProductGuidePrimaryActionType primaryActionType)
    {
        // The id goes in bare under ProductParameterKey, while the action type is JSON-encoded
        // under SetupParameterKey. The guide page therefore reads one value as is and deserializes
        // the other.
        var parameters = new Dictionary<string, string>
        {
            { "ProductParameterKey", jabberId },
            { "SetupParameterKey", JsonSerializer.Serialize(primaryActionType) }
        };

        Push<ProductGuidePage>(parameters, isRoot: false);
    }

    public void NavigateToCreateAccount()
    {
        Push<CreateAccountPage>(null, isRoot: false);
    }

    public void NavigateToResetPasswordView()
    {
        Push<ResetPasswordPage>(null, isRoot: false);
    }

    public void NavigateToProductWeb(ProductInfo productInfo, ProductRegionSettings productRegionSettings, string webEndpointSuffix)
    {
        // The analytics message is published before the dictionary is built. A null productInfo
        // therefore throws on productInfo.JabberId only after the ProductSetup message has already
        // gone out.
        _messengerHub.Publish(ViewLoadedAnalyticsMessage.ProductSetup);

        // Only JabberId is taken from productInfo. The region settings travel as a JSON object and
        // the endpoint suffix as a raw string.
        var paramters = new Dictionary<string, string>
        {
            { "JabberIdParameterKey", productInfo.JabberId },
            { "ProductRegionSettingsParameterKey", JsonSerializer.Serialize(productRegionSettings) },
            { "ProductWebEndpointSuffixParameterKey", webEndpointSuffix }
        };

        Push<ProductSettingsCAWebView>(paramters, isRoot: false);
    }

    public void NavigateToLogViewer(bool onlyWarningsAndErrors)
    {
        // bool.ToString() yields True or False with a capital letter, unlike the lowercase true or
        // false that JsonSerializer gives elsewhere; the log viewer has to parse this form.
        var parameters = new Dictionary<string, string>
        {
            { "LogViewerViewModelErrorsAndWarningsOnlyModeParameterKey", onlyWarningsAndErrors.ToString() }
        };

        Push<LogViewerPage>(parameters, isRoot: false);
    }

    public void NavigateToAccountDelete()
    {
        Push<MenuAccountDeletePage>(null, isRoot: false);
    }

    public void NavigateToSupportReportError(string? jabberIdKey = null)
    {
        // jabberIdKey may be null, and Dictionary accepts null values. The page then finds
        // JabberIdKey present but holding null, rather than the key being absent.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberIdKey }
        };

        Push<MozartBetaFeedbackPage>(parameters, isRoot: false);
    }

    public void NavigateToUpdatedTermsPageNoHistory()
    {
        Push<AcceptUpdatedTermsPage>(null, isRoot: false);
    }

    public void NavigateToProductSound(ProductInfo product)
    {
        // Reads product.JabberId, so a null product throws before any push. Only the id travels,
        // bare, under the generic ParameterKey.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", product.JabberId }
        };

        Push<ProductSoundSettingsPage>(parameters, isRoot: false);
    }

    public void NavigateToEditListeningMode(string productJabberId, string presetId = null)
    {
        // presetId defaults to null and is stored as a null value under
        // ListeningModeIdParameterKey. The page always finds the key, but it may hold no id.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdParameterKey", productJabberId },
            { "ListeningModeIdParameterKey", presetId }
        };

        // Published after the parameters are built and right before the push. The ProductInfo
        // view-loaded message is sent once per call.
        _messengerHub.Publish(ViewLoadedAnalyticsMessage.ProductInfo);
        Push<EditListeningModePage>(parameters, isRoot: false);
    }

    public void NavigateToEditListeningModeAdvanced(string productJabberId, string presetId = null)
    {
        // Same shape as NavigateToEditListeningMode, but the preset goes under PresetParameterKey.
        // Keys are compared exactly and case-sensitively by the default dictionary comparer, so
        // using the other method's key would leave this page without its preset.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdParameterKey", productJabberId },
            { "PresetParameterKey", presetId }
        };

        _messengerHub.Publish(ViewLoadedAnalyticsMessage.ProductInfo);
        Push<EditListeningModeAdvancedPage>(parameters, isRoot: false);
    }

    public void NavigateToProductInfo(string productJabberId, bool comingFromPush = false)
    {
        // comingFromPush is JSON-encoded, so ComingFromPushKey holds lowercase true or false; the
        // id sits bare under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId },
            { "ComingFromPushKey", JsonSerializer.Serialize(comingFromPush) },
        };
        Push<ProductSettingsView>(parameters, isRoot: false);
    }

    public void NavigateToProductInfoUwbFeatures(bool isSetup, params ProductInfo[] productInfos)
    {
        // The dictionary comes from ProductInfoUwbFeaturesViewModel.CreateParameters, so key names
        // and encoding are set there rather than here. Because productInfos is a params array, a
        // call with no products passes an empty array.
        var navigationParameters = ProductInfoUwbFeaturesViewModel.CreateParameters(isSetup, productInfos);
        Push<ProductInfoUwbFeaturesPage>(navigationParameters, isRoot: false);
    }

    public void NavigateToProductInfoCast(ProductInfo productInfo)
    {
        // The whole ProductInfo is serialized, so the page receives a text snapshot taken at push
        // time. Later changes to the caller's object are not seen through this parameter.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", JsonSerializer.Serialize(productInfo) }
        };

        Push<ProductInfoChromecastPage>(parameters, isRoot: false);
    }

    public void NavigateToProductSupportTable(ProductInfo product, ProductGuideType productGuideType, bool isVideo)
    {
        // Three separate JSON values: the product under ProductParameterKey, the guide type under
        // GuideTypeParameterKey and the flag under IsVideoParameterKey (true becomes the text
        // true).
        var parameters = new Dictionary<string, string>
        {
            { "ProductParameterKey", JsonSerializer.Serialize(product) },
            { "GuideTypeParameterKey", JsonSerializer.Serialize(productGuideType) },
            { "IsVideoParameterKey", JsonSerializer.Serialize(isVideo) }
        };

        Push<ProductSupportTablePage>(parameters, isRoot: false);
    }

    public void NavigateToProductSupportVideo(ProductInfo product, ProductGuideType productGuideType,
        ArchetypeContentTypes videoRatio = ArchetypeContentTypes.Archetype16v9)
    {
        // videoRatio defaults to Archetype16v9 and is JSON-encoded under VideoRatioParameterKey,
        // beside the same product and guide-type entries as the table variant.
        var parameters = new Dictionary<string, string>
        {
            { "ProductParameterKey", JsonSerializer.Serialize(product) },
            { "GuideTypeParameterKey", JsonSerializer.Serialize(productGuideType) },
            { "VideoRatioParameterKey", JsonSerializer.Serialize(videoRatio) }
        };

        Push<ProductSupportVideoPage>(parameters, isRoot: false);
    }

    public void NavigateToProductSupportText(ProductInfo product, ProductGuideType productGuideType)
    {
        // Same two JSON entries as the video variant, without a ratio; the trailing comma in the
        // initializer adds no extra entry.
        var parameters = new Dictionary<string, string>
        {
            { "ProductParameterKey", JsonSerializer.Serialize(product) },
            { "GuideTypeParameterKey", JsonSerializer.Serialize(productGuideType) },
        };

        Push<ProductSupportTextPage>(parameters, isRoot: false);
    }

    public void NavigateToProductSupportImage(ProductInfo productInfo, ProductGuideType productGuideType)
    {
        // Despite the method name, the page pushed is ProductSupportContentView, fed with the same
        // product and guide-type JSON as the text variant.
        var parameters = new Dictionary<string, string>
        {
            { "ProductParameterKey", JsonSerializer.Serialize(productInfo) },
            { "GuideTypeParameterKey", JsonSerializer.Serialize(productGuideType) },
        };

        Push<ProductSupportContentView>(parameters, isRoot: false);
    }

    public void NavigateToProductSupportBluetoothPairing(ProductInfo productInfo, ProductGuideType productGuideType)
    {
        // Bluetooth pairing guide as images; it takes the same two JSON keys as the other
        // support-guide methods.
        var parameters = new Dictionary<string, string>
        {
            { "ProductParameterKey", JsonSerializer.Serialize(productInfo) },
            { "GuideTypeParameterKey", JsonSerializer.Serialize(productGuideType) },
        };

        Push<ProductSupportBluetoothPairingImageContentPage>(parameters, isRoot: false);
    }

    public void NavigateToProductSupportVideoBluetoothPairing(ProductInfo productInfo, ProductGuideType productGuideType)
    {
        // Video counterpart of the pairing guide above, with an identical dictionary; only the
        // page type differs.
        var parameters = new Dictionary<string, string>
        {
            { "ProductParameterKey", JsonSerializer.Serialize(productInfo) },
            { "GuideTypeParameterKey", JsonSerializer.Serialize(productGuideType) },
        };

        Push<ProductSupportBluetoothPairingVideoContentPage>(parameters, isRoot: false);
    }

    public void NavigateToProductSupportFactoryResetWithButton(ProductInfo productInfo, ProductGuideType productGuideType)
    {
        // Factory-reset guide; same product and guide-type JSON pair, pushed to
        // ProductSupportCAFactoryResetView.
        var parameters = new Dictionary<string, string>
        {
            { "ProductParameterKey", JsonSerializer.Serialize(productInfo) },
            { "GuideTypeParameterKey", JsonSerializer.Serialize(productGuideType) },
        };

        Push<ProductSupportCAFactoryResetView>(parameters, isRoot: false);
    }

    public void NavigateToProductRenaming(ProductInfo productInfo)
    {
        // The full ProductInfo is serialized under the generic ParameterKey.
        // NavigateToProductSound uses the same key name for a bare id only, which works because
        // each page reads its own dictionary.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", JsonSerializer.Serialize(productInfo) }
        };

        Push<ProductRenamingView>(parameters, isRoot: false);
    }

    public void NavigateToRemoteControls(string jabberId, int previousPagesToRemove = 0)
    {
        // The key comes from the constant RemoteControlsListPageModel.JabberId, so it stays in
        // step with the page model, and CreateNavigationParameters builds the one-entry
        // dictionary.
        var parameters = CreateNavigationParameters(RemoteControlsListPageModel.JabberId, jabberId);
        Push<RemoteControlsListPage>(parameters, false);

        // The removal runs after the push. With previousPagesToRemove set to 2, the list page is
        // already on the stack when RemovePreviousPages is asked to drop two earlier pages. A
        // count of 0 or below leaves the stack as the push left it.
        if (previousPagesToRemove > 0)
        {
            RemovePreviousPages(previousPagesToRemove);
        }
    }

    public void NavigateToProductInfoCastWeb(string url)
    {
        // The URL goes in bare under ParameterKey, so the page receives exactly the string the
        // caller passed.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", url }
        };
        Push<ProductInfoCastWebPage>(parameters, isRoot: false);
    }

    public void NavigateToSourceList(string jabberId)
    {
        // The id goes in bare under JabberIdKey, and isRoot is given positionally as false.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };
        Push<SourcesPage>(parameters, false);
    }

    public void NavigateToAddRemoteControl()
    {
        // No dictionary; the page starts with no keys and isRoot false given positionally.
        Push<AddRemoteControlPage>(null, false);
    }

    public void NavigateToRemoteControlPairing()
    {
        Push<RemoteControlPairingPage>(null, false);
    }

    public void NavigateToShapeInfo(ProductInfo productInfo)
    {
        // The key here is spelled ShapeInfoPageModel and carries the product serialized as JSON.
        var parameters = new Dictionary<string, string>
        {
            { "ShapeInfoPageModel", JsonSerializer.Serialize(productInfo) }
        };
        Push<ShapeInfoPage>(parameters, false);
    }

    public void NavigateToShapeFindDesignView()
    {
        Push<ShapeFindDesignPage>(null, false);
    }

    public void NavigateToShapeConfirmDesignView()
    {
        Push<ShapeConfirmDesignPage>(null, false);
    }

    public void NavigateToTestShapeConfiguration()
    {
        Push<ShapeDiagnosticsPage>(null, false);
    }

    public void NavigateToSupportLightIndicator(ProductInfo product)
    {
        // Sends the whole product as JSON under ParameterKey, like the renaming page, rather than
        // just its id.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", JsonSerializer.Serialize(product) }
        };
        Push<ProductSupportLightIndicatorPage>(parameters, isRoot: false);
    }

    public void NavigateToControls()
    {
        Push<LockScreenControlsPage>(null, false);
    }

    public void NavigateToAcceptTermsPage(ExternalProviderToken externalTokenDto)
    {
        // The external provider token is serialized whole under ParameterKey. The terms page
        // receives its JSON text rather than the object itself.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", JsonSerializer.Serialize(externalTokenDto) }
        };

        Push<AcceptTermsPage>(parameters, false);
    }

    public void NavigateToEnableMultiSetup()
    {
        Debugger.Break();
    }

    public void NavigateToProductSetupSelector()
    {
        // Pushes a fresh selector on top of the stack. NavigateBackToProductSetupSelector instead
        // returns to one that is already there.
        Push<AddProductSelectProductPage>(null, isRoot: false);
    }

    public void NavigateToNewProductSetupSelector()
    {
        Push<AddProductSelectNewProductPage>(null, isRoot: false);
    }

    public void NavigateBackToProductSetupSelector()
    {
        // Goes back to an AddProductSelectProductPage already in the stack instead of pushing a
        // new one. NavigateBackToAsync decides which instance is used and what happens if none is
        // found.
        NavigateBackToAsync<AddProductSelectProductPage>();
    }

    public void NavigateToSeeMoreMarketingPermissions()
    {
        Push<SeeMoreMarketingPermissionsPage>(null, isRoot: false);
    }

    public void NavigateToSeeMoreExtendedSupport(bool comingFromSignUp)
    {
        var parameters = new Dictionary<string, string>
        {
            { "ComingFromSignUpKey", JsonSerializer.Serialize(false) }
        };

        Push<SeeMoreExtendedSupportPage>(parameters, isRoot: false);
    }

    public void NavigateToBluetoothPairings(string productJabberId)
    {
        // The key here is ProductJabberKey, spelled differently from the JabberIdKey used by most
        // methods. The pairings page has to read this exact name.
        var parameters = new Dictionary<string, string>
        {
            { "ProductJabberKey", productJabberId }
        };

        Push<BluetoothPairingsPage>(parameters, isRoot: false);
    }

    public void NavigateToGoogleHomeCompleted()
    {
        Push<GoogleHomeCompletedPage>(null, isRoot: false);
    }

    public void NavigateToFromSettingsSetupSoftwareUpdateView()
    {
        Push<FromSettingSoftwareUpdatePage>(null, isRoot: false);
    }

    public void NavigateToBackgroundSoftwareUpdateView(string jabberId, bool removeLastPageInHistory = false)
    {
        // Built before any page is removed, so the dictionary is ready whichever branch runs.
        var parameters = CreateNavigationParameters("ParameterKey", jabberId);

        if (removeLastPageInHistory)
        {
            // Captured and removed before the push, so the update page takes the place of the
            // caller's page instead of stacking above it. NavigateToListeningPositionEdit does the
            // opposite order: it pushes first, then removes.
            var pageToRemove = App.NavigationPage.CurrentPage;
            RemovePages(new List<Page> { pageToRemove });
        }

        Push<BackgroundSoftwareUpdatePage>(parameters, isRoot: false);
    }

    public void NavigateToCaseUpdateWarning()
    {
        Push<CaseUpdateWarningPage>(null, isRoot: false);
    }

    public void NavigateToBothSidesMustBeTurnedOnView()
    {
        Push<BothSidesMustBeTurnedOnPage>(null, isRoot: false);
    }

    public void NavigateToPreUpdateWarningView()
    {
        Push<PreUpdateWarningPage>(null, isRoot: false);
    }

    public void NavigateToCheckSoftwareUpdate(string productJabberId)
    {
        // Uses an index initializer, which sets the key instead of calling Add. With one key it
        // gives the same one-entry dictionary as the other forms.
        var parameters = new Dictionary<string, string>() { ["ParameterKey"] = productJabberId };

        Push<CheckSoftwarePage>(parameters, isRoot: false);
    }

    public void NavigateToSoftwareUpdateView(string jabberId, CommonSoftwareUpdateStatesEnum state)
    {
        // Chooses the page by update state. ReadyToInstall, UpdatingProduct and
        // UpdatingCustomSettings go to the background update page with no page removed. For
        // example, UpdatingProduct pushes BackgroundSoftwareUpdatePage with ParameterKey set to
        // jabberId.
        switch (state)
        {
            case CommonSoftwareUpdateStatesEnum.ReadyToInstall:
            case CommonSoftwareUpdateStatesEnum.UpdatingProduct:
            case CommonSoftwareUpdateStatesEnum.UpdatingCustomSettings:

                NavigateToBackgroundSoftwareUpdateView(jabberId);
                break;
            // Every other state value, however it is named, lands on the check page, which also
            // carries the id under ParameterKey.
            default:
                NavigateToCheckSoftwareUpdate(jabberId);
                break;
        }
    }

    public void NavigateToSetupSoftwareUpdateView(bool alreadyUpdating = false)
    {
        // SetupSoftwareUpdatePageViewModel.CreateParameters builds the dictionary, so the key and
        // format of alreadyUpdating are set by that view model.
        var parameters = SetupSoftwareUpdatePageViewModel.CreateParameters(alreadyUpdating);
        Push<SetupSoftwareUpdatePage>(parameters, isRoot: false);
    }

    public void NavigateToCustomiseGesturesPage(string productJabberId)
    {
        // The key is spelled like a view model name, CustomiseGesturesViewModel, and holds the
        // bare product id.
        var parameters = new Dictionary<string, string>
        {
            { "CustomiseGesturesViewModel", productJabberId }
        };

        Push<CustomiseGesturesPage>(parameters, isRoot: false);
    }

    public void NavigateToEarlierReleases(string jabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };
        Push<SoftwareUpdateEarlierReleasesPage>(parameters, isRoot: false);
    }

    /// <summary>
    /// This parameterless overload pushes EditListeningModeZaldeLioPage, a different page from the
    /// overload that takes an id. A call with one string binds to that other overload, with
    /// presetId null.
    /// </summary>
    public void NavigateToEditListeningMode()
    {
        Push<EditListeningModeZaldeLioPage>(null, isRoot: false);
    }

    public void NavigateToTroubleshoot(string jabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<ProductTroubleshootPage>(parameters, isRoot: false);
    }

    public void NavigateToBatteryHealth(string productJabberId)
    {
        // The id is JSON-encoded, so an id abc is stored as "abc" with the quotes included. Most
        // methods store the id bare, so this page has to deserialize it.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", JsonSerializer.Serialize(productJabberId) }
        };

        Push<ProductBatteryHealthPage>(parameters, isRoot: false);
    }

    public void NavigateToBeamGroupControl()
    {
        Push<BeamGroupControlPage>(null, isRoot: false);
    }

    public void NavigateToCallSettings()
    {
        Push<CallSettingsPage>(null, isRoot: false);
    }

    public void NavigateToProductGuideControls(string jabberId)
    {
        // CreateNavigationParameters makes the one-entry dictionary under the key JabberId,
        // without the Key suffix most other methods use.
        var parameters = CreateNavigationParameters("JabberId", jabberId);
        Push<ProductControlsGuidePage>(parameters, isRoot: false);
    }

    public void NavigateToSpeakerSensititivyView(string productJabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", productJabberId }
        };
        Push<EdgeSoundSensitivityPage>(parameters, isRoot: false);
    }

    public void NavigateToInputSignalView(string productJabberId, bool forMozart = false)
    {
        // Both branches send the id bare under ParameterKey; only the page differs. When forMozart
        // is true, MozartSignalInfoPage is pushed and the return stops the other push.
        if (forMozart)
        {
            var parameters = new Dictionary<string, string>
            {
                { "ParameterKey", productJabberId }
            };
            Push<MozartSignalInfoPage>(parameters, isRoot: false);
            return;
        }

        // Reached only when forMozart is false; builds an identical dictionary for
        // DRATEDEXSignalInfoPage.
        var dratedexParameters = new Dictionary<string, string>
        {
            { "ParameterKey", productJabberId }
        };

        Push<DRATEDEXSignalInfoPage>(dratedexParameters, isRoot: false);
    }

    public void NavigateToBnrSourceEditView(string productJabberId, string contentId, string contentTitle)
    {
        // All three values go in as bare strings. A null title or content id is stored as a null
        // value, not left out.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId },
            { "ContentIdKey", contentId },
            { "ContentTitleKey", contentTitle }
        };

        Push<ProductDRATEDEXSourceEditPage>(parameters, isRoot: false);
    }

    public void NavigateToMozartSourceEditView(string productJabberId, string contentTriggerId)
    {
        // Mozart source editing identifies the source by a content trigger id, where the other
        // editor takes a content id and title.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId },
            { "ContentTriggerIdKey", contentTriggerId },
        };

        Push<ProductMozartSourceEditPage>(parameters, isRoot: false);
    }

    public void NavigateToUploadFileView()
    {
        Push<UploadFilePage>(null, isRoot: false);
    }

    public void NavigateToDisableSoftwareUpdate()
    {
        Push<DisableSoftwareUpdatePage>(null, isRoot: false);
    }

    public void NavigateToDisplayIntegrations(string productJabberId)
    {
        // The id goes bare under ParameterKey for the integrations page.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", productJabberId }
        };

        Push<ProductInfoIntegrationsPage>(parameters, isRoot: false);
    }

    public void NavigateToEarbudGesturesCustomisation(string jabberId)
    {
        // A null jabberId is replaced with an empty string, so JabberIdParameterKey never holds
        // null for this page.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdParameterKey", jabberId ?? string.Empty },
        };

        Push<EarbudGesturesPage>(parameters, isRoot: false);
    }

    public void NavigateToLanguageSoftwareUpdate(string jabberId, string languageCode)
    {
        // Two bare strings: the product id and the language code the update is for.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdParameterKey", jabberId },
            { "LanguageCodeOptionParameterKey", languageCode }
        };

        Push<LanguageUpdateSoftwarePage>(parameters, isRoot: false);
    }

    public void NavigateToStereoPairMozartEditPairPage(string productJabberId)
    {
        // Only the id of the product the user opened travels, under ParameterKey.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", productJabberId },
        };

        Push<StereoPairMozartEditPairPage>(parameters, isRoot: false);
    }

    public void NavigateToAudioQualitySettingsPage(string jabberId)
    {
        // The id goes bare under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<ProductAudioQualityPage>(parameters, isRoot: false);
    }

    public void NavigateToTermsAndConditionsForChina()
    {
        Push<AcceptTermsAndConditionsForChinaPage>(null, isRoot: false);
    }

    public void NavigateToChinesePrivacyPolicyOrTermsAndConditions(bool showPrivacyPolicy)
    {
        // The same page type serves both documents; the choice travels as JSON true or false under
        // ShowPrivacyOrTermsKey.
        var parameters = new Dictionary<string, string>
        {
            { "ShowPrivacyOrTermsKey", JsonSerializer.Serialize(showPrivacyPolicy) }
        };

        Push<ShowChinesePrivacyPolicyOrTermsAndConditionsPage>(parameters, isRoot: false);
    }

    public void NavigateToProductEnvironment(string jabberId)
    {
        // The id goes bare under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<ProductEnvironmentView>(parameters, isRoot: false);
    }

    public void NavigateToProductBetaSoftwareOptIn(string productJabberId)
    {
        // The beta opt-in page gets the bare id under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId }
        };

        Push<ProductBetaOptInPage>(parameters, isRoot: false);
    }

    public void NavigateToAddOrEditAlarm(AlarmTypeEnum? alarmType = AlarmTypeEnum.WakeUp)
    {
        // alarmType is nullable and defaults to WakeUp. An explicit null is serialized to the
        // four-letter text null, so the key is present and holds that text rather than being
        // missing.
        var parameters = new Dictionary<string, string>
        {
            { "AlarmTypeKey", JsonSerializer.Serialize(alarmType) }
        };
        Push<ProductAddOrEditAlarmPage>(parameters, isRoot: false);
    }

    public void NavigateToFeatureFlagEnabler()
    {
        Debugger.Break();
    }

    public void NavigateToMenu(bool navigateOnRoot = false)
    {
        Push<MenuPage>(null, isRoot: false);
    }

    public void NavigateToMenuSettings()
    {
        Push<MenuSettingsView>(null, isRoot: false);
    }

    public void NavigateToPushNotifications()
    {
        Push<MenuPushNotificationsView>(null, isRoot: false);
    }

    public void NavigateToProducts()
    {
        Push<MenuProductsPage>(null, isRoot: false);
    }

    public void NavigateToWallMountModeSetupView()
    {
        Push<MenuWallMountModeView>(null, isRoot: false);
    }

    public void NavigateToTvPairRemoteView()
    {
        Push<PairRemotePage>(null, isRoot: false);
    }

    public void NavigateToConfigureVoicePrompts(string jabberId)
    {
        // Voice prompts use JabberIdParameterKey, not JabberIdKey; the two names are distinct keys
        // to the dictionary.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdParameterKey", jabberId }
        };

        Push<ConfigureVoicePromptsPage>(parameters, isRoot: false);
    }

    public void NavigateToMozartProductAboutView(string jabberId)
    {
        // Mozart, portable and CA about pages each take the bare id under the same key,
        // JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<MozartProductAboutView>(parameters, isRoot: false);
    }

    public void NavigateToPortableProductAboutView(string jabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<PortableProductAboutView>(parameters, isRoot: false);
    }

    public void NavigateToCaProductAboutView(string jabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<CaProductAboutView>(parameters, isRoot: false);
    }

    public void NavigateToTroubleshootReset(string jabberId)
    {
        // Troubleshoot reset and send-logs pages both receive the bare id under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<ProductTroubleshootResetPage>(parameters, isRoot: false);
    }

    public void NavigateToTroubleshootSendLogs(string jabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<ProductTroubleshootSendLogsPage>(parameters, isRoot: false);
    }

    public void NavigateToWarrantyRequestList()
    {
        Push<WarrantyRequestListPage>(null, isRoot: false);
    }

    public void NavigateToWarrantyRequest(string referenceNumber)
    {
        // The warranty reference number goes bare under ParameterKey; no product id travels with
        // it.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", referenceNumber }
        };
        Push<WarrantyRequestPage>(parameters, isRoot: false);
    }

    public void NavigateToProductSupportSpotifyView(ProductInfo productInfo)
    {
        // The full product is serialized under ParameterKey for the Spotify support view.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", JsonSerializer.Serialize(productInfo) }
        };

        Push<ProductSupportSpotifyView>(parameters, isRoot: false);
    }

    public void NavigateToHiResAudio(ProductInfo productInfo)
    {
        // An index initializer with a trailing comma still yields one entry, ProductInfoKey,
        // holding the product JSON.
        var parameters = new Dictionary<string, string>
        {
            ["ProductInfoKey"] = JsonSerializer.Serialize(productInfo),
        };

        Push<HiResAudioView>(parameters, isRoot: false);
    }

    public void NavigateToAdvancedHiResAudio(ProductInfo productInfo)
    {
        // The advanced page takes the same single ProductInfoKey entry as HiResAudioView.
        var parameters = new Dictionary<string, string>
        {
            ["ProductInfoKey"] = JsonSerializer.Serialize(productInfo),
        };

        Push<AdvancedHiResAudioView>(parameters, isRoot: false);
    }

    public void NavigateToSetupZenithSoftwareUpdateView(string jabberId)
    {
        // CreateNavigationParameters builds the one-entry dictionary under JabberIdParameterKey.
        var parameters = CreateNavigationParameters("JabberIdParameterKey", jabberId);
        Push<ZenithSoftwareUpdatePage>(parameters, isRoot: false);
    }

    public void NavigateToRemoveProductReasonView(string productJabberId)
    {
        // The id goes bare under JabberIdKey; the removal reason page gets nothing else.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId }
        };

        Push<RemoveProductReasonPage>(parameters, isRoot: false);
    }

    public void NavigateToGoogleChromecast2(string productJabberId)
    {
        // The three Chromecast 2 pages each receive only the bare product id under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId }
        };

        Push<GoogleChromecast2Page>(parameters, isRoot: false);
    }

    public void NavigateToGoogleChromecast2TermsAndPrivacy(string productJabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId }
        };

        Push<GoogleChromecast2TermsAndPrivacyPage>(parameters, isRoot: false);
    }

    public void NavigateToGoogleChromecast2HelpImprove(string productJabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId }
        };

        Push<GoogleChromecast2HelpImprovePage>(parameters, isRoot: false);
    }

    public void NavigateToThirdPartyDevices(string productJabberId)
    {
        // The id goes bare under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId }
        };

        Push<ThirdPartyDevicesPage>(parameters, isRoot: false);
    }

    public void NavigateToProductHeadphonesAutoOnOffSettings()
    {
        Push<SyrotecProductHeadphonesAutoOnOffSettingsPage>(null, isRoot: false);
    }

    public void NavigateToProductEarbudsAutoOnOffSettings()
    {
        Push<ProductEarbudsAutoOnOffSettingsPage>(null, isRoot: false);
    }

    public void NavigateToSourceRearrangePage(string jabberId, bool isTVList)
    {
        // The id is bare, and the list choice is JSON true or false under IsTVListKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId },
            { "IsTVListKey", JsonSerializer.Serialize(isTVList) }
        };

        Push<SourceRearrangePage>(parameters, isRoot: false);
    }

    public void NavigateToHomesPage()
    {
        Push<HomesPage>(null, isRoot: false);
    }

    public void NavigateToHomeEditPage(string locationId)
    {
        // Homes are addressed by location id under LocationIdParameterKey, not by a product id.
        var parameters = new Dictionary<string, string>
        {
            { "LocationIdParameterKey", locationId }
        };

        Push<HomesEditPage>(parameters, isRoot: false);
    }

    public void NavigateToSpatialCalls(string productJabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId }
        };

        Push<SpatialCallsPage>(parameters, isRoot: false);
    }

    public void NavigateToCustomiseHeadsetControls(string jabberId, bool useNewPage)
    {
        // useNewPage picks SyrotecCustomisableUIPage and returns early. Each page gets the id
        // under a key spelled as its own view model's name, so the two keys cannot be swapped.
        if (useNewPage)
        {
            var syrotecUIParameters = CreateNavigationParameters("SyrotecCustomisableUIPageViewModel", jabberId);
            Push<SyrotecCustomisableUIPage>(syrotecUIParameters, isRoot: false);
            return;
        }

        // Only reached when useNewPage is false; the older view reads
        // CustomiseHeadsetControlsViewModel.
        var parameters = CreateNavigationParameters("CustomiseHeadsetControlsViewModel", jabberId);
        Push<CustomiseHeadsetControlsView>(parameters, isRoot: false);
    }

    public void NavigateToSourceStandbyListPage(string jabberId, List<RemoteControlConfigureItem> sources, string selectedSource, object actionButton, bool isTvList = false)
    {
        // jabberId and selectedSource go in bare; sources, actionButton and isTvList are JSON.
        // actionButton is typed object, so System.Text.Json writes its runtime type's properties,
        // and a null actionButton becomes the text null.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId },
            { "SourceItemsKey", JsonSerializer.Serialize(sources) },
            { "SelectedSourceKey", selectedSource },
            { "ActionButton", JsonSerializer.Serialize(actionButton) },
            { "IsTVListKey", JsonSerializer.Serialize(isTvList) }
        };

        Push<SourceStandbyPage>(parameters, isRoot: false);
    }

    public void NavigateToSourceBehaviourPage(string jabberId, bool isTVList = false)
    {
        // isTVList defaults to false and is JSON-encoded, matching the same key on the rearrange
        // and standby pages.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId },
            { "IsTVListKey", JsonSerializer.Serialize(isTVList) }
        };

        Push<SourceBehaviourPage>(parameters, isRoot: false);
    }

    public void NavigateToSpatialAudioInfoPage()
    {
        Push<SpatialAudioInfoPage>(null, isRoot: false);
    }

    public void NavigateToProductFeedbackPage(string jabberId)
    {
        // The key is the constant ProductFeedbackPageModel.JabberIdKey, so renaming it on the page
        // model keeps both sides in step.
        var parameters = new Dictionary<string, string>
        {
            { ProductFeedbackPageModel.JabberIdKey, jabberId }
        };

        Push<ProductFeedbackPage>(parameters, isRoot: false);
    }

    public void NavigateToPortableProductCriticalUpdatePage()
    {
        Push<PortableProductCriticalUpdateFTSPage>(null, isRoot: false);
    }

    public void NavigateToMainTabView()
    {
        // Asks GoBack for as many levels as there are pages in the stack, for example 4 when four
        // pages are stacked. TryGoBack decides how far that really goes. The ! only silences the
        // compiler, so a null NavigationPage still throws here.
        GoBack(App.NavigationPage!.Navigation.NavigationStack.Count);
    }

    public void NavigateToDranoLor()
    {
        Push<MenuDranoLorView>(null, isRoot: false);
    }

    public void NavigateToDranolorLatency(string productJabberId)
    {
        // The latency page gets the bare id under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId }
        };

        Push<ProductDranolorLatencyView>(parameters, isRoot: false);
    }

    public void NavigateToIntegrations()
    {
        Push<MenuIntegrationsView>(null, isRoot: false);
    }

    public void NavigateToMenuAccount()
    {
        Push<MenuAccountPage>(null, isRoot: false);
    }

    public void NavigateToMenuSupport(string productJabberId = "")
    {
        // The id defaults to an empty string, so JabberIdKey is always present. NavigateToSupport
        // instead pushes the same page with no dictionary at all.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId }
        };

        Push<MenuSupportPage>(parameters, isRoot: false);
    }

    public void NavigateToMenuAbout()
    {
        Push<MenuAboutPage>(null, isRoot: false);
    }

    public void NavigateToDualModePage(string jabberId)
    {
        // Dual mode reads JabberIdParameterKey, not JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdParameterKey", jabberId }
        };

        Push<DualModePage>(parameters, isRoot: false);
    }

    public void NavigateToFaqGuides(string productJabberId = "")
    {
        // The id is JSON-encoded, unlike in NavigateToMenuSupport. With the default empty id, the
        // stored text is two quote characters rather than an empty string.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", JsonSerializer.Serialize(productJabberId) }
        };

        Push<MenuFaqAndGuidesPage>(parameters, isRoot: false);
    }

    public void NavigateToAccessControl()
    {
        Push<MenuAccessControlPage>(null, isRoot: false);
    }

    public void NavigateBackToAccessControl()
    {
        // Returns to a MenuAccessControlPage already in the stack instead of pushing another one.
        NavigateBackToAsync<MenuAccessControlPage>();
    }

    public void NavigateToGiveControl()
    {
        Push<MenuGiveControlPage>(null, isRoot: false);
    }

    public void NavigateToTakeControl()
    {
        Push<MenuTakeControlPage>(null, isRoot: false);
    }

    public void NavigateToAccessCode()
    {
        Push<MenuAccessCodePage>(null, isRoot: false);
    }

    public void NavigateToContactUs(UserFeedback feedback)
    {
        // The feedback object is serialized whole under UserFeedbackKey, so the message page
        // receives a snapshot of it.
        var parameters = new Dictionary<string, string>
        {
            { "UserFeedbackKey", JsonSerializer.Serialize(feedback) }
        };

        Push<MenuSendUsAMessagePage>(parameters, isRoot: false);
    }

    public void NavigateToContactUsThankYou()
    {
        Push<MenuSendUsAMessageThankYouPage>(null, isRoot: false);
    }

    public void NavigateToCallUs()
    {
        Push<MenuCallUsPage>(null, isRoot: false);
    }

    public void NavigateToRemoteSupport()
    {
        Push<MenuRemoteSupportPage>(null, isRoot: false);
    }

    public void NavigateToInAppRemotePage(string jabberId)
    {
        // The in-app remote gets the bare id under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<InAppRemotePage>(parameters, isRoot: false);
    }

    public void NavigateToProactiveSupport(bool fromSignUp = false)
    {
        // fromSignUp defaults to false and is stored as JSON true or false under
        // ComingFromSignUpKey.
        var parameters = new Dictionary<string, string>
        {
            { "ComingFromSignUpKey", JsonSerializer.Serialize(fromSignUp) }
        };

        Push<MenuProactiveServicePage>(parameters, isRoot: false);
    }

    public void NavigateToMenuContactInformationView()
    {
        Push<MenuContactInformationPage>(null, isRoot: false);
    }

    public void NavigateToAccountAddress()
    {
        Push<MenuAccountAddressPage>(null, isRoot: false);
    }

    public void NavigateToAccountEmail()
    {
        Push<MenuAccountEmailPage>(null, isRoot: false);
    }

    public void NavigateToAccountPassword()
    {
        Push<MenuAccountPasswordPage>(null, isRoot: false);
    }

    public void NavigateToWifi()
    {
        Push<WifiCredentialsPage>(null, isRoot: false);
    }

    public void NavigateToUSBSpeakerSetupView(string productJabberId, IEnumerable<string> speakerIds, string usbSpeakerType)
    {
        // Starts from a one-entry dictionary and adds two more keys with Add.
        var parameters = CreateNavigationParameters("JabberIdKey", productJabberId);
        // speakerIds is enumerated once here and written as a JSON array; ids a and b become
        // ["a","b"].
        parameters.Add("SpeakerIdsKey", JsonSerializer.Serialize(speakerIds));
        parameters.Add("USBSpeakerTypeKey", usbSpeakerType);
        Push<USBSpeakerSetupPage>(parameters, isRoot: false);
    }

    public void NavigateToSupportedSpeakers(string jabberId)
    {
        // A null id becomes an empty string under ProductParameterKey; the key is the one support
        // pages use for product JSON, but here it holds a bare id.
        var parameters = new Dictionary<string, string>
        {
            { "ProductParameterKey", jabberId ?? string.Empty }
        };

        Push<ProductSupportedSpeakersView>(parameters, isRoot: false);
    }

    public void NavigateToSwapCase(string jabberId)
    {
        // A null id is turned into an empty string, so the swap pages always get a string under
        // JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId ?? string.Empty }
        };

        Push<SwapCaseLandingPagePage>(parameters, isRoot: false);
    }

    public void NavigateToSwapCaseProgress(string jabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId ?? string.Empty }
        };

        Push<SwapCaseView>(parameters, isRoot: false);
    }

    public void NavigateToSwapEarbuds_LandingPage(string jabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId ?? string.Empty }
        };

        Push<SwapEarbudLandingPage>(parameters, isRoot: false);
    }

    public void NavigateToSwapEarbuds_Pairing(string jabberId)
    {
        // No null guard here, so a null id is stored as a null value under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<SwapEarbudPairingPage>(parameters, isRoot: false);
    }

    public void NavigateToEarbudSwap_RecommendUpdate(string jabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<SwapEarbudRecommendUpdatePage>(parameters, isRoot: false);
    }

    public void NavigateToPortableProductToggleGVA(string jabberId)
    {
        // The key is spelled PortableAudioGVATogglePageViewModel and holds the bare id.
        var parameters = CreateNavigationParameters("PortableAudioGVATogglePageViewModel", jabberId);
        Push<PortableAudioGVATogglePage>(parameters, isRoot: false);
    }

    public void NavigateToVoiceLanguageSelection(string jabberId)
    {
        // The language selection page reads JabberIdParameterKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdParameterKey", jabberId }
        };

        Push<VoiceLanguageSelectionPage>(parameters, isRoot: false);
    }

    public void NavigateToGestureLocking(string jabberId)
    {
        // Gesture locking and peripheral Bluetooth management both take the bare id under
        // JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<GestureLockingPage>(parameters, isRoot: false);
    }

    public void NavigateToBluetoothManagementForPeripherals(string jabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<BluetoothManagementForPeripheralsPage>(parameters, isRoot: false);
    }

    public void NavigateToCaseUpdate(string jabberId, bool allowsCaseUpdateWithSingleEarbud = false)
    {
        // The single-earbud allowance defaults to false and travels as JSON true or false next to
        // the bare id.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId },
            { "AllowsCaseUpdateWithSingleEarbudKey", JsonSerializer.Serialize(allowsCaseUpdateWithSingleEarbud) }
        };

        Push<CaseSoftwarePage>(parameters, isRoot: false);
    }

    public void NavigateToSetupCompleteGoogleHome()
    {
        Push<SetupCompleteGoogleHomePage>(null, isRoot: false);
    }

    public void NavigateToGoogleCast()
    {
        Push<GoogleCastPage>(null, isRoot: false);
    }

    public void NavigateToGoogleCastLearn()
    {
        Push<GoogleCastLearnPage>(null, isRoot: false);
    }

    public void NavigateToGoogleCastEnabledApps()
    {
        Push<GoogleCastEnabledAppsPage>(null, isRoot: false);
    }

    public void NavigateToModularSetup(string jabbarId)
    {
        // The key is the constant ModularSetupPageModel.JabbarId, spelled as it is there, so both
        // sides share one name.
        var parameters = CreateNavigationParameters(ModularSetupPageModel.JabbarId, jabbarId);
        Push<ModularSetupPage>(parameters, false);
    }

    public void NavigateToSetupError()
    {
        Push<ProductSetupErrorPage>(null, isRoot: false);
    }

    /// <summary>
    /// Pushes on top of the stack and passes no parameters, so the page gets no product.
    /// </summary>
    public void NavigateToSupport()
    {
        Push<MenuSupportPage>(null, isRoot: false);
    }

    public void NavigateToProductOrientation()
    {
        Push<ProductOrientationPage>(null, isRoot: false);
    }

    public void NavigateToUnreleasedProduct()
    {
        Push<ProductSetupUnreleasedPage>(null, isRoot: false);
    }

    public void NavigateToCreateListeningModeLegacy(ToneTouchPresets preset, string productJabberId, bool isGamingMode = false)
    {
        // The preset object and the gaming flag are JSON-encoded, while the id stays bare. The
        // newer NavigateToCreateListeningMode sends the preset as a plain string.
        var parameters = new Dictionary<string, string>
        {
            { "PresetParameterKey", JsonSerializer.Serialize(preset) },
            { "JabberIdParameterKey", productJabberId },
            { "GamingModeKey", JsonSerializer.Serialize(isGamingMode) }
        };

        Push<CreateListeningModeLegacyPage>(parameters, isRoot: false);
    }

    public void NavigateToCreateListeningMode(string productJabberId, string preset)
    {
        // Both values are plain strings; the preset is not serialized, unlike in the legacy
        // variant.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdParameterKey", productJabberId },
            { "PresetParameterKey", preset }
        };

        Push<CreateListeningModePage>(parameters, isRoot: false);
    }

    public void NavigateToPowerSetup()
    {
        Push<PowerPage>(null, isRoot: false);
    }

    public void NavigateToLights()
    {
        Push<LightsPage>(null, isRoot: false);
    }

    public void NavigateToColorPicker(bool hideBackButton = true)
    {
        // hideBackButton defaults to true, so a call with no argument stores the JSON text true.
        var parameters = new Dictionary<string, string>
        {
            { "HideBackButtonParameterKey", JsonSerializer.Serialize(hideBackButton) }
        };
        Push<ColorPickerPage>(parameters, isRoot: false);
    }

    public void NavigateToProductAdded()
    {
        Push<ProductAddedPage>(null, isRoot: false);
    }

    public void NavigateToExtendedWarranty()
    {
        Push<ExtendedWarrantyPage>(null, isRoot: false);
    }

    public void NavigateToPushMarketingPermissionsView()
    {
        Push<PushMarketingPermissionsPage>(null, isRoot: false);
    }

    public void NavigateToPushNotificationPermissionView()
    {
        Push<PushNotificationPermissionDetailsPage>(null, isRoot: false);
    }

    public void NavigateToPermissionView(bool isSetup)
    {
        // String interpolation of the bool gives True or False with a capital letter, not the
        // lowercase JSON form other flags here use.
        var parameters = CreateNavigationParameters("IsSetupParameterKey", $"{isSetup}");
        Push<PermissionsOverviewView>(parameters, isRoot: false);
    }

    public void NavigateToBrandProtectionSupport()
    {
        Push<BrandProtectionPage>(null, isRoot: false);
    }

    public void NavigateToSetProductOnRemote()
    {
        Push<ZenithSetProductOnRemoteView>(null, isRoot: false);
    }

    public void NavigateToSpeakerConnectionWelcomeView()
    {
        Push<SpeakerConnectionWelcomePage>(null, isRoot: false);
    }

    public void NavigateToSpeakerConnectionSelectionView()
    {
        Push<SpeakerConnectionSelectionPage>(null, isRoot: false);
    }

    public void NavigateToRoomCompensation()
    {
        Push<RoomCompensationPage>(null, isRoot: false);
    }

    public void NavigateToRoomCompensationChangePlacement()
    {
        Push<RoomCompensationSpeakerPlacementPage>(null, isRoot: false);
    }

    public void NavigateToStereoPairWelcome()
    {
        Push<StereoPairMozartWelcomePage>(null, isRoot: false);
    }

    public void NavigateToStereoPairChooseChannel()
    {
        Push<StereoPairMozartSelectChannelsPage>(null, isRoot: false);
    }

    public void NavigateToStereoPairChoosePrimarySpeaker()
    {
        Push<StereoPairMozartSelectPrimaryPage>(null, isRoot: false);
    }

    public void NavigateToStereoPairNaming()
    {
        Push<StereoPairMozartNamingPage>(null, isRoot: false);
    }

    public void NavigateToSpeakerPositions()
    {
        Push<DRATEDEXPlacementPage>(null, isRoot: false);
    }

    public void NavigateToSoundDirectionSetup()
    {
        Push<EdgeDirectionalSoundPage>(null, isRoot: false);
    }

    public void NavigateToSetProductFriendlyName()
    {
        Push<SetProductFriendlyNamePage>(null, isRoot: false);
    }

    public void NavigateToPreInAppPairing()
    {
        Push<PreInAppPairingPage>(null, isRoot: false);
    }

    public void NavigateToInAppPairing()
    {
        Push<InAppPairingPage>(null, isRoot: false);
    }

    public void NavigateToProofOfOwnership(bool useFallback = false)
    {
        // useFallback defaults to false and is stored as JSON under UseFallbackKey.
        var parameters = new Dictionary<string, string>
        {
            { "UseFallbackKey", JsonSerializer.Serialize(useFallback) }
        };

        Push<ConfirmOwnershipPage>(parameters, isRoot: false);
    }

    public void NavigateToListeningPositionStartSetupView(string jabberId)
    {
        // One-entry dictionary under JabberIdParameterKey, built by CreateNavigationParameters.
        var parameters = CreateNavigationParameters("JabberIdParameterKey", jabberId);
        Push<ListeningPositionStartSetupPage>(parameters, isRoot: false);
    }

    public void NavigateToProductPatchUpdate(string jabberId)
    {
        // The patch update page gets the bare id under ParameterKey.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", jabberId }
        };

        Push<ProductPatchUpdateView>(parameters, isRoot: false);
    }

    public void NavigateToListeningPositionRoomCompensationOnly()
    {
        Push<ListeningPositionRoomCompensationOnlyPage>(null, isRoot: false);
    }

    public void NavigateToTVMove()
    {
        Push<TVMovePage>(null, isRoot: false);
    }

    public void NavigateToListeningPositionIncludeSpeakersView()
    {
        Push<ListeningPositionSpeakersToIncludePage>(null, isRoot: false);
    }

    public void NavigateToChoosePreset()
    {
        Push<ListeningPositionPresetPage>(null, isRoot: false);
    }

    public void NavigateToListeningPositionSpeakerLatency()
    {
        Push<ListeningPositionSpeakerLatencyPage>(null, isRoot: false);
    }

    public void NavigateToAutomaticRoleAssignment()
    {
        Push<AutomaticRoleAssignmentRoomCompensationPage>(null, isRoot: false);
    }

    public void NavigateToListeningPositionSetNameView()
    {
        Push<ListeningPositionRenamePage>(null, isRoot: false);
    }

    public void NavigateToListeningPositionMountView()
    {
        Push<TVMountPositionPage>(null, isRoot: false);
    }

    public void NavigateToListeningPositionStandView()
    {
        Push<TVStandPositionPage>(null, isRoot: false);
    }

    public void NavigateToListeningPositionMicrophoneView()
    {
        Push<ListeningPositionMicrophonePage>(null, isRoot: false);
    }

    public void NavigateToPlaceMicrophoneView()
    {
        Push<ListeningPositionPlaceMicrophonePage>(null, isRoot: false);
    }

    public void NavigateToListeningPositionRoomCompensation(string jabberId, string speakergroupId)
    {
        // ProductParameterKey holds a bare id here; the speaker group id sits beside it under
        // SpeakerGroupParameterKey.
        var parameters = new Dictionary<string, string>
        {
            { "ProductParameterKey", jabberId },
            { "SpeakerGroupParameterKey", speakergroupId }
        };

        Push<ListeningPositionRoomCompensationPage>(parameters, isRoot: false);
    }

    public void NavigateToListeningPositionList(string serialNumber)
    {
        // Listening positions are found by serial number rather than by product id.
        var parameters = new Dictionary<string, string>
        {
            { "SerialNumberParameterKey", serialNumber }
        };
        Push<ListeningPositionListPage>(parameters, isRoot: false);
    }

    public void NavigateToListeningPositionEdit(string serialNumber, string listeningPostionId, bool removeLastPageInHistory = false)
    {
        var parameters = new Dictionary<string, string>
        {
            { "SerialNumberParameterKey", serialNumber },
            { "ListeningPositionIdParameterKey", listeningPostionId }
        };

        // Read before the push, so the page removed later is the one the caller was on, whatever
        // CurrentPage reports after the edit page is pushed.
        var pageToRemove = App.NavigationPage.CurrentPage;
        Push<ListeningPositionEditPage>(parameters, false);
        // Removal comes after the push, so the edit page takes its place. With the flag false, the
        // captured page stays and back returns to it.
        if (removeLastPageInHistory)
        {
            RemovePages(new List<Page> { pageToRemove });
        }
    }

    public void NavigateToListeningPositionSingleEdit(string serialNumber, string speakergroupId)
    {
        // Serial number and speaker group id both go in bare; the role, level, bass, redirection
        // and distance editors below use the same two keys.
        var parameters = new Dictionary<string, string>
        {
            { "SerialNumberParameterKey", serialNumber },
            { "SpeakerGroupIdParameterKey", speakergroupId }
        };

        Push<ListeningPositionSingleEditPage>(parameters, isRoot: false);
    }

    public void NavigateToListeningPositionRoleEditInfo()
    {
        Push<ListeningPositionEditRoleInfoPage>(null, isRoot: false);
    }

    public void NavigateToListeningPositionRoleEdit()
    {
        Push<ListeningPositionEditRolePage>(null, isRoot: false);
    }

    /// <summary>
    /// This overload sends serial number and speaker group id. The parameterless overload above
    /// pushes the same page with no dictionary.
    /// </summary>
    public void NavigateToListeningPositionRoleEdit(string serialNumber, string speakergroupId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "SerialNumberParameterKey", serialNumber },
            { "SpeakerGroupIdParameterKey", speakergroupId }
        };

        Push<ListeningPositionEditRolePage>(parameters, isRoot: false);
    }

    public void NavigateToListeningPositionLevelEditInfo()
    {
        Push<ListeningPositionEditLevelInfoPage>(null, isRoot: false);
    }

    public void NavigateToListeningPositionLevelEdit()
    {
        Push<ListeningPositionEditLevelPage>(null, isRoot: false);
    }

    /// <summary>
    /// Parameterized overload of the level editor, with the same two keys as the single-edit page.
    /// </summary>
    public void NavigateToListeningPositionLevelEdit(string serialNumber, string speakergroupId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "SerialNumberParameterKey", serialNumber },
            { "SpeakerGroupIdParameterKey", speakergroupId }
        };

        Push<ListeningPositionEditLevelPage>(parameters, isRoot: false);
    }

    public void NavigateToListeningPositionBassManagementEdit(string serialNumber, string speakergroupId)
    {
        // Bass management has only this parameterized form, keyed like the other editors.
        var parameters = new Dictionary<string, string>
        {
            { "SerialNumberParameterKey", serialNumber },
            { "SpeakerGroupIdParameterKey", speakergroupId }
        };

        Push<ListeningPositionEditBassManagementPage>(parameters, isRoot: false);
    }

    public void NavigateToListeningPositionRedirectionLevelEdit(string serialNumber, string speakergroupId)
    {
        // Redirection level also needs serial number and speaker group id.
        var parameters = new Dictionary<string, string>
        {
            { "SerialNumberParameterKey", serialNumber },
            { "SpeakerGroupIdParameterKey", speakergroupId }
        };

        Push<ListeningPositionEditRedirectionLevelPage>(parameters, isRoot: false);
    }

    public void NavigateToListeningPositionDistanceEditInfo()
    {
        Push<ListeningPositionEditDistanceInfoPage>(null, isRoot: false);
    }

    public void NavigateToListeningPositionDistanceEdit()
    {
        Push<ListeningPositionEditDistancePage>(null, isRoot: false);
    }

    public void NavigateToListeningPositionDistanceEdit(string serialNumber, string speakergroupId)
    {
        // Parameterized overload of the distance editor; the parameterless one above passes no
        // dictionary.
        var parameters = new Dictionary<string, string>
        {
            { "SerialNumberParameterKey", serialNumber },
            { "SpeakerGroupIdParameterKey", speakergroupId }
        };

        Push<ListeningPositionEditDistancePage>(parameters, isRoot: false);
    }

    public void NavigateToRadio()
    {
        //Pushing as root is needed to remove the Notification Center from the navigation stack otherwise the back will go to this page
        Push<RadioPage>(null, isRoot: true, false);
    }

    public void NavigateToRadioBrowseSubview(string productJabberId, BrowseType type, string title, string parentId = "")
    {
        // The browse type is JSON, while the id, parent id and title are bare. parentId defaults
        // to an empty string, so ContentIdKey is always present.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId },
            { "BrowseTypeKey", JsonSerializer.Serialize(type) },
            { "ContentIdKey", parentId },
            { "NameKey", title }
        };

        Push<RadioBrowseSubviewPage>(parameters, isRoot: false);
    }

    public void NavigateToRadioSearch()
    {
        Push<RadioSearchPage>(null, isRoot: false);
    }

    public void NavigateToLocalRadioSearch(BrowseType browseType, string parameter, string name)
    {
        // Starts with the JSON browse type, then adds the search parameter and display name as
        // bare strings.
        var parameters = CreateNavigationParameters("BrowseTypeKey", JsonSerializer.Serialize(browseType));
        parameters.Add("ParameterKey", parameter);
        parameters.Add("NameKey", name);
        Push<RadioLocalSearchPage>(parameters, isRoot: false);
    }

    public void NavigateToSetupBluetoothPairing()
    {
        Push<SetupBluetoothPairingPage>(null, isRoot: false);
    }

    public void NavigateToReadyForGoogleAssistant()
    {
        Push<ReadyForGoogleAssistantPage>(null, isRoot: false);
    }

    public void NavigateToSetupCompleteVoiceAssistant()
    {
        Push<SetupCompleteVoiceAssistantPage>(null, isRoot: false);
    }

    public void NavigateToPortableAudioChooseLanguageAlexa()
    {
        Push<ChooseAlexaLanguagePage>(null, isRoot: false);
    }

    public void NavigateToProductSetupLoadingView(bool isCancellable)
    {
        // The key is spelled CancelableKey; the flag is stored as JSON true or false.
        var parameters = new Dictionary<string, string>
        {
            { "CancelableKey", JsonSerializer.Serialize(isCancellable) }
        };

        Push<ProductSetupLoadingPage>(parameters, isRoot: false);
    }

    public void NavigateToOneTouchToneTouchSelectorPage(string jabberId)
    {
        // The preset selector and OneTouch pages each get the bare id under ParameterKey.
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", jabberId }
        };
        Push<SelectToneTouchPresetPage>(parameters, isRoot: false);
    }

    public void NavigateToOneTouchPage(string jabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "ParameterKey", jabberId }
        };
        Push<OneTouchPage>(parameters, isRoot: false);
    }

    public void NavigateToMusicSettings()
    {
        Push<MusicSettingsPage>(null, isRoot: false);
    }

    public void NavigateToDeezerWelcome()
    {
        Push<DeezerWelcomeView>(null, isRoot: false);
    }

    public void NavigateToDeezerSignIn()
    {
        Push<DeezerSignInView>(null, isRoot: false);
    }

    public void NavigateToSpotifyWelcome()
    {
        Push<SpotifyWelcomeView>(null, isRoot: false);
    }

    public void NavigateToHomeMediaServerList()
    {
        Push<HomeMediaPage>(null, isRoot: false);
    }

    public void NavigateToProductSettingsForStereoPair(string primaryJabberId)
    {
        // Only the primary product's id travels, under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", primaryJabberId }
        };

        Push<ProductSettingsForStereoPairPage>(parameters, isRoot: false);
    }

    public void NavigateToConnectedSpeakersWelcomeView()
    {
        Push<ConnectedSpeakersWelcomePage>(null, isRoot: false);
    }

    public void NavigateToConnectedSpeakersOverviewView()
    {
        Push<ConnectedSpeakersOverviewPage>(null, isRoot: false);
    }

    public void NavigateToDigitalPowerlinkIdentification()
    {
        Push<DigitalPowerlinkConnectPage>(null, isRoot: false);
    }

    public void NavigateToWisaSearchView()
    {
        Push<WisaSearchPage>(null, isRoot: false);
    }

    public void NavigateToThirdPartySpeakersSetup()
    {
        Push<ThirdPartySpeakersPage>(null, isRoot: false);
    }

    public void NavigateToMultiColorPicker(bool hideBackButton = true, bool showSaveButton = false)
    {
        // Two JSON flags: the back button is hidden by default and the save button is off by
        // default.
        var parameters = new Dictionary<string, string>
        {
            { "HideBackButtonParameterKey", JsonSerializer.Serialize(hideBackButton) },
            { "ShouldShowSaveButtonParameterKey", JsonSerializer.Serialize(showSaveButton) }
        };
        Push<MultiColorPickerPage>(parameters, isRoot: false);
    }

    public void NavigateToPucConnectedDevice()
    {
        Push<PUCDeviceListPage>(null, isRoot: false);
    }

    public void NavigateToStandCalibrationMenu(string jabberId)
    {
        // Stand calibration starts from the product id under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<TVStandCalibrationMenuPage>(parameters, isRoot: false);
    }

    public void NavigateTVStandCalibrateInfo()
    {
        Push<TVStandCalibrationInfoPage>(null, isRoot: false);
    }

    public void NavigateTVStandLeftCalibrate()
    {
        // Left and right calibration share TVStandCalibrationPage; IsLeftKey holds JSON true here
        // and false in the right-hand method.
        var parameters = new Dictionary<string, string>
        {
            { "IsLeftKey", JsonSerializer.Serialize(true) }
        };
        Push<TVStandCalibrationPage>(parameters, isRoot: false);
    }

    public void NavigateTVStandRightCalibrate()
    {
        var parameters = new Dictionary<string, string>
        {
            { "IsLeftKey", JsonSerializer.Serialize(false) }
        };
        Push<TVStandCalibrationPage>(parameters, isRoot: false);
    }

    public void NavigateTVMountLeftRightSelect()
    {
        Push<TVMountLeftRightSelectPage>(null, isRoot: false);
    }

    public void NavigateTVInfoAboutStandby(string jabberId = null)
    {
        // Calling with an explicit null stores an empty string. A call with no argument binds to
        // the parameterless overload below, because C# prefers the candidate that needs no default
        // arguments filled in.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId ?? string.Empty }
        };

        Push<TVInfoAboutStandbyPage>(parameters, isRoot: false);
    }

    public void NavigateTVInfoAboutStandby()
    {
        // Reached by a plain call with no arguments; no dictionary is passed.
        Push<TVInfoAboutStandbyPage>(null, isRoot: false);
    }

    public void NavigateTVStandStandbyPosition()
    {
        // Push gets only the dictionary argument, so isRoot and animation take whatever defaults
        // Push declares.
        Push<TVStandStandbyPositionPage>(null);
    }

    public void NavigateTVStandStandbyPosition(string jabberId)
    {
        // Same page as the parameterless overload, now with the bare id under JabberIdKey and
        // Push's default flags.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };
        Push<TVStandStandbyPositionPage>(parameters);
    }

    public void NavigateToNotificationCenter()
    {
        // Uses Push's defaults for root and animation, like the standby-position methods.
        Push<NotificationCenterPage>(null);
    }

    public void NavigateToCampaignCompletePurchaseView(PersonalizedFeed notification, bool isCartOperation, bool navigateOnRoot = false)
    {
        // The notification item is serialized whole, and the cart flag travels as JSON true or
        // false.
        var parameters = new Dictionary<string, string>
        {
            { "ParamNotificationItemKey", JsonSerializer.Serialize(notification) },
            { "ParamIsCartOperation", JsonSerializer.Serialize(isCartOperation) }
        };

        Push<NotificationDetailPage>(parameters, isRoot: false);
    }

    public void NavigateToConnectToHotspot()
    {
        Push<ConnectToHotspotPage>(null, isRoot: false);
    }

    public void NavigateToEqualizer(string jabberId, string? preset = null)
    {
        // With no product id, the equalizer is pushed with no dictionary and Push's default flags,
        // and preset is not looked at.
        if (jabberId == null)
        {
            Push<EqualizerPage>(null);
            return;
        }

        var parameters = new Dictionary<string, string>
        {
            { "JabberIdParameterKey", jabberId }
        };

        // The preset key is added only when a preset is given. The page then sees
        // PresetParameterKey missing, rather than holding null. For example, a call with an id and
        // preset flat yields two entries, and one without a preset yields one.
        if (preset != null)
        {
            parameters.Add("PresetParameterKey", preset);
        }

        Push<EqualizerPage>(parameters, isRoot: false);
    }

    public void NavigateToStereoPairDiagnostics(string jabberId)
    {
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };

        Push<StereoPairingDiagnosticsPage>(parameters, isRoot: false);
    }

    public void NavigateToNotImplementedYet()
    {
        Push<NotImplementedYetPage>(null, isRoot: false);
    }
    public void NavigateToPowerlinkIdentifyView()
    {
        Push<PowerLinkSpeakersPage>(null, isRoot: false);
    }

    public void NavigateToPowerLinkSpeakerRoleView()
    {
        Push<PowerLinkSpeakerRolePage>(null, isRoot: false);
    }

    public void NavigateToInstallTvAppView()
    {
        Push<InstallTvAppPage>(null, isRoot: false);
    }

    public void NavigateToInitialTvSetupView()
    {
        Push<InitialTvScreenSetupPage>(null, isRoot: false);
    }

    public void NavigateToEnsureTvSetupView()
    {
        Push<EnsureTvSetupPage>(null, isRoot: false);
    }

    public void NavigateToRestartTvView()
    {
        Push<RestartTvPage>(null, isRoot: false);
    }

    public void NavigateToEditProjectorMode(string productJabberId)
    {
        // The projector mode editor gets the bare id under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId }
        };

        Push<EditProjectorModePage>(parameters, isRoot: false);
    }

    public void NavigateToPucIntro()
    {
        Push<PUCIntroPage>(null, isRoot: false);
    }

    public void NavigateToPUCDevices()
    {
        Push<PUCAddDevicePage>(null, isRoot: false);
    }

    public void NavigateToPucCableTutorial()
    {
        Push<PUCTutorialPage>(null, isRoot: false);
    }

    public void NavigateToPucTutorialPlacePUC()
    {
        Push<PUCTutorialPlacePUCPage>(null, isRoot: false);
    }

    public void NavigateToPucConnectedInput()
    {
        Push<PUCInputListPage>(null, isRoot: false);
    }

    public void NavigateToPucStandby()
    {
        Push<PUCStandbyOptionPage>(null, isRoot: false);
    }

    public void NavigateToMaintenanceMessageView()
    {
        Push<MaintenancePage>(null, isRoot: false);
    }

    public void NavigateToXboxPairingView()
    {
        Push<XboxPairingPage>(null, isRoot: false);
    }

    public void NavigateToSyrotecDiagnosticsPage(string jabberId)
    {
        // The key is spelled SyrotecDiagnosticsPageViewModel and holds the bare id.
        var parameters = new Dictionary<string, string>
        {
            { "SyrotecDiagnosticsPageViewModel", jabberId }
        };

        Push<SyrotecDiagnosticsPage>(parameters, isRoot: false);
    }

    public void NavigateToFakeConnectedSpeakers(string productJabberId)
    {
        // The id goes bare under JabberIdKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", productJabberId }
        };
        Push<FakeConnectedSpeakersPage>(parameters, isRoot: false);
    }

    //navigate to join ixneren page
    public void NavigateToJoinIxneren(string jabberId = "")
    {
        // jabberId defaults to an empty string. NavigateToIxnerenMainPage calls this with no
        // argument, so JabberIdKey then holds an empty string.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIdKey", jabberId }
        };
        Push<IxnerenActivatePage>(parameters, isRoot: false);
    }

    /// <summary>
    /// The feature flag manager is fetched through ServiceHelper on each call and checked without
    /// product context. When the flag is false, the join page is pushed and the method returns.
    /// Otherwise IxnerenMainPage is pushed with no dictionary.
    /// </summary>
    public void NavigateToIxnerenMainPage()
    {
        Unfinished.Ixneren.TODO("Removed feature flag once ixneren is being released");
        if (ServiceHelper.GetService<IFeatureFlagManager>().IxnerenEnabled(EvaluationContext.WithoutProductContext) is false)
        {
            NavigateToJoinIxneren();
            return;
        }

        Push<IxnerenMainPage>(null, isRoot: false);
    }

    public void NavigateToAccountTakeoverFinalization()
    {
        Push<MenuAccountControlFinalizationPage>(null, isRoot: false);
    }

    public void NavigateToAccountTakeoverFinalizationSelectDealer()
    {
        Push<MenuAccountSelectStoreView>(null, isRoot: false);
    }

    public void NavigateToAccountTakeoverFinalizationAddProduct()
    {
        Push<MenuAccountControlFinalizationAddProductPage>(null, isRoot: false);
    }

    public void NavigateToNewProductControlPage(string jabberId)
    {
        // The key is spelled JabberIDParameterKey with a capital D. The default comparer is
        // case-sensitive, so it is not the same key as JabberIdParameterKey.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIDParameterKey", jabberId }
        };
        Push<ForcedProductControlPage>(parameters, isRoot: false);
    }

    public void NavigateBackToProductInfo()
    {
        // Returns to a ProductSettingsView already in the stack, the page NavigateToProductInfo
        // pushes, rather than pushing a new one.
        NavigateBackToAsync<ProductSettingsView>();
    }

    public void NavigateToLightSettings(string jabberId)
    {
        // Again the capital-D spelling, JabberIDKey, which differs from JabberIdKey for the
        // dictionary.
        var parameters = new Dictionary<string, string>
        {
            { "JabberIDKey", jabberId }
        };

        Push<LightSettingsPage>(parameters, isRoot: false);
    }

    public void NavigateToCreateHomePage()
    {
        // No dictionary; the create-home page starts without a location id, unlike the edit page,
        // which takes one.
        Push<HomesCreatePage>(null, isRoot: false);
    }
}
