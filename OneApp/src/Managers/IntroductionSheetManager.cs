using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Enums.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Sheets;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using System;
using System.Linq;
using System.Threading.Tasks;

using OneApp.Application.Factories;
using OneApp.Core.Interfaces.Providers;
using OneApp.Logging;
using CommunityToolkit.Mvvm.Input;

namespace OneApp.Managers;

/// <summary>
/// Determines what introduction sheet should be displayed and
/// which sheet was last displayed
/// </summary>
public class IntroductionSheetManager : IIntroductionSheetManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("IntroductionSheetManager");

    private IRepository _repository;
    private IAnalyticsManager _analyticsManager;
    private IStorageService _storageService;
    private IBrowserService _browserService;
    private INavigationService _navigationService;
    private ISheetManager _sheetManager;
    private IDeviceInfoProvider _deviceInfoProvider;
    private IAppManagers _appManagers;

    private readonly string _cdnEndpointToUse = StaticBuildTypeManager.CdnEndpoint()!;

    public IntroductionSheetManager(
        IRepository repository,
        IAnalyticsManager analyticsManager,
        IStorageService storageService,
        IBrowserService browserService,
        INavigationService navigationService,
        ISheetManager sheetManager,
        IDeviceInfoProvider deviceInfoProvider,
        IAppManagers appManagers)
    {
        _repository = repository;
        _analyticsManager = analyticsManager;
        _storageService = storageService;
        _browserService = browserService;
        _navigationService = navigationService;
        _sheetManager = sheetManager;
        _deviceInfoProvider = deviceInfoProvider;
        _appManagers = appManagers;
    }

    /// <summary>
    /// Picks at most one sheet from the app version range. Each sheet is shown only once, as
    /// tracked by a local preference key.
    /// </summary>
    public void DetermineIntroductionSheet()
    {
        var currentAppVersion = GetAppVersion();

        // Both bounds are inclusive, so 6.1.0 itself still matches this range.
        if (IsAppVersionInRange(currentAppVersion, new Version("6.0.0"), new Version("6.1.0"))) //Version 6.0.0 internal only
        {
            CheckIfAppIsInternalOrDebugVersion();
        }
        else if (IsAppVersionInRange(currentAppVersion, new Version("6.3.0"), new Version("6.3.99"))) //Version 6.3.x for external users
        {
            CheckIfUserHasCa44();
        }
    }

    /// <summary>
    /// Method to display one of the different introduction sheets, handles caching and general logic
    /// </summary>
    /// <param name="sheet">the sheet to be displayed</param>
    private void ShowSheet(IntroductionSheetEnum sheet)
    {
        // Any stored value counts as already shown; the stored date itself is never compared.
        if (!DoesKeyExistLocallyForSheet(sheet))
        {
            ShowChosenSheetAsync(sheet);
        }
    }

    /// <summary>
    /// Method to display chosen introduction sheet, without using the date caching logic
    /// </summary>
    /// <param name="sheet">the sheet to be displayed</param>
    public void ShowExampleSheet(IntroductionSheetEnum sheet)
    {
        // Skips the shown check but still writes the shown date.
        ShowChosenSheetAsync(sheet);
    }

    public bool ResetCacheForSheet(IntroductionSheetEnum sheet)
    {
        // Only sheets that have a key can be reset; any other sheet returns false.
        if (GetKeyForSheet(sheet) != null)
        {
            return sheet switch
            {
                IntroductionSheetEnum.HomesData => DeleteCacheLocallyForSheet(sheet),
                IntroductionSheetEnum.Longpress => DeleteCacheLocallyForSheet(sheet),
                IntroductionSheetEnum.NewHomeScreenExperience => DeleteCacheLocallyForSheet(sheet),
                IntroductionSheetEnum.DigitalPowerLink => DeleteCacheLocallyForSheet(sheet),
                _ => false
            };
        }

        return false;
    }

    /// <summary>
    /// Method to show the correct introduction sheet
    /// </summary>
    private async void ShowChosenSheetAsync(IntroductionSheetEnum sheet)
    {
        // Waits 500 ms before building the sheet, so the sheet appears after this delay.
        await Task.Delay(TimeSpan.FromMilliseconds(500));

        HeroIntroductionSheetModel model = sheet switch
        {
            IntroductionSheetEnum.HomesData => GetHomesData(),
            IntroductionSheetEnum.Longpress => GetLongPressData(),
            IntroductionSheetEnum.NewHomeScreenExperience => GetNewHomeScreenExperienceData(),
            IntroductionSheetEnum.DigitalPowerLink => GetDigitalPowerLinkData(),
            _ => throw new ArgumentOutOfRangeException()
        };

        var analyticType = sheet switch
        {
            IntroductionSheetEnum.HomesData => AnalyticTypes.HomesIntroductionSheetShownCount,
            IntroductionSheetEnum.Longpress => AnalyticTypes.LongPressIntroductionSheetShownCount,
            IntroductionSheetEnum.NewHomeScreenExperience => AnalyticTypes.NewHomeScreenIntroductionSheetShownCount,
            IntroductionSheetEnum.DigitalPowerLink => AnalyticTypes.DigitalPowerLinkIntroductionSheetShownCount,
            _ => throw new ArgumentOutOfRangeException()
        };

        // The shown date is saved before the sheet is displayed, so a failed display still counts
        // as shown. Analytics are sent only after the display finishes.
        if (SetValueLocallyForSheet(sheet))
        {
            await _sheetManager.DisplayHeroIntroductionSheetAsync(model);

            _logger.Debug(() => $"{sheet} sheet shown correctly!");
            _analyticsManager.Enqueue(new AnalyticsMessage(analyticType));
        }
    }

    private HeroIntroductionSheetModel GetLongPressData()
    {
        return new HeroIntroductionSheetModel(FeatureResources.IntroductionSheetLongPress,
            FeatureResources.IntroductionSheetLongPressSummary,
            _cdnEndpointToUse + "/productimages/oneapp/videos/4f18db1f86a64fd2800eaf0daa30fb02/appintro-dialoglongpressfinal",
            IntroductionSheetMediaType.Video,
            FeatureResources.VideoIntroductionHeroButton
            , null);
    }

    private HeroIntroductionSheetModel GetNewHomeScreenExperienceData()
    {
        return new HeroIntroductionSheetModel(FeatureResources.IntroductionSheetNewHomeScreenExperience,
            FeatureResources.IntroductionSheetNewHomeScreenExperienceSummary,
            _cdnEndpointToUse + "/productimages/oneapp/videos/6f613fc3b8a84d7bb46c406973d0d1e7/introductionvideoproductsheet.mp4",
            IntroductionSheetMediaType.Video,
            FeatureResources.VideoIntroductionHeroButton
            , null);
    }

    private HeroIntroductionSheetModel GetDigitalPowerLinkData()
    {
        // The "learn more" button opens the DPL FAQ in the browser.
        var tertiaryButton = new ButtonViewModel()
        {
            Text = FeatureResources.GeneralLearnMore,
            Command = new RelayCommand(async () => await _browserService.OpenUrlInBrowserAsync(FaqConstants.DPLFAQWebsite))
        };

        return new HeroIntroductionSheetModel(FeatureResources.IntroductionSheetDPL, FeatureResources.IntroductionSheetDPLSummary,
            _cdnEndpointToUse + "/resource-files/847baa0109504988ab8d1b266cfb751f_introducingdpl.png",
            IntroductionSheetMediaType.Image, FeatureResources.GeneralDismiss, tertiaryButton);
    }

    private HeroIntroductionSheetModel GetHomesData()
    {
        // The primary button leads to the homes page.
        var primaryButton = new ButtonViewModel()
        {
            Text = FeatureResources.GeneralContinue,
            Command = new RelayCommand(_navigationService.NavigateToHomesPage)
        };

        return new HeroIntroductionSheetModel(FeatureResources.LocationsHomesBetaText,
         FeatureResources.LocationsHomesIntroductionDescription.ReplaceBreakKeywordsWithNewLines(),
         _cdnEndpointToUse + "/resource-files/2bacc0c61ef347279e1d2dc1541d65de_introducinghomes.png",
         IntroductionSheetMediaType.Image,
         FeatureResources.GeneralDismiss, primaryButton);
    }

    /// <summary>
    /// Method to get object from the cloud
    /// </summary>
    /// <param name="sheet">the sheet to get from the object from</param>
    private async Task<bool> GetSheetObjectFromCloud(IntroductionSheetEnum sheet)
    {
        var key = GetKeyForSheet(sheet);
        if (key != null)
        {
            var cloudObject = await _repository.GetSettingAsync<IntroductionSheetCloudObject>(key);
            if (cloudObject != null)
            {
                _logger.Debug(() => "Key did exist, object returned for sheet: " + cloudObject.SheetName);
            }

            return cloudObject != null;
        }

        return false;
    }

    /// <summary>
    /// Method to delete the cached shown sheet
    /// </summary>
    /// <param name="sheet">The sheet stored uring it's key</param>
    private bool DeleteCacheLocallyForSheet(IntroductionSheetEnum sheet)
    {
        var key = GetKeyForSheet(sheet);

        // Returns whatever the storage service reports for the delete; a sheet with no key gives
        // false.
        return key != null && _storageService.DeletePreference(key);
    }

    /// <summary>
    /// Method to set today's value for a specific sheet
    /// </summary>
    /// <param name="sheet">The sheet for which to store today's date</param>
    private bool SetValueLocallyForSheet(IntroductionSheetEnum sheet)
    {
        var key = GetKeyForSheet(sheet);
        var todayString = GetTodayAsDateString();

        // Returns false without saving when the sheet has no key, and the caller then does not
        // show the sheet.
        if (todayString != null && key != null)
        {
            _storageService.SavePreference(key, todayString);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Method to check the cache to see if sheet should be shown
    /// </summary>
    private bool DoesKeyExistLocallyForSheet(IntroductionSheetEnum sheet)
    {
        var key = GetKeyForSheet(sheet);

        return key != null && _storageService.LoadPreference<string>(key) != null;
    }

    /// <summary>
    /// Method that returns the cache keys per sheet
    /// </summary>
    /// <param name="sheet">the sheet for which to determine the cache key</param>
    private string GetKeyForSheet(IntroductionSheetEnum sheet)
    {
        // Storage keys come from enum names, so renaming an enum member loses any stored
        // shown-state.
        return sheet switch
        {
            IntroductionSheetEnum.HomesData => IntroductionSheetKeysEnum.HomesData.ToString(),
            IntroductionSheetEnum.Longpress => IntroductionSheetKeysEnum.LongpressShown.ToString(),
            IntroductionSheetEnum.NewHomeScreenExperience => IntroductionSheetKeysEnum.NewHomeScreenExperienceShown.ToString(),
            IntroductionSheetEnum.DigitalPowerLink => IntroductionSheetKeysEnum.DPLShown.ToString(),
            _ => null
        };
    }

    /// <summary>
    /// Method to return the value of today in the requested format
    /// </summary>
    private string GetTodayAsDateString()
    {
        // Formats as "dd MMM yyyy", for example "05 Mar 2025". The round trip through a string
        // uses the current culture and drops sub-second precision.
        return DateTime.TryParse(DateTime.UtcNow.ToString(), out var utctime) ? utctime.ToString("dd MMM yyyy") : null;
    }

    /// <summary>
    /// Method to check if the app version is in between a minimum and maximum version
    /// </summary>
    /// <param name="appVersion">the current app version</param>
    /// <param name="minimumVersion">the lower bound to evaluate against</param>
    /// <param name="maximumVersion">the upper bound to evaluate against</param>
    /// <returns>true if app version is within range, false by default</returns>
    private bool IsAppVersionInRange(Version appVersion, Version minimumVersion, Version maximumVersion)
    {
        // An unknown version never matches any range.
        if (appVersion == null)
        {
            return false;
        }

        return appVersion >= minimumVersion && appVersion <= maximumVersion;
    }

    /// <summary>
    /// Method to return current app version
    /// </summary>
    /// <returns>current app version</returns>
    private Version GetAppVersion()
    {
        return _deviceInfoProvider.Version;
    }

    /// <summary>
    /// Method to determine if user has CA44
    /// </summary>
    private bool CheckIfUserHasCa44()
    {
        // Needs a CA44 running software 4.1 or newer; the sheet appears if any owned product
        // matches.
        if (_appManagers.ProductList.Products.Any(x => x.ProductType.Equals(ProductTypeFactory.AllProducts.CA44)
         && x.ProductInfo.ProductSoftwareVersion() >= new Version(major: 4, minor: 1)))
        {
            ShowSheet(IntroductionSheetEnum.DigitalPowerLink);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Method to determine if app is internal or debug
    /// </summary>
    private bool CheckIfAppIsInternalOrDebugVersion()
    {
        // The sheet appears only in internal or debug builds.
        if (StaticBuildTypeManager.IsInternalOrDebug)
        {
            ShowSheet(IntroductionSheetEnum.NewHomeScreenExperience);
            return true;
        }

        return false;
    }
}
