using OneApp.Core.Models.Media;
using OneApp.Core.Models.NetRadio;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;

namespace OneApp.Sources.Radio.Retrievers;

/// <summary>
/// Turns the radio client's stations into app radios. The client is resolved lazily, on the first
/// call. A failed request gives an empty list.
/// </summary>
public class RadioContentRetriever
{
    private readonly Lazy<INetRadioClient> _netRadioClient;

    public RadioContentRetriever(Lazy<INetRadioClient> netRadioClient)
    {
        _netRadioClient = netRadioClient;
    }

    private INetRadioClient NetRadioClient => _netRadioClient.Value;

    /// <summary>
    /// The user's favourite stations, in the order the service keeps them.
    /// </summary>
    public async Task<List<AppRadio>> GetFavouritesAsync()
    {
        var result = await NetRadioClient.GetFavoritesAsync();
        return result.IsSuccess ? ToAppRadios(result.Result) : [];
    }

    /// <summary>
    /// Stations near the user.
    /// </summary>
    public async Task<List<AppRadio>> GetNearbyAsync()
    {
        var result = await NetRadioClient.GetNearMeStationsAsync();
        return result.IsSuccess ? ToAppRadios(result.Result) : [];
    }

    /// <summary>
    /// Searches stations by text, from skipCount on; localOnly keeps the search to the user's
    /// country.
    /// </summary>
    public async Task<List<AppRadio>> SearchAsync(string term, int skipCount, bool localOnly)
    {
        var result = await NetRadioClient.SearchAsync(term, localOnly, skipCount);
        return result.IsSuccess ? ToAppRadios(result.Items) : [];
    }

    /// <summary>
    /// Searches the stations of one browse category (a genre, location or language given by id).
    /// </summary>
    public async Task<List<AppRadio>> SearchAsync(BrowseType browseType, string id, string term, int skipCount)
    {
        var result = await NetRadioClient.SearchAsync(browseType, id, term, skipCount: skipCount);
        return ToAppRadios(result?.Results);
    }

    private static List<AppRadio> ToAppRadios(IEnumerable<NetRadioInfo>? stations)
        => stations?.Select(x => new AppRadio(x)).ToList() ?? [];
}
