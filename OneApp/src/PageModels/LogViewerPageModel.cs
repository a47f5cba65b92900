/*
 * Loads the app's log files, splits them into entries and lets the page narrow them by free text
 * or by a severity marker. On load, each file path from the logger factory is read,
 * oldest-modified first, and split off the UI thread. The entries can be cut to warnings and
 * errors, then are reversed, trimmed and kept in _fullLogEntries. LogEntries is what the page
 * shows. The search text and the type selector each rebuild it from _fullLogEntries, so applying
 * one filter replaces the other's result rather than narrowing it.
 */
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Providers;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.IO;

namespace OneApp.PageModels;

public class LogViewerPageModel : FixedArchetypeModel
{
    /// <summary>
    /// Navigation parameter key whose value is parsed as a bool in OnViewInitializedAsync to set
    /// WarningsAndErrorsOnly.
    /// </summary>
    public const string LogViewerViewModelErrorsAndWarningsOnlyModeParameterKey = "LogViewerViewModelErrorsAndWarningsOnlyModeParameterKey";
    private readonly IPlatformLoggerFactory _loggerFactory;
    private readonly IFileSystem _fileSystem;
    private readonly INavigationService _navigationService;
    private readonly IDeviceInfoProvider _deviceInfoProvider;

    /// <summary>
    /// Every entry from the last load, newest first. Both filters read from it, and it stays null
    /// until a load completes, so filtering before then changes nothing.
    /// </summary>
    private List<string>? _fullLogEntries;
    private List<string>? _logEntries;
    private bool _errorsAndWarningsOnly;
    private string _searchText = string.Empty;
    private string _itemSelectorFilter = string.Empty;
    private List<LogFilterType>? _filterItems;

    public LogViewerPageModel(IDeviceInfoProvider deviceInfoProvider,
        IFileSystem fileSystem,
        INavigationService navigationService)
    {
        _loggerFactory = new PlatformLoggerFactory(Microsoft.Maui.Storage.FileSystem.Current.AppDataDirectory);
        _fileSystem = fileSystem.ThrowIfParameterIsNull(nameof(fileSystem));
        _navigationService = navigationService.ThrowIfParameterIsNull(nameof(navigationService));
        _deviceInfoProvider = deviceInfoProvider.ThrowIfParameterIsNull(nameof(deviceInfoProvider));
        LogEntries = [];

        NavigateToSupportCommand = new GuardedRelayCommand(NavigateToSupport);
        FilterListBasedOnTypeCommand = new RelayCommand<LogFilterType>(FilterListBasedOnType);
        FilterItems = new List<LogFilterType>
            { LogFilterType.All, LogFilterType.Fatal, LogFilterType.Error, LogFilterType.Warning };
    }


    public GuardedRelayCommand NavigateToSupportCommand { get; }
    public RelayCommand<LogFilterType> FilterListBasedOnTypeCommand { get; }

    public List<LogFilterType>? FilterItems
    {
        get => _filterItems;
        set => Set(ref _filterItems, value);
    }

    public string ItemsSelectorFilter
    {
        get => _itemSelectorFilter;
        set
        {
            Set(ref _itemSelectorFilter, value);
            // If the value does not name a LogFilterType, TryParse leaves logFilter at the enum's
            // default, and that value is still passed to the command.
            Enum.TryParse(value, out LogFilterType logFilter);
            FilterListBasedOnTypeCommand.Execute(logFilter);
        }
    }

    public List<string>? LogEntries
    {
        get => _logEntries;
        set => Set(ref _logEntries, value);
    }

    public string SearchText
    {
        get => _searchText;
        set
        {
            Set(ref _searchText, value);
            FilterListBasedOnText(_searchText);
        }
    }

    public bool WarningsAndErrorsOnly
    {
        get => _errorsAndWarningsOnly;
        set => Set(ref _errorsAndWarningsOnly, value);
    }

    protected override bool LongTitleAllowed => true;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // A missing key falls back to an empty string, which fails to parse and leaves
        // WarningsAndErrorsOnly unchanged.
        if (bool.TryParse(parameters.GetOrDefaultValue(LogViewerViewModelErrorsAndWarningsOnlyModeParameterKey,
                string.Empty), out bool warningsAndErrorsOnly))
        {
            WarningsAndErrorsOnly = warningsAndErrorsOnly;
        }

        PageTitle = _deviceInfoProvider.DeviceId;
        BigTitleVisible = false;
        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        var splitRegex = new Regex("^(?=\\d\\d)", RegexOptions.Multiline | RegexOptions.IgnoreCase, TimeSpan.FromSeconds(5));
        var logentries = new List<string>();
        foreach (var logInformations in _loggerFactory.GetLogFilePaths(false).OrderBy(x => x.LastModified))
        {
            // Read every file in background and add
            var logText = await _fileSystem.ReadTextFromFileAsync(logInformations.Path);
            IEnumerable<string> result = await Task.Run(() =>
            {
                IEnumerable<string> filteredResult = splitRegex.Split(logText);
                if (WarningsAndErrorsOnly)
                {
                    filteredResult = filteredResult.Where(IsWarningOrError);
                }

                return filteredResult;
            });
            logentries.AddRange(result);
        }

        // reverse all entries to show newest first
        _fullLogEntries = logentries.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()).Reverse().ToList();

        // The empty leading pieces from the split are already dropped. If nothing remains, one
        // message entry is shown instead, and it passes through the filters like any other entry.
        if (_fullLogEntries.Count == 0)
        {
            _fullLogEntries = new List<string> { WarningsAndErrorsOnly ? "No warnings and errors found" : "No logs found" };
        }
        LogEntries = _fullLogEntries;
        // Resets the selector to All, whose setter runs the type command and republishes the full
        // list.
        ItemsSelectorFilter = LogFilterType.All.ToString();
    }

    private bool IsWarningOrError(string logEntryLine)
    {
        // Level markers are single letters padded by spaces, so "12:00 W msg" matches while a word
        // that merely contains W does not.
        return logEntryLine.Contains(" W ") || logEntryLine.Contains(" E ") || logEntryLine.Contains(" F ");
    }

    private void FilterListBasedOnText(string text)
    {
        if (_fullLogEntries is null)
        {
            return;
        }

        // The match is a case-insensitive substring search. An empty search keeps every entry,
        // because IndexOf returns 0 for an empty string.
        var result = _fullLogEntries.Where(log => log is not null && log.IndexOf(text, StringComparison.OrdinalIgnoreCase) > -1);
        LogEntries = result.ToList();
    }

    private void FilterListBasedOnType(LogFilterType logFilterType)
    {
        if (_fullLogEntries is null)
        {
            return;
        }

        // None and any unlisted value leave LogEntries as it is.
        switch (logFilterType)
        {
            case LogFilterType.All:
                LogEntries = _fullLogEntries;
                break;

            case LogFilterType.Fatal:
                FilterLogBasedOnType(" F ");
                break;

            case LogFilterType.Error:
                FilterLogBasedOnType(" E ");
                break;

            case LogFilterType.Warning:
                FilterLogBasedOnType(" W ");
                break;

            case LogFilterType.None:
            default:
                break;
        }
    }

    private void FilterLogBasedOnType(string searchKey)
    {
        // Contains is case-sensitive and finds the marker anywhere in the entry, including in
        // continuation lines.
        var result = _fullLogEntries?.Where(log => log.Contains(searchKey));
        LogEntries = result?.ToList() ?? new List<string>();
    }

    private void NavigateToSupport()
    {
        _navigationService.NavigateToMenuSupport("");
    }
}
