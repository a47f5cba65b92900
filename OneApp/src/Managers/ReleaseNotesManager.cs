/*
 * Shows the release-notes sheet once per installed app version. The show method fetches all
 * release notes from the repository and picks the entry whose version equals the device's current
 * version number. It reformats that entry's date for the user's locale and displays it, and once
 * the sheet call completes it saves the current version number under one preference key. The shown
 * check compares that saved value with the current version, and deleting the key makes the sheet
 * eligible again.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.ReleseNotes;
using OneApp.Core.Interfaces.Storage;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.ViewModels.Sheet;
using Sentry;
using OneApp.Core.Interfaces.Providers;
using OneApp.Cloud;

namespace OneApp.Managers;

public class ReleaseNotesManager : IReleaseNotesManager
{
    private const string AppReleaseNotesSheetStorageKey = "AppReleaseNotesSheetStorageKey";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ReleaseNotesManager));
    private readonly IAppManagers _appManagers;
    private readonly IDeviceInfoProvider _deviceInfoProvider;
    private readonly IRepository _repository;
    private readonly IStorageService _storageService;
    private readonly ILanguageProvider _languageProvider;
    private readonly ISheetManager _sheetManager;
    /// <summary>
    /// Set while a show call is in progress so overlapping calls return at once, and reset in
    /// finally even if fetching or displaying throws.
    /// </summary>
    private bool _isShowing;

    
    public ReleaseNotesManager(IAppManagers appManagers, IRepository repository, IDeviceInfoProvider deviceInfoProvider, IStorageService storageService, ILanguageProvider languageProvider, ISheetManager sheetManager)
    {
        _appManagers = appManagers;
        _repository = repository;
        _deviceInfoProvider = deviceInfoProvider;
        _storageService = storageService;
        _languageProvider = languageProvider;
        _sheetManager = sheetManager;
    }

    public bool IsReleaseNotesShown => ReleaseNotesShown();

    public async Task ShowReleaseNotesSheetAsync()
    {
        if (_isShowing)
        {
            return;
        }

        _isShowing = true;
        try
        {
            var releaseNotes = await PreparePatchNoteSheetAsync();
            if (releaseNotes != null)
            {
                var model = new HeroPatchNotesSheetModel(releaseNotes.OfficialVersion, releaseNotes.ReleaseDate, releaseNotes.ReleaseNotesMarkdown);
            
                await _sheetManager.DisplayHeroPatchNotesSheetAsync(model);
                // Recorded only after the display call returns, so a failed fetch, a missing note
                // or a thrown display leaves the version unmarked and a later call retries.
                _storageService.SavePreference(AppReleaseNotesSheetStorageKey, _deviceInfoProvider.VersionNumber);
            }
        }
        finally
        {
            _isShowing = false;
        }
    }

    public bool ReleaseNotesShown()
    {
        var value = _storageService.LoadPreference(AppReleaseNotesSheetStorageKey, (string)null);
        // False when nothing was saved or when the saved version differs from the current one, as
        // after an app update.
        return value == _deviceInfoProvider.VersionNumber;
    }
    
    public bool DeleteCacheForReleaseNotesSheet()
    {
        return _storageService.DeletePreference(AppReleaseNotesSheetStorageKey);
    }
    
    private async Task<Core.Models.ReleaseNotes.AppReleaseNotes> PreparePatchNoteSheetAsync()
    {
        var appReleaseNotes = await _repository.GetAppReleaseNotesAsync();

        if (appReleaseNotes != null)
        {
            var releaseNote = appReleaseNotes.FirstOrDefault(releaseNote => releaseNote.OfficialVersion == _deviceInfoProvider.VersionNumber);
            if (releaseNote == null)
            {
                return null;
            }

            string formattedReleaseDataString = string.Empty;
            // An unparseable date leaves the string empty. The note object itself is changed, so
            // its ReleaseDate holds display text rather than the raw value afterwards.
            if(DateTime.TryParse(releaseNote.ReleaseDate, out var releaseDateObject))
            {
                formattedReleaseDataString = _languageProvider.GetDateFormattedAccordingToUserLocale(releaseDateObject);
            }

            releaseNote.ReleaseDate = formattedReleaseDataString;
            
            
            return releaseNote;
        }

        return null;
    }
}
