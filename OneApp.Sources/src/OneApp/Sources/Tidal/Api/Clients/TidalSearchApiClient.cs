using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Entities;
using OneApp.Core.Interfaces.Http;

namespace OneApp.Sources.Tidal.Api.Clients;

/// <summary>
/// Represents a Tidal search api client with methods for searching Tidal.
/// </summary>
public class TidalSearchApiClient : TidalApiClientBase
{
	/// <summary>
	/// Constructs a Tidal search api client with the specified HTTP request executor and identity.
	/// </summary>
	/// <param name="httpRequestExecutor">The HTTP request executor that will handle all HTTP requests and responses.</param>
	/// <param name="identity">The Tidal identity containing authentication information.</param>
	public TidalSearchApiClient(
		IHttpRequestExecutor httpRequestExecutor,
		ITidalIdentity identity)
		: base(httpRequestExecutor, identity)
	{
	}

	/// <summary>
	/// Gets the content from the top hits when searching Tidal.
	/// </summary>
	/// <param name="query">The search term.</param>
	/// <param name="offset">Determines the index where the JSON segment you want to retrieve begins.</param>
	/// <param name="limit">Determines the maximum number of results returned in the response JSON segment.</param>
	/// <returns>Top hits search result data (<see cref="TidalSearchResult"/>).</returns>
	public async Task<TidalSearchResult?> SearchContentAsync(string query, int offset = 0, int limit = 50)
	{
		// Null or empty queries return an empty result without a request. A query made only of
		// spaces passes this check and is sent empty after trimming.
		if (string.IsNullOrEmpty(query))
		{
			return new TidalSearchResult();
		}

		// Spaces become "+", the form encoding for a space. For example, " daft punk " becomes
		// "daft+punk", and "a  b" becomes "a++b".
		var formattedQuery = System.Net.WebUtility.UrlEncode(query.Trim());
		var url = $"search/top-hits/?query={formattedQuery}&countryCode={CountryCode}&offset={offset}&limit={limit}";

		return await PerformRequestAsync<TidalSearchResult>(url);
	}
}
