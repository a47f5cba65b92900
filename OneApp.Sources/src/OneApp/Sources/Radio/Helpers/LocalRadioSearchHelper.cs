/*
 * Runs paged radio searches for one browse type and parameter. Setting SearchQuery resets paging,
 * clears Radios and hands the query to a throttler built with 500. LoadNextStations calls
 * StartSearch directly, 10 results further on. Results are appended only if the query that
 * produced them is still current. SearchCompleted is raised either way.
 */
using OneApp.Core.Models.NetRadio;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Radio.Retrievers;
using OneApp.Utilities.Timers;

namespace OneApp.Sources.Radio.Helpers;

public class LocalRadioSearchHelper
{
    public LocalRadioSearchHelper(Lazy<INetRadioClient> netRadioClient)
    {
        _radioContentRetriever = new RadioContentRetriever(netRadioClient);
        _throttler = new ThrottlingExecutor<string>(StartSearch, 500, true);
    }

    public event EventHandler<string>? SearchCompleted;
    
    public List<AppRadio> Radios { get; } = [];

    public BrowseType BrowseType { get; set; }
    
    public string? Parameter { get; set; }
    
    public string SearchQuery
    {
        get => _searchQuery;
        set
        {
            _searchQuery = value;
            // The paging offset restarts at 0 for each new query.
            _skipCount = 0;
            Radios.Clear();
            _throttler.ChangeValue(_searchQuery);
        }
    }

    public void LoadNextStations()
    {
        // Offsets go 0, 10, 20 and so on. This call skips the throttler.
        _skipCount += 10;
        StartSearch(SearchQuery);
    }
    
    private readonly ThrottlingExecutor<string> _throttler;
    private readonly RadioContentRetriever _radioContentRetriever;
    
    private int _skipCount;
    private string _searchQuery = string.Empty;
    
    private async void StartSearch(string query)
    {
        var result = await _radioContentRetriever.SearchAsync(BrowseType, Parameter ?? string.Empty, query, _skipCount);
        // Results for an outdated query are dropped, but SearchCompleted below still fires with
        // that outdated query.
        if (result?.Any() == true && query == _searchQuery)
        {
            Radios.AddRange(result);
        }
        
        SearchCompleted?.Invoke(this, query);
    }
}
